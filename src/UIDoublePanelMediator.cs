/*
 * Supplies UIDoublePanel with data and turns its button clicks into requests. On show it takes the
 * player's round score (total2v2DeltaCoin in 2v2 rooms, totalScore otherwise), draws the panel and
 * sends a "query" request. A RefreshDoublePanel notification then redraws the panel with the
 * remaining counts from its body. Video buttons open a reward ad whose close callback sends a
 * "double" request; card buttons send "SendShuangbeiBoapei". It also counts panels disposed
 * without any action press and, on the second such disposal, resets the count and calls
 * SaveClientPopMSBtnType.
 */
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class UIDoublePanelMediator : Mediator
{
    RoomProxy roomProxy;
    RoundResultProxy roundResultProxy;
    GameDataProxy gameDataProxy;
    TeachGuideProxy teachGuideProxy;
    RoleProxy roleProxy;
    /// <summary>
    /// The proxies fetched here are used by the callbacks bound in the constructor, which only run
    /// after registration.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            throw new System.Exception(" roomProxy is null");
        }

        roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
        if (roundResultProxy == null)
        {
            throw new System.Exception(" roundResultProxy is null");
        }

        gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        if (gameDataProxy == null)
        {
            throw new System.Exception(" gameDataProxy is null");
        }

        teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
        if (teachGuideProxy == null)
        {
            throw new System.Exception(" teachGuideProxy is null");
        }
    }

    /// <summary>
    /// Set to true by any of the four action callbacks and read when the panel is disposed.
    /// </summary>
    bool clickReward = false;

    public UIDoublePanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Example: the counter is 1 and the panel closes with no action, so it becomes 2, is
            // reset to 0 and saved. Any action press resets it to 0.
            GetUIDoublePanel.OnDisposeCallBack += () =>
            {
                //如果一直没点击任何按钮则累计没点击次数
                if (!clickReward)
                {
                    gameDataProxy.GetData.msNotClickTime += 1;
                    if (gameDataProxy.GetData.msNotClickTime == 2)
                    {
                        gameDataProxy.GetData.msNotClickTime = 0;
                        gameDataProxy.SaveClientPopMSBtnType();
                    }
                }
            };
            GetUIDoublePanel.OnShowCall = () =>
            {
                //面板显示的时候刷新数据
                if (roundResultProxy.GetSelfResultInfo != null && roomProxy.GetData != null && roomProxy.GetData.gameTypeData != null)
                {
                    long score = 0;
                    if (roomProxy.GetData.gameTypeData.is2v2Type())
                    {
                        score = roundResultProxy.GetSelfResultInfo.total2v2DeltaCoin;
                    }
                    else
                    {
                        score = roundResultProxy.GetSelfResultInfo.totalScore;
                    }
                    // This first draw passes remainNum 0 and ignores payToday. Since only score >
                    // 0 picks shuangbei, a score of 0 uses the mianpei layout.
                    GetUIDoublePanel.RefreshPanel(score, score > 0, gameDataProxy.GetData.CliPopMSBtnType == 1, 0);
                }
                if (roundResultProxy.GetSelfResultInfo == null)
                {
                    Debug.LogError("roundResultProxy.GetSelfResultInfo is null");
                }
                SendNotification("HallActivityCliCmd", new DoubleRequestArg("query",1));
            };
            GetUIDoublePanel.OnShowJieSuanEndUICall = () =>
            {
                //发送 显示 结算界面
                SendNotification("ShowJieSuanPanel");
            };
            GetUIDoublePanel.OnDoubleByVideoCall += () =>
            {
                gameDataProxy.GetData.msNotClickTime = 0;
                clickReward = true;
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(23003 + "");
                // The ad is keyed by the panel name; OnVideoCloseDouble, run when the ad closes,
                // sends the actual request.
                MonoSingleton<AdboxManager>.Instance.OpenRewardAd(UIDoublePanel.Name, OnVideoCloseDouble);
            };
            GetUIDoublePanel.OnDoubleByCardCall += () =>
            {
                gameDataProxy.GetData.msNotClickTime = 0;
                clickReward = true;
                // 1 stands for the shuangbei card and the mianpei callback below sends 0.
                SendNotification("SendShuangbeiBoapei", 1);
            };
            GetUIDoublePanel.OnMianpeiByVideoCall += () =>
            {
                gameDataProxy.GetData.msNotClickTime = 0;
                clickReward = true;
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(23002 + "");
                MonoSingleton<AdboxManager>.Instance.OpenRewardAd(UIDoublePanel.Name, OnVideoCloseMianpei);
            };
            GetUIDoublePanel.OnMianpeiByCardCall += () =>
            {
                gameDataProxy.GetData.msNotClickTime = 0;
                clickReward = true;
                SendNotification("SendShuangbeiBoapei", 0);
            };
        }

    }


    /// <summary>
    /// Sends a BI report, then a "double" request with 1; OnVideoCloseMianpei sends 0 instead.
    /// </summary>
    public void OnVideoCloseDouble(System.Object arg)
    {
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(23005 + "");
        SendNotification("HallActivityCliCmd", new DoubleRequestArg("double",1));
    }

    public void OnVideoCloseMianpei(System.Object arg)
    {
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(23004 + "");
        SendNotification("HallActivityCliCmd", new DoubleRequestArg("double", 0));
    }
    protected UIDoublePanel GetUIDoublePanel
    {
        get { return ViewComponent as UIDoublePanel; }
    }
    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("DestroyDoublePanel");
        ret.Add(UIDoubleNotificationDef.SetDoublePanelActive);
        ret.Add(UIDoubleNotificationDef.RefreshDoublePanel);
        return ret.ToArray();
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
           
            case "DestroyDoublePanel":
                {
                    GetUIDoublePanel.DestroyPanel();
                }
                break;
            // The body is a bool; UIDoubleCardResult sends false while its pop-up is shown and
            // true when it hides.
            case UIDoubleNotificationDef.SetDoublePanelActive:
                {
                    GetUIDoublePanel.SetPanelActive((bool)notification.Body);
                }
                break;
            // The body must be a VideoRemainCount. Example: score 500 uses doubleRemain, score
            // -200 uses mianpeiRemain, and 0 keeps remainNum 0 with the mianpei layout.
            case UIDoubleNotificationDef.RefreshDoublePanel:
                {
                    if (roundResultProxy.GetSelfResultInfo != null)
                    {
                        long score = 0;
                        if (roomProxy.GetData.gameTypeData.is2v2Type())
                        {
                            score = roundResultProxy.GetSelfResultInfo.total2v2DeltaCoin;
                        }
                        else
                        {
                            score = roundResultProxy.GetSelfResultInfo.totalScore;
                        }
                        int remainNum = 0;

                        VideoRemainCount data = (VideoRemainCount)notification.Body;

                        bool payToday = data.payToday;

                        if (score > 0)
                        {
                            remainNum = data.doubleRemain;
                        }
                        else if (score < 0)
                        {
                            remainNum = data.mianpeiRemain;
                        }

                        // The video button appears only if CliPopMSBtnType is 1 and payToday is
                        // false.
                        GetUIDoublePanel.RefreshPanel(score, score > 0, gameDataProxy.GetData.CliPopMSBtnType == 1 && !payToday, remainNum);
                    }
                    else
                    {
                        Debug.LogError("RefreshDoublePanel roundResultProxy.GetSelfResultInfo is null");
                    }
                }
                break;
                
        }
    }
}
