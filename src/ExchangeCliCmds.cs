/*
 * Builds and sends "exchange5" requests for the ticket exchange screen, and turns the server's
 * replies into UI notifications. exchange5CliCmd sends a query whose action comes from the
 * notification body. ExchangeChargeCliCmd sends an "exchange" action that also carries address and
 * contact fields. Both use the same envelope of cmd, apiVersion and fixed params. exchange5SvrCmd
 * reads result.action from a reply and routes it to one handler, which posts a notification with
 * the parsed list or the outcome.
 */
using UnityEngine;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using System.Collections.Generic;

public class exchange5CliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
		JsonData msgData = JsonData.New ();
		msgData ["cmd"] = "exchange5";
		msgData ["apiVersion"] = 5;
		JsonData paramsData = JsonData.New ();
		msgData ["params"] = paramsData;
		// The body must be a string naming the action; any other body type becomes null through
		// the as-cast.
		paramsData ["action"] = notification.Body as string;
		paramsData ["tabName"] = "czcard";
		paramsData ["pageNum"] = 0;
		paramsData ["userId"] = accountData.userId;
		paramsData ["gameId"] = 9999;
		paramsData ["intClientId"] = GameConnectDef.intClientId;
		paramsData ["msgVer"] = 2;
		JsonRequest request = new JsonRequest (msgData);
		request.Send ();
	}
}

public class exchange5SvrCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		JsonResponse jsonResponse = (JsonResponse)notification.Body;
		JsonData result = jsonResponse.data ["result"];
		// Each branch compares the same action string; an action not listed here is ignored and no
		// notification is sent.
		if (result ["action"].ToString () == "ui_items") {
			RefreshItems (result);
		} else if (result ["action"].ToString () == "led") {
			RefreshLed (result);
		} else if (result ["action"].ToString () == "history") {
			RefreshHistory (result);
		} else if (result ["action"].ToString () == "exchange") {
			HandleExchangeResult (jsonResponse, result);
		}
	}

	void RefreshItems (JsonData result)
	{
		// When the list key is missing, nothing is sent and the view keeps its current data; the
		// LED and history handlers below follow the same rule.
		if (result ["items"] != null) {
			JsonData ticketDatas = result ["items"];
            List<string> items = new List<string>();
            for (int i = 0; i < ticketDatas.Count; i++)
			{
                // Keeps the third colon-separated field of each entry, so "a:b:c" yields "c";
                // every entry needs at least two colons.
                string str = ticketDatas[i].ToString().Split(':')[2];
                items.Add(str);
            }
            SendNotification("RefreshItems", items);
		}
	}

	void RefreshLed (JsonData result)
	{
		if (result ["leds"] != null) {
			JsonData ledsData = result ["leds"];
			List<UITicketLed> leds = new List<UITicketLed> ();
			for (int i = 0; i < ledsData.Count; i++) {
				// Each LED entry is an array whose first three elements become the UITicketLed
				// constructor arguments, in order.
				UITicketLed uiTicketLed = new UITicketLed (ledsData [i] [0].ToString (), ledsData [i] [1].ToString (), ledsData [i] [2].ToString ());
				leds.Add (uiTicketLed);
			}
			SendNotification ("RefreshLed", leds);
		}
	}

	void RefreshHistory (JsonData result)
	{
		if (result ["orders"] != null) {
			JsonData historyData = result ["orders"];
			List<TicketHistory> tickets = new List<TicketHistory> ();
			for (int i = 0; i < historyData.Count; i++) {
				TicketHistory ticketHistory = new TicketHistory ();
				// Order rows are positional: element 1 is the time text, element 2 the integer
				// state, element 4 the gift name.
				ticketHistory.timeText = historyData [i] [1].ToString ();
				ticketHistory.state = historyData [i] [2].ToInt32();
				ticketHistory.giftName = historyData [i] [4].ToString ();
				// itemId is read only from rows with at least 12 elements, so shorter rows keep
				// the default itemId.
				if (historyData [i].Count >= 12) {
                    ticketHistory.itemId = historyData[i][11].ToString();
                }
				tickets.Add (ticketHistory);
			}
			// The notification name is spelled "RefrestHistory", and listeners must use that exact
			// name.
			SendNotification ("RefrestHistory", tickets);
		}
	}

	void HandleExchangeResult (JsonResponse resp, JsonData result)
	{
		// Success is judged by the absence of a top-level error object, not by result; an error
		// without info sends nothing at all.
		JsonData errorMsg = resp.data ["error"];
		if (errorMsg != null) {
			if (errorMsg ["info"] != null) {
				SendNotification ("ExchangeTicketFailed", errorMsg ["info"].ToString ());
			}
		} else {
			SendNotification ("ExchangeTicketSuccess");
			// After success, a "game_dataCliCmd" notification follows the success notification.
			SendNotification ("game_dataCliCmd");
		}
	}
}

public class ExchangeChargeCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
		JsonData msgData = JsonData.New ();
		// The body must be a TicketChargeData; each field below is copied from it under the
		// server's key name, such as phoneNumber under "phone".
		TicketChargeData ticketChargeData = notification.Body as TicketChargeData;
		msgData ["cmd"] = "exchange5";
		msgData ["apiVersion"] = 5;
		JsonData paramsData = JsonData.New ();
		msgData ["params"] = paramsData;
		// Uses the same envelope as exchange5CliCmd with the action fixed to "exchange"; a reply
		// whose result action is "exchange" goes to HandleExchangeResult.
		paramsData ["action"] = "exchange";
		paramsData ["tabName"] = "czcard";
		paramsData ["pageNum"] = 0;
		paramsData ["userId"] = accountData.userId;
		paramsData ["gameId"] = 9999;
		paramsData ["intClientId"] = GameConnectDef.intClientId;
		paramsData ["msgVer"] = 2;
		paramsData ["itemId"] = ticketChargeData.itemId;
		paramsData ["proviceId"] = ticketChargeData.proviceId;
		paramsData ["cityId"] = ticketChargeData.cityId;
		paramsData ["countyId"] = ticketChargeData.countyId;
		paramsData ["townId"] = ticketChargeData.townId;
		paramsData ["proviceName"] = ticketChargeData.proviceName;
		paramsData ["cityName"] = ticketChargeData.cityName;
		paramsData ["countyName"] = ticketChargeData.countyName;
		paramsData ["townName"] = ticketChargeData.townName;
		paramsData ["phone"] = ticketChargeData.phoneNumber;
		paramsData ["uName"] = ticketChargeData.userName;
		paramsData ["uAddres"] = ticketChargeData.address;
		paramsData ["wxappid"] = ticketChargeData.wxappid;
		paramsData ["extabName"] = ticketChargeData.extabName;
		JsonRequest request = new JsonRequest (msgData);
		request.Send ();
	}
}
