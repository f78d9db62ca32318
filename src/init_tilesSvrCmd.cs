/*
 * Starts the deal for one seat. SetData copies the message into InitTilesData and shuffles the
 * tile list in place. It then works out the start position in the wall, collects other seats'
 * tiles by view position, and gives the proxy a copy of the tiles. PlayFaPai sends FaPaiWall, and
 * ExecuteStep ends with CountOneMjLenRatio. m_faPaiData.mjData is the shuffled list itself, not a
 * copy.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;
public class init_tilesSvrCmd : BaseGameSvrCmd
{
    protected FaPaiData m_faPaiData;
    protected bool m_IsSelf;
    protected Dictionary<int, List<int>> m_otherTilesData;

    protected override void ClearData()
    {
        base.ClearData();
        m_faPaiData = null;
        m_IsSelf = false;
        m_otherTilesData = null;
    }

    protected override void ExecuteStep()
    {
        SetData();
        PlayFaPai();
        AddTransNotify("CountOneMjLenRatio");
    }

    protected virtual void SetData()
    {
        JsonData tilesInfo = mResult["tiles"];
        InitTilesData data = new InitTilesData()
        {
            playMode = mResult["playMode"].ToString(),
            gameId = mResult["gameId"].ToInt32(),
            roomId = mResult["roomId"].ToLong(),
            tableId = mResult["tableId"].ToLong(),
            header_seat_id = mResult["header_seat_id"].ToInt32(),
            startDirect = mResult["startDirect"].ToInt32(),
            directPos = mResult["directPos"].ToInt32(),
            seatId = mResult["seatId"].ToInt32(),
            tiles = new List<int>()
        };
        for (int i = 0; i < tilesInfo.Count; i++)
        {
            data.tiles.Add(tilesInfo[i].ToInt32());
        }
        //洗牌~~~~~~~~~
        for (int i = 0; i < tilesInfo.Count; i++)
        {
            // Each index is swapped with a random index in [0, Count), because Random.Range with
            // int bounds excludes the upper one; only the order changes.
            int rand = UnityEngine.Random.Range(0, tilesInfo.Count);
            int temp = data.tiles[i];
            data.tiles[i] = data.tiles[rand];
            data.tiles[rand] = temp;
        }
        m_faPaiData = new FaPaiData();
        // localSeat is zuanViewPos minus one.
        m_faPaiData.localSeat = mGameTableProxy.GetGameTableData.zuanViewPos - 1;
        List<int> wallList = mGameTableProxy.GetGameTableData.wallList;
        // This counts the seats from startDirect round to seatId, wrapping at 4: seatId 1 with
        // startDirect 3 gives (1-3+4)%4 = 2.
        int dirCount = (data.seatId - mResult["startDirect"].ToInt32() + 4) % 4;
        int Count = 0;
        if (wallList != null)
        {
            for (int i = 0; i < dirCount; i++)
            {
                // Each wall before this seat adds twice its wallList entry. For example, with
                // dirCount 2, entries 17 and 17, and directPos 5, pos is 68+5 = 73; a null
                // wallList gives pos = directPos.
                Count += wallList[i] * 2;
            }
        }
        m_faPaiData.pos = Count + mResult["directPos"].ToInt32() ;
        m_faPaiData.mjData = data.tiles;
        if (mResult["otherSeatTiles"] != null)
        {
            // Index i is a server seat id turned into a view position as the key; null entries are
            // skipped.
            m_otherTilesData = new Dictionary<int, List<int>>();
            for (int i = 0; i < mResult["otherSeatTiles"].Count; i++)
            {
                if (mResult["otherSeatTiles"][i] != null && mResult["otherSeatTiles"][i].Count >= 0)
                {
                    int seat = mGameTableProxy.GetViewPos(i);
                    List<int> temp = new List<int>();
                    for (int j = 0; j < mResult["otherSeatTiles"][i].Count; j++)
                    {
                        temp.Add(mResult["otherSeatTiles"][i][j].ToInt32());
                    }
                    m_otherTilesData[seat] = temp;
                }
            }
            m_faPaiData.mOtherUserTilesDict = m_otherTilesData;
        }

        if (mResult["seatId"] != null)
        {
            int seatId = mResult["seatId"].ToInt32();
            m_IsSelf = mGameTableProxy.GetViewPos(seatId) == mGameTableProxy.SelfViewPos;
            List<int> tempPlayerTiles = new List<int>();
            // The proxy gets its own copy of the shuffled tiles, separate from m_faPaiData.mjData.
            for (int i = 0; i < data.tiles.Count; i++)
            {
                tempPlayerTiles.Add(data.tiles[i]);
            }
            mGameTableProxy.UpdatePlayerTiles(seatId, tempPlayerTiles);
        }
    }

    protected virtual void PlayFaPai()
    {
        if (m_faPaiData != null)
        {
            // playerSeatDic must have an entry for selfSeatId. A local player whose
            // play_game_count is 0 triggers a BI report through the SDK singleton before the deal.
            if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19993.ToString(), null);
            }
            AddTransNotify("FaPaiWall", m_faPaiData);
        }
        // This is sent even when there is no deal data.
        AddTransNotify("PlayAinmAfterFaPaiOwn", false);
    }
}
