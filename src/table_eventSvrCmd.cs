/*
 * Rebuilds each player listed in a table event as PlayerData and registers it with the game table
 * proxy under its server seat id. Required fields are read directly, while elo_score, groupId and
 * avatar are read only when present. Every player gets playerState Ready whatever its state string
 * says. Only players whose state is "ready" also send UserReady with their local view position.
 */
using System.Collections.Generic;

public class table_eventSvrCmd : PureMVC.Patterns.Command.SimpleCommand
    {
        public override void Execute(PureMVC.Interfaces.INotification notification)
        {
            base.Execute(notification);
            LitJson.JsonData results = ((JsonResponse)notification.Body).data["result"];
            GameTableProxy proxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            LitJson.JsonData allplayer = results["players"];
            for (int i = 0; i < allplayer.Count; i++)
            {
                LitJson.JsonData jsonPlayerData = allplayer[i];
                // hide is false for every player that arrives through this event.
                PlayerData playerData = new PlayerData()
                {
                    ip = jsonPlayerData["ip"].ToString(),
                    userId = jsonPlayerData["userId"].ToInt32(),
                    name = jsonPlayerData["name"].ToString(),
                    pic = jsonPlayerData["pic"].ToString(),
                    sex = jsonPlayerData["sex"].ToInt32(),
                    coin = jsonPlayerData["coin"].ToLong(),
                    tableCoin = jsonPlayerData["tableCoin"].ToLong(),
                    seatId = jsonPlayerData["seatId"].ToInt32(),
                    state = jsonPlayerData["state"].ToString(),
                    ting = jsonPlayerData["ting"].ToBool(),
                    play_game_count = jsonPlayerData["play_game_count"].ToInt32(),
                    win_game_count = jsonPlayerData["win_game_count"].ToInt32(),
                    lose_game_count = jsonPlayerData["lose_game_count"].ToInt32(),
                    win_double_count_cfg = jsonPlayerData["win_double_count_cfg"].ToInt32(),
                    lose_returnBack_count_cfg = jsonPlayerData["lose_returnBack_count_cfg"].ToInt32(),
                    win_double_count = jsonPlayerData["win_double_count"].ToInt32(),
                    lose_returnBack_count = jsonPlayerData["lose_returnBack_count"].ToInt32(),
                    lvl_id = jsonPlayerData["lvl_id"].ToInt32(),
                    lvl_pt = jsonPlayerData["lvl_pt"].ToInt32(),
                    faceItem = jsonPlayerData["faceItem"].ToInt32(),
                    hide = false
                };

                // avatar starts as an empty list, so it is a list even when the JSON has no
                // avatar.
                playerData.avatar = new List<BagDetail>();

                if (jsonPlayerData["elo_score"] != null)
                    playerData.elo_score = jsonPlayerData["elo_score"].ToInt32();

                if (jsonPlayerData["groupId"] != null)
                    playerData.groupId = jsonPlayerData["groupId"].ToString();

                // Each avatar entry is read by position as [itemId, itemKindId, itemNum, time].
                if (jsonPlayerData["avatar"] != null)
                {
                    for (int j = 0; j < jsonPlayerData["avatar"].Count; j++)
                    {
                        LitJson.JsonData jsonAvatar = jsonPlayerData["avatar"][j];
                        BagDetail detail = new BagDetail();
                        detail.itemId = jsonAvatar[0].ToInt32();
                        detail.itemKindId = jsonAvatar[1].ToInt32();
                        detail.itemNum = jsonAvatar[2].ToInt32();
                        detail.time = jsonAvatar[3].ToInt32();
                        playerData.avatar.Add(detail);
                    }
                }

                // playerState is set before adding and does not depend on the state string checked
                // below.
                playerData.playerState = PlayerState.Ready;
                proxy.AddPlayer(playerData.seatId, playerData);

                if (playerData.state == "ready")
                {
                    SendNotification("UserReady", proxy.GetViewPos(playerData.seatId), null);
                }
            }
        }
    }
