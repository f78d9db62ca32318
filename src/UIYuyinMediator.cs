/*
 * Connects the voice-chat panel to sound, recording and the table-chat notification flow. The
 * constructor attaches handlers to the panel's Action fields. A press the panel accepts mutes
 * music and effects and starts encoded recording. A timeout or a long-enough release unmutes,
 * Base64-encodes the recorded bytes and sends them as an "audio" MSG_SENDTABLECHAT; the remaining
 * handlers only raise tip popups. Incoming MSG_SHOWAUDIOCONTENT runs the reverse path, decoding
 * and playing the clip, while MSG_Room2v2Volumn drives the panel's level images.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIYuyinMediator : Mediator
{
    
    GameDataProxy gameDataProxy;
    GameTableProxy gameTableProxy;
  
    
    /// <summary>
    /// Sample rate passed both to StartRecordAndEncode when recording and to Decompress for
    /// received clips, so this one value governs both directions; changing it alters both.
    /// </summary>
    private int soundFrequency = 8000;


    public UIYuyinMediator(string mediatorName , object viewComponent = null ) : base(mediatorName, viewComponent)
    {
        // Handlers are attached only when a panel is passed in; with a null view component the
        // mediator still handles notifications but reacts to no button events. They are added with
        // +=, so each mediator built on the same panel adds another copy of every handler.
        if (viewComponent != null)
        {
            // Raised when the room's audio option is off; a one-second common tip is shown and
            // nothing is recorded.
            GetUIYuyinPanel.OnNotOpenAudioCall += () => {
                LoadingTipsData tipsData = new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_53",
                    isStopEvent = false,
                    timer = 1.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "房间未开启语音功能"
                };
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, tipsData);
            };

            // Raised only after the permission check succeeds and the cooldown is free. Muting
            // happens before recording starts, and each handler here that ends a recording
            // (timeout, too short, success) unmutes again. The recording coroutine runs on the
            // panel, so Unity stops it if the panel's GameObject is deactivated or destroyed.
            GetUIYuyinPanel.OnYuYinBtnPressDownCall += ()=>
            {  
                MonoSingleton<SoundManager>.Instance.MuteMusic();
                MonoSingleton<SoundManager>.Instance.MuteSound();
                GetUIYuyinPanel.StartCoroutine(Speaker.StartRecordAndEncode( soundFrequency, 15));
            };

            // The permission check reported the recorder as already in use; only a tip is shown.
            GetUIYuyinPanel.OnRecordingUsingCallBack += () =>
            {  
                 LoadingTipsData tipsData = new LoadingTipsData()
                 {
                     loadingImageName = "Commond_UI1_53",
                     isStopEvent = false,
                     timer = 1.0f,
                     loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                     text = "录音设备占用中，请稍后再试"
                 };
                 ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, tipsData);
            };

            // Permission is denied; only a tip is shown and no permission request is made.
            GetUIYuyinPanel.OnYuYinAuthorizeFailCall += () => {  
                LoadingTipsData tipsData = new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_53",
                    isStopEvent = false,
                    timer = 1.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "请到设置界面开启麦克风权限"
                };
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, tipsData);
            };

            // Permission is not yet decided: a two-button prompt appears, and only the confirm
            // button calls RequestRecordPermission; cancel does nothing.
            GetUIYuyinPanel.OnRecordingStateNeedToRequestCallBack += () => {
                TwoBtnTipsData twoBtnTipsData = new TwoBtnTipsData()
                {
                    text = "是否允许开启麦克风",
                    sureBtnTxt = "确定",
                    cancelBtnTxt = "取消",
                    yesCallBack = () =>
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.RequestRecordPermission();
                    },
                    noCallBack = () =>
                    {

                    }
                };
                ApplicationFacade.Instance.CreateUIHandle(UITipsPlayingPanel.Name, twoBtnTipsData);
            };



            // Raised by the panel's Update when the recording reaches chatYuYinTimeThreshold
            // before release. Sound is restored, Speaker.GetEncodedData is Base64-encoded and sent
            // as an audio table-chat request with isFace false.
            GetUIYuyinPanel.OnYuYinTimerTimeOutCallBack += () =>
            {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                string message = System.Convert.ToBase64String(Speaker.GetEncodedData());
                
                RequestTableChatData dataTest = new RequestTableChatData();
                dataTest.type = "audio";
                dataTest.isFace = false;
                dataTest.content = message;
                ApplicationFacade.Instance.SendNotification(NotificationConst.MSG_SENDTABLECHAT, dataTest, null);
            };

            // Release at or under chatYuYinTimeMinValue: sound is restored, a tip is shown and no
            // chat message is sent.
            GetUIYuyinPanel.OnYuYinTimerTooSmallCallBack +=()=>
            {   
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                LoadingTipsData tipsData = new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_53",
                    isStopEvent = false,
                    timer = 1.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "请长按下方【语音】按钮录制"
                };
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, tipsData);
            };

            // Press within the panel's cooldown after the previous accepted press; no recording
            // starts and sound stays as it was.
            GetUIYuyinPanel.OnSendChatMsgCoolDownCallBack += () => {
                LoadingTipsData tipsData = new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_53",
                    isStopEvent = false,
                    timer = 1.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "发送太频繁，请稍后再试"
                };
                ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name,tipsData);

            };

            // Release after more than chatYuYinTimeMinValue. The encoded bytes are read before
            // EndRecord is called, then sent the same way as on timeout.
            GetUIYuyinPanel.OnYuYinRecordSucessCallBack += () => {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                string message = System.Convert.ToBase64String(Speaker.GetEncodedData());
                Speaker.EndRecord();         
                RequestTableChatData dataTest = new RequestTableChatData();
                dataTest.type = "audio";
                dataTest.isFace = false;
                dataTest.content = message;
                ApplicationFacade.Instance.SendNotification(NotificationConst.MSG_SENDTABLECHAT, dataTest, null);
            };

        }
    }


    public override void OnRegister()
    {
        base.OnRegister();
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            Debug.LogError(GameDataProxy.NAME + "is null");
        }
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            Debug.LogError(GameTableProxy.NAME + "is null");
        }

        
        // Copies the room's audio switch onto the panel once; the panel reads isOpenAudioOption on
        // every press, so later changes in the proxy data are not seen unless this runs again.
        GetUIYuyinPanel.isOpenAudioOption = gameDataProxy.GetData.isOpenAudioOption;
    }

    /// <summary>
    /// The view component cast to the panel; null when the view is not a UIYuyinPanel.
    /// </summary>
    protected UIYuyinPanel GetUIYuyinPanel
    {
        get { return ViewComponent as UIYuyinPanel; }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> noties = new List<string>();
        noties.Add(NotificationConst.MSG_SHOWAUDIOCONTENT);
        noties.Add(NotificationConst.MSG_Room2v2Volumn);
        return noties.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string msgName = notification.Name;
        switch (msgName)
        {
            case NotificationConst.MSG_SHOWAUDIOCONTENT:
                // The body must be a RequestTableChatData whose content is Base64, as produced by
                // the send handlers above; it is decompressed with the same soundFrequency, one
                // channel.
                RequestTableChatData dataTest = notification.Body as RequestTableChatData;
                //将base64转为AudioClip
                AudioClip clipCompress = AudioCompresser.Decompress(Convert.FromBase64String(dataTest.content), soundFrequency,1,false);
                // Played under the TableChatFx sound type.
                MonoSingleton<SoundManager>.Instance.PlayClip( clipCompress, SoundType.TableChatFx);

                // Carries the clip length in seconds (AudioClip.length) and the sender's local
                // seat id on to the bubble notification.
                FriendRoomYuyinArgu data = new FriendRoomYuyinArgu();
                data.duraion = clipCompress.length;
                data.localSeatId = dataTest.sendLocalSeatId;
                SendNotification(NotificationConst.MSG_ShowYuYinKuang,data);

                break;

            case NotificationConst.MSG_Room2v2Volumn:
                // The body must be a boxed float; unboxing any other type, double included, throws
                // InvalidCastException. It is scaled by 5 and truncated toward zero, so 0.5 gives
                // 2.5, then 2. Values from about 1.2 upward give 6 or more, and RefreshShengyin
                // then logs an error and changes nothing.
                float volumn = (float)notification.Body;
                GetUIYuyinPanel.RefreshShengyin((int)(volumn*5));
                break;

            default:
                break;

        }
    }
}
