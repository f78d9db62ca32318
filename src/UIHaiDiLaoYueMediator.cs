/*
 * Connects the tile panel to the rest of the game through PureMVC notifications. The constructor
 * fills the panel's callback fields so that clicks, skip, claim and end of round become
 * SendRequest notifications with a HaiDiLaoYueRequestData body. Incoming notifications refresh the
 * panel and copy canTouch into the GameTableProxy's table data. OnRegister sets gameTableProxy,
 * and the click callback and several handlers read it. hasSendIndex records every slot already
 * requested, so each index is sent at most once per mediator.
 */
using System;
using System.Collections.Generic;
using Avatar;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIHaiDiLaoYueMediator : Mediator
{
    private GameTableProxy gameTableProxy;
    private List<int> hasSendIndex;

    public UIHaiDiLaoYueMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        hasSendIndex = new List<int>();

        // Runs after the panel destroys itself through ClosePanel.
        GetUIHaiDiLaoYue.OnShowJieSuanEndUICall = () =>
        {
            SendNotification("ShowJieSuanPanel");
        };

        GetUIHaiDiLaoYue.OnCardClickCall = () =>
        {
            SendNotification(UIHaiDiLaoYueNotification.ShowHaiDiLaoYueShop);
        };

        // A skip is a touchTile request with operation "skip" and no index.
        GetUIHaiDiLaoYue.OnBtnSkipCall = () =>
        {
            HaiDiLaoYueRequestData requestData = new HaiDiLaoYueRequestData();
            requestData.action = "touchTile";
            requestData.operation = "skip";
            SendNotification(UIHaiDiLaoYueNotification.SendRequest, requestData);
        };

        GetUIHaiDiLaoYue.OnBtnGetRewardCall = () =>
        {
            HaiDiLaoYueRequestData requestData = new HaiDiLaoYueRequestData();
            requestData.action = "getReward";

            SendNotification(UIHaiDiLaoYueNotification.SendRequest, requestData);
        };

        GetUIHaiDiLaoYue.OnClickMjCall = (index) =>
        {
            // canTouch comes from the proxy and is kept up to date by the base, result and bag
            // notifications below.
            if (gameTableProxy.GetGameTableData.canTouch)
            {
                // A click on an index that was already sent, or made while the reconnect helper
                // reports no success, is dropped silently.
                if (!hasSendIndex.Contains(index) &&
                    MonoSingleton<ReconnectHelper>.Instance.IsConnectSuccess)
                {
                    HaiDiLaoYueRequestData requestData = new HaiDiLaoYueRequestData();
                    requestData.action = "touchTile";
                    requestData.operation = "touch";
                    requestData.touchIndex = index;

                    SendNotification(UIHaiDiLaoYueNotification.SendRequest, requestData);
                    hasSendIndex.Add(index);

                    // This blocks further clicks until RefreshResultData clears the flag.
                    GetUIHaiDiLaoYue.isTouching = true;
                }
            }
            else
            {
                // The countdown stays paused until the tip is answered; the yes button also opens
                // the shop.
                GetUIHaiDiLaoYue.isPauseCountdown = true;

                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel",
                    new ShowTipsData()
                    {
                        isShowCloseBtn = true,
                        isStopEvent = true,
                        text = "您的海底捞月卡不足，请前往购买",
                        yesCallBack = () =>
                        {
                            GetUIHaiDiLaoYue.isPauseCountdown = false;
                            
                            SendNotification(UIHaiDiLaoYueNotification.ShowHaiDiLaoYueShop);
                        },
                        noCallBack = () => { GetUIHaiDiLaoYue.isPauseCountdown = false; }
                    }, UIManager.UIOpenAction.DestorySameLayer);
            }
        };

        // Asks for all tiles with reason "touch" after a success or "timeout" otherwise.
        GetUIHaiDiLaoYue.OnEndMoPaiCall = (isSuccess) =>
        {
            HaiDiLaoYueRequestData requestData = new HaiDiLaoYueRequestData();
            requestData.action = "allTile";

            if (isSuccess)
            {
                requestData.reason = "touch";
            }
            else
            {
                requestData.reason = "timeout";
            }

            SendNotification(UIHaiDiLaoYueNotification.SendRequest, requestData);
        };
    }

    /// <summary>
    /// This is null when the view component is not a UIHaiDiLaoYue.
    /// </summary>
    protected UIHaiDiLaoYue GetUIHaiDiLaoYue
    {
        get { return ViewComponent as UIHaiDiLaoYue; }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> listNotificationInterests = new List<string>();

        listNotificationInterests.Add(UIHaiDiLaoYueNotification.RefreshBaseData);
        listNotificationInterests.Add(UIHaiDiLaoYueNotification.RefreshResultData);
        listNotificationInterests.Add(UIHaiDiLaoYueNotification.ShowAllTile);
        listNotificationInterests.Add(UIHaiDiLaoYueNotification.GetReward);
        listNotificationInterests.Add(UIHaiDiLaoYueNotification.SetCountdownPause);
        listNotificationInterests.Add(UIHaiDiLaoYueNotification.ClosePanel);
        listNotificationInterests.Add("RefreshPersonCard");
        listNotificationInterests.Add("EndTableGame");

        return listNotificationInterests.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UIHaiDiLaoYueNotification.RefreshBaseData:
                HaiDiLaoYueBaseData data = notification.Body as HaiDiLaoYueBaseData;
                GetUIHaiDiLaoYue.RefreshBaseData(data);
                // The view is refreshed first, and then the proxy takes the new canTouch.
                gameTableProxy.GetGameTableData.canTouch = data.canTouch;

                break;
            
            case UIHaiDiLaoYueNotification.RefreshResultData:
                HaiDiLaoYueResultData resultData = notification.Body as HaiDiLaoYueResultData;
                gameTableProxy.GetGameTableData.canTouch = resultData.baseData.canTouch;
                GetUIHaiDiLaoYue.RefreshResultData(resultData);
                break;

            case UIHaiDiLaoYueNotification.ShowAllTile:
                GetUIHaiDiLaoYue.ShowLeftMj(notification.Body as List<int>);
                break;

            case UIHaiDiLaoYueNotification.SetCountdownPause:
                // The body must be a boxed bool, or this cast throws.
                GetUIHaiDiLaoYue.isPauseCountdown = (bool) notification.Body;
                break;

            case "RefreshPersonCard":
                BagData mBagData = (BagData) notification.Body;
                RefreshCardNum(mBagData);
                break;

            case UIHaiDiLaoYueNotification.ClosePanel:
            // Both close the panel through DestroyUI directly, so OnShowJieSuanEndUICall is not
            // invoked.
            case "EndTableGame":
                UIManager.DestroyUI(UIHaiDiLaoYue.Name);

                break;
        }
    }

    /// <summary>
    /// Uses the first bag entry with itemKindId 4520: it shows the count and sets canTouch to count
    /// &gt;= consume, so a count of 3 against a consume of 2 gives true and a count of 1 gives
    /// false. With no matching entry, nothing changes.
    /// </summary>
    private void RefreshCardNum(BagData bagData)
    {
        for (int i = 0; i < bagData.details.Count; i++)
        {
            if (bagData.details[i].itemKindId == 4520)
            {
                int num = bagData.details[i].itemNum;

                GetUIHaiDiLaoYue.leftIconText.Text = num.ToString();

                if (gameTableProxy.GetGameTableData.hdlyData != null)
                {
                    int consume = gameTableProxy.GetGameTableData.hdlyData.consume;

                    if (num >= consume)
                    {
                        gameTableProxy.GetGameTableData.canTouch = true;
                    }
                    else
                    {
                        gameTableProxy.GetGameTableData.canTouch = false;
                    }
                }
                else
                {
                    Debug.LogError("gameTableProxy.GetGameTableData.hdlyData is null");
                }

                // Only the first matching entry is used.
                return;
            }
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();

        // The click callback and the base, result and bag handlers read this proxy, so
        // registration fails fast when it is missing.
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new Exception("gameTableProxy is null");
        }
    }
}
