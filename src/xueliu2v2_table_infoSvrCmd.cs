/*
 * Runs the base refresh, then picks the room's game-type data by key. The key is playMode joined
 * with roomType for TwoVsTwoRoom, and playMode alone otherwise. It then starts the 2v2 handler
 * when the room is a 2v2 type.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_table_infoSvrCmd : table_infoSvrCmd {

    /// <summary>
    /// 刷新proxy数据
    /// </summary>
    protected override void RefreshProxyInfo()
    {
        base.RefreshProxyInfo();

        if (mData.roomType.Equals(GameRoomType.TwoVsTwoRoom))
        {
            roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[mData.playMode + mData.roomType];
        }
        else
        {
            roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic[mData.playMode];
        }

        if (roomProxy.GetData.Is2v2RoomType())
        {
            SendNotification(NamesDefine.InitTwoVsTwoHandler);
        }
    }
}
