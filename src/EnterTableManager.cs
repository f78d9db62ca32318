/*
 * Coordinates entering a game table. RequestEnterTable stores the chosen and recommended rooms,
 * clears the stored location, sends "GetUserLoc" and starts a timeout coroutine. While a request
 * is pending, further requests are ignored. EnterTableByRoomId acts on a room id, with -1 meaning
 * none. It either rejoins the current game, loads the game scene, asks the user whether to go
 * back, or falls back to the stored rooms for a quick start or a direct entry. ResetTimer clears
 * the pending state and runs at the end of both the handler and the timeout.
 */
using PureMVC.Interfaces;
using System.Collections;
using UnityEngine;

public class EnterTableManager : MonoSingleton<EnterTableManager>
{
    public class SelectRoomData
    {
        public long selectRoomId;
        public string modeName;
        /// <summary>
        /// The infinite defaults mean no coin range is enforced unless the caller sets one.
        /// </summary>
        public float minCoin = float.NegativeInfinity;
        public float maxCoin = float.PositiveInfinity;
    }

    private SelectRoomData requestSelectRoom;
    private SelectRoomData recommendRoom;
    IFacade facade;
    /// <summary>
    /// Set by RequestEnterTable and cleared only by ResetTimer; while it is true, new requests are
    /// dropped.
    /// </summary>
    bool waitForResult = false;
    System.Action roomEmptyCallBack;


    /// <summary>
    /// Caches the facade once; the other methods reach the proxies through it.
    /// </summary>
    public EnterTableManager()
    {
        this.facade = ApplicationFacade.Instance;
    }

    /// <summary>
    /// 请求进入房间
    /// </summary>
    /// <param name="selectRoom">自选房间</param>
    /// <param name="recommRoom">推荐房间</param>
    /// <param name="roomEmptyCallBack">房间数据为空时执行的回调</param>
    public void RequestEnterTable(SelectRoomData selectRoom, SelectRoomData recommRoom, System.Action roomEmptyCallBack = null)
    {
        if (facade != null)
        {
            RoomProxy roomProxy = facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            if (roomProxy != null && !waitForResult)
            {
                this.roomEmptyCallBack = roomEmptyCallBack;
                recommendRoom = recommRoom;
                requestSelectRoom = selectRoom;
                // The stored location is cleared before "GetUserLoc" is sent.
                roomProxy.ClearLoc();
                facade.SendNotification("GetUserLoc");        
                if (requestSelectRoom != null)
                {
                    roomProxy.UpdateGameType(requestSelectRoom.selectRoomId);
                    roomProxy.GetData.selectRoomId = requestSelectRoom.selectRoomId;
                }
                waitForResult = true;
                // Started by name so that StopCoroutine("EnterRoomTimer") in ResetTimer can cancel
                // it.
                StartCoroutine("EnterRoomTimer");
            }
        }
    }

    /// <summary>
    /// Trace: timer becomes 1 and the coroutine waits 1 s, becomes 2 and waits 1 s, then reaches 3,
    /// so the timeout fires about 2 s after the request unless waitForResult was cleared earlier.
    /// </summary>
    IEnumerator EnterRoomTimer()
    {
        int timer = 0;
        while (true)
        {
            if (!waitForResult)
            {
                break;
            }
            timer++;
            if (timer >= 3 && waitForResult)
            {
                EnterRoomTimerOut();
                break;
            }
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }

    void EnterRoomTimerOut()
    {
        // Shows a brief loading tip. ResetTimer then drops the stored rooms and callback, so a
        // later EnterTableByRoomId call falls back to the quick start.
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            loadingImageName = "Commond_UI1_53",
            isStopEvent = false,
            timer = 1,
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = "网络不稳定，请稍候再试",
        }, UIManager.UIOpenAction.DestorySameLayer, false);
        ResetTimer();
    }

    public void EnterTableByRoomId(long roomId)
    {
        RoomProxy roomProxy = facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        RoleProxy roleProxy = facade.RetrieveProxy("RoleProxy") as RoleProxy;
        GameTableProxy gameTableProxy = facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (roomProxy != null && roleProxy != null)
        {
            // A real id means the user already has a room; -1 sends control to the empty-room
            // branch.
            if (roomId != -1)
            {
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                {
                    //这里是二对二特有的，没有要设置其他的
                    if (gameTableProxy != null)
                    {
                        // The flag is cleared before leaving the current table, and only in the
                        // in-game branch.
                        gameTableProxy.HasSameGroupIdUserIn2v2Type = false;
                    }
                    facade.SendNotification("EndTableGame");
                    roomProxy.UpdateGameType(roomId);
                    roomProxy.GetData.selectRoomId = roomId;
                    facade.SendNotification("QuickStartCliSend");
                }
                else if (roomProxy.GetData.selectRoomId / 10000 == roomId / 10000)
                {
                    roomProxy.UpdateGameType(roomId);
                    if (SceneMgr.Instance.State != SceneMgr.SceneState.Loading)
                    {
                        SceneMgr.Instance.TransferToScene(SceneName.Game, null, true, null, null, true);
                    }
                }
                else
                {
                    // The dialog's callbacks capture roomProxy and roomId. They still work after
                    // ResetTimer has run at the end of this method.
                    ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
                    {
                        text = "你已经在其他游戏中，是否返回对局",
                        yesCallBack = () =>
                        {
                            roomProxy.UpdateGameType(roomId);
                            roomProxy.GetData.selectRoomId = roomId;
                            if (SceneMgr.Instance.State != SceneMgr.SceneState.Loading)
                            {
                                SceneMgr.Instance.TransferToScene(SceneName.Game, null, true, null, null, true);
                            }
                        },
                        noCallBack = () =>
                        {
                            facade.SendNotification("CancelEnterRoom");
                        },
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                }               
            }
            else 
            {
                if(roomEmptyCallBack != null)
                {
                    // A caller-supplied callback replaces the whole quick-start fallback.
                    roomEmptyCallBack();
                }
                else
                {
                    //发快速开始消息
                    SelectRoomData selectRoomData = null;
                    // The user's own choice takes priority over the recommended room.
                    if (requestSelectRoom != null)
                    {
                        selectRoomData = requestSelectRoom;
                    }
                    else
                    {
                        selectRoomData = recommendRoom;
                    }

                    if (selectRoomData != null)
                    {
                        roomProxy.UpdateGameType(selectRoomData.selectRoomId);
                        // Friend-type games skip the coin checks and load the game scene directly.
                        if (roomProxy.GetData.gameTypeData != null && roomProxy.GetData.gameTypeData.isFriendType())
                        {
                            if (SceneMgr.Instance.State != SceneMgr.SceneState.Loading)
                            {
                                SceneMgr.Instance.TransferToScene(SceneName.Game, null, true, null, null, true);
                            }
                        }
                        else if (roleProxy.GetData.chip < 2000 || roleProxy.GetData.chip < selectRoomData.minCoin || roleProxy.GetData.chip > selectRoomData.maxCoin)
                        {
                            // Quick start is used when the chips are below 2000 or outside
                            // [minCoin, maxCoin]. For example, 1500 chips always quick-starts, and
                            // 5000 chips with minCoin 10000 quick-starts too. With the default
                            // infinities, only the 2000 floor applies.
                            facade.SendNotification("QuickStartCliSend");
                        }
                        else
                        {
                            //自选房间逻辑进入这里
                            if (SceneMgr.Instance.State != SceneMgr.SceneState.Loading)
                            {
                                SceneMgr.Instance.TransferToScene(SceneName.Game, null, true, null, null, true);
                            }
                        }
                    }
                }               
            }
        }
        // Runs on every path, including when a proxy is missing, so the timeout never fires after
        // a reply has arrived.
        ResetTimer();
    }

    public void ResetTimer()
    {
        waitForResult = false;
        StopCoroutine("EnterRoomTimer");
        requestSelectRoom = null;
        recommendRoom = null;
        roomEmptyCallBack = null;
    }
}
