/*
 * Shows the 2v2 room recruit popup: a message picked from a fixed list of invite lines, a
 * drop-down to choose another line, and a send button that hands off to OnSendBtnClickCall.
 * OnCreate builds the module under the parent's 2v2 node and fills the drop-down. The send,
 * background and close clicks all check whether the drop-down is visible before they act.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LGui;

public class UIRoom2v2DrumUpPanel : ModuleUI
{
    public const string UIRoom2v2DrumUpMediatorName = "UIRoom2v2DrumUpMediatorName";

    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;
    public LGuiText selectSendChatText;

    private LGuiBase sendBtn;
    private LGuiBase selectContent;
    private LGuiBase selectObj;

    /// <summary>
    /// Each entry becomes one drop-down row, and its index is what that row's click passes back.
    /// </summary>
    public string[] inviteTexts = new string[] { "来不及解释了，快上车搓麻！", "开黑就等你，快来嘛~", "和我一起开黑打爆他们！", "雀神都在哪呢？点我进组一起搓c麻", "三缺一，你懂的", "点我进组，对局马上开始！" };

    public Action OnSendBtnClickCall;

    public override void OnCreate(object arg)
    {
        parentMgr = arg as LGuiRootMgr;
        rootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get("2v2"), "M_zhaoji", 0, parentMgr.mSortingLayerName);
        myGameObj = rootMgr.Get("M_zhaoji").gameObject;
        rootMgr.Get("btn_guanbi").AddOnClick(OnBtnCloseClick);
        selectSendChatText = rootMgr.Get("Tx_wenzi") as LGuiText;
        sendBtn = rootMgr.Get("btn_fasong");
        sendBtn.AddOnClick(OnBtnSendClick);
        selectObj = rootMgr.Get("xialakuang");
        selectObj.gameObject.SetActive(false);
        selectContent = rootMgr.Get("VContent");
        rootMgr.Get("di_duihua").AddOnClick(OnBtnSelectTextClick,null,BtnAnimType.None);
        rootMgr.Get("BG").AddOnClick(OnBgMaskClick, null, BtnAnimType.None);
        CreateInviteTextItems();
    }

    private void CreateInviteTextItems()
    {
        selectContent.DestroyChildren();
        // Row height is 45, so the six lines give a content height of 270.
        selectContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, inviteTexts.Length * 45);
        for (int i = 0; i < inviteTexts.Length; i++)
        {
            var obj = LGuiGlobal.Mgr.CreateModule(selectContent, "Tx_Chat", 0, "");
            obj.Get("Tx_Word").GetComponent<LGuiText>().Text = inviteTexts[i];
            // Passing i as the click argument lets OnBtnInviteTextSelect know which line was
            // chosen without holding row references.
            obj.GetComponent<LGuiBase>().AddOnClick(OnBtnInviteTextSelect, i, BtnAnimType.None);
        }
    }

    private void OnBtnSendClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // While the drop-down is open, a send click only closes it; the callback runs on the next
        // click.
        if (this.selectObj.gameObject.activeSelf)
        {
            this.selectObj.gameObject.SetActive(false);
            return;
        }

        OnSendBtnClickCall?.Invoke();
    }

    private void OnBtnCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        this.selectObj.gameObject.SetActive(false);
        Show(false);
    }

    private void OnBtnInviteTextSelect(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var index = (int)Arguments;
        // Guards against an index past the list; the drop-down closes either way.
        if (index < inviteTexts.Length)
        {
            selectSendChatText.Text = inviteTexts[index];
        }
        this.selectObj.gameObject.SetActive(false);
    }

    private void OnBtnSelectTextClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        this.selectObj.gameObject.SetActive(!this.selectObj.gameObject.activeSelf);
    }

    private void OnBgMaskClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (this.selectObj.gameObject.activeSelf)
        {
            this.selectObj.gameObject.SetActive(false);
        }
    }

    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// Picks a new random line on every call, including when hiding. Random.Range with ints
    /// excludes the upper bound, so the index runs from 0 to Length-1.
    /// </summary>
    public void Show(bool isShow)
    {
        myGameObj.gameObject.SetActive(isShow);
        //随机选一个文本
        var index = UnityEngine.Random.Range(0, inviteTexts.Length);
        selectSendChatText.Text = inviteTexts[index];
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIRoom2v2DrumUpMediator(UIRoom2v2DrumUpMediatorName, this));
    }

    /// <summary>
    /// Resetting hides the popup, as InitPanel does.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }
}
