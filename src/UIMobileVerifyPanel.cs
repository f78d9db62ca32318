/*
 * Builds the phone number and SMS code panel and exposes its inputs and buttons to
 * UIMobileVerifyMediator, which subscribes to the three click actions. The title follows vUseType.
 * After a code is requested, StartWaitSmsTimer counts down once a second in the grey button's
 * label and restores the send button when the count runs out. ResettWaitSmsTimer does the same
 * restore at once and also runs before disposal.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using LGui;

/// <summary>
/// Panel for entering a phone number and SMS code; showArg must be an TalnotiaSDK.SmsCodeType.
/// </summary>
public class UIMobileVerifyPanel : BaseUI
{
    public const string UIIMobileVerifyMediatorName = "UIIMobileVerifyMediatorName";
    public const string Name = "UIMobileVerifyPanel";


    public Action OnCloseBtnCall;
    public Action OnSendBtnCall;
    public Action OnConfirmBtnCall;

    /// <summary>
    /// -1 marks that no countdown has started yet; RefreshWaitText would show it as 0s.
    /// </summary>
    private const int DefaultTotalWaitTimeSec = -1;

    private int totalWaitTimeSec = DefaultTotalWaitTimeSec;

    /// <summary>
    /// Countdown length in seconds, used by both the start and the reset.
    /// </summary>
    private int MaxWaitTime = 60;

    private LGuiRootMgr rootMgr;
    public LGuiBase sendBtn;
    public LGuiBase sendGrayBtn;
    public LGuiText sendGrayText;
    public LGuiBase confirmBtn;
    public LGuiImageNum confirmBtnText;
    public LGuiInput mobileNumberInput;
    public LGuiInput smsCodeInput;

    


    public TalnotiaSDK.SmsCodeType vUseType;

    /// <summary>
    /// True while a countdown runs; the coroutine ends on its next step once this turns false.
    /// </summary>
    private bool IsAlreadySendSms;

    public override void OnCreate(ShowUIArg createUIMsg)
    {

        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "Mobile_Bangding", 0, SortingLayerName);
        vUseType = (TalnotiaSDK.SmsCodeType)createUIMsg.showArg;
        rootMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        sendBtn = rootMgr.Get("btn_Getcode");
        sendBtn.AddOnClick(OnBtnSendSms, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        sendGrayText = rootMgr.Get("Tx_daoshu") as LGuiText;
        sendGrayBtn = rootMgr.Get("btn_Gray");
       

        confirmBtn = rootMgr.Get("btn_Send");
        confirmBtn.AddOnClick(OnBtnConfirm, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        confirmBtnText = rootMgr.Get("Tx_Send") as LGuiImageNum;
        var title= rootMgr.Get("title_Bangding2") as LGuiText;
        // Types other than LOGIN and BIND leave the title as built and change only the confirm
        // button label.
        if (vUseType == TalnotiaSDK.SmsCodeType.LOGIN)
        {
            title.Text = "手机登录";
        }
        else if (vUseType == TalnotiaSDK.SmsCodeType.BIND)
        {
            title.Text = "绑定手机号";
        }
        else
        {
            Debug.Log("vUseType:"+vUseType);
            confirmBtnText.Text = "确定";
        }
        mobileNumberInput = rootMgr.Get("Num_input") as LGuiInput;
        smsCodeInput = rootMgr.Get("Code_input") as LGuiInput;
    }

    public override void OnShow()
    {
        // EventStop is shown and StopEvent called before the base OnShow; OnHide turns EventStop
        // off again.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnCloseBtnCall?.Invoke();
    }


    public void OnBtnSendSms(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnSendBtnCall?.Invoke();
    }


    public void OnBtnConfirm(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnConfirmBtnCall?.Invoke();
    }

    public void StartWaitSmsTimer()
    {
        // The flag and the full count are set before the coroutine starts, because its first step
        // reads both.
        IsAlreadySendSms = true;
        totalWaitTimeSec = MaxWaitTime;
        StartCoroutine("WaitSmsTimer");
    }

    public void ResettWaitSmsTimer()
    {
        // Stops the countdown, refills it to MaxWaitTime, swaps the buttons back and shows 60s in
        // the grey label.
        StopCoroutine("WaitSmsTimer");
        totalWaitTimeSec = MaxWaitTime;
        IsAlreadySendSms = false;
        sendBtn.gameObject.SetActive(true);
        sendGrayBtn.gameObject.SetActive(false);
        RefreshWaitText(totalWaitTimeSec);
    }

    /// <summary>
    /// The count drops before each draw. The label shows 59s first, then counts down to 0s one
    /// second apart. The next step reaches -1 and resets the panel, so the wait lasts about 60
    /// seconds.
    /// </summary>
    IEnumerator WaitSmsTimer()
    {
        while (true)
        {
            if (!IsAlreadySendSms)
            {
                break;
            }
            totalWaitTimeSec = totalWaitTimeSec - 1;
            if (totalWaitTimeSec < 0 && IsAlreadySendSms)
            {
                waitSmsTimerOut();
                break;
            }
            RefreshWaitText(totalWaitTimeSec);
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }

    void RefreshWaitText(int sec)
    {
        // Negative counts are clamped, so -1 is shown as 0s.
        var re = sec >= 0 ? sec : 0;

        sendGrayText.Text = String.Format("{0}s", re.ToString());
    }

    void waitSmsTimerOut()
    {
        ResettWaitSmsTimer();
    }

    public override void BeforeDispose()
    {
        // Resetting before disposal stops the coroutine and restores the send button.
        ResettWaitSmsTimer();
        base.BeforeDispose();
    }

    public override void OnReset()
    {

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
        AddMediator(new UIMobileVerifyMediator(UIIMobileVerifyMediatorName, this));
    }


    public override int TypeZ()
    {
        return 9000;
    }
}
