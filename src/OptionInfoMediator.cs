/*
 * Listens for ShowOptionInfo and writes the room's option text and base score into the
 * OptionInfoPanel text meshes. OnRegister fetches the room and game table proxies that the 2v2
 * case needs, and it throws if either one is missing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;

public class OptionInfoMediator : Mediator
{

    public static string NAME = "OptionInfoMediator";

    #region 数据操作代理

    /// <summary>
    /// 房间数据代理
    /// </summary>
    private RoomProxy roomProxy;
    /// <summary>
    /// 游戏桌_数据操作代理
    /// </summary>
    private GameTableProxy gameTableProxy;

    #endregion

    public OptionInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {

    }

    protected OptionInfoPanel GetOptionInfoPanel
    {
        get { return ViewComponent as OptionInfoPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        if (roomProxy == null)
        {
            throw new System.Exception(RoomProxy.NAME + "is null.");
        }
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
        {
            throw new System.Exception(GameTableProxy.NAME + "is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();

    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(NotificationName.ShowOptionInfo);
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationName.ShowOptionInfo:
                {
                    ShowOptionInfo(notification.Body as OptionInfoData);
                    break;
                }
        }

    }

    /// <summary>
    /// In 2v2 rooms the type line gains the win or loss cap, base_chip times max_fan_2v2 computed
    /// as a long, e.g. 10 and 8 give 80; other rooms show the type text alone.
    /// </summary>
    private void ShowOptionInfo(OptionInfoData optionInfoData)
    {       
        if (roomProxy.GetData.gameTypeData.is2v2Type())
        {
            long maxFan = gameTableProxy.GetGameTableData.base_chip * gameTableProxy.GetGameTableData.max_fan_2v2;
            string sb = StringUtils.GetPathString(optionInfoData.type, "\n", "输赢封顶:", maxFan.ToString(), "金币");
            GetOptionInfoPanel.type.text = sb;
            GetOptionInfoPanel.baseScore.text = optionInfoData.baseScore;
            return;
        }
        // Outside 2v2, both fields are written exactly as OptionInfoPanel.ShowOptionInfo writes
        // them.
        GetOptionInfoPanel.type.text = optionInfoData.type;
        GetOptionInfoPanel.baseScore.text = optionInfoData.baseScore;
    }
}
