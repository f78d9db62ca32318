/*
 * Controls the results view UIFenXiang at the end of a round. Registration hides the table panels
 * and the 3D table, clears the "UI" sorting layer, and fills the view from the round result and
 * the player's seat data. It then sends a BI report and "happyBag". The constructor binds the
 * view's buttons: next, details and back restore the table panels and destroy UIFenXiang, and next
 * also leaves the table and starts another game or returns to the 2v2 room. A timer started on
 * show may display a hand hint, and share notifications update the share state.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using PureMVC.Core;

public class UIFengXiangMediator : Mediator
{
    public static string NAME = "UIFengXiangMediator";

    public class UIFengXiangNotification
    {
        public const string UIFengXiangRefreshTask = "UIFengXiangRefreshTask";
    }

    protected UIFenXiang GetUIFengXiang
    {
        get { return ViewComponent as UIFenXiang; }
    }

    GameTableProxy gameTableProxy;
    RoundResultProxy roundResultProxy;
    RoleProxy roleProxy;
    RoomProxy roomProxy;

    bool isFinish;//true完成 false未完成
    /// <summary>
    /// Kept so that OnDestroyCallBack can cancel a hint timer that has not fired yet.
    /// </summary>
    Timer timer;
    public UIFengXiangMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Cancels the pending timer so its callback cannot reach a destroyed view, then resets
            // the hand hint.
            GetUIFengXiang.OnDestroyCallBack += () =>
            {
                if (timer != null)
                {
                    timer.Cancel();
                }
                MonoSingleton<UIHandManager>.Instance.HandReset();
            };

            GetUIFengXiang.OnShowCallBack += () =>
            {
                // Fires once after 2 seconds and looks up the own seat by selfSeatId; a play count
                // of 20 or less shows the hint, while 21 does not.
                timer = Timer.Register(2f, () =>
                {
                    if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)//第20局之前
                    {
                        GetUIFengXiang.ShowHandPoint();
                    }
                });
            };

            GetUIFengXiang.OnBtnNextClickCall += () =>
            {
                var playTimes = gameTableProxy.GetSelfPlayerData.play_game_count;
                // Counts below 20 are reported with the next game's number, e.g. 7 sends "8" and
                // "next"; from 20 on, only the general report is sent.
                if (playTimes < 20)
                {
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(21021.ToString(), new List<string> { (playTimes+1).ToString(), "next" });
                }
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                // Only xueliu mode in a 2v2 room goes back to the hall scene; every other case
                // runs NextGame and then QuickStartCliSend.
                if (roundResultProxy.GetResultData.playMode == "xueliu")
                {
                    //双人还是三人继续
                    if (roomProxy.GetData.gameTypeData.is2v2Type())
                    {
                        NextGame();
                        SceneMgr.Instance.TransferToScene(SceneName.Hall, "Room2v2UI", null, true);
                        // The avatar animation type is set after the scene transfer has been
                        // requested.
                        ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>().GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                    }
                    else
                    {
                        NextGame();
                        SendNotification("QuickStartCliSend");
                    }
                }
                else
                {
                    NextGame();
                    SendNotification("QuickStartCliSend");
                }
            };
            GetUIFengXiang.OnBtnShareClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21028.ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });
                // The buttons are hidden before CaptureCamera and shown again after it returns.
                GetUIFengXiang.HideBtnOnSharePic();
                GameUtility.CaptureCamera(new GameUtility.ShareObj()
                {
                    isDaHu = true,
                    isShare = true,
                    title = "大胡分享图",
                    des = "清一色",
                    content = "清碰碰胡"
                });
                GetUIFengXiang.ReshowBtnOnSharePic();
            };
            GetUIFengXiang.OnXiangQingBtnClickCall += () =>
            {
                SendNotification("Show3DTable");
                UIManager.ShowUI("GameUIPanel");
                UIManager.ShowUI("UIGamePopPanel");
                UIManager.DestroyUI("UIFenXiang");
                // Unlike back, details sends no close notification and opens the game-end panel
                // from the two proxies.
                GameEndManager.ShowPanel(roundResultProxy, roomProxy);
            };

            GetUIFengXiang.OnBtnBackClickCall += () =>
            {
                Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                SendNotification("Show3DTable");
                UIManager.ShowUI("GameUIPanel");
                UIManager.ShowUI("UIGamePopPanel");
                UIManager.DestroyUI("UIFenXiang");

                SendNotification("EndGameUICloseClick");
            };
        }
    }

    /// <summary>
    /// Order: remove icons, send NextGame, LeaveTable and EndTableGame, restore the 3D table and
    /// panels, then destroy this view. Callers send their follow-up request after this returns.
    /// </summary>
    private void NextGame()
    {
        Singleton<GameTableMgr>.instance.RemoveOtherIcons();
        SendNotification("NextGame");
        SendNotification("LeaveTable");
        SendNotification("EndTableGame");
        SendNotification("Show3DTable");
        UIManager.ShowUI("GameUIPanel");
        UIManager.ShowUI("UIGamePopPanel");
        UIManager.DestroyUI("UIFenXiang");
    }

    public override void OnRegister()
    {
        base.OnRegister();

        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
        {
            throw new System.Exception(GameTableProxy.NAME + "is null");
        }

        roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
        if (roundResultProxy == null)
        {
            throw new System.Exception(RoundResultProxy.NAME + "is null");
        }

        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        if (roleProxy == null)
        {
            throw new System.Exception(" roleProxy is null");
        }

        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            throw new System.Exception(" roomProxy is null");
        }

        // The table panels are hidden and the "UI" layer cleared before the view is filled, so
        // this view is shown without them.
        UIManager.HideUI("GameUIPanel");

        UIManager.HideUI("UIGamePopPanel");
        UIManager.DestroyAllUIInSortingLayer("UI");
        SendNotification("Hide3DTable");

        //结算分，底分，连输
        if (roomProxy.GetData.gameTypeData.is2v2Type())
        {
            // 2v2 rooms use RefreshFanUI and other rooms use RefreshUI, both with the same three
            // inputs.
            GetUIFengXiang.RefreshFanUI(roundResultProxy.GetSelfResultInfo, gameTableProxy.GetSelfPlayerData, gameTableProxy.GetGameTableData.liuShuiData);
        }
        else
        {
            GetUIFengXiang.RefreshUI(roundResultProxy.GetSelfResultInfo, gameTableProxy.GetSelfPlayerData, gameTableProxy.GetGameTableData.liuShuiData);
        }

        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21027.ToString(), new List<string> { roleProxy.GetData.isNewUser.ToString() });

        TaskGetRewardData data = new TaskGetRewardData();
        data.action = "ui";
        SendNotification("happyBag", data);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("native_share_success");
        ret.Add(UIFengXiangNotification.UIFengXiangRefreshTask);
        return ret.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            // The body is a List<RefreshTaskData> of which only element 0 is read; status 2 means
            // finished. An empty or missing list throws, and an unfinished status changes nothing.
            case UIFengXiangNotification.UIFengXiangRefreshTask:
                {
                    System.Collections.Generic.List<RefreshTaskData> refrushTaskData = notification.Body as System.Collections.Generic.List<RefreshTaskData>;
                    isFinish = refrushTaskData[0].taskCompleteDetail.status == 2 ? true : false;
                    if (isFinish)
                    {
                        GetUIFengXiang.FinishShareRefresh();
                    }
                }
                break;
            // Marks the share as done and stores the ids of the first DaHuShareTask entry from
            // TaskProxy; an empty list throws here.
            case "native_share_success":
                {
                    GetUIFengXiang.FinishShareRefresh();

                    roundResultProxy.IsDaHuShareSuccess = true;
                    List<KindIdData> data = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>().GetKindDataListByType(TaskModuleType.DaHuShareTask.ToString());
                    roundResultProxy.ShareKindID = data[0].kindId;
                    roundResultProxy.ShareTaskID = data[0].taskId;
                }
                break;
        }
    }
}
