/*
 * Routes hand-gesture notifications to HandPanel. "HandInit" passes the player list on.
 * "HandAction" sets isBoy from the avatar of the seat in GameTableProxy, then sends the gesture to
 * one panel method chosen by its ActionType. "UnRegisterAllAnimCallBack" is forwarded unchanged.
 * The mediator cannot register without GameTableProxy.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class HandMediator : Mediator
{
	public static string NAME = "HandPanelMediator";

	public GameTableProxy gameTableProxy;

	protected HandPanel GetHandPanel => base.ViewComponent as HandPanel;

	public HandMediator(string mediatorName, object viewComponent = null)
		: base(mediatorName, viewComponent)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// The proxy must exist before any "HandAction", because that case reads its seat
		// dictionary.
		gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		if (gameTableProxy == null)
		{
			throw new Exception("GameTableProxy is null");
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public void ActionRoute(HandGesData gesData)
	{
		// Action types not listed here do nothing; PlayBirdTile is handled by ZhaniaoChuPai.
		switch (gesData.ActionType)
		{
		case HandActionType.RollDice:
			GetHandPanel.HandDice(gesData);
			break;
		case HandActionType.HeCha:
			GetHandPanel.HandHeCha(gesData);
			break;
		case HandActionType.FenNu:
			GetHandPanel.HandFenNu(gesData);
			break;
		case HandActionType.DianZan:
			GetHandPanel.HandDianZan(gesData);
			break;
		case HandActionType.CuiPai:
			GetHandPanel.HandCuiPai(gesData);
			break;
		case HandActionType.ChuPai:
			GetHandPanel.ChuPai(gesData);
			break;
		case HandActionType.ChaPai:
			GetHandPanel.ChaPai(gesData);
			break;
		case HandActionType.HuPai:
			GetHandPanel.HuPai(gesData);
			break;
		case HandActionType.BuFlowers:
			GetHandPanel.BuFlowers(gesData);
			break;
		case HandActionType.GangPai:
			GetHandPanel.GangPai(gesData);
			break;
		case HandActionType.MoPai:
			GetHandPanel.MoPai(gesData);
			break;
		case HandActionType.EndTuiPai:
			GetHandPanel.EndTuiPai(gesData);
			break;
		case HandActionType.TuiPai:
			GetHandPanel.TuiPai(gesData);
			break;
		case HandActionType.HSZPut:
			GetHandPanel.HSZPut(gesData);
			break;
		case HandActionType.BuGang:
			GetHandPanel.BuGang(gesData);
			break;
		case HandActionType.MaiMa:
			GetHandPanel.MaiMa(gesData);
			break;
		case HandActionType.PlayBirdTile:
			GetHandPanel.ZhaniaoChuPai(gesData);
			break;
		}
	}

	public override string[] ListNotificationInterests()
	{
		return new List<string>
		{
			"HandInit",
			"HandAction",
			"UnRegisterAllAnimCallBack"
		}.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "HandInit":
			GetHandPanel.InitData(notification.Body as List<HandPlayerData>);
			break;
		case "HandAction":
		{
			HandGesData gesData = notification.Body as HandGesData;
			// The body must be HandGesData, and its localSeat must be a key in PlayerLocalSeatDic,
			// or the dictionary indexer throws KeyNotFoundException.
			gesData.isBoy = gameTableProxy.PlayerLocalSeatDic[gesData.localSeat].IsAvatarBoy;
			ActionRoute(gesData);
			break;
		}
		case "UnRegisterAllAnimCallBack":
			GetHandPanel.UnRegisterAllAnimCallBack(notification.Body as HandGesData);
			break;
		}
	}
}
