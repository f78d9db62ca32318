/*
 * Connects the main Jubaopen panel to the rest of the game through PureMVC notifications. The
 * constructor hooks the panel's events (close, rule, get-more, normal award, ad-backed award,
 * refresh request) to notifications. OnRegister then fetches the proxies, queries fresh data and
 * shows any cached data. Incoming notifications refresh the numbers, start the award flow, animate
 * increases or destroy the panel. The award choice is stored in isDoubleGet when a button is
 * pressed and read only when ZaJinZhuEnd arrives, so those two steps share that field.
 */
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using PureMVC.Interfaces;
using DG.Tweening;
using System;

public class UIJubaopenMediator : Mediator
{
    public static string NAME = "UIJubaopenMediator";
    private RoleProxy roleProxy;
    private JuBaoPenProxy jubaopenProxy;
    private GameTableProxy gameTableProxy = null;
    /// <summary>
    /// Set to false by the normal award button and to true by the extra, ad-backed one, then sent
    /// with GetAwardJubaopenMessage when ZaJinZhuEnd arrives.
    /// </summary>
    bool isDoubleGet = false;
    public UIJubaopenMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Without a view component, no panel events are hooked and ChangeWhenGameEndVisible is not
        // run.
        if (viewComponent != null)
        {
            GetUIPanel.OnBtnCloseCall += () =>
            {
                // Close clicks are ignored while the panel is in its award display state.
                if (GetUIPanel.isShowingGetAwardState)
                {
                    return;
                }
                ClosePanel();
            };
            GetUIPanel.OnShowCall += () =>
            {
            };
            //点击查看更多
            GetUIPanel.OnBtnOpenGetMoreCall += () =>
            {
                SendNotification("ShowJuBaoPenGetMorePanel", null);
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("23303");
            };
            //点击查看规则
            GetUIPanel.OnBtnOpenRuleCall += () =>
            {
                SendNotification("ShowJuBaoPenRulePanel");
            };
            //点击基础领取
            GetUIPanel.OnGetNormalAwardCall += () =>
            {
                this.isDoubleGet = false;
                // The number in the big centre text is passed as the body of ShowZaJinZhuPanel.
                SendNotification("ShowZaJinZhuPanel", GetUIPanel.centerBigGetTextText.Text);
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("23306");
            };
            //点击额外领取
            GetUIPanel.OnGetOtherAwardCall += () =>
            {
                // Set before the ad opens, so the flag is already true by the time the ad callback
                // opens the ZaJinZhu panel and its end notification comes back.
                this.isDoubleGet = true;

                #region  看激励视频
                //调起广告
                MonoSingleton<AdboxManager>.Instance.OpenRewardAd("UIJubaopenPanel", obj =>
                {
                    //领取奖励
                    SendNotification("ShowZaJinZhuPanel", GetUIPanel.centerBigGetTextText.Text);
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport("23307");
                });
                #endregion
            };
            //请求更新卷包UI
            GetUIPanel.OnReqRefreshCall += () =>
            {
                // The query is sent, but the UI is refreshed from what the proxy holds right now,
                // not from the query's reply.
                RequestJuBaoPenInfo();

                if (jubaopenProxy != null)
                {
                    var jubaopenData = jubaopenProxy.GetData;
                    RefreshUI(jubaopenData);
                }
                else
                {
                     // Reached only while jubaopenProxy is still unset, that is, before OnRegister
                     // has run InitData.
                     GetUIPanel.SetWithoutAwardState();
                }
            };
            // Runs once, at construction.
            ChangeWhenGameEndVisible();
        }
    }
    void ClosePanel()
    {
        if (GetUIPanel.startEndParam != null)
        {
            // endCall runs before the panel is hidden and destroyed.
            GetUIPanel.startEndParam.endCall?.Invoke();
        }
        GetUIPanel.Hide();
        UIManager.DestroyUI("UIJubaopenPanel", true);
        // After the panel is destroyed, a data command and a fresh Jubaopen query are sent.
        SendNotification("game_dataCliCmd", null);
        RequestJuBaoPenInfo();
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            var isCanGetReward = GetUIPanel.startEndParam.isCanGetReward;
        }
    }

    protected UIJubaopenPanel GetUIPanel
    {
        get { return ViewComponent as UIJubaopenPanel; }
    }

    /// <summary>
    /// Only these names reach HandleNotification, so a new case there also needs its name added
    /// here.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();

        notificationList.Add("RefreshJuBaoPen");  //刷新卷宝UI
        notificationList.Add("StartGetAward");  //开始领取奖励
        notificationList.Add("ReconnectSuccess"); //重连成功
        notificationList.Add("NotifyShowIncreateAnim"); //展示增加动画
        notificationList.Add("TableGameStartUp");  //开局
        notificationList.Add("ShowBuyHorseResult");  //收到别人购买奖池区的通知
        notificationList.Add("ZaJinZhuEnd");
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "ZaJinZhuEnd":
                {
                    // Ends the award flow started by an award button and reports whether the
                    // extra, ad-backed reward was chosen.
                    SendNotification("GetAwardJubaopenMessage", this.isDoubleGet);
                }
                break;
            case "RefreshJuBaoPen":
                {
                    //刷新信息
                    JuBaoPenData jubaopenData = notification.Body as JuBaoPenData;
                    RefreshUI(jubaopenData);
                }
                break;
            case "StartGetAward": //开始领取
                JuBaoPenData jubaopenAwardData = notification.Body as JuBaoPenData;
                // ClosePanel is handed to the panel as the callback for this award.
                GetUIPanel.StartReviceAward(jubaopenAwardData, ClosePanel);
                break;
          
            case "ReconnectSuccess":
                RequestJuBaoPenInfo();
                break;
            //开启卷包增加动画
            case "NotifyShowIncreateAnim":
                JuBaoPenIncreaseData increaseData = notification.Body as JuBaoPenIncreaseData;
                if (increaseData != null)
                {
                    if (jubaopenProxy != null)
                    {
                        var jubaopenData = jubaopenProxy.GetData;
                        if (jubaopenData != null)
                        {
                            //领取之后存入全部，领取前存当前
                            if (jubaopenData.isgetReward)
                            {
                                increaseData.finalAward = jubaopenData.todayReceiveCoin;
                                increaseData.increaseAward = 0;
                            }
                            else
                            {
                                var finalAward = jubaopenData.todaySaveCoin < jubaopenData.basinPeak ? jubaopenData.todaySaveCoin : jubaopenData.basinPeak;
                                increaseData.finalAward = finalAward;
                            }
                            increaseData.finalPeak = jubaopenData.basinPeak;
                            increaseData.finalPercents = jubaopenData.todaySavePercent;
                            increaseData.finalSave = jubaopenData.todaySaveCoin;
                            GetUIPanel.ShowGetAwardNumberJump(increaseData, true);
                        }
                        else
                        {
                            Debug.LogError("jubaopenData == null");
                        }
                    }
                    else
                    {
                        Debug.LogError("jubaopenProxy == null");
                    }
                }
                else
                {
                    Debug.LogError("NotifyShowIncreateAnim DATA = null");
                }
                break;
            //桌子开始游戏
            case "TableGameStartUp":
                //游戏开始隐藏更多->公共场景除外

                if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                {
                    // In the Game scene, the more button is hidden once the table starts.
                    GetUIPanel.SetMoreBtnState(false);
                }
                break;
            case "ShowBuyHorseResult":
                // Destroys the panel directly, without ClosePanel, so endCall and the follow-up
                // query are not run.
                UIManager.DestroyUI("UIJubaopenPanel", true);
                break;
            default: break;
        }
    }

    #region implements
    public override void OnRegister()
    {
        base.OnRegister();
        // InitData must come first: it throws when a proxy is missing and sets the fields used
        // below.
        InitData();
        var isGameScene = SceneMgr.Instance.CurrentSceneName == SceneName.Game;
        GetUIPanel.isGameScene = isGameScene;
        GetUIPanel.RegisterChildPanel(isGameScene);
        QueryJubaopenParam param = new QueryJubaopenParam();
        param.getNewbeeCard = true;
        SendNotification("QueryJubaopenMessage", param);
        if (jubaopenProxy != null && jubaopenProxy.GetData != null)
        {
            RefreshUI(jubaopenProxy.GetData);
        }
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            // In the Game scene, the more button is hidden while the table state is Playing.
            GetUIPanel.SetMoreBtnState(gameTableProxy.GetGameTableData.tableState == TableState.Playing ? false : true);
        }
        else
        {
            // In other scenes, the more button is hidden when the panel was opened from the
            // enter-room entry.
            GetUIPanel.SetMoreBtnState(!GetUIPanel.startEndParam.isShowFromEnterRoom);
        }
    }

    private void InitData()
    {
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {

            throw new System.Exception("RoleProxyis null.");
        }
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
        {
            throw new System.Exception(JuBaoPenProxy.NAME + "is null.");
        }
        //跳转到游戏场景代理
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameTableProxy == null)
            {
                throw new System.Exception(GameTableProxy.NAME + "is null,please check it!");
            }
        }
    }

    #endregion
    private void RefreshUI(JuBaoPenData data)
    {
        if (data == null)
        {
            Debug.LogError("jubaopen RefreshUI jubaopenData = null");
            return;
        }

        // Refreshes that arrive while the award animation plays are dropped.
        if(GetUIPanel.isPlayingGetAwardAnim)
        {
            return;
        }
        GetUIPanel.RefreshJuBaoPenUI(data);

        JuBaoPenIncreaseData jubaopenIncreaseData = new JuBaoPenIncreaseData();

        jubaopenIncreaseData.finalPercents = data.todaySavePercent;
        // The increase is measured against the last displayed value and clamped at zero: 30
        // against a last value of 25 gives 5, and 20 against 25 gives 0.
        jubaopenIncreaseData.increasePercent = (data.todaySavePercent - GetUIPanel.addProportionLastNum) > 0 ? (data.todaySavePercent - GetUIPanel.addProportionLastNum) : 0;

        jubaopenIncreaseData.finalPeak = data.basinPeak;
        jubaopenIncreaseData.increasePeak = (data.basinPeak - GetUIPanel.maxCanGetLastNum) > 0 ? (data.basinPeak - GetUIPanel.maxCanGetLastNum) : 0;

        if (data.isgetReward)
        {
            jubaopenIncreaseData.finalAward = data.todayReceiveCoin;
            jubaopenIncreaseData.increaseAward = 0;
            jubaopenIncreaseData.finalSave = data.todaySaveCoin;
        }
        else
        {
            jubaopenIncreaseData.finalSave = data.todaySaveCoin;
            var finalAward = data.todaySaveCoin < data.basinPeak ? data.todaySaveCoin : data.basinPeak;
            jubaopenIncreaseData.finalAward = finalAward;

            // With a capped award of 500 and 350 last shown, the increase is 150.
            jubaopenIncreaseData.increaseAward = (finalAward - GetUIPanel.awardTextLastNum) > 0 ? (finalAward - GetUIPanel.awardTextLastNum) : 0;
        }
        // Passes the panel's current isFirstJum, then sets it to true so every later refresh
        // passes true.
        GetUIPanel.ShowGetAwardNumberJump(jubaopenIncreaseData, GetUIPanel.isFirstJum);

        GetUIPanel.isFirstJum = true;
    }

   

    /// <summary>
    /// Sends the same query as OnRegister, with getNewbeeCard set.
    /// </summary>
    private void RequestJuBaoPenInfo()
    {
        QueryJubaopenParam param = new QueryJubaopenParam();
        param.getNewbeeCard = true;
        SendNotification("QueryJubaopenMessage", param);
    }
    /// <summary>
    /// 设置战绩页是否显示在结束动画之前
    /// </summary>
    void ChangeWhenGameEndVisible()
    {
        if (GameEndManager.IsAnyGameEndPanelVisible())
        {
            // Moves the top canvas onto the "End" layer at order 1000 and shifts it by -1500 on
            // local z. The shift is added, not assigned, so each call moves it further.
            GetUIPanel.CanvasTop.sortingLayerName = "End";
            GetUIPanel.CanvasTop.sortingOrder = 1000;
            GetUIPanel.CanvasTop.transform.localPosition += new Vector3(0, 0, -1500);
        }
    }
}
/// <summary>
/// Options for one showing of the panel: endCall is run by ClosePanel, isShowFromEnterRoom hides
/// the more button outside the Game scene, and isCanGetReward is read on close in the Game scene.
/// </summary>
public class JuBaoPenStartEndParam
{
    public System.Action endCall;
    public bool isShowFromEnterRoom = false; //从进房间入口进的页面，默认FALSE
    public bool isCanGetReward = true;
}
