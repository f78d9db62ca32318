/*
 * Sends one jubaopen request with action addPeak for the logged-in account. The notification's
 * bool goes into params as isvideo, next to the user, game and client identifiers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Patterns.Facade;

public class addPeakJubaopenCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body must be a boxed bool. Null or any other type throws here, before any request is
		// built.
		bool isVideo = (bool)notification.Body;


		AccountProxy accountProxy = this.Facade.RetrieveProxy("AccountProxy") as AccountProxy;
		AccountData data = accountProxy.GetData;
		LitJson.JsonData jsonData= LitJson.JsonData.New ();
		LitJson.JsonData ad = new LitJson.JsonData ();

		ad ["userId"] = data.userId;
		ad ["gameId"] = 9999;
		ad ["intClientId"] = GameConnectDef.intClientId;
		ad ["msgVer"] = 2;
		ad ["action"] = "addPeak";
		ad ["isvideo"] = isVideo;// 0分享奖励 1视频奖励
		jsonData ["cmd"] =  "jubaopen";
		jsonData ["apiVersion"] = 5;
		jsonData ["clientId"] = GameConnectDef.clientId;
		jsonData ["params"] = ad;

		JsonRequest req = new JsonRequest (jsonData);
		req.Send ();

	}
}
