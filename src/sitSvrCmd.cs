/// <summary>
/// Copies the sit response's result fields (play mode, ids, seat, host flag, level, profile, state
/// and coins) into a new SitData. The object is neither stored nor sent in a notification, so
/// nothing outside Execute receives it.
/// </summary>
public class sitSvrCmd: PureMVC.Patterns.Command.SimpleCommand
{
		public override void Execute(PureMVC.Interfaces.INotification notification)
		{
			base.Execute(notification);

		LitJson.JsonData  results = ((JsonResponse)notification.Body).data["result"];
			
		SitData sitData=new SitData ();
		sitData.playMode = results["playMode"].ToString();
		sitData.gameId = results["gameId"].ToInt32 ();
		sitData.roomId = results["roomId"].ToLong ();
		sitData.tableId = results["tableId"].ToLong ();
		sitData.isTableHost = results["isTableHost"].ToInt32 ();
		sitData.seatId = results["seatId"].ToInt32 ();
		sitData.userId = results["userId"].ToInt32 ();
		sitData.lvl_id = results["lvl_id"].ToInt32 ();
		sitData.lvl_pt = results["lvl_pt"].ToInt32 ();
		sitData.ip = results["ip"].ToString ();
		sitData.name = results["name"].ToString ();
		sitData.pic = results["pic"].ToString ();
		sitData.sex = results["sex"].ToInt32 ();
		sitData.state = results["state"].ToString ();
		sitData.coin = results["coin"].ToInt32 ();
		sitData.tableCoin = results["tableCoin"].ToLong ();
    }
}
