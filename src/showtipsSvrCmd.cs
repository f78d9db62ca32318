/// <summary>
/// Forwards the server's tips text to the view with ShowTips, except the table-dissolved message,
/// which is dropped silently.
/// </summary>
public class showtipsSvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
		public override void Execute(PureMVC.Interfaces.INotification notification)
		{
			base.Execute(notification);

			LitJson.JsonData results = ((JsonResponse)notification.Body).data["result"];
			GameTipsData tipsData=new GameTipsData();
			tipsData.tips = results["tips"].ToString();
			if ("桌子已解散，请重新开始游戏" == tipsData.tips) {
				return;
			}
			SendNotification("ShowTips",tipsData,null);
		}
}
