/*
 * Shows the system mail list in a pop-up. OnCreate builds the Mail module, caches the list
 * container and scroll view, and adds a hidden empty-state view. RefreshMailInfo rebuilds one row
 * per mail, each with a check button bound to that mail. The check and close buttons report
 * through public callbacks that UIMailMediator assigns. OnShow fires OnShowCall after the base
 * show, and that callback is what triggers the list request.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using LGui;

public class UIMailPanel : BaseUI
{
    public const string UIMailMediatorName = "UIMailMediatorName";

    public const string Name = "UIMailPanel";

    private LGuiRootMgr mailMgr;

    private LGuiBase btnClose;

    private LGuiBase mail_Group;

    private LGuiBase commonContent;

    private LGuiRootMgr mNoDataView;

    public Action<System.Object> OnCheckBtnClickCall = null;

    public Action OnShowCall;

    public Action OnHideCall;

    public Action OnBtnCloseClickCall;

    private LGuiScrollView mScrollview;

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
        AddMediator(new UIMailMediator(UIMailMediatorName, this));
    }

    public override int TypeZ()
    {
        return 9000;
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mailMgr = LGuiGlobal.Mgr.CreateModule(Root, "Mail", 0, SortingLayerName);

        mail_Group = mailMgr.Get("Box_Mail").SetTweenType(TweenType.PopUp);

        btnClose = mailMgr.Get("btn_Close");
        btnClose.AddOnClick(this.OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        commonContent = mailMgr.Get("VContent");

        mScrollview = mailMgr.Get("GridVScrollView") as LGuiScrollView;

        //此类没有数据状态
        mNoDataView = LGuiGlobal.Mgr.CreateModule(mail_Group, "M_Nothing", 0, mailMgr.mSortingLayerName);
        if (mNoDataView != null)
        {
            LGuiText lGuiText = mNoDataView.Get("Tx_Nothing") as LGuiText;
            lGuiText.Text = "暂无邮件~";
            // The empty-state view starts hidden and is toggled by RefreshMailInfo.
            mNoDataView.gameObject.SetActive(false);
        }
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
    }

    public void OnCheckBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the MailInfoData bound to the row's btn_Get in RefreshMailInfo.
        OnCheckBtnClickCall?.Invoke(Arguments);
    }
    public void RefreshMailInfo(List<MailInfoData> mailsInfoData)
    {
        // Rows from the previous refresh are destroyed and the container height reset before
        // anything else, so a null or empty list leaves only the empty-state view showing.
        commonContent.DestroyChildren();
        commonContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

        if (mailsInfoData == null || mailsInfoData.Count == 0)
        {
            mNoDataView.gameObject.SetActive(true);
            return;
        }
        mNoDataView.gameObject.SetActive(false);

        int count = mailsInfoData.Count;
        // Each row takes 130 in height, so five mails give a container height of 650.
        commonContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, count * 130);
        for (int i = 0; i < mailsInfoData.Count; i++)
        {
            LGuiRootMgr item = LGuiGlobal.Mgr.CreateModule(commonContent, "M_Mail_Common", 0, mailMgr.mSortingLayerName);

            LGuiText Tx_Mail_Title = item.Get("Tx_Mail_Title") as LGuiText;
            Tx_Mail_Title.Text = mailsInfoData[i].title;

            LGuiBase di_Task_Common = item.Get("di_Task_Common");
            di_Task_Common.SetRaycastTarget(true);

            LGuiText Tx_Mail_Content = item.Get("Tx_Mail_Content") as LGuiText;
            Tx_Mail_Content.Text = mailsInfoData[i].content;

            MailAttachment aeeachment = mailsInfoData[i].mailAttachment;
            LGuiBase btn_Get = item.Get("btn_Get");
            // The mail itself is the click argument, so the check callback knows which row was
            // pressed.
            btn_Get.AddOnClick(this.OnCheckBtnClick, mailsInfoData[i], BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

            LGuiText Tx_Time = item.Get("Tx_Time") as LGuiText;
            Tx_Time.Text = FormatUtil.FormatTimestampToMDHM(mailsInfoData[i].leftTime.ToString());
        }
        mScrollview.VerticalNormalizedPosition = 1f;
    }

    public override void OnShow()
    {
        base.OnShow();

        // The event blocker is shown and StopEvent called after the base show, then the pop-up
        // tween plays before OnShowCall.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        mail_Group.PlayTween();

        if (OnShowCall != null)
        {
            OnShowCall();
        }
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        // OnHideCall runs before the base hide, the reverse of OnShow, where the callback follows
        // the base call.
        if (OnHideCall != null)
        {
            OnHideCall();
        }
        base.OnHide();
    }
}
