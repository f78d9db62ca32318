/*
 * Picks and opens the end-of-round result panel, and reports whether any result panel's mediator
 * is registered. ShowPanel takes the round-result, room and table proxies from the caller, or
 * fetches each missing one from ApplicationFacade and returns early if a fetched one is null. It
 * then derives a win or lose settle type from the local player's coin change and switches on the
 * result's playMode to choose which UI to create. IsAnyGameEndPanelVisible looks up four mediators
 * by name.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Facade;
using PureMVC.Patterns.Proxy;
using PureMVC.Patterns.Mediator;

public class GameEndManager
{
	public static void ShowPanel(RoundResultProxy roundResultProxy = null, RoomProxy roomProxy = null, GameTableProxy gameTableProxy = null)
	{
		// The null and isRoundResultShow checks run only when this proxy is fetched here. A
		// caller-supplied proxy skips them, and any failed check ends the call without creating a
		// panel.
		if (roundResultProxy == null)
		{
			roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();

			if (roundResultProxy == null
			 || roundResultProxy.GetResultData == null
			 || roundResultProxy.GetResultData.isRoundResultShow == false)
			{

				return;
			}
		}

		if (roomProxy == null)
		{
			roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
			
			if (roomProxy == null)
			{
				return;
			}
		}

		if (gameTableProxy == null)
		{
			gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

			if (gameTableProxy == null)
			{
				return;
			}
		}
		//局结算时，是否显示二人局界面
		long coinChange = roomProxy.GetData.gameTypeData.is2v2Type() ? roundResultProxy.GetSelfResultInfo.total2v2DeltaCoin : roundResultProxy.GetSelfResultInfo.totalScore;
		WinData tableWinData = gameTableProxy.GetGameTableData.tableWinData;

		// coinChange is total2v2DeltaCoin in 2v2 rooms and totalScore otherwise. Only a value
		// above zero gives WIN, so a coinChange of 0 counts as LOSE.
		SettleType settleType = SettleType.LOSE;
		if (coinChange > 0)
			settleType = SettleType.WIN;

		// Some cases return and others break. Nothing follows the switch, so both end the method
		// the same way.
		switch (roundResultProxy.GetResultData.playMode)
		{
			case "xueliu":
				if (roomProxy.GetData.gameTypeData.is2v2Type())
				{
					ApplicationFacade.Instance.CreateUIHandle("UI2v2GameEndUI",settleType);
					return;
				}
				ApplicationFacade.Instance.CreateUIHandle("UIGameEndUI", settleType);
				break;
			case "xuezhan":
				ApplicationFacade.Instance.CreateUIHandle("UIGameEndUI", settleType);
				return;
			case "erren":
				// A result panel is shown when the table has win details or a nonzero winNum. With
				// neither, "UILiujuGameEndUI" is created without a settle type.
				if (tableWinData.detail != null || tableWinData.winNum != 0)
				{
					ApplicationFacade.Instance.CreateUIHandle("UIErrenGameEndUI", settleType);
				}
				else
				{
					ApplicationFacade.Instance.CreateUIHandle("UILiujuGameEndUI");
				}
				return;
			case "xueliuhongzhong":
				ApplicationFacade.Instance.CreateUIHandle("UIGameEndUI", settleType);
				break;
			case "xueliuhongzhong6":
				ApplicationFacade.Instance.CreateUIHandle("UIGameEndUI", settleType);
				break;
			default:
				if (tableWinData.detail != null || tableWinData.winNum != 0)
				{
					ApplicationFacade.Instance.CreateUIHandle("UICommonGameEndUI", settleType);
				}
				else
				{
					ApplicationFacade.Instance.CreateUIHandle("UILiujuGameEndUI");
				}
				break;
		}
	}

	/// <summary>
	/// True while any of the four mediators is registered with the facade, whatever state its view
	/// is in.
	/// </summary>
	public static bool IsAnyGameEndPanelVisible()
	{
		return RetrieveMediator("UIGameEndMediator") != null ||
			   RetrieveMediator("UICommonGameEndMediator") != null ||
			   RetrieveMediator(UI2v2GameEndMediator.NAME) != null ||
			   RetrieveMediator("UIErrenGameEndMediator") != null;
	}

	static IMediator RetrieveMediator(string name)
	{
		return ApplicationFacade.Instance.RetrieveMediator(name);
	}
}
