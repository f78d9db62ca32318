/*
 * Wires the shake award panel's callbacks and sets the panel's starting state from the shared
 * GameData. A shake press sends ShakeAwardRequestAward. Close destroys the panel and tells the
 * popup manager. A coin-receive callback asks for a money update.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

/// <summary>
/// shake award panel mediator
/// </summary>
public class UIShakeAwardMediator : Mediator
{
    public static string NAME = "UIShakeAwardMediator";

    public UIShakeAwardMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GameData data = ((Facade.RetrieveProxy(GameDataProxy.NAME)) as GameDataProxy).GetData;
            UIShakeAwardPanel ui = GetUI;

            // isInstantCall is set to false before the award is requested, and set back to true in
            // receiveCoinsCall just before UpdateMoney is sent.
            ui.onShakeCall += () =>
            {
                 
                (Facade.RetrieveMediator(FixTopRightUIMediator.NAME) as FixTopRightUIMediator).isInstantCall = false;
                ApplicationFacade.Instance.SendNotification("ShakeAwardRequestAward");
            };

            ui.onCloseCall += () =>
            {
                UIManager.DestroyUI(UIShakeAwardPanel.Name, true);
                MonoSingleton<PopupManager>.Instance.ClosePanelCall(UIShakeAwardPanel.Name);
            };

            ui.receiveCoinsCall += () =>
            {
                (Facade.RetrieveMediator(FixTopRightUIMediator.NAME) as FixTopRightUIMediator).isInstantCall = true;
                SendNotification("UpdateMoney");
            };

            // The button and the hand animation both follow canReceiveAward as last stored in
            // GameData, which SAReceiveServerMsgCmd writes.
            ui.InitTimeLabels(data.saActivityTimes, data.svrTime);
            ui.ShowShakeBtn(data.canReceiveAward);
            ui.ShowHandAnim(data.canReceiveAward);

        }
    }
    public UIShakeAwardPanel GetUI => ViewComponent as UIShakeAwardPanel;

    public override string[] ListNotificationInterests()
    {
        List<string> names = new List<string>();
        return names.ToArray();

    }

    public override void HandleNotification(INotification notification)
    {
        string notificationName = notification.Name;
    }

    public override void OnRegister()
    {
        base.OnRegister();

    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
