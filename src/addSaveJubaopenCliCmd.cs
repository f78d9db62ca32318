/*
 * Sends one jubaopen request with action addSave for the logged-in account. The notification's
 * bool goes into params as isvideo, alongside the user, game and client identifiers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Patterns.Facade;

public class addSaveJubaopenCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// Unboxing throws on a null or non-bool body, so nothing is sent in that case.
		bool isVideo = (bool)notification.Body;

		AccountProxy accountProxy = this.Facade.RetrieveProxy("AccountProxy") as AccountProxy;
		AccountData data = accountProxy.GetData;
		LitJson.JsonData jsonData= LitJson.JsonData.New ();
		LitJson.JsonData ad = new LitJson.JsonData ();

		ad ["userId"] = data.userId;
		ad ["gameId"] = 9999;
		ad ["intClientId"] = GameConnectDef.intClientId;
		ad ["msgVer"] = 2;
		ad ["action"] = "addSave";
		ad ["isvideo"] = isVideo;// 0分享奖励 1视频奖励
		jsonData ["cmd"] =  "jubaopen";
		jsonData ["apiVersion"] = 5;
		jsonData ["clientId"] = GameConnectDef.clientId;
		jsonData ["params"] = ad;

		JsonRequest req = new JsonRequest (jsonData);
		req.Send ();

	}
}
