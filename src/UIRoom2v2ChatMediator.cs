/*
 * Connects the 2v2 room chat panel to the PureMVC notification system. The constructor subscribes
 * to the panel's callbacks. It turns typed text, quick phrases and recorded voice into
 * "RequestChat2v2Room" notifications, and it shows short tips for the permission, busy-device,
 * too-short and cooldown cases. HandleNotification works the other way: it shows or hides the
 * panel, rebuilds the list from the room proxy's local history, drives the volume bars, and
 * decodes incoming voice into an AudioClip before adding it to the list. Music and sound effects
 * are muted when recording starts and restored when a recording succeeds, times out or is too
 * short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

/// <summary>
/// UI聊天界面中间者
/// </summary>
public class UIRoom2v2ChatMediator : Mediator
{
    /// <summary>
    /// 中间者名称
    /// </summary>
    public static new string UIRoom2v2ChatMediatorName = "UIRoom2v2ChatMediator";

    /// <summary>
    /// Set in OnRegister and read only when a "ShowChatList" notification rebuilds the list.
    /// </summary>
    private RoomProxy roomProxy;
    /// <summary>
    /// 录音数据跟录制时长有关，录制5秒待8000hz的录音
    /// </summary>
    private int soundFrequency = 8000;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="mediatorName"></param>
    public UIRoom2v2ChatMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The callbacks are wired only when a panel is supplied. The panel's RegisterMediator
        // passes itself, so this branch is the normal path.
        if (viewComponent != null)
        {
            GetUIRoom2v2ChatPanel.OnInputBtnClickCall += (content) =>
            {
                // contentType 0 marks plain text, and content is the raw string from the input
                // field.
                SendNotification("RequestChat2v2Room", new ChatData()
                {
                    contentType = 0,
                    content = content,
                });

                // After sending, the panel is hidden by a HideQuickChat notification, which this
                // same mediator handles below.
                base.SendNotification("HideQuickChat");
            };

            // The panel raises this only after the permission state was reported as success and
            // the send cooldown allowed it. By then the panel has already started its progress
            // timer.
            GetUIRoom2v2ChatPanel.OnYuYinBtnPressDownCall += () =>
            {
                //在这个过程中，按住说话按钮后使用游戏内正在播放的声音关闭按钮，此时声音会存在
                //因为的游戏内的声音播放不止是播放音乐时这一种方式来播放的
                MonoSingleton<SoundManager>.Instance.MuteMusic();
                MonoSingleton<SoundManager>.Instance.MuteSound();
                // Recording runs as a coroutine hosted by the panel, using this mediator's 8000 Hz
                // rate. The 15 is passed through to the recorder unchanged.
                GetUIRoom2v2ChatPanel.StartCoroutine(Speaker.StartRecordAndEncode(soundFrequency, 15));
            };

            // Raised when the microphone is reported as already recording. Only a tip is shown;
            // nothing is muted and no recording starts.
            GetUIRoom2v2ChatPanel.OnRecordingUsingCallBack += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        loadingImageName = "Commond_UI1_53",
                        isStopEvent = false,
                        timer = 1.0f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "录音设备占用中，请稍后再试"
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);
            };

            //平台原因  iOS平台需要弹窗让用户允许授权麦克风
            GetUIRoom2v2ChatPanel.OnYuYinAuthorizeFailCall += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        loadingImageName = "Commond_UI1_53",
                        isStopEvent = false,
                        timer = 1.0f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "请到设置界面开启麦克风权限"
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);
            };

            //平台原因  Android／iOS平台需要弹窗让用户允许授权麦克风
            GetUIRoom2v2ChatPanel.OnRecordingStateNeedToRequestCallBack += () =>
            {
                // This is a two-button dialog. Only the confirm button asks the SDK singleton for
                // record permission, and cancel does nothing.
                ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel",
                     new TwoBtnTipsData()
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
                         },
                     },
                     UIManager.UIOpenAction.DestorySameLayer,
                     false);
            };

            // Quick chat hides the panel first and then sends, the reverse of the text-button
            // order. Both paths build the same ChatData shape.
            GetUIRoom2v2ChatPanel.OnBtnQuickChatCallBack += (content) =>
            {
                base.SendNotification("HideQuickChat");

                SendNotification("RequestChat2v2Room", new ChatData()
                {
                    contentType = 0,
                    content = content,
                });

            };

            // Raised by the panel's Update when the timer reaches its maximum length. The data
            // encoded so far is sent as voice without waiting for the button to be released.
            GetUIRoom2v2ChatPanel.OnYuYinTimerTimeOutCallBack += () =>
            {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                // The encoded bytes are base64-encoded so a voice clip travels in the same string
                // field as text.
                string chat = Convert.ToBase64String(Speaker.GetEncodedData());
                SendNotification("RequestChat2v2Room", new ChatData()
                {
                    contentType = 1,
                    content = chat,
                });
            };

            // The button was released at or before the minimum length. Nothing is sent; the sound
            // is restored and a hint is shown.
            GetUIRoom2v2ChatPanel.OnYuYinTimerTooSmallCallBack += () =>
            {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        loadingImageName = "Commond_UI1_53",
                        isStopEvent = false,
                        timer = 1.0f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "请长按下方【语音】按钮录制"
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);
            };

            // Shared by the text, quick-phrase and voice paths whenever the panel's cooldown flag
            // is still set.
            GetUIRoom2v2ChatPanel.OnSendChatMsgCoolDownCallBack += () =>
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        loadingImageName = "Commond_UI1_53",
                        isStopEvent = false,
                        timer = 1.0f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                        text = "发送太频繁，请稍后再试"
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);
            };

            // This is the normal end of a voice message on release. The encoded data is read
            // before EndRecord is called, then sent as contentType 1.
            GetUIRoom2v2ChatPanel.OnYuYinRecordSucessCallBack += () =>
            {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
                string base64ContentTxt = Convert.ToBase64String(Speaker.GetEncodedData());
                Speaker.EndRecord();
                SendNotification("RequestChat2v2Room", new ChatData()
                {
                    contentType = 1,
                    content = base64ContentTxt,
                });
            };
        }
    }

    /// <summary>
    /// GetUIRoom2v2ChatPanel
    /// </summary>
    protected UIRoom2v2ChatPanel GetUIRoom2v2ChatPanel
    {
        get
        {
            // Yields null when the view component is not an UIRoom2v2ChatPanel; every panel call
            // in this class uses it without a check.
            return ViewComponent as UIRoom2v2ChatPanel;
        }
    }

    /// <summary>
    /// 当中间者服务注册完成
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // Throws instead of running with a null proxy, because the "ShowChatList" case reads the
        // chat history through it.
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
    }

    /// <summary>
    /// 当中间者服务解除
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// 接收通知
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests()
    {
        // Only these names reach HandleNotification, and each must match the sender's name
        // character for character.
        List<string> noticsList = new List<string>();
        noticsList.Add("ShowChatList");
        noticsList.Add("ShowQuickChat");
        noticsList.Add("HideChatList");
        noticsList.Add("HideQuickChat");
        noticsList.Add("Room2v2Chat");
        noticsList.Add("ReqeustAudioFinish");
        noticsList.Add("Room2v2Volumn");
        return noticsList.ToArray();
    }

    /// <summary>
    /// 处理通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ReqeustAudioFinish":
                {
                    // The body is cast directly, so the sender must pass a CheckState value. Any
                    // state not listed below only logs an error.
                    CheckState resultState = (CheckState)notification.Body;
                    switch (resultState)
                    {
                        case CheckState.STATE_NOT_ALLOW:
                            {
                                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                                    new LoadingTipsData()
                                    {
                                        loadingImageName = "Commond_UI1_53",
                                        isStopEvent = false,
                                        timer = 1.0f,
                                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                                        text = "请到设置界面开启麦克风权限"
                                    },
                                    UIManager.UIOpenAction.DestorySameLayer,
                                    false);
                            }
                            break;
                        // On success the user is only told to hold the button again; recording is
                        // not started automatically.
                        case CheckState.STATE_REQUEST_SUCCESS:
                            {
                                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                                    new LoadingTipsData()
                                    {
                                        loadingImageName = "Commond_UI1_53",
                                        isStopEvent = false,
                                        timer = 1.0f,
                                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                                        text = "麦克风开启成功,请按住录音按钮开始说话"
                                    },
                                    UIManager.UIOpenAction.DestorySameLayer,
                                    false);
                            }
                            break;
                        case CheckState.STATE_DENY_ANY_TIME:
                            {
                                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                                    new LoadingTipsData()
                                    {
                                        loadingImageName = "Commond_UI1_53",
                                        isStopEvent = false,
                                        timer = 1.0f,
                                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                                        text = "请到设置界面开启麦克风权限"
                                    },
                                    UIManager.UIOpenAction.DestorySameLayer,
                                    false);
                            }
                            break;
                        default:
                            Debug.LogError("未知状态" + resultState);
                            break;
                    }
                }
                break;
            case "Room2v2Volumn":
                // The body must be a boxed float. It is scaled by 5 and truncated, so 0.75 becomes
                // 3, which lights bars 1 to 4 in RefreshShengyin; results above the bar count are
                // rejected there with a log.
                float volumn = (float)notification.Body;
                GetUIRoom2v2ChatPanel.RefreshShengyin((int)(volumn * 5));
                break;
            case "Room2v2Chat":
                Room2v2ChatData dataRoom2v2Chat = notification.Body as Room2v2ChatData;
                // contentType 1 means chat holds base64 of compressed audio. It is decoded at the
                // same 8000 Hz used for recording.
                if (dataRoom2v2Chat.contentType == 1)
                {
                    //解压缩并转换
                    AudioClip audioClip = AudioCompresser.Decompress(Convert.FromBase64String(dataRoom2v2Chat.chat), soundFrequency, 1, false, 1);

                    // The clip and its length in seconds are stored on the data so the list row
                    // can show the duration and replay it. The clip is also played at once.
                    dataRoom2v2Chat.audioClip = audioClip;
                    dataRoom2v2Chat.chatAudioLen = audioClip.length;
                    //这里是语音
                    MonoSingleton<SoundManager>.Instance.PlayClip(audioClip, SoundType.TableChatFx);
                }
                // Text and voice are both appended, but the panel skips the row if its list view
                // is not active.
                GetUIRoom2v2ChatPanel.AddChatList(dataRoom2v2Chat);
                break;
            case "ShowChatList":
                {
                    GetUIRoom2v2ChatPanel.Show(true);
                    // The whole list is rebuilt from the proxy's local history, so no rows are
                    // kept in the panel between openings.
                    List<Room2v2ChatData> chatlist = roomProxy.GetData.chatLocalHistory.chatList;
                    GetUIRoom2v2ChatPanel.ShowChatList(chatlist);
                }
                break;
            case "ShowQuickChat":
                GetUIRoom2v2ChatPanel.Show(true);
                GetUIRoom2v2ChatPanel.ShowQuickChat();
                break;
            case "HideQuickChat":
                GetUIRoom2v2ChatPanel.Show(false);
                break;
            case "HideChatList":
                GetUIRoom2v2ChatPanel.Show(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Outgoing payload: contentType 0 carries text and 1 carries base64 voice.
    /// </summary>
    public class ChatData
    {
        public int contentType;
        public string content;
    }
}
