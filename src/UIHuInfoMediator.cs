/*
 * Feeds the winning-tile panel from the game table and room proxies. OnRegister looks up both
 * proxies, which the tab callbacks and notification cases read, and in friend rooms it hides the
 * auto-win button for good. Notifications show, hide, refresh or reset the panel. Each of the two
 * refresh cases applies only when the panel's huTypePage matches: 0 for the player's own tiles and
 * 1 for the partner's.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全部胡牌和类型文字介绍，界面逻辑
/// </summary>
public class UIHuInfoMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIHuInfoMediator";

    public UIHuInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Tab switches redraw from the proxy's stored hu info with the default empty play
            // mode, so they always use the per-tile layout.
            GetUIHuInfoPanel.OnShowSelfTingInfoCall += () =>
            {
                GetUIHuInfoPanel.RefreshHuInfo(gameTableProxy.GetGameTableData.huPaiInfo);
            };
            GetUIHuInfoPanel.OnShowFriendTingInfoCall += () =>
            {
                GetUIHuInfoPanel.RefreshHuInfo(gameTableProxy.GetGameTableData.friendHuPaiInfo);
            };
        }
    }

    protected UIHuInfoPanel GetUIHuInfoPanel
    {
        get { return (ViewComponent as UIHuInfoPanel); }
    }
    private GameTableProxy gameTableProxy;
    private RoomProxy roomProxy;

    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy.GetData.IsFriendRoomType())//好友房
        {
            GetUIHuInfoPanel.btnAutoParent.gameObject.SetActive(false);
            // With isCloseBtnAutoHu set, every later RefreshHeight call keeps the auto button's
            // parent hidden, whatever the win flag is.
            GetUIHuInfoPanel.isCloseBtnAutoHu = true;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> messageList = new List<string>();
        messageList.Add("ShowHuInfo");
        messageList.Add("HideHuInfo");
        messageList.Add("RefreshHuInfo");
        messageList.Add("RefreshFriendHuInfo");
        messageList.Add("RoundResult");
        messageList.Add("NextGame");
        messageList.Add("CannelTuoGuan");
        messageList.Add("RefreshHuInfoHeight");
        return messageList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowHuInfo":
                GetUIHuInfoPanel.Show(true);
                // InitHuInfo draws regardless of visibility, unlike RefreshHuInfo, and in 2v2
                // rooms it also resets the page to 0.
                GetUIHuInfoPanel.InitHuInfo(notification.Body as HuPaiInfo, roomProxy.GetData.Is2v2RoomType(), gameTableProxy.GetGameTableData.playMode);
                break;

            case "HideHuInfo":
                GetUIHuInfoPanel.Show(false);
                break;
            case "RefreshHuInfo":
                if (GetUIHuInfoPanel.huTypePage == 0)
                    GetUIHuInfoPanel.RefreshHuInfo(notification.Body as HuPaiInfo, gameTableProxy.GetGameTableData.playMode);
                break;
            case "RefreshFriendHuInfo":
                if (GetUIHuInfoPanel.huTypePage == 1)
                    GetUIHuInfoPanel.RefreshHuInfo(notification.Body as HuPaiInfo, gameTableProxy.GetGameTableData.playMode);
                break;
            case "RoundResult":
            // Both a round result and the next game return the panel to page 0, hidden and empty.
            case "NextGame":
                GetUIHuInfoPanel.OnReset();
                break;
            case "CannelTuoGuan":
                GetUIHuInfoPanel.CancelTuoGuan();
                break;
            case "RefreshHuInfoHeight":
                // The body must be a bool, or the unboxing cast throws.
                GetUIHuInfoPanel.RefreshHeight((bool)notification.Body);
                break;
        }
    }
}
