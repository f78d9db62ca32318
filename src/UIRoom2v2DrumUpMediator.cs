/*
 * Handles the 2v2 team-up panel. Its send callback posts the panel's selected text as a
 * "RequestTeamUp2v2Room" notification, shows a success tip and hides the panel, but only when at
 * least 60 timestamp units have passed since the last accepted send. Otherwise it shows a
 * too-frequent tip and leaves the panel open. Show and hide notifications toggle the panel.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
/// <summary>
/// 组队面板中间者
/// </summary>
public class UIRoom2v2DrumUpMediator : Mediator
{
    public static new string UIRoom2v2DrumUpMediatorName = "UIRoom2v2DrumUpMediator";
    private RoomProxy roomProxy;
    /// <summary>
    /// Timestamp of the last accepted send. It starts at 0, so the first press passes once the
    /// timestamp is at least 60.
    /// </summary>
    private long lastTimeStamp;

    public UIRoom2v2DrumUpMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

        if (viewComponent != null)
        {
            // Assigned with = rather than +=, so it replaces any handler already on the panel.
            GetUIPanel.OnSendBtnClickCall = () =>
            {
                // If the last send was at 1000, a press at 1059 is refused and one at 1060 is
                // sent.
                if (FormatUtil.GetTimeStamp() - lastTimeStamp >= 60)
                {
                    // The timestamp is recorded before the notification is sent.
                    lastTimeStamp = FormatUtil.GetTimeStamp();
                    Room2v2ReqTeamUpData data = new Room2v2ReqTeamUpData();
                    data.content = GetUIPanel.selectSendChatText.Text;

                    SendNotification("RequestTeamUp2v2Room", data);

                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = StringUtils.GetLocalText("SendSuccessTips")
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);

                    // The panel is hidden only after a successful send.
                    GetUIPanel.Show(false);
                }
                else
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                    new LoadingTipsData()
                    {
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = StringUtils.GetLocalText("OperateToMuchTimeTips")
                    },
                    UIManager.UIOpenAction.DestorySameLayer,
                    false);
                }
            };
        }
    }

    /// <summary>
    /// GetUIPanel
    /// </summary>
    protected UIRoom2v2DrumUpPanel GetUIPanel
    {
        get
        {
            return ViewComponent as UIRoom2v2DrumUpPanel;
        }
    }

    /// <summary>
    /// 当中间者服务注册完成
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // Throws rather than continuing when the room proxy is not registered.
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
        // Only these two names reach HandleNotification.
        List<string> noticsList = new List<string>();
        noticsList.Add("ShowDrumpUpPanel");
        noticsList.Add("HideDrumpUpPanel");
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
            case "ShowDrumpUpPanel":
                GetUIPanel.Show(true);
                break;
            case "HideDrumpUpPanel":
                GetUIPanel.Show(false);
                break;
            default:
                break;
        }
    }
}
