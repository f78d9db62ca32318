/*
 * Sends a table_chat message. The msg field is shaped by the body's type: "text" sends msgId as a
 * string. "magic" sends an object of type 2 with the emoji id and the source and target seats.
 * "friend_chat" sends type 0 with chatType and content, and "audio" sends type 3 with contentType
 * 1 and content. Any other type sends the request with no msg field.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class table_chatCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		// An as cast: a body that is not RequestTableChatData gives null, and reading isFace then
		// throws.
		RequestTableChatData tableChatData = notification.Body as RequestTableChatData;
		var jsonData = JsonData.New();
		jsonData["cmd"] = "table_chat";
		jsonData["apiVersion"] = 5;
		var data = JsonData.New();
		jsonData["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["roomId"] = roomData.locData.roomId;
		data["voiceIdx"] = -1; //离线聊天，客户端没下载成功，传-1，面对面聊天传大于等于0的资源索引值
		data["isFace"] = tableChatData.isFace;
		if (tableChatData.type == "text")
		{
			// string.Format turns msgId into its text form, so the text variant sends a string
			// rather than a number.
			data["msg"] = string.Format("{0}", tableChatData.msgId);
		}
		else if (tableChatData.type == "magic")
		{
			var msgData = JsonData.New();
			data["msg"] = msgData;
			msgData["type"] = 2;
			msgData["emoId"] = tableChatData.msgId;
			msgData["resourceSeatId"] = roomData.locData.seatId;
			// The target is sent as the local seat id stored in the body, while the source is the
			// server seat id from locData.
			msgData["targetSeatId"] = tableChatData.targetLocalSeatId;
		}
		else if (tableChatData.type == "friend_chat")
		{
			var msgData = JsonData.New();
			data["msg"] = msgData;
			msgData["type"] = 0;
			msgData["seatId"] = roomData.locData.seatId;
			msgData["chatType"] = tableChatData.chatType;
			msgData["content"] = tableChatData.content;
		}
		else if (tableChatData.type == "audio")
		{
			var msgData = JsonData.New();
			data["msg"] = msgData;
			msgData["type"] = 3;
			msgData["seatId"] = roomData.locData.seatId;
			msgData["contentType"] = 1;
			msgData["content"] = tableChatData.content;
		}
		new JsonRequest(jsonData).Send();
	}
}
