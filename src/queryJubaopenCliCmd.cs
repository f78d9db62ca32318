/*
 * Sends one jubaopen request with action query for the logged-in account. It copies todayFirstPop
 * and getNewbeeCard from the QueryJubaopenParam body into params, next to the user, game and
 * client identifiers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Patterns.Facade;

public class queryJubaopenCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body must be a QueryJubaopenParam. Anything else makes param null, and the first
		// read of it throws.
		var param = notification.Body as QueryJubaopenParam;

		AccountProxy accountProxy = this.Facade.RetrieveProxy("AccountProxy") as AccountProxy;
		AccountData data = accountProxy.GetData;
		LitJson.JsonData jsonData= new LitJson.JsonData ();
		LitJson.JsonData ad = new LitJson.JsonData ();

		ad ["userId"] = data.userId;
		ad ["gameId"] = 9999;
		ad ["intClientId"] = GameConnectDef.intClientId;
		ad ["msgVer"] = 2;
		ad ["action"] = "query"; //用途是查询巅峰或者新手卡片的数量
		ad ["todayFirstPop"] = param.todayFirstPop;
		ad ["getNewbeeCard"] = param.getNewbeeCard;
		jsonData ["cmd"] =  "jubaopen";
		jsonData ["apiVersion"] = 5;
		jsonData ["clientId"] = GameConnectDef.clientId;
		jsonData ["params"] = ad;

		JsonRequest req = new JsonRequest (jsonData);
		req.Send ();

	}
}
