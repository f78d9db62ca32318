/*
 * After the base builds the player data, replaces each -1 standup tile with 2 and marks a player
 * hidden when all of that player's tiles were -1. A mix of -1 and other values is logged as an
 * error and the player is left unhidden.
 */
using System;

public class Tuidaohu_TableInfoSvrCmd : table_infoSvrCmd
{
    protected override void CreatePlayersData()
    {
        base.CreatePlayersData();
        for (int i = 0; i < mData.players.Count; i++)
        {
            PlayerData player = mData.players[i];
            int custTileCount = 0;//客服看的牌数量
            for (int j = 0; j < player.standup_tiles.Count; j++)
            {
                if (player.standup_tiles[j] == -1)
                {
                    custTileCount++;
                    player.standup_tiles[j] = 2;
                }
            }

            // An empty standup_tiles list also matches, since 0 equals 0, and marks the player
            // hidden.
            if (custTileCount == player.standup_tiles.Count)
            {
                player.hide = true;
            }
            else if(custTileCount > 0 && custTileCount<player.standup_tiles.Count)
            {
                UnityEngine.Debug.LogError("standup_tiles只有部分为-1值");
            }
        }
    }
}
