/*
 * Connects the end-of-round settlement view to the rest of the game. The constructor fills the
 * view's callback slots with handlers that read proxies inherited from the base mediator, send
 * notifications and post BI reports. OnRegister fills the view from the round result once the
 * mediator is registered, and HandleNotification reacts to a fixed set of notifications. The
 * next-game button and the laizi purchase panel both end in ReqStartGame, which tears the
 * settlement down and asks for a quick start. Handlers are only attached when a view component is
 * passed in, since every callback goes through GetUI.
 */
using PureMVC.Patterns.Mediator;
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class UIGameEndMediator : UIBaseGameEndMediator
{
    public new const string NAME = "UIGameEndMediator";

    public UIGameEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Without a view there is nothing to wire, and GetUI would be null, so each assignment
        // below would throw.
        if (viewComponent != null)
        {
            // Lets the view read the limited-time bag's remaining seconds from the game data proxy
            // whenever it needs them.
            GetUI.OnGetLeftTimeSeconds = () => gameDataProxy.GetData.LimitTimeBagLeftSecond;
            GetUI.OnBtnLimitTimeBagClickCall = () =>
            {
                var giftProxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;

                // -1 marks no active limited-time bag, the same test OnRegister uses to set the
                // bag state. The charge request is only sent when a bag exists and its tips data
                // is present, and isShow is set on that tips object before it travels as the
                // notification body.
                if (gameDataProxy.GetData.LimitTimeBagLeftSecond != -1 && giftProxy.GetGiftBagData.limitTimeGiftBagTips != null)
                {
                    giftProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
                    SendNotification("ChargeCommand",
                        giftProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
                }
            };

            // Runs each time the view reports being shown. For the player's own seat, a play count
            // of 0 posts a BI report and any count up to 20 shows the hand pointer, so a first
            // game (count 0) gets both.
            GetUI.onShowCall += () =>
            {
                if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
                {
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(19994 + "");
                }
                if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)
                {
                    GetUI.ShowHandPoint();
                }
                // The save animation plays once: the proxy flag is set before the notification,
                // and this mediator handles ShowSaveAnimInEndUI itself, so a later show skips it.
                // It is also skipped in friend rooms and when no coins were added.
                if (juBaoPenProxy.GetData.saveCoinDifferent > 0 && !juBaoPenProxy.IsAlreadyShowEndAnim &&
                    !roomProxy.GetData.IsFriendRoomType())
                {
                    juBaoPenProxy.IsAlreadyShowEndAnim = true;
                    SendNotification("ShowSaveAnimInEndUI", juBaoPenProxy.GetData);
                }

                // The laizi gift entry is set on every show. It is visible only in the two
                // xueliuhongzhong modes when the selected room is a laizi room, and hidden
                // otherwise.
                var showLaiziGift = false;
                if ((roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6" ||
                    roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong"))
                {
                    if (roomProxy.GetData.IsXlhzLixLaiziRoom(roomProxy.GetData.selectRoomId))
                    {
                        showLaiziGift = true;
                    }
                }

                this.GetUI.laizi_libao.gameObject.SetActive(showLaiziGift);
            };

            GetUI.onBtnNextGameClickCall += () =>
            {
                // Only the xueliuhongzhong6 mode checks laizi stock. With laizi in use and a count
                // of 0, the purchase panel opens instead of the next game starting.
                if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6")
                {
                    bool usingLaizi = gameDataProxy.GetData.IsUseLaizi;
                    int laizi_count = roleProxy.GetData.HongZhongLaiziCount;
                    if (usingLaizi && laizi_count == 0)
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                        // All three panel outcomes end in ReqStartGame, so the next game starts
                        // whether the panel is closed or a purchase succeeds or fails. The buy
                        // paths destroy the panel first.
                        LaiziCardParam param = new LaiziCardParam();
                        param.closeCall = () =>
                        {
                            ReqStartGame();

                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                        };
                        param.buySuccessCall = () =>
                        {
                            UIManager.DestroyUI("UILaiziPanel");
                            ReqStartGame();

                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                        };
                        param.buyFailCall = () =>
                        {
                            UIManager.DestroyUI("UILaiziPanel");
                            ReqStartGame();

                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                        };
                        ApplicationFacade.Instance.CreateUIHandle("UILaiziPanel", param, UIManager.UIOpenAction.DestorySameLayer, false);

                        // Returning here leaves starting the game to the panel callbacks.
                        return;
                    }

                    ReqStartGame();

                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                }
                else
                {
                    ReqStartGame();

                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
                }
            };

            GetUI.onBtnChangeOpponentClickCall += () =>
            {
                // Within the first 20 games a report carries the upcoming game's number and the
                // change action; for example, a count of 5 sends "6".
                var play_game_count = gameTableProxy.GetSelfPlayerData.play_game_count;
                if (play_game_count < 20)
                {
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(21021.ToString(), new List<string>() { (play_game_count + 1).ToString(), "change" });
                }
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21015.ToString());

                Singleton<GameTableMgr>.instance.RemoveOtherIcons();// 处理牌桌上头像和气泡动画，这是继续游戏必要的
                SendNotification("NextGame");// 将游戏结束界面要清理的全清理
                SendNotification("LeaveTable");// 换人之前要发退出桌子
                SendNotification("EndTableGame");// 关掉游戏结束界面
                SendNotification("EndGameUIDestory");//销毁小结算界面

                SendNotification("QuickStartCliSend");// 发送快速开始请求
            };

            // Back removes table icons, destroys this settlement view and transfers to the hall
            // room with the RoomRight room type.
            GetUI.onBackEndClickCall += () =>
            {
                Singleton<GameTableMgr>.instance.RemoveOtherIcons();// 处理牌桌上头像和气泡动画，这是继续游戏必要的
                SendNotification("EndGameUIDestory");

                SendNotification("TransferToHallRoom", RoomUI.RoomType.RoomRight);
            };

            // The two settlement buttons share one notification. The body is 0 for baopei and 1
            // for shuangbei, and it is sent after the hand guide is reset.
            GetUI.baopeiClickCall += () =>
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
                SendNotification("SendShuangbeiBoapei", 0);
            };

            GetUI.shuangbeiClickCall += () =>
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
                SendNotification("SendShuangbeiBoapei", 1);
            };

            GetUI.ShowShuangbeiBtnCall += totalScore =>
            {
                var useShuangbeiOrBaopei = gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].use_win_lose_item;

                // The sign of the total picks shuangbei (zero or more) or baopei, but isShow is
                // passed as false, so the button is hidden on every call.
                GetUI.SetShuangBeiBaopei(totalScore >= 0, false);
            };

            GetUI.onBtnCloseClickCall += () =>
            {
                // Friend rooms send BackInFriendRoomEndUI only. Other rooms clear table icons and
                // destroy the settlement before announcing the close.
                if (roomProxy.GetData.IsFriendRoomType())
                {
                    SendNotification("BackInFriendRoomEndUI");
                }
                else
                {
                    Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                    ApplicationFacade.Instance.SendNotification("EndGameUIDestory");
                    ApplicationFacade.Instance.SendNotification("EndGameUICloseClick");
                }
            };
        }
    }

    /// <summary>
    /// Null when the view component is missing or is not a UIGameEndUI.
    /// </summary>
    protected UIGameEndUI GetUI => ViewComponent as UIGameEndUI;

    public override void OnRegister()
    {
        base.OnRegister();

        // The bag state is on unless the remaining seconds hold the -1 sentinel.
        GetUI.UpdateLimitTimeGiftBagState(!(gameDataProxy.GetData.LimitTimeBagLeftSecond == -1));
        if (!roomProxy.GetData.IsFriendRoomType())
        {
            // Child modules are only attached outside friend rooms.
            GetUI.RegisterChildModule();
        }

        // A copy of the worn avatar item is handed to the view; it stays null when nothing is
        // worn.
        BagDetail bagDetail = null;
        if (roleProxy.GetData.wearingAvatarData != null)
        {
            bagDetail = new BagDetail()
            {
                itemId = roleProxy.GetData.wearingAvatarData.itemId,
                itemKindId = roleProxy.GetData.wearingAvatarData.itemKindId,
                itemNum = roleProxy.GetData.wearingAvatarData.itemNum,
                time = roleProxy.GetData.wearingAvatarData.time
            };
        }

        GetUI.RefreshUI(roundResultProxy.GetResultData, gameTableProxy, gameTableProxy.GetGameTableData.max_fan, bagDetail);
        // After the view is filled, the game info request carries the user id and the in-game
        // panel is hidden. EndGameUIDestory shows it again.
        SendNotification("Send_game_info", accountProxy.GetData.userId);
        SendNotification("HideGameUIPanel");
    }

    /// <summary>
    /// Sets the avatar animation type for the return to the main UI, then moves to the Hall scene.
    /// A missing role proxy or avatar only logs an error, and the scene transfer still happens.
    /// </summary>
    private void OutToMainUI()
    {
        Singleton<GameTableMgr>.instance.RemoveOtherIcons();

        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            Debug.LogError("roleProxy is null");
        }
        else if (roleProxy.GetData.wearingAvatarData == null)
        {
            Debug.LogError("wearingAvatarData is null");
        }
        else
        {
            roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
        }

        SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI", null, true);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Each name here routes to a case in HandleNotification; a name left out of this list never
    /// reaches it.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        return new List<string>()
        {
            "UIEndGameResetHand", "EndGameUIDestory", "ShowSaveAnimInEndUI", "RefreshTableShuiPian",
            "HideGameEndUIBtn", "OutToMainUI",
        }.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "UIEndGameResetHand":
                GetUI.ShowHandPoint();
                break;
            case "EndGameUIDestory":
                // Restores the in-game panel hidden in OnRegister before the view is destroyed.
                ApplicationFacade.Instance.SendNotification("ShowGameUIPanel");
                UIManager.DestroyUI(UIGameEndUI.Name);
                break;
            case "ShowSaveAnimInEndUI":
                GetUI.ShowIncreaseAnim(() =>
                {
                    SendNotification("ShowEnterBtnIncreaseAnim");
                });
                break;
            case "RefreshTableShuiPian":
                GetUI.RefreshSuiPian();
                break;
            case "HideGameEndUIBtn":
                GetUI.HideBlackAndNextBtn();
                break;
            case "OutToMainUI":
                // Destroys the settlement view without restoring the game panel, unlike
                // EndGameUIDestory.
                UIManager.DestroyUI(UIGameEndUI.Name);
                break;
        }
    }

    /// <summary>
    /// Shared by every next-game path. The self-player check guards only the game-count report, and
    /// the rest always runs. Cleanup happens in the commented order, and the view is destroyed
    /// before the quick start is sent. Friend rooms also get the ready button shown.
    /// </summary>
    private void ReqStartGame()
    {
        if (gameTableProxy.GetSelfPlayerData != null)
        {
            var play_game_count = gameTableProxy.GetSelfPlayerData.play_game_count;
            if (play_game_count < 20)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21021.ToString(), new List<string>() { (play_game_count + 1).ToString(), "next" });
            }
        }
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());

        Singleton<GameTableMgr>.instance.RemoveOtherIcons();// 处理牌桌上头像和气泡动画，这是继续游戏必要的
        SendNotification("NextGame");// 将游戏结束界面要清理的全清理
        SendNotification("EndTableGame");// 关掉游戏结束界面
        SendNotification("ShowGameUIPanel");//展示游戏面板
        UIManager.DestroyUI(UIGameEndUI.Name);
        SendNotification("QuickStartCliSend");// 发送快速开始请求

        if (roomProxy.GetData.IsFriendRoomType())
        {
            SendNotification("ShowReadyBtn", true);
        }
    }
}
