/// <summary>
/// Dispatches a table chat message to the view, turning server seat ids into local view positions
/// with GetViewPos. An object msg is routed by its type: 2 is a magic emotion from one seat to
/// another, 0 is friend text, 3 is audio content, and other types are ignored. A string msg is read
/// as an emotion id and shown at the result's seatId through targetLocalSeatId.
/// </summary>
public class table_chatSvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
		public override void Execute(PureMVC.Interfaces.INotification notification)
		{
			base.Execute(notification);
			LitJson.JsonData results = ((JsonResponse)notification.Body).data["result"];
			GameTableProxy proxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
			LitJson.JsonData msg = results["msg"];
			if (!msg.IsString) {
				int type = msg["type"].ToInt32 ();
				if (type == 2) {
					RequestTableChatData data = new RequestTableChatData ();
					data.msgId = msg ["emoId"].ToInt32 ();
					data.sendLocalSeatId = proxy.GetViewPos (msg ["resourceSeatId"].ToInt32 ());
					data.targetLocalSeatId = proxy.GetViewPos (msg ["targetSeatId"].ToInt32 ());
					SendNotification ("ShowMagicEmotion", data,null);
				} else if (type == 0) {
					RequestTableChatData data = new RequestTableChatData ();
					data.content = msg ["content"].ToString ();
					data.sendLocalSeatId = proxy.GetViewPos (msg ["seatId"].ToInt32 ());
					SendNotification ("ShowFriendContent", data,null);
				} else if (type == 3) {
					RequestTableChatData data = new RequestTableChatData ();
					data.content = msg ["content"].ToString ();
					data.sendLocalSeatId = proxy.GetViewPos (msg ["seatId"].ToInt32 ());
					SendNotification ("ShowAudioContent", data,null);
				}
			} else {
				RequestTableChatData data = new RequestTableChatData ();
				data.msgId = msg.ToInt32 ();
				data.targetLocalSeatId = proxy.GetViewPos (results ["seatId"].ToInt32 ());
				SendNotification ("ShowEmotions", data,null);
			}
		}
    }
