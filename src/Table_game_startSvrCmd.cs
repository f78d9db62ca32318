/*
 * Handles the server's game-start message in order: a BI report for early games, hiding the
 * loading view, queuing the start-up and camera-reset transitions, sending four per-seat hand
 * descriptions as "HandInit", and finally marking the table as Playing and refreshing every
 * player's playing state.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class table_game_startSvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse rsp = notification.Body as JsonResponse;
        JsonData result = rsp.data["result"];
        GameTableProxy tableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        int playCount = tableProxy.GetSelfPlayerData.play_game_count;
        // Play counts 0 through 19 report the number of the game about to start, so a count of 4
        // sends 5; from 20 on nothing is reported.
        if (playCount < 20)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport((21020).ToString(), new List<string>() { (playCount + 1).ToString(), roleProxy.GetData.isNewUser.ToString() });
        }


        SendNotification("HideLoading");
        //发送开局命令
        TransMgr.Instance.AddTrans("TableGameStartUp", tableProxy.playerDatasList);
        TransMgr.Instance.AddTrans("ResetOwnCamera", null);

        string[] handPrefabNameArray = new string[4];
        int[] handTypeArray = new int[4];
        List<HandPlayerData> handDataList = new List<HandPlayerData>();
        foreach (var playerData in tableProxy.playerDatasList)
        {
            string handPrefabName = string.Empty;
            if (playerData.GetAvatar != null && GameConstDataMgr.avatarHandConfig.ContainsKey(playerData.GetAvatar.handName))
                handPrefabName = GameConstDataMgr.avatarHandConfig[playerData.GetAvatar.handName].prefabName;
            // View positions are 1-based, so subtracting 1 indexes the four-slot arrays. A seat
            // with no avatar or an unconfigured hand gets an empty prefab name, and a non-boy
            // avatar gets hand type 1.
            handPrefabNameArray[tableProxy.GetViewPos(playerData.seatId) - 1] = handPrefabName;
            handTypeArray[tableProxy.GetViewPos(playerData.seatId) - 1] = (playerData.IsAvatarBoy == true) ? 0 : 1;
        }

        // Four entries are always produced in view order with seat index + 1, so an unfilled seat
        // carries a null prefab name and hand type 0.
        for (int index = 0; index < 4; index++)
        {
            HandPlayerData playerData = new HandPlayerData();
            playerData.seat = index + 1;
            playerData.handPrefabName = handPrefabNameArray[index];
            playerData.handType = handTypeArray[index];
            handDataList.Add(playerData);
        }
        SendNotification("HandInit", handDataList);

        tableProxy.GetGameTableData.tableState = TableState.Playing;
        tableProxy.UpdateAllPlayerPlayingState();
    }
}
