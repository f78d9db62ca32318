/*
 * Shows a user agreement popup with confirm and close buttons. UIUserAgreenMentPanel builds the
 * Agreement module under Root, chooses which of two content blocks to display from the
 * UserAgreementData it is given, and raises callbacks on button clicks.
 * UIUserAgreenMentPanelMediator answers both callbacks, and the HideUserAgreeMent notification, by
 * destroying the UI by its Name.
 */
#pragma warning disable

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;

public class UIUserAgreenMentPanel : TopPopUIBase
{
    public const string UIUserAgreenMentPanelMediatorName = "UIUserAgreenMentPanelMediator";

    LGuiRootMgr Tips_UserAgreenMentMgr;
    public const string Name = "UIUserAgreenMentPanel";

    LGuiBase btn_Ok;
    LGuiBase btn_Close;
    LGuiText content_Text;

    /// <summary>
    /// The mediator's constructor sets both callbacks; with no subscriber, a click does nothing.
    /// </summary>
    public System.Action OnBtnYesClickCall;
    public System.Action OnBtnNoClickCall;
    public override void OnCreate(ShowUIArg showUIArg)
    {

        Tips_UserAgreenMentMgr = LGuiGlobal.Mgr.CreateModule(Root, "Agreement", 0, "");
        btn_Close = Tips_UserAgreenMentMgr.Get("btn_Close");
        btn_Ok = Tips_UserAgreenMentMgr.Get("btn_Get");
        content_Text = Tips_UserAgreenMentMgr.Get("VContent") as LGuiText;
        // Registers the viewport with a null handler and no arguments, so a click there raises no
        // callback of this class.
        Tips_UserAgreenMentMgr.Get("VViewport").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        // showArg must be a UserAgreementData; anything else becomes null, and Show throws when it
        // reads TFFLag.
        Show(showUIArg.showArg as UserAgreementData);

    }

    public void Show(UserAgreementData showTipsData)
    {
        // TFFLag picks which text block is active and bound as the scroll rect's content. The
        // other block is hidden so that only one scrolls.
        if (showTipsData.TFFLag)
        {
            Tips_UserAgreenMentMgr.Get("TextVScrollView").transform.GetComponent<LGuiScrollRect>().content = Tips_UserAgreenMentMgr.Get("VContent").CachedRectTransform;
            Tips_UserAgreenMentMgr.Get("VContent").gameObject.SetActive(true);
            Tips_UserAgreenMentMgr.Get("VContent2").gameObject.SetActive(false);
        }
        else
        {
            Tips_UserAgreenMentMgr.Get("TextVScrollView").transform.GetComponent<LGuiScrollRect>().content = Tips_UserAgreenMentMgr.Get("VContent2").CachedRectTransform;
            Tips_UserAgreenMentMgr.Get("VContent").gameObject.SetActive(false);
            Tips_UserAgreenMentMgr.Get("VContent2").gameObject.SetActive(true);
        }



        // The handlers are added in Show rather than OnCreate, so each call to Show registers them
        // again.
        btn_Ok.AddOnClick(OnBtnYesClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        btn_Close.AddOnClick(OnBtnNoClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

    }

    private void OnBtnYesClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnYesClickCall?.Invoke();
    }
    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnNoClickCall?.Invoke();

    }



    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        this.AddMediator(new UIUserAgreenMentPanelMediator(UIUserAgreenMentPanelMediatorName, this));
    }
}

public class UIUserAgreenMentPanelMediator : Mediator
{
    public static new string UIUserAgreenMentPanelMediatorName = "UIUserAgreenMentPanelMediatorName";
    /// <summary>
    /// The subscriptions are made only when a view component is passed. Agreeing and closing both
    /// close the popup the same way.
    /// </summary>
    public UIUserAgreenMentPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIUserAgreenMentPanel.OnBtnYesClickCall += () =>
            {
                UIManager.DestroyUI(UIUserAgreenMentPanel.Name, true);
            };
            GetUIUserAgreenMentPanel.OnBtnNoClickCall += () =>
            {
                UIManager.DestroyUI(UIUserAgreenMentPanel.Name,true);
            };


        }


    }

    /// <summary>
    /// Returns null when the view component is another type, in which case the constructor's
    /// subscriptions throw.
    /// </summary>
    protected UIUserAgreenMentPanel GetUIUserAgreenMentPanel
    {
        get { return ViewComponent as UIUserAgreenMentPanel; }
    }

    #region 重写


    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("HideUserAgreeMent");
        return ret.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "HideUserAgreeMent":
                // Lets other code close the popup without a button click, using the same call as
                // the buttons.
                UIManager.DestroyUI(UIUserAgreenMentPanel.Name, true);
                break;
        }
    }

    #endregion





}
