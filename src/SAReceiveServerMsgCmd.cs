/*
 * Handles a piecewise-reward server reply by branching on its action field. A "get" reply stores
 * the showpanel, canreceive and times fields in the shared GameData and shows or hides the main
 * panel's shake award entry. A "receive" reply clears canReceiveAward, updates the shake panel and
 * starts its shaking with the returned chip count, then sends ShakeAwardRequestStatus.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class SAReceiveServerMsgCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        var mBody = (JsonResponse)notification.Body;
        JsonData msgData = mBody.data["result"]; //获取返回数据
        GameData data = (Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy).GetData;

        // shake award server msg
        if (msgData == null || msgData["action"] == null) return;
        // Only "get" and "receive" are acted on; any other action leaves GameData and every panel
        // unchanged.
        switch (msgData["action"].ToString())
        {
            case "get":
                data.showPanel = msgData["showpanel"].ToBool();
                data.canReceiveAward = msgData["canreceive"].ToBool();

                data.saActivityTimes =(string)msgData["times"].ToString();

              MainUIMediator mainUIMediator = Facade.RetrieveMediator(MainUIMediator.NAME) as MainUIMediator;
                if (mainUIMediator != null)
                {
                    mainUIMediator.GetMainPanel.SetShakeAwardActivityActive(data.showPanel);
                }

                break;

            case "receive":
                UIShakeAwardMediator mediator = Facade.RetrieveMediator(UIShakeAwardMediator.NAME) as UIShakeAwardMediator;
                // The flag is cleared first so that ShowShakeBtn below is passed false.
                data.canReceiveAward = false;
                mediator.GetUI.ShowShakeBtn(data.canReceiveAward);
                mediator.GetUI.ShowPart(true);
                mediator.GetUI.StartShaking(msgData["chip"].ToInt32());
                Debug.Log(string.Format("ShakeAward -- Award chip count == {0}", msgData["chip"].ToInt32()));
                SendNotification("ShakeAwardRequestStatus");
                break;
        }
    }
}
