/*
 * Drives the 2v2 exchange-tile choice panel: it forwards table and exchange notifications to
 * UIUser2v2ChoicePanel and turns the panel's confirm click into exchange messages. Confirmation
 * ends the exchange phase, swaps the choose button for the own confirmed mark and sets
 * isSelfSelect. It comes either from the click or from a NotifyUserAleadyChoice that carries
 * tiles. Once isSelfSelect is set, the panel ignores later own tile picks. The proxies are fetched
 * in OnRegister, so the confirm callback and the handlers depend on registration having run first.
 * Only HideUserChoice and RoundResult close the panel; neither confirmation nor timeout does.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
/// <summary>
/// 游戏界面交换牌Mediator
/// </summary>
public class UIUser2v2ChoiceMediator : Mediator
{
    public static new string NAME = "UIUser2v2ChoiceMediator";
    private HuanSanZhangProxy huanSanZhangProxy;
    private GameTableProxy gameTableProxy;
    private GameTableProxy mGameTableProxy;
    public UIUser2v2ChoiceMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Subscribes with += to the panel's confirm action. The handler hides btnChoice
            // itself, so no second click can follow until OnReset shows the button again.
            GetUIUserChoicePanel.OnConfirmBtnClickCall += delegate
            {
                SendNotification(EventConst.EndHSZ);
                GetUIUserChoicePanel.btnChoice.gameObject.SetActive(false);
                GetUIUserChoicePanel.selfSureObj.gameObject.SetActive(true);
                GetUIUserChoicePanel.isSelfSelect = true;

                // Sends the stored three-tile choice again, now with isSure true. curSelectTiles
                // holds the last set the panel received with exactly three tiles, either from
                // player picks or from a recommendation.
                PreHSZTilesData preHSZTilesData = new PreHSZTilesData();
                preHSZTilesData.hszTiles = GetUIUserChoicePanel.curSelectTiles;
                preHSZTilesData.isSure = true;
                SendNotification(EventConst.Send_pre_huanPai, preHSZTilesData);
                //自己是否设置了托管，然后选牌
                if (gameTableProxy.GetGameTableData.isTrustee)
                {
                    SendNotification(EventConst.SendTuoGuan);
                }
            };
        }
    }

    protected UIUser2v2ChoicePanel GetUIUserChoicePanel
    {
        get { return (ViewComponent as UIUser2v2ChoicePanel); }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        if (huanSanZhangProxy == null) throw new System.Exception("huanSanZhangProxy is null");

        // mGameTableProxy and gameTableProxy are fetched by the same NAME. The PreSureHSZTiles
        // case reads mGameTableProxy and the confirm callback reads gameTableProxy.
        mGameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (mGameTableProxy == null) throw new System.Exception("mGameTableProxy is null");

        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null) throw new System.Exception("gameTableProxy is null");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(EventConst.ShowUserChoice);
        notificationList.Add(EventConst.HideUserChoice);
        notificationList.Add(EventConst.SyncChooseTime);
        notificationList.Add(EventConst.RefreshBtnChooiceStatus);
        notificationList.Add(EventConst.RoundResult);
        notificationList.Add(EventConst.Refresh2v2SelfChooiceTiles);
        notificationList.Add(EventConst.PreSureHSZTiles);
        notificationList.Add(EventConst.RefreshUserRecommendChoiceInfo);
        notificationList.Add(EventConst.NotifyUserAleadyChoice);
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EventConst.RoundResult:
                GetUIUserChoicePanel.OnReset();
                break;
            case EventConst.ShowUserChoice:
                GetUIUserChoicePanel.Show(true);
                break;
            case EventConst.HideUserChoice:
                GetUIUserChoicePanel.Show(false);
                break;
            case EventConst.SyncChooseTime:
                // The body must be a boxed int; the unboxing cast throws for any other type.
                int timeLeft = (int)notification.Body;
                if (timeLeft < 0)
                {
                    // Negative values are dropped entirely, so the countdown text keeps its last
                    // value.
                    return;
                }
                // At zero the phase is ended only if HuanSanZhangProxy reports the exchange as not
                // over, and the panel still shows 0 either way. For example, 5 only updates the
                // text, while 0 with IsHuanPaiOver false sends EndHSZ and then shows 0.
                if (timeLeft == 0 && !huanSanZhangProxy.GetData.IsHuanPaiOver)
                {
                    SendNotification(EventConst.EndHSZ);
                }
                GetUIUserChoicePanel.SetTime(timeLeft);
                break;
            case EventConst.RefreshBtnChooiceStatus:
                GetUIUserChoicePanel.ChangeBtnStatus((bool)notification.Body);
                break;
            case EventConst.Refresh2v2SelfChooiceTiles:
                var data = notification.Body as Dictionary<MJItem, int>;
                GetUIUserChoicePanel.RefreshSelfChoiceTiles(data);
                break;
            case EventConst.PreSureHSZTiles:
                PreHSZTilesData item = notification.Body as PreHSZTilesData;
                // isSelf picks the row: true fills the own slots, and false fills the teammate
                // slots and also updates the teammate mark.
                bool isSelf = item.localSeatId == mGameTableProxy.SelfViewPos;
                GetUIUserChoicePanel.PreSureChoiceTiles(item, isSelf);
                break;
            case EventConst.RefreshUserRecommendChoiceInfo:
                // The body may be null. RefreshRecommendTiles returns early on null, and
                // completion is still reported below.
                UserChoiceRecommendTiles tilestest = notification.Body as UserChoiceRecommendTiles;
                GetUIUserChoicePanel.RefreshRecommendTiles(tilestest);
                TransMgr.Instance.TransCompleted(EventConst.RefreshUserRecommendChoiceInfo);
                break;
            case EventConst.NotifyUserAleadyChoice:
                UserChoiceRecommendTiles tiles = notification.Body as UserChoiceRecommendTiles;
                // A null body only reports completion. A tile set ends the phase and locks the
                // panel the same way the confirm click does, but sends no pre-exchange message.
                if (tiles != null)
                {
                    SendNotification(EventConst.EndHSZ);
                    GetUIUserChoicePanel.RefreshRecommendTiles(tiles);
                    GetUIUserChoicePanel.btnChoice.gameObject.SetActive(false);
                    GetUIUserChoicePanel.selfSureObj.gameObject.SetActive(true);
                    GetUIUserChoicePanel.isSelfSelect = true;
                }
                TransMgr.Instance.TransCompleted(EventConst.NotifyUserAleadyChoice);
                break;
        }
    }



}
