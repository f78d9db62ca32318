/*
 * Holds the hold-to-talk button, the recording progress bar and five level images, and runs the
 * timing that decides what happens to a recording. A press passes the audio-option check, then the
 * permission state, then a cooldown before the recording timer starts. Update advances both the
 * cooldown and the recording timer each frame, and either a release or the threshold ends the
 * recording. Every outcome is reported only by invoking an Action field, which UIYuyinMediator
 * fills in when RegisterMediator creates it.
 */
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

using System;
using UnityEngine;
using PureMVC.Patterns.Facade;
using UnityEngine.UI;

public class UIYuyinPanel : ModuleUI
{
    /// <summary>
    /// Number of level images, yuyin_image_1 to yuyin_image_5, and the upper bound RefreshShengyin
    /// accepts.
    /// </summary>
    private int volumnMax = 5;

    /// <summary>
    /// Seconds after which a held recording ends by itself.
    /// </summary>
    public float chatYuYinTimeThreshold = 11;
    /// <summary>
    /// Recordings of this length or shorter are rejected on release; the same value is also the
    /// cooldown between accepted presses.
    /// </summary>
    public float chatYuYinTimeMinValue = 1;


    public const string Name = "UIYuyinPanel";
    public const string UIUIYuyinMediatorName = "UIUIYuyinMediatorName";
    LGuiRootMgr mgr;
   
    public bool isOpenAudioOption;


    LGuiImage yuyinjindu;
  
    LGuiBase Yuyinxianshi;

    public LGuiBase shengyin;


    public override void OnCreate(object arg)
    {
        mgr = arg as LGuiRootMgr;
        yuyinjindu = mgr.Get("yuyinjindu") as LGuiImage;
        Yuyinxianshi = mgr.Get("Yuyinxianshi");
        // Last sibling is drawn above its siblings by Unity UI.
        Yuyinxianshi.transform.SetAsLastSibling();
        var yuyinNode = mgr.Get("btn_Yuyin");
        yuyinNode.gameObject.SetActive(true);
        // The same node as Yuyinxianshi; the level images are its children.
        shengyin = mgr.Get("Yuyinxianshi");
        yuyinNode.AddOnPressDown(OnYuYinBtnPressDown);
        yuyinNode.AddOnPressUp(OnYuYinBtnPressUp); 
        yuyinNode.AddOnClick(call: null);
        // All level images start hidden.
        for (int i = 0; i < volumnMax; i++)
        {
            shengyin.transform.Find("yuyin_image_" + (i + 1)).gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Accepts 0 to volumnMax; out of range logs and leaves the images unchanged. Image N is shown
    /// when N-1 &lt;= volumn, so 0 shows one image, 2 shows images 1 to 3, and both 4 and 5 show
    /// all five.
    /// </summary>
    public void RefreshShengyin(int volumn)
    {

        if (volumn < 0 || volumn > volumnMax)
        {
            Debug.LogError(volumn +" volumn   error");
            return;
        }
        for (int i = 0; i < volumnMax; i++)
        {
            shengyin.transform.Find("yuyin_image_" + (i + 1)).gameObject.SetActive(i <= volumn);
        }
    }

    //操作录音
    bool isCoolDownTimer = false;
    public float CoolDownTimer;
    private bool isAudioTimer = false; // 判断是否进入录音计数
    public float audioTimer; //录音计数器
    
    public Action OnNotOpenAudioCall;
    public Action OnRecordingUsingCallBack;
    public Action OnRecordingStateNeedToRequestCallBack;
    public Action OnYuYinAuthorizeFailCall;
    public Action OnYuYinBtnPressDownCall;
    public Action OnYuYinBtnPressUpCall;
    public Action OnYuYinTimerTimeOutCallBack;
    public Action OnYuYinTimerTooSmallCallBack;
    public Action OnYuYinRecordSucessCallBack;

    public Action OnSendChatMsgCoolDownCallBack;

    public void Update() {
        // The cooldown starts at an accepted press, not at send time, and clears once
        // CoolDownTimer reaches chatYuYinTimeMinValue (1 s by default).
        if (isCoolDownTimer)
        {
            CoolDownTimer += Time.deltaTime;
            if (CoolDownTimer >= chatYuYinTimeMinValue)
            {
                CoolDownTimer = 0;
                isCoolDownTimer = false;
            }
        }


        // Progress is audioTimer / threshold, e.g. 5.5 s of 11 gives 0.5. State is reset before
        // the timeout callback, so the later release finds isAudioTimer false and the recording is
        // not sent a second time.
        if (isAudioTimer) {
            audioTimer += Time.deltaTime;
            yuyinjindu.FillAmount = audioTimer / chatYuYinTimeThreshold;

            if (audioTimer >= chatYuYinTimeThreshold) {

                audioTimer = 0;
                isAudioTimer = false;
                ResetYuYinJinDu();

                OnYuYinTimerTimeOutCallBack?.Invoke();
            }
        }
    }


    //按下语音
    private void OnYuYinBtnPressDown(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Checks run in a fixed order: audio option, permission state, then cooldown. A permission
        // value other than the four tested falls through with no effect.
        if (!isOpenAudioOption)
        {
            OnNotOpenAudioCall?.Invoke();
            return;
        }

        if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_NOT_ALLOW)
        {
            OnYuYinAuthorizeFailCall?.Invoke();
        }
        else if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_RECORDING)
        {
            OnRecordingUsingCallBack?.Invoke();
            
        }
        else if(MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_NEED_TO_REQUEST)
        {
            OnRecordingStateNeedToRequestCallBack?.Invoke();   
        }
        else if(MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_SUCCESS)
        {
            //开始录音
            if (isCoolDownTimer) {
                OnSendChatMsgCoolDownCallBack?.Invoke();
                return;
            }
            // Armed before recording starts, so a second press within chatYuYinTimeMinValue
            // seconds of this one is refused even if this recording was already released.
            isCoolDownTimer = true;
            StartTimer();

            OnYuYinBtnPressDownCall?.Invoke();
        }   
    }


    //松开语音
    private void OnYuYinBtnPressUp(LGuiBase ReceiveObj, object Arguments, object backArg) {
        // A release with no timed recording does nothing, e.g. after a refused press or after the
        // threshold already ended it.
        if (!isAudioTimer)
        {
            return;
        }

        StopTimer();
      
    }


    public void ResetYuYinJinDu()
    {
        Yuyinxianshi.gameObject.SetActive(false);
        yuyinjindu.FillAmount = 0;
    }

    public void StartYuYinJinDu() {

        Yuyinxianshi.gameObject.SetActive(true);
        yuyinjindu.FillAmount = 0;
    }

    //计时
    public void StartTimer() {
        StartYuYinJinDu();
        isAudioTimer = true;
    }
    //计时结束
    public void StopTimer() {

        if (!isAudioTimer)
        {
            return;
        }
        // Exactly chatYuYinTimeMinValue counts as too short: with the defaults 0.8 s fires the
        // too-short callback and 1.2 s the success callback. Both paths then hide the display and
        // clear the timer.
        if (audioTimer <= chatYuYinTimeMinValue)
        { // 录音时间过短,发送失败
            OnYuYinTimerTooSmallCallBack?.Invoke();
        }
        else if (audioTimer > chatYuYinTimeMinValue)
        { // 满足录音条件,发送语音
            OnYuYinRecordSucessCallBack.Invoke();
        }

        ResetYuYinJinDu();
        audioTimer = 0;
        isAudioTimer = false;
    }









    #region 视图和数据

    protected override void InitDataAndSetComponentState() {   }

    protected override void InitPanel() {   }

    protected override void RegisterComponent()
    {     
    }

    protected override void RegisterMediator()
    {
        // Creating the mediator with this panel as view component is what fills the Action fields
        // above.
        AddMediator(new UIYuyinMediator(UIUIYuyinMediatorName, this));
    }
    
    #endregion

}
