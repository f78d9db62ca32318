/*
 * Sends one jubaopen request with action getreward for the logged-in account. The notification's
 * bool goes into params as isvideo, together with the user, game and client identifiers, and
 * apiVersion 5 is set at the top level.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using PureMVC.Patterns.Facade;

/// <summary>
/// 领取额外福利
/// </summary>
public class getAwardJubaopenCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// A null or non-bool body throws here, and no request goes out.
		bool isVideo = (bool)notification.Body;

		AccountProxy accountProxy = this.Facade.RetrieveProxy("AccountProxy") as AccountProxy;
		AccountData data = accountProxy.GetData;
		LitJson.JsonData jsonData= LitJson.JsonData.New ();
		LitJson.JsonData ad = new LitJson.JsonData ();

		ad ["userId"] = data.userId;
		ad ["gameId"] = 9999;
		ad ["intClientId"] = GameConnectDef.intClientId;
		ad ["msgVer"] = 2;
		ad ["action"] = "getreward"; //领取奖励
		ad ["isvideo"] = isVideo;// 0分享奖励 1视频奖励

		jsonData ["cmd"] =  "jubaopen";
		jsonData ["apiVersion"] = 5;
		jsonData ["clientId"] = GameConnectDef.clientId;
		jsonData ["params"] = ad;

		JsonRequest req = new JsonRequest (jsonData);
		req.Send ();

	}
}
