/*
 * Relays table notifications to the UIFXpanel view as effect and animation calls. OnRegister
 * fetches GameTableProxy and throws if none is returned, because several handlers read it.
 * ListNotificationInterests declares fifteen names. HandleNotification maps fourteen of them to
 * one panel method each, casting the body to the type that method expects. "EndTableGame" has no
 * case, so it is received and has no effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIFXpanel逻辑处理类
/// 如 战斗界面等 各种数据刷新等
/// 注 此类是 持有与UI交互的mgr层面的数据类和变量
/// </summary>
public class UIFXpanelMediator : PureMVC.Patterns.Mediator.Mediator {
    //注册模块名，记得唯一性
    public static string Name = "";
    public static string UIFXpanelMediatorName = "UIFXpanelMediatorName";

    // Cached proxy object
    private GameTableProxy gameTableProxy;

    public UIFXpanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent) {
    }

    /// <summary>
    /// 快速得到UIPanel函数
    /// </summary>
    protected UIFXpanel GetUIFXpanel {
        get {
            return ViewComponent as UIFXpanel;
        }
    }

    /// <summary>
    /// 注册
    /// </summary>
    public override void OnRegister() {
        base.OnRegister();

        //注册所有需要的porxy(数据支持)
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

        if (gameTableProxy == null) {
            // Stopping here keeps the handlers below from running with a null gameTableProxy.
            throw new Exception(GameTableProxy.NAME + "is null");
        }
    }

    /// <summary>
    /// Event移除
    /// </summary>
    public override void OnRemove() {
        base.OnRemove();
    }

    /// <summary>
    /// 需要处理通知数据
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests() {
        List<string> notificationList = new List<string>();
        notificationList.Add("OptionComplete");
        notificationList.Add("ShowDingQueFlyAction");
        notificationList.Add("ShowInfo");
        notificationList.Add("HideInfo");
        notificationList.Add("RoundResult");
        notificationList.Add("EndTableGame");
        notificationList.Add("ShowGuoHuStarAnim");
        notificationList.Add("ShowLiuJuAnim");
        notificationList.Add("ShowLaiziQueDingAnim");
        notificationList.Add("ShowXueZhanSaveAnimInEndUI");
        notificationList.Add("ShowChongFengJiAnim");
        notificationList.Add("ShowZeRenJiAnim");
        notificationList.Add("ShowShaoJiAnim");
        notificationList.Add("XlhzSpecialHuAnim");
        notificationList.Add("XlhzSpecialHuBigWinAnim");
        return notificationList.ToArray();
    }

    /// <summary>
    /// 接收处理相应通知处理
    /// </summary>
    /// <param name="notification">通知</param>
    public override void HandleNotification(PureMVC.Interfaces.INotification notification) {
        switch (notification.Name) {
            case "RoundResult":
                // A new round result resets the panel's effects.
                GetUIFXpanel.OnReset();
                break;
            case "OptionComplete":
                // isBoy is set from the acting seat's avatar before playing, overwriting whatever
                // the sender put there. The seat must be present in PlayerLocalSeatDic.
                OptionAnimateData optionData = notification.Body as OptionAnimateData;
                optionData.isBoy = gameTableProxy.PlayerLocalSeatDic[optionData.localSeatId].IsAvatarBoy;
                GetUIFXpanel.PlayingChiPengGangAction(optionData);
                break;
            case "ShowDingQueFlyAction":
                // Bodies are cast with as, so a body of another type reaches the panel as null.
                GetUIFXpanel.DingQueFlyAction(notification.Body as List<int>);
                break;
            case "ShowGuoHuStarAnim":
                GetUIFXpanel.PlayGuoHuStarAnim(notification.Body as OptionAnimateData);
                break;
            case "ShowLiuJuAnim":
                GetUIFXpanel.PlayLiuJuFxAnim();
                break;
            case "ShowLaiziQueDingAnim":
                GetUIFXpanel.ShowLaiziQueDingAnim(notification.Body as List<int>);
                break;
            case "ShowInfo":
                // service_fee is turned into a string by concatenating it with an empty string.
                GetUIFXpanel.ShowInfo(gameTableProxy.GetGameTableData.service_fee + "", gameTableProxy.GetGameTableData.max_fan);
                break;
            case "HideInfo":
                GetUIFXpanel.HideInfo();
                break;
            case "ShowXueZhanSaveAnimInEndUI":
                GetUIFXpanel.ShowDragCoinJuBaoPenAnim();
                break;
            case "ShowChongFengJiAnim":
                GetUIFXpanel.ShowChongFengJiAnim(notification.Body as ChickenAnimData);
                break;
            case "ShowZeRenJiAnim":
                GetUIFXpanel.ShowZeRenJiAnim(notification.Body as ChickenAnimData);
                break;
            case "ShowShaoJiAnim":
                GetUIFXpanel.ShowShaoJiAnim(notification.Body as ChickenAnimData);
                break;
            case "XlhzSpecialHuAnim":
                XlhzSpecialHuAnimateData animData = notification.Body as XlhzSpecialHuAnimateData;
                GetUIFXpanel.PlayXueliuHongzhongFx(animData);
                break;
            case "XlhzSpecialHuBigWinAnim":
                XlhzSpecialHuAnimateData bigWinAnimData = notification.Body as XlhzSpecialHuAnimateData;
                // The big-win case sets isBoy the same way as OptionComplete. The plain
                // XlhzSpecialHuAnim case passes its data unchanged.
                bigWinAnimData.isBoy = gameTableProxy.PlayerLocalSeatDic[bigWinAnimData.localSeatId].IsAvatarBoy;
                GetUIFXpanel.PlayXueliuHongzhongBigWinFx(bigWinAnimData);
                break;
        }
    }
}
