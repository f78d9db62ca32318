/*
 * Converts a "record" reply into a Room2v2RecordData and sends it with RefreshUserRecord. Execute
 * fetches the same proxies as the room command and reads the reply's "result" object. It ignores
 * any action other than "record" and any reply without a "list" array. Each list entry is one play
 * mode holding a "users" array; every user becomes a Room2v2RecordItem tagged with that mode's
 * playMode string.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class RoomRecordSvrCmd : SimpleCommand
{
	private GameTableProxy gameTableProxy;
	private RoleProxy roleProxy;
	private RoomProxy  roomProxy;
	private AccountData accountData;
	public override void Execute (INotification notification)
	{
		base.Execute (notification);

		this.gameTableProxy = base.Facade.RetrieveProxy (GameTableProxy.NAME) as GameTableProxy;

		this.roleProxy = base.Facade.RetrieveProxy ("RoleProxy") as RoleProxy;

		this.roomProxy = base.Facade.RetrieveProxy (RoomProxy.NAME) as RoomProxy;

		var accountProxy = base.Facade.RetrieveProxy ("AccountProxy") as AccountProxy;
		accountData = accountProxy.GetData;

		JsonResponse obj = notification.Body as JsonResponse;
		JsonData result = obj.data ["result"];

		string action = result ["action"].ToString ();
		if (action == "record") 
		{
			JsonData gameModeAarray = result ["list"];
			if (gameModeAarray != null) 
			{
				Room2v2RecordData room2v2RecordData = new Room2v2RecordData ();
				room2v2RecordData.gameModeRecordDic = new Dictionary<int, List<Room2v2RecordItem>> ();

				for (int i = 0; i < gameModeAarray.Count; i++) 
				{
					JsonData gameModeJson = gameModeAarray [i];
					string gameMode = gameModeJson ["playMode"].ToString ();

					List<Room2v2RecordItem> items = new List<Room2v2RecordItem> ();
					JsonData users = gameModeJson ["users"];
					for (int j = 0; j < users.Count; j++) 
					{
						Room2v2RecordItem item = new Room2v2RecordItem ();
						item.uid = users [j] ["userId"].ToInt32 ();
						item.score = users [j] ["score"].ToLong ();
						item.coins = users [j] ["coin"].ToLong ();
						item.userName = users [j] ["name"].ToString ();
						item.pUrl = users [j] ["purl"].ToString ();
						item.modeName = gameMode;
						items.Add (item);
					}
					// Records are keyed by the entry's position in the list, not by playMode: a
					// list of two modes yields keys 0 and 1, so a later entry never overwrites an
					// earlier one.
					room2v2RecordData.gameModeRecordDic[i] = items;
				}
				base.SendNotification (Room2v2Notification.RefreshUserRecord,room2v2RecordData);
			}
		}
	}
}
