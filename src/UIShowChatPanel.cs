/*
 * Builds a chat preview widget, with a text line, an icon and a type label, under the bottom-left
 * node of a parent GUI root. Clicks on the widget go to whoever subscribes to
 * OnMessageBtnClickCallBack. RegisterMediator attaches UIShowChatMediator, which subscribes to
 * that click and pushes chat entries into ShowNewTeamUpMessage.
 */
using System;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIShowChatPanel : ModuleUI
{
    #region 变量生命及定义
    public const string Name = "UIShowChatPanel";
    private LGuiRootMgr mgr;
    private LGuiImage messageIcon;
    private LGuiText messageTypeText;
    private LGuiText messageText;
    /// <summary>
    /// Invoked with no arguments on each click; the mediator subscribes to it in its constructor.
    /// </summary>
    public Action OnMessageBtnClickCallBack;
    #endregion

    public override void OnCreate(object arg)
    {
        // arg must be an LGuiRootMgr: its BottomLeft node becomes the parent of the new module,
        // and its sorting layer name is reused.
        LGuiRootMgr mgr = arg as LGuiRootMgr;
        this.mgr = LGuiGlobal.Mgr.CreateModule(mgr.Get("BottomLeft"), "M_xiaoxi", 0, mgr.mSortingLayerName);
        this.mgr.Get("xiaoxi").AddOnClick(OnMessageBtnClick, null, BtnAnimType.None);
        messageText = this.mgr.Get("Tx_xiaoxi") as LGuiText;
        // The text starts empty until a chat entry is shown.
        messageText.Text = "";
        messageIcon = this.mgr.Get("xiaoxiicon") as LGuiImage;
        messageTypeText = this.mgr.Get("Tx_zonghe") as LGuiText;
    }
    private void OnMessageBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg) {
        OnMessageBtnClickCallBack?.Invoke();
    }

    public void ShowNewTeamUpMessage(WorldChatData data)
    {
        if (data != null)
        {
            // The line is built from the user name, a colon and the content by
            // StringUtils.GetPathString; a null entry keeps the previous text.
            messageText.Text = StringUtils.GetPathString(data.userName, ":", data.content);
        }
    }

    public void ShowNewWorldMessage()
    {

    }
    #region 初始化
    /// <summary>
    /// 初始化数据和组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 注册需要缓存的组件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// 注册Mediator
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UIShowChatMediator(UIShowChatMediator.Name, this));
    }
    #endregion
}
