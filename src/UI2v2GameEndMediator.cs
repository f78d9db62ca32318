/*
 * Mediator for the two-versus-two result panel. It wires the panel's callbacks in the constructor
 * and fills the panel with round data when registered. The handlers read proxies that the base
 * class fills in OnRegister, so they must not fire before registration. OnRegister runs the base
 * proxy setup first, then sets the limited-time bag icon, creates the child module, hides the game
 * UI and passes result, player and detail data to the panel. It listens for "ShowSaveAnimInEndUI",
 * which its own onShowCall handler sends, and answers by playing the panel's increase animation.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns.Facade;
using PureMVC.Patterns.Proxy;
using PureMVC.Patterns.Mediator;

public class UI2v2GameEndMediator : UIBaseGameEndMediator
{
	/// <summary>
	/// The panel registers this mediator under this constant, and GameEndManager looks it up by the
	/// same constant.
	/// </summary>
	new public const string NAME = "UI2v2GameEndMediator";

	public UI2v2GameEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		if (viewComponent != null)
		{
			// The lambda reads gameDataProxy each time it is called, not when it is created, so it
			// sees the value set later in OnRegister.
			GetUI.OnGetLeftTimeSeconds = () =>
			{
				return gameDataProxy.GetData.LimitTimeBagLeftSecond;
			};
			//点击倒计时图标回调
			GetUI.OnBtnLimitTimeBagClickCall = () =>
			{
				GiftBagProxy giftBagProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
				// -1 is the value treated as "no bag" both here and in OnRegister. The tips object
				// is flagged isShow before it is sent with "ChargeCommand".
				if (gameDataProxy.GetData.LimitTimeBagLeftSecond != -1
				 && giftBagProxy.GetGiftBagData.limitTimeGiftBagTips != null)
				{
					giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
					SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
				}
			};

			GetUI.onShowCall += () =>
			{
				//显示锁豆增加
				if (juBaoPenProxy.GetData.saveCoinDifferent > 0 && !juBaoPenProxy.IsAlreadyShowEndAnim)
				{
					juBaoPenProxy.IsAlreadyShowEndAnim = true;
					SendNotification("ShowSaveAnimInEndUI", juBaoPenProxy.GetData);
				}

				// Shows the hand pointer only while the local seat's play_game_count is 20 or
				// less. For example, 20 shows it and 21 does not.
				if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)
				{
					GetUI.ShowHandPoint();
				}
			};

			//关闭按钮回调
			GetUI.onBtnCloseClickCall += () =>
			{
				Singleton<GameTableMgr>.instance.RemoveOtherIcons();
				SendNotification("ShowGameUIPanel");
				UIManager.DestroyUI("UI2v2GameEndUI");
				SendNotification("EndGameUICloseClick");
			};
			//更换对手按钮回调
			GetUI.onBtnChangeOpponentClickCall += () =>
			{
				// This handler and the next-game handler run the same steps and differ only in the
				// reported id. Both send "NextGame" and "EndTableGame" before destroying the panel
				// and moving to the Hall scene with "Room2v2UI".
				Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                SendNotification ("NextGame" );
                SendNotification ("EndTableGame" );
                SendNotification("ShowGameUIPanel");
				UIManager.DestroyUI("UI2v2GameEndUI");
				SceneMgr.Instance.TransferToScene(SceneName.Hall, "Room2v2UI");
				//大厅二人局捏脸换装动作
				RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
				roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
				MonoSingleton<TalnotiaSDK>.Instance.BIReport(21015.ToString());
			};

			//再来一局按钮回调
			GetUI.onBtnNextGameClickCall += () =>
			{
				gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
				Singleton<GameTableMgr>.instance.RemoveOtherIcons();
				SendNotification("NextGame");
                SendNotification ("EndTableGame" );
                SendNotification("ShowGameUIPanel");
				UIManager.DestroyUI("UI2v2GameEndUI");
				SceneMgr.Instance.TransferToScene(SceneName.Hall, "Room2v2UI");
				//大厅二人局捏脸换装动作
				RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
				roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
				MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
			};
		}
	}

	protected UI2v2GameEndUI GetUI
	{
		get { return ViewComponent as UI2v2GameEndUI; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

		// The flag is true for any LimitTimeBagLeftSecond other than -1.
		GetUI.UpdateLimitTimeGiftBagState(!(gameDataProxy.GetData.LimitTimeBagLeftSecond == -1));
		GetUI.RegisterChildModule();


		SendNotification("Send_game_info", accountProxy.GetData.userId);
		SendNotification("HideGameUIPanel");
		// The per-player coin cap is base_chip times max_fan_2v2. For example, base_chip 100 and
		// max_fan_2v2 8 give 800.
		long resultFanCoinCount = gameTableProxy.GetGameTableData.base_chip * gameTableProxy.GetGameTableData.max_fan_2v2;
		GetUI.RefreshTopInfo(roundResultProxy.GetResultData, gameTableProxy.GetGameTableData.max_fan_2v2);
		GetUI.RefreshEndGameDetail(roundResultProxy.GetResultData, gameTableProxy.playerDatasList, gameTableProxy.GetGameTableData.liuShuiData.detailDes, resultFanCoinCount);
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> notificationList = new List<string>();
		notificationList.Add("ShowSaveAnimInEndUI");
		return notificationList.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		string key = notification.Name;
		if (key == "ShowSaveAnimInEndUI")
		{
			GetUI.ShowIncreaseAnim(() =>
			{
				SendNotification("ShowEnterBtnIncreaseAnim");
			});
		}
	}
}
