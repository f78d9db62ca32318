/*
 * Sends a table_call request with the zuo_la_pao_ani_done action. The user id comes from the
 * account proxy, the game, room, table and seat ids from the room's location data, and action_id
 * from the game table data. The notification body is not read.
 */
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns.Command;

/// <summary>
/// 左拉炮动画播放完毕
/// </summary>
public class laPaoZuoDoneCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        AccountData accountData = accountProxy.GetData;
        RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        RoomData roomData = roomProxy.GetData;
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        GameTableData tableData = gameTableProxy.GetGameTableData;

        // cmd and apiVersion are set by the initializer. params is attached empty and filled
        // afterwards.
        JsonData request = new JsonData
        {
            ["cmd"] = "table_call",
            ["apiVersion"] = 5
        };
        var eaction = new JsonData();
        request["params"] = eaction;
        eaction["userId"] = accountData.userId;
        eaction["gameId"] = roomData.locData.gameId;
        eaction["intClientId"] = GameConnectDef.intClientId;
        eaction["msgVer"] = 2;
        eaction["action"] = "zuo_la_pao_ani_done";
        eaction["tableId"] = roomData.locData.tableId;
        eaction["seatId"] = roomData.locData.seatId;
        eaction["action_id"] = tableData.AcitonId;
        eaction["roomId"] = roomData.locData.roomId;
        JsonRequest reqest = new JsonRequest(request);
        reqest.Send();
    }
}
