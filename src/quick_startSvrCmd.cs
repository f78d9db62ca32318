using UnityEngine;
using PureMVC.Interfaces;
using LitJson;

/// <summary>
/// 报名返回处理
/// </summary>
public class quick_startSvrCmd : BaseGameSvrCmd {

    protected override void ExecuteStep ()
    {
        NotifyServerQuickStart();
    }

    protected virtual void NotifyServerQuickStart()
	{
		AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
		RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        // The flag is cleared before mResult is checked, so it is reset even when the result is
        // null.
        roomProxy.GetData.isReconnectEnterRoom = false;
		if(mResult!=null)
		{
			if(mResult["todo"]!=null){
				int error_code =0;
				if(mResp.data["error"]!=null)
				{
					error_code = mResp.data["error"]["code"].ToInt32();
					string error_info = mResp.data["error"]["info"].ToString();
				}

				// Fields absent from the result keep the QuickStartData defaults.
				QuickStartData dat = new QuickStartData();

				if(mResult["playMode"]!=null)
				{
					dat.playMode = mResult["playMode"].ToString();
				}
				if(mResult["gameId"]!=null)
				{
					dat.gameId = mResult["gameId"].ToInt32();
				}
				if(mResult["roomId"]!=null)
				{
					dat.roomId = mResult["roomId"].ToLong();
				}
				if(mResult["tableId"]!=null)
				{
					dat.tableId = mResult["tableId"].ToLong();
				}
				if(mResult["todo"]!=null)
				{
					dat.todo = mResult["todo"].ToString();
				}
                if (mResult["curMatchId"] != null)
                {
                    dat.curMatchId = mResult["curMatchId"].ToInt32();
                }
				switch(dat.todo)
				{
				case "jump":
					{
						JsonData data = new JsonData();
						JsonData para = new JsonData();

						para ["userId"] = accountData.userId;
                        // The request reuses the room id and match id from this reply and the mode
                        // name stored in the room proxy; the remaining values are fixed.
                        para ["gameId"] = 201;
						para ["intClientId"] = GameConnectDef.intClientId;
						para ["roomId"] = dat.roomId;
						para ["msgVer"] = 2;
						para ["play_mode"] = roomProxy.GetData.gameTypeData.modeName;
						para ["isRestart"] = 0;
                        para["curMatchId"] = dat.curMatchId;

						data ["cmd"] = "quick_start";
						data ["apiVersion"] = 5;
						data ["params"] = para;

                        // No request is sent when TestReGameMgr reports the Play record type.
                        if (TestReGameMgr.Instance.GetRecordType() != TestReGameMgr.Record.Play)
                        {
                            JsonRequest jsonRequest = new JsonRequest (data);
                            jsonRequest.Send ();
                        }
						 break;
					}
				case "quit":
					{
                        // Friend rooms return to the main UI; other rooms end the table game and
                        // then show the loading screen.
                        if (roomProxy.GetData.IsFriendRoomType())
                        {
                            SendNotification(EventDefine.OutToMainUI);
                        }
                        else
                        {
                            SendNotification(EventDefine.EndTableGame);
                            //加载界面做时间等待，无需异步等待加载
                            SendNotification(EventDefine.RetryShowLoading);
                        }
						
						break;
					}
				default:
					{
						break;
					}
				}
			}
		}
	}

}
