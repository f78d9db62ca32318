/*
 * Routes notifications about the local player's own hand of mahjong tiles from the PureMVC
 * notification system to an OwnMJPanel view component. ListNotificationInterests declares which
 * notification names reach this mediator. HandleNotification switches on the name, casts the body
 * to the type the matching panel method expects, and calls that method. A few cases also read or
 * write state held in GameTableProxy or HuanSanZhangProxy, send follow-up notifications, or call
 * TransMgr.Instance.TransCompleted with the name they just handled. Every panel call goes through
 * GetOwnMJPanel, so the mediator must carry an OwnMJPanel as its view component before
 * notifications arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class OwnMJMediator : PureMVC.Patterns.Mediator.Mediator
{
    /// <summary>
    /// This is a mutable static string, not a constant. The constructor takes the mediator name as
    /// a parameter and does not apply this value by itself.
    /// </summary>
    public static string NAME = "OwnMJPanelMediator";
    /// <summary>
    /// Set from the facade only when CenterOwnMjPosi arrives. The DrawMJ case fetches its own local
    /// GameTableProxy instead of using this field.
    /// </summary>
    private GameTableProxy gameTableProxy;

    /// <summary>
    /// viewComponent defaults to null. Every handled case dereferences GetOwnMJPanel, so an
    /// OwnMJPanel must be supplied or set before notifications are handled.
    /// </summary>
    public OwnMJMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent) {}

    protected OwnMJPanel GetOwnMJPanel
    {
        get
        {
            // The 'as' cast returns null rather than throwing when the view component is not an
            // OwnMJPanel.
            return base.ViewComponent as OwnMJPanel;
        }
    }
    /// <summary>
    /// Called by the framework when the mediator is registered.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

    }

    /// <summary>
    /// Called by the framework when the mediator is removed.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();      
    }

    /// <summary>
    /// List the <code>INotification</code> names this <code>Mediator</code> is interested in being notified of.
    /// </summary>
    /// <returns>Array</returns>
    public override string[] ListNotificationInterests()
    {
        // A notification is acted on only when its name appears both in this list and as a case
        // label in HandleNotification. The order of the list does not matter.
        List<string> list = new List<string>();

        list.Add(NotificationConstant.FaPaiOwn);
        list.Add(NotificationConstant.DeleteOwnOneCard);
        list.Add(NotificationConstant.DeleteOwnHuaCard);
        list.Add(NotificationConstant.MutilDeleteOwnHuaCard);
        list.Add(NotificationConstant.ArrangeMJ);
        list.Add(NotificationConstant.ArrangeInsertMJ);
        list.Add(NotificationConstant.TwoVsTwoArrangeMJ);
        list.Add(NotificationConstant.DrawMJ);
        list.Add(NotificationConstant.DrawMJs);
        list.Add(NotificationConstant.DrawFlowersMJs);
        list.Add(NotificationConstant.StartHSZ);
        list.Add(NotificationConstant.PushCard);
        list.Add(NotificationConstant.NotifyDingQue);
        list.Add(NotificationConstant.HuHideOwnCard);
        list.Add(NotificationConstant.EndHSZ);
        list.Add(NotificationConstant.PlayAinmAfterFaPaiOwn);
        // This is a literal rather than a NotificationConstant member. It must match the case
        // label "ReconSpawnMJInHand" in HandleNotification character for character.
        list.Add("ReconSpawnMJInHand");
        list.Add(NotificationConstant.DingQueGrayCard);
        list.Add(NotificationConstant.HuOwnCamera);
        list.Add(NotificationConstant.ResetOwnCamera);
        list.Add(NotificationConstant.ChangeToNearCamera);
        list.Add(NotificationConstant.PlayHandMoPai);
        list.Add(NotificationConstant.RoundResultChangeOtherTiles);
        list.Add(NotificationConstant.SetWinStatus);
        list.Add(NotificationConstant.SetCanClickMJ);
        list.Add(NotificationConstant.PutDownCard);
        list.Add(NotificationConstant.ShowDingQue);
        list.Add(NotificationConstant.SetMultiPlayerWinStatus);
        list.Add(NotificationConstant.Choose_ting);
        list.Add(NotificationConstant.Cancle_ting);
        list.Add(NotificationConstant.TingMj);
        list.Add(NotificationConstant.SetTingStatus);
        list.Add(NotificationConstant.TingMingPaiMj);
        list.Add(NotificationConstant.ChangeOtherTiles);
        list.Add(NotificationConstant.SetAllMjClickStatus);
        list.Add(NotificationConstant.SortMj);
        list.Add(NotificationConstant.RefreshLaiziHandMJ);
        list.Add(NotificationConstant.ResetFriendHandlerTiles);
        list.Add(NotificationConstant.NotifyResetFriendHandlerTiles);
        list.Add(NotificationConstant.InitTwoVsTwoHandler);
        list.Add(NotificationConstant.CenterOwnMjPosi);
        list.Add(NotificationConstant.CountOneMjLenRatio);
        list.Add(NotificationConstant.GetSelfOwnMJInfoList);
        list.Add(NotificationConstant.HideSelfDragFingerOption);
        list.Add(NotificationConstant.ChangeSelfTiles);
        list.Add(NotificationConstant.StandUpTiles);
        list.Add(NotificationConstant.SetIsHuanPaiState);
        list.Add(NotificationConstant.SetIsHuanPaiOverState);
        list.Add(NotificationConstant.SetIsAskAbsenceState);
        list.Add(NotificationConstant.ClearSelectedCard);
        list.Add(NotificationConstant.RefreshAllChickenMjs);
        list.Add(NotificationConstant.ResetOwnMJMat);
        list.Add(NotificationConstant.SetHuanPaiLimitState);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        // C# requires case labels to be constants, so each NotificationConstant member used below
        // must be a const string.
        switch (name)
        {
            case NotificationConstant.CountOneMjLenRatio:
                GetOwnMJPanel.CountOneMjLenRatio();
                // Reports completion under the same name it handled, after the panel has finished
                // its synchronous work.
                TransMgr.Instance.TransCompleted(NotificationConstant.CountOneMjLenRatio);
                break;
            case NotificationConstant.CenterOwnMjPosi:
                // Body is optional here, and null leaves the flag false. A non-null body must be a
                // boxed bool, or the cast throws InvalidCastException.
                bool isShowFlowerCion = false;
                if (notification.Body != null)
                {
                    isShowFlowerCion = (bool)notification.Body;
                }
                // The proxy is fetched again on every call, so the anchor ratios read below are
                // whatever the table data holds at that moment.
                gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
                GetOwnMJPanel.CenterOwnMjPosi(gameTableProxy.GetGameTableData.leftAnchorRatio, gameTableProxy.GetGameTableData.rightAnchorRatio, isShowFlowerCion);
                TransMgr.Instance.TransCompleted(NotificationConstant.CenterOwnMjPosi);
                break;
            case NotificationConstant.PutDownCard:
                // Putting the cards down at game over is handled by resetting the whole hand.
                GetOwnMJPanel.GameOverResetMJs();
                break;
            case NotificationConstant.SortMj:
                // An unboxing cast: the body must be a boxed int exactly. A boxed long or short
                // throws, and so does null.
                GetOwnMJPanel.SortMJ((int)notification.Body);
                break;
            case NotificationConstant.RoundResultChangeOtherTiles:
                // Here and in the cases below, 'as' casts pass null to the panel when the body has
                // another type, instead of throwing here.
                GetOwnMJPanel.RoundResultSpawnMJ(notification.Body as MJInHandData);
                break;
            case "ReconSpawnMJInHand":
                GetOwnMJPanel.ReconnectSpawnMJ(notification.Body as MJInHandData);
                break;
            case NotificationConstant.PlayAinmAfterFaPaiOwn:
                GetOwnMJPanel.PlayAfterFaiPaiAnim((bool)(notification.Body));
                break;
            case NotificationConstant.FaPaiOwn:
                GetOwnMJPanel.QiMJ(notification.Body as MJQiData);
                break;
            case NotificationConstant.DeleteOwnOneCard:
                GetOwnMJPanel.DeleteMJ(notification.Body as DisCardsOwnData);
                break;
            case NotificationConstant.DeleteOwnHuaCard:
                GetOwnMJPanel.DeleteHuaMJs(notification.Body as DisCardsOwnData);
                break;
            case NotificationConstant.MutilDeleteOwnHuaCard:
                GetOwnMJPanel.MutilDeleteHuaMJs(notification.Body as MutilDisCardsOwnData);
                break;
            case NotificationConstant.ArrangeMJ:
                GetOwnMJPanel.ArrangeMJ(notification.Body as DisCardsOwnData);
                break;
            case NotificationConstant.TwoVsTwoArrangeMJ:
                GetOwnMJPanel.TwoVsTwoArrangeMJ(notification.Body as DisCardsOwnData);
                break;
            case NotificationConstant.ArrangeInsertMJ:
                GetOwnMJPanel.ArrangeInsertMJ(notification.Body as DisCardsOwnData);
                break;
            case NotificationConstant.DrawMJ:
                // drawData is dereferenced below when the remaining count is read, so the body
                // must be a HandMJData.
                HandMJData drawData = notification.Body as HandMJData;
                GetOwnMJPanel.DrawMJ(drawData);

                HuanSanZhangProxy huanSanZhangProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();


                GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
                // A remainCount of -1 means "use the table's count". With -1 and a table
                // remainedCount of 53, 53 is sent; with a remainCount of 40, 40 is sent.
                int remainCount = drawData.remainCount == -1 ? tableProxy.GetGameTableData.remainedCount : drawData.remainCount;

                // Three outcomes. If the proxy exists and Color >= 0, cards of Color and queColor
                // are grayed, then RefreshRemainCount is sent. If the proxy exists and Color is
                // negative, only DeleteMJCount with 1 is sent and the remaining count is not
                // refreshed. With no proxy, only RefreshRemainCount is sent.
                if (huanSanZhangProxy != null)
                {
                    if (huanSanZhangProxy.GetData.Color >= 0)
                    {
                        GetOwnMJPanel.GrayOwnCard(huanSanZhangProxy.GetData.Color);
                        GetOwnMJPanel.GrayTwoHandlerQueColorCard(huanSanZhangProxy.GetData.queColor);
                    }
                    else
                    {
                        SendNotification(NotificationConstant.DeleteMJCount, 1);
                    }
                    // This repeats the check above, so in the Color >= 0 path the graying always
                    // happens before the refresh.
                    if (huanSanZhangProxy.GetData.Color >= 0)
                    {
                        SendNotification(NotificationConstant.RefreshRemainCount, remainCount);
                    }
                }
                else
                {
                    SendNotification(NotificationConstant.RefreshRemainCount, remainCount);
                }
                break;
            case NotificationConstant.DrawMJs:
                GetOwnMJPanel.DrawMJs(notification.Body as List<HSZData>);
                break;
            case NotificationConstant.DrawFlowersMJs:
                GetOwnMJPanel.BuFlowersMJ(notification.Body as List<BuFlowerMjData>);
                break;
            case NotificationConstant.PlayHandMoPai:
                HandGesData handData = notification.Body as HandGesData;
                // Tile count for the seat named in the gesture data; it sets how far right the
                // hand animation starts.
                int count = GetOwnMJPanel.GetMjListCount(handData.localSeat);
                // Requires the first entry of mjOwnHandsList to be a SelfOwnHandHandler. Otherwise
                // the 'as' cast yields null and the call throws.
                float offset = (GetOwnMJPanel.mjOwnHandsList[0] as SelfOwnHandHandler).GetLeftEndOffset();
                // x = tile width × tile count + MPOffset + left-end offset. With 13 tiles, x is 13
                // tile widths plus MPOffset plus the handler's offset; y and z stay 0.
                handData.PosLeft = new Vector3(GameConstDef.MjSize.x * count + GameConstDef.MPOffset + offset, 0, 0);
                // The same HandGesData instance is forwarded, now carrying the computed PosLeft.
                SendNotification(NotificationConstant.HandAction, handData);
                break;
            case NotificationConstant.StartHSZ:
                GetOwnMJPanel.StartHSZ(notification.Body as HSZData);
                break;
            case NotificationConstant.PushCard:
                // The body must be a boxed bool, and null throws.
                GetOwnMJPanel.PushCard((bool)notification.Body);
                break;
            case NotificationConstant.NotifyDingQue:
                GetOwnMJPanel.NotifyDingQue(notification.Body as DingQue);
                break;
            case NotificationConstant.HuHideOwnCard:
                GetOwnMJPanel.HuHideOwnCard(notification.Body as HandMJData);
                break;
            case NotificationConstant.EndHSZ:
                GetOwnMJPanel.SureHSZ();
                break;
            case NotificationConstant.DingQueGrayCard:
                // Unlike DrawMJ, this grays by Color and queColor without checking whether Color
                // is non-negative.
                HuanSanZhangProxy dingqueProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
                if (dingqueProxy != null)
                {
                    GetOwnMJPanel.GrayOwnCard(dingqueProxy.GetData.Color);
                    GetOwnMJPanel.GrayTwoHandlerQueColorCard(dingqueProxy.GetData.queColor);
                }
                break;
            case NotificationConstant.SetWinStatus:
                GetOwnMJPanel.SetWinStatus(notification.Body as HandMJData);
                break;
            case NotificationConstant.SetTingStatus:
                GetOwnMJPanel.SetTingStatus(notification.Body as TingMjData);
                break;
            case NotificationConstant.SetMultiPlayerWinStatus:
                GetOwnMJPanel.SetMultiPlayerWinStatus(notification.Body as HandMJData);
                break;
            case NotificationConstant.SetCanClickMJ:
                GetOwnMJPanel.SetCanClickMJ((bool)notification.Body);
                break;
            case NotificationConstant.ShowDingQue:
                // ShowDingQue and ResetOwnMJMat both reset the tile materials. Only ResetOwnMJMat
                // reports completion to TransMgr.
                GetOwnMJPanel.ResetMJMat();
                break;
            case NotificationConstant.ResetOwnMJMat:
                GetOwnMJPanel.ResetMJMat();
                TransMgr.Instance.TransCompleted(NotificationConstant.ResetOwnMJMat);
                break;
            case NotificationConstant.Choose_ting:
                {
                    GetOwnMJPanel.ChooseTingGrayMJ();
                }
                break;
            case NotificationConstant.Cancle_ting:
                {

                    GetOwnMJPanel.CancelTingState();
                }
                break;
            case NotificationConstant.TingMj:
                GetOwnMJPanel.TingGrayAllMJ(notification.Body as TingMjData);
                break;
            case NotificationConstant.TingMingPaiMj:
                GetOwnMJPanel.TingMingPaiMJ(notification.Body as MJInHandData);
                break;
            case NotificationConstant.ChangeOtherTiles:
                GetOwnMJPanel.ChangeMJTiles(notification.Body as MJInHandData);
                break;
            case NotificationConstant.ChangeSelfTiles:
                GetOwnMJPanel.ChangeSelfMJTiles(notification.Body as MJInHandData);
                break;
            case NotificationConstant.StandUpTiles:
                GetOwnMJPanel.StandUpTiles();
                break;
            case NotificationConstant.SetAllMjClickStatus:
                GetOwnMJPanel.SetAllMjClickStatus((bool)notification.Body);
                break;
            case NotificationConstant.RefreshLaiziHandMJ:
                GetOwnMJPanel.RefreshLaiziHandMJ(notification.Body as LaiziSeatData);
                break;
            case NotificationConstant.NotifyResetFriendHandlerTiles:
                // This mediator also listens for ResetFriendHandlerTiles. PureMVC dispatches
                // notifications synchronously, so the panel reset in that case runs before
                // TransCompleted below is reported.
                SendNotification(NotificationConstant.ResetFriendHandlerTiles);
                TransMgr.Instance.TransCompleted(NotificationConstant.NotifyResetFriendHandlerTiles);
                break;
            case NotificationConstant.ResetFriendHandlerTiles:
                GetOwnMJPanel.ResetFriendHandlerTiles();
                break;
            case NotificationConstant.InitTwoVsTwoHandler:
                GetOwnMJPanel.InitTwoVsTwoHandler();
                break;
            case NotificationConstant.GetSelfOwnMJInfoList:
                GetOwnMJPanel.GetSelfOwnHandMJList();
                break;
            case NotificationConstant.HideSelfDragFingerOption:
                GetOwnMJPanel.HideSelfDragFingerOption();
                break;
            case NotificationConstant.SetIsHuanPaiState:
                {
                    // These three cases change only HuanSanZhangProxy data flags and leave the
                    // panel untouched. The body must be a boxed bool, and nothing happens when the
                    // proxy is null.
                    HuanSanZhangProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
                    if (proxy != null)
                    {
                        proxy.GetData.IsHuanPai =(bool) notification.Body;
                    }
                }
                break;
            case NotificationConstant.SetIsHuanPaiOverState:
                {
                    HuanSanZhangProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
                    if (proxy != null)
                    {
                        proxy.GetData.IsHuanPaiOver = (bool)notification.Body;
                    }
                }
                break;
            case NotificationConstant.SetIsAskAbsenceState:
                {
                    HuanSanZhangProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
                    if (proxy != null)
                    {
                        proxy.GetData.IsAskAbsence = (bool)notification.Body;
                    }
                }
                break;
            case NotificationConstant.ClearSelectedCard:
                GetOwnMJPanel.ClearSelectedCard();
                break;
            case NotificationConstant.RefreshAllChickenMjs:
                // The body is expected to be a List<int>; any other type reaches the panel as
                // null.
                GetOwnMJPanel.RefreshAllChickenMjs(notification.Body as List<int>);
                break;
            case NotificationConstant.SetHuanPaiLimitState:

                // The body must be a boxed bool. The flag is written straight onto the first hand
                // handler rather than through an OwnMJPanel method.
                bool isLimit = (bool)notification.Body;
                // As in PlayHandMoPai, index 0 must hold a SelfOwnHandHandler, or the assignment
                // below throws a NullReferenceException.
                SelfOwnHandHandler handler = GetOwnMJPanel.mjOwnHandsList[0] as SelfOwnHandHandler;
                handler.isHuanPaiLimitColor = isLimit;
                break;
        }
    }

}
