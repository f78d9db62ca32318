/*
 * Builds, deals from and dismantles the mahjong tile wall on the game table. GenWallUI lays out
 * pooled tiles for four sides into mjInWall and completes the CreateWall transaction. FaPaiWall or
 * FastFaPaiWall then reorder that list for the starting position and, on timers, pop tiles from
 * its end, sending each batch to the hands through FaPaiOwn and DeleteMJCount. Each public step
 * reports back to TransMgr under its own type name, so the transaction queue advances only when
 * these calls return or their timers fire. OnReset returns every wall tile and the flip tile to
 * the pool.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
public class WallPanel : Panel {
    public const string WallPanelMediatorName = "WallPanelMediatorName";
    /// <summary>
    /// Ordered so that the last element is the next tile to take; every tile taken off the wall in
    /// this class is read from the end.
    /// </summary>
    List<WallMJ> mjInWall = new List<WallMJ>();
    /// <summary>
    /// Deal data; deleteWall consumes its tile lists from the front as it deals.
    /// </summary>
    private FaPaiData mFaPaiData;
    // 这是搭牌墙需要生成的墙中的牌的数量
    private int index;
    /// <summary>
    /// Flip animation of the WallFanMaPai tile, kept so that a new flip or a reset can kill it.
    /// </summary>
    private Sequence fanMaPaiSequence;
    private GameObject fanMaMJ;
    protected override void InitPanel(){ }
    protected override void InitDataAndSetComponentState(){ }

    // 创建发牌墙
    public void CreateWall(WallData wallData){
        // 分别创建四家的墙
        GenWallUI(wallData);

        // 牌墙顶着小角 转过来要有一个缓冲
        Transform MahjongWallCtl = transform.Find("Table/Table/ConVealMahjongController").transform;
        // A fresh game lowers the wall controller and animates it in; a reconnect leaves the
        // controller where it is and only calls CreateWallCmp.
        if (!wallData.isReconnect) {
            MahjongWallCtl.localPosition = new Vector3(0,-0.1f,0);
            CreateMahjongWallAnimation();
        }else {
            CreateWallCmp();
        }
    }
#region 处理入场动画
    private void CreateMahjongWallAnimation(){
        Transform MahjongWallCtl = transform.Find("Table/Table/ConVealMahjongController").transform;
        MahjongWallCtl.localPosition = new Vector3(0,-0.1f,0);

        // 顶小角牌墙1
        Transform Concealchild1 = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_1").transform;
        // Each side is pushed out to a fixed offset and slides back to its saved local position in
        // 0.5 s. Only the first side chains the 1 s rise of the whole controller from y -0.1 to 0,
        // followed by CreateWallCmp.
        float Concealchild1_x = Concealchild1.localPosition.x;
        Concealchild1.localPosition = new Vector3(-0.5f, Concealchild1.localPosition.y, Concealchild1.localPosition.z);
        Concealchild1.DOLocalMoveX(Concealchild1_x, 0.5f).OnComplete(() => 
        MahjongWallCtl.DOLocalMoveY(0,1).OnComplete(CreateWallCmp));

        // 顶小角牌墙2
        Transform Concealchild2 = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_2").transform;
        float Concealchild2_z = Concealchild2.localPosition.z;
        Concealchild2.localPosition = new Vector3(Concealchild2.localPosition.x, Concealchild2.localPosition.y, -0.2f);
        Concealchild2.DOLocalMoveZ(Concealchild2_z, 0.5f);

        // 顶小角牌墙3
        Transform Concealchild3 = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_3").transform;
        float Concealchild3_x = Concealchild3.localPosition.x;
        Concealchild3.localPosition = new Vector3(0.5f, Concealchild3.localPosition.y, Concealchild3.localPosition.z);
        Concealchild3.DOLocalMoveX(Concealchild3_x, 0.5f);

        // 顶小角牌墙4
        Transform Concealchild4 = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_4").transform;
        float Concealchild4_z = Concealchild4.localPosition.z;
        Concealchild4.localPosition = new Vector3(Concealchild4.localPosition.x, Concealchild4.localPosition.y, 0.2f);
        Concealchild4.DOLocalMoveZ(Concealchild4_z, 0.5f);

        // The table top dips 0.1 and returns, 0.5 s each way, alongside the wall.
        GameObject mMove = transform.Find("Table/MahjongTable_Move").gameObject;
        mMove.transform.DOLocalMoveY(-0.1f, 0.5f).OnComplete(()=>{
            mMove.transform.DOLocalMoveY(0, 0.5f);
        });

    } 
    private void CreateWallCmp(){ }
#endregion

// 删除发牌墙上的所有牌
    public void DeleteWallMJ(){
        // Removes at most one tile, the last one, and completes DeleteWallMJ even when the wall is
        // already empty.
        if(mjInWall.Count > 0){
            WallMJ mj = mjInWall[mjInWall.Count-1];
            mjInWall.Remove(mj);
            if(mj != null){
                Singleton<MJResMgr>.instance.DespawnMJ(mj.wallmj.transform);
            }
        }
        TransMgr.Instance.TransCompleted("DeleteWallMJ");
    }
    // 发下这一圈花的时间
    // 发牌时间统计：
    // 洗牌时间1.5
    // 发牌时间 每圈0.1*4=0.4 总时间1.6
    // 立即摸牌时间1.2
    // circleNum：这是发的第几圈牌 普通4人 二人模式
    public void FaPaiWall(FaPaiData faPaiData, string playMode, bool isReconnect = false) {
        // Rotates mjInWall so that popping from the end starts at index pos and wraps around. For
        // six tiles a..f and pos 2, temp becomes b,a, the reversed rest is f,e,d,c, the inserts
        // give b,a,f,e,d,c, and tiles then leave in the order c,d,e,f,a,b. Reconnects skip this
        // because GenWallUI has already rotated the list.
        if(!isReconnect){
            // 根据开局数据把发牌墙调成从春游东开始分成
            int posId = faPaiData.pos;
            List<WallMJ> temp = mjInWall.GetRange(0, posId);
            temp.Reverse();
            mjInWall.RemoveRange(0, posId);
            mjInWall.Reverse();
            for (int i = posId - 1; i >= 0; i--){
                mjInWall.Insert(0, temp[i]);
            }
        }

        mFaPaiData = faPaiData;
        // 播放发牌声音
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.fapai, SoundType.HumanPai);

        // Three rounds of four tiles and a final round of one give each seat thirteen tiles.
        // Rounds 0 to 2 fire at 0.095 s steps; for round 2 and i = 3 the delay is 0.095 * 11 =
        // 1.045 s.
        for (int circleNum = 0; circleNum < 4; circleNum++) {
            if (circleNum < 3) {
                if (playMode != "erren") {
                    for (int i = 0; i < 4; i++) {
                        // Seats start after localSeat and wrap within 1 to 4; with localSeat 2 the
                        // order is 3, 4, 1, 2.
                        int posid = (i + faPaiData.localSeat) % 4 + 1;
                        AddTimer(Timer.Register(0.095f * (circleNum * 4 + i), () => {
                            deleteWall(4, posid);
                            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 4);
                        }));
                    }
                } else {
                    // Two-player mode deals only to seats 1 and 3, using delay slots 0 and 1 of
                    // each round.
                    for (int i = 0; i < 2; i++) {
                        int posid = i == 0 ? 1 : 3;
                        // 时间统计：2圈*0.1+2人*1.5+1立即=1.9
                        AddTimer(Timer.Register(0.095f * (circleNum * 4 + i), () => {
                            deleteWall(4, posid);
                            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 4);
                        }));
                    }
                }
            } else if (circleNum == 3) {
                // circleNum is one variable for the whole loop, so the delayed lambda reads the
                // copy lastCircle; read directly, it would be 4 by the time the 0.8 s timer fires.
                // The inner delays 0.1 * (12 + i) then place single tiles at 2.0 to 2.3 s, each
                // with a 1.2 s turn.
                int lastCircle = circleNum;
                AddTimer(Timer.Register(0.8f, () => {
                    if (playMode != "erren") {
                        for (int i = 0; i < 4; i++) {
                            int posid = (i + faPaiData.localSeat) % 4 + 1;
                            AddTimer(Timer.Register(0.1f * (lastCircle * 4 + i), () => {
                                deleteWall(1, posid, 1.2f);
                                ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
                            }));
                        }
                    } else {
                        for (int i = 0; i < 2; i++) {
                            int posid = i == 0 ? 1 : 3;
                            // 时间统计：2圈*0.1+2人*1.5+1立即=1.9
                            AddTimer(Timer.Register(0.1f * (lastCircle * 4 + i), () => {
                                deleteWall(1, posid, 1.2f);
                                ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
                            }));
                        }
                    }
                }));
            }
        }
        // The FaPaiWall step completes on a fixed 3.2 s timer, after the last deal at 2.3 s, not
        // when the hand animations end.
        AddTimer(Timer.Register(3.2f, () => {
            TransMgr.Instance.TransCompleted("FaPaiWall");
        }));
    }

    public void FastFaPaiWall(FaPaiData faPaiData, string playMode, bool isReconnect = false){
        if(!isReconnect){
            // 根据开局数据把发牌墙调成从春游东开始分成
            int posId = faPaiData.pos;
            List<WallMJ> temp = mjInWall.GetRange(0, posId);
            temp.Reverse();
            mjInWall.RemoveRange(0, posId);
            mjInWall.Reverse();
            for (int i = posId - 1; i >= 0; i--){
                mjInWall.Insert(0, temp[i]);
            }
        }

        mFaPaiData = faPaiData;
        // 播放发牌声音
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.fapai, SoundType.HumanPai);

        for (int circleNum = 0; circleNum < 4; circleNum++) {
            // Same dealing order as FaPaiWall on a shorter clock: round r adds r * 0.1 s to 0.03 s
            // steps, so round 2, i = 3 fires at 0.2 + 0.33 = 0.53 s, and tiles turn in 0.6 s.
            float delayTime = circleNum * 0.1f;
            if (circleNum < 3) {
                if (playMode != "erren") {
                    for (int i = 0; i < 4; i++) {
                        int posid = (i + faPaiData.localSeat) % 4 + 1;
                        AddTimer(Timer.Register(delayTime + 0.03f * (circleNum * 4 + i), () => {
                            deleteWall(4, posid, 0.6f);
                            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 4);
                        }));
                    }
                } else {
                    for (int i = 0; i < 2; i++) {
                        int posid = i == 0 ? 1 : 3;
                        // 时间统计：2圈*0.02+2人*0.6+1立即=0.8
                        AddTimer(Timer.Register(delayTime + 0.03f * (circleNum * 4 + i), () => {
                            deleteWall(4, posid, 0.6f);
                            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 4);
                        }));
                    }
                }
            } else if (circleNum == 3) {
                int lastCircle = circleNum;
                // The final single tiles land at 0.8 + 0.03 * (12 + i), that is 1.16 to 1.25 s,
                // and the step completes at 1.95 s.
                AddTimer(Timer.Register(0.8f, () => {
                    if (playMode != "erren") {
                        for (int i = 0; i < 4; i++) {
                            int posid = (i + faPaiData.localSeat) % 4 + 1;
                            AddTimer(Timer.Register(0.03f * (lastCircle * 4 + i), () => {
                                deleteWall(1, posid, 0.65f);
                                ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
                            }));
                        }
                    } else {
                        for (int i = 0; i < 2; i++) {
                            int posid = i == 0 ? 1 : 3;
                            // 时间统计：2圈*0.02+2人*0.65+1立即=1.95
                            AddTimer(Timer.Register(0.03f * (lastCircle * 4 + i), () => {
                                deleteWall(1, posid, 0.65f);
                                ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
                            }));
                        }
                    }
                }));
            }
        }
        AddTimer(Timer.Register(1.95f, () => {
            TransMgr.Instance.TransCompleted("FastFaPaiWall");
        }));
    }

    // 删除墙里面的牌 放到人手上 需要通知OwnMJPanel生成麻将
    // num 删除几张牌
    // pos 删除的哪个区域的牌 1-4四个方位
    // last 表示这是这一圈最后一张牌 
    // rolateTime 付牌的转动时间为多少
    void deleteWall(int num, int pos,float rolateTime = 1.2f, bool last = false){
        // 删除nun张牌
        for(int i=0; i<num; ++i){
            // An empty wall is only logged; the FaPaiOwn message below still carries num entries.
            if(mjInWall.Count > 0){
                WallMJ mj = mjInWall[mjInWall.Count-1];
                mjInWall.Remove(mj);
                if(mj != null){
                    Singleton<MJResMgr>.instance.DespawnMJ(mj.wallmj.transform);
                }
            }else{
                Debug.LogError ("deleteWall Wall's Count = 0");
            }
        }
        // seat keeps the pos value of 1 to 4 used for dealing; hide is copied only when deal data
        // exists.
        MJQiData sendMJQi = new MJQiData();
        sendMJQi.seat = pos;
        if(mFaPaiData != null){
            sendMJQi.hide = mFaPaiData.hide;
        }
        sendMJQi.mjData = new int[num];

        for(int i=0; i<num; ++i){
            // Seat 1 takes real tiles from the front of mFaPaiData.mjData and removes them, so the
            // next batch continues where this one stopped. A missing list, or one that runs out,
            // leaves the entry at 0 and is logged.
            if(pos == 1) { // 本地玩家
                if(mFaPaiData != null && mFaPaiData.mjData != null){
                    if(mFaPaiData.mjData.Count > 0){
                        sendMJQi.mjData[i] = mFaPaiData.mjData[0];
                        //通知OwnMJPanel发自己的麻将
                        mFaPaiData.mjData.RemoveAt(0);
                    }else{
                        Debug.LogError ("self's deleteWall mFaPaiData.mjData.Count = 0");
                    }
                }else{
                    Debug.LogError ("self's deleteWall FaPaiData or FaPaiData.mjData = null");    
                }
            } else { // 其他玩家
                // Other seats use their own list in mOtherUserTilesDict while it has tiles;
                // otherwise the fixed value 2 is sent for that tile.
                bool haveDataFlag = false;
                if(mFaPaiData != null && mFaPaiData.mOtherUserTilesDict != null && mFaPaiData.mOtherUserTilesDict.ContainsKey(pos)
                    && mFaPaiData.mOtherUserTilesDict[pos]!=null && mFaPaiData.mOtherUserTilesDict[pos].Count > 0){
                    sendMJQi.mjData [i] = mFaPaiData.mOtherUserTilesDict [pos] [0];
                    mFaPaiData.mOtherUserTilesDict[pos].RemoveAt(0);
                    haveDataFlag = true;
                }
                if(!haveDataFlag){
                    // 如果没有数据 发个背面麻将
                    sendMJQi.mjData[i] = 2;
                }
            }
        }
        sendMJQi.rolateTime = rolateTime;
        sendMJQi.bMoPai = last;
        // One FaPaiOwn notification per call carries the whole batch; rolateTime and bMoPai pass
        // through unchanged.
        ApplicationFacade.Instance.SendNotification("FaPaiOwn", sendMJQi);

    }
    
    // 重新建墙
    public void RebuildWall(WallData wallData){
        // 分别创建四家的墙
        GenWallUI(wallData);
        // Unlike CreateWall, no animation runs here; the controller is snapped straight to its
        // rest position.
        transform.Find("Table/Table/ConVealMahjongController").transform.localPosition = new Vector3 (0,0,0);
    }
    private void GenWallUI(WallData wall){
        int[] wallData = wall.wallData;
        // A missing or wrongly sized layout falls back to 26, 28, 26 and 28 tiles per side, so a
        // wall is still built.
        if(wallData == null || wallData.Length != 4){
            if(wallData == null){
                Debug.LogError("wallData == null");
            }
            else if(wallData.Length != 4){
                Debug.LogError("wallData.Length != 4");
            }
            wallData = new int[4]{26,28,26,28};
        }
        
        GameObject wallmj;
        int index = 0;
        // Side i of the layout is drawn on child dir[i] with wallIndex dir[i] - 1; for example, i
        // = 1 goes to ConvealMahjongChild_4 with wallIndex 3.
        int[] dir = new int[4]{1,4,3,2};
        // dir[i]-1是实际墙的方位 分别为myWall otherWall1 otherWall2 otherWall3
        // i表示离庄家的物理位置
        for (int i = 0; i < 4; i++){ // 四叠墙
            // 18-wallData[i]/2表示本墙缺几摞 本代码写在i循环内部保证每一墙都生成最大一样的长度
            int baseSize = 18 - wallData[i]/2;
            // Centres a shorter side: with 26 tiles, baseSize = 18 - 13 = 5 missing stacks, so the
            // row starts 2.5 tile widths in, less 0.02.
            float startPos = GameConstDef.MjSize.x*baseSize/2-0.02f;
            // 这是四个VirtualTable父对象的挂载
            Transform virtualTable = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_"+dir[i]+"/MjParent").transform;
            // Integer j / 2 pairs tiles into stacks, so j = 4 and j = 5 share one x. Even j sits
            // on top at y 0.0199; odd j sits below at y -0.0044 with a downward shadow.
            for (int j = 0; j < wallData[i]; j++){
                wallmj = Singleton<MJResMgr>.instance.GetWallMJRes(dir[i] - 1);
                wallmj.transform.SetParent(virtualTable.transform);
                wallmj.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
                wallmj.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                // j为偶数表示第一层 否则1为第二层 两个z的值分别为0和-0.02
                // 四舍五入计算的结果会出问题 4舍5不入
                if (j%2 == 0) {
                    wallmj.transform.localPosition = new Vector3(startPos + j/2 * GameConstDef.MjSize.x, 0.0199f, 0);
                } else {
                    wallmj.transform.localPosition = new Vector3(startPos + j/2 * GameConstDef.MjSize.x, -0.0044f, 0);
                    wallmj.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
                }
                // The local index hides the field of the same name and counts across all four
                // sides, so tile names run from 0 to 107 for the default layout.
                wallmj.name = index.ToString();
                index++;
                WallMJ tempWall = new WallMJ();
                tempWall.wallmj = wallmj;
                tempWall.wallIndex = dir[i] - 1;
                mjInWall.Add(tempWall);
            }
        }
        if (wall.isReconnect){
            if(mjInWall.Count > 0){
                int size = 0;
                // 计算和墙模型正常计算的前面的总和 计算方式是遍历我到庄家中间几家的最大成长
                int addPre = (ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData.selfSeatId - wall.startDirect + 4) % 4;
                for (int j = 0; j < addPre; j++) {
                    size += wallData[j];
                }
                size += wall.startPosId;
                // 统计我之前没有发过的牌
                // 这是我之前没有发过的牌 其实也是正常发牌会剩余在桌子上的牌 这个牌放到墙尾
                int endSize = size;
                // The same rotation as in FaPaiWall, so popping from the end resumes at tile index
                // size.
                List<WallMJ> temp = mjInWall.GetRange(0, endSize);
                temp.Reverse();
                mjInWall.RemoveRange(0, endSize);
                mjInWall.Reverse();
                for (int i = endSize - 1; i >= 0; i--){
                    mjInWall.Insert(0, temp[i]);
                }
                

                // 删除这个牌
                int deleteCount = wall.deleteCount;
                // The deleteCount tiles already dealt before the reconnect are returned to the
                // pool from the end.
                for(int i = 0; i < deleteCount; ++i){
                    WallMJ mj = mjInWall[mjInWall.Count-1];
                    mjInWall.Remove(mj);
                    if(mj != null){
                        Singleton<MJResMgr>.instance.DespawnMJ(mj.wallmj.transform);
                    }
                }
            }else{
                Debug.LogWarning ("GenWallUI mjInWall.Count = 0, wallData = "+wallData);
            }
        }
        // The CreateWall step completes here, before any entry animation started by CreateWall has
        // finished.
        TransMgr.Instance.TransCompleted("CreateWall");
    }

    // 把墙上的牌变暗
    public void SetWallMJToAlpha(int wallIndex){
        // Every tile of the given side is switched, whatever its position in the list.
        for(int i = mjInWall.Count - 1 ; i >= 0; i--){
            if(mjInWall[i].wallIndex == wallIndex){
                GameObject mj = mjInWall[i].wallmj;
                Singleton<MJResMgr>.instance.SetToMoreAlphaMat(mj);
                
            }
        }
        TransMgr.Instance.TransCompleted("SetWallMJToAlpha");
    }
    // 把自己面前的牌通知到镜头去
    public void NotifyChangeToNearCamera(){
        // The tile handed on is the last one, the next to be dealt; the step completes even when
        // the wall is empty.
        if(mjInWall.Count > 0){
            WallMJ mj = mjInWall[mjInWall.Count-1];
            if(mj != null && mj.wallmj != null){
                ApplicationFacade.Instance.SendNotification("ChangeToNearCamera", mj);
            }
        }
        TransMgr.Instance.TransCompleted("NotifyChangeToNearCamera");
    }

    public void WallFanMaPai(int mjvalue){
        if(mjInWall.Count > 0){
            // The flip tile copies the scale, rotation and local position of the last wall tile,
            // which is then returned to the pool and counted off through DeleteMJCount.
            WallMJ mj = mjInWall[mjInWall.Count-1];
            int dir = mj.wallIndex;
            Transform Mj_child = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_"+(dir+1)+"/MjParent").transform;

            fanMaMJ = Singleton<MJResMgr>.instance.GetMJRes(mjvalue);
            fanMaMJ.transform.SetParent(Mj_child);
            fanMaMJ.transform.localScale = mj.wallmj.transform.localScale;
            fanMaMJ.transform.localEulerAngles = mj.wallmj.transform.localEulerAngles;
            fanMaMJ.transform.localPosition = mj.wallmj.transform.localPosition;
            mjInWall.Remove(mj);
            if(mj != null){
                Singleton<MJResMgr>.instance.DespawnMJ(mj.wallmj.transform);
            }
            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);

            Vector3 euler = new Vector3(90f, 0f, 0f);
            // 声音
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_kailaizi, SoundType.HumanPai);

            // A running flip is killed without completing, so its OnComplete and its 1.6 s timer
            // never start.
            if (fanMaPaiSequence != null) {
                fanMaPaiSequence.Kill(false);
                fanMaPaiSequence = null;
            }
            fanMaPaiSequence = DOTween.Sequence();
            fanMaPaiSequence.Append(fanMaMJ.transform.DOLocalRotate(euler, 0.25f));
            // After the 0.25 s turn to 90 degrees, an effect is attached for 1.6 s; only then is
            // WallFanMaPai completed and both objects returned to their pools.
            fanMaPaiSequence.OnComplete(() => {
                GameObject fx_Laizi = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Laizi_3D");
                Singleton<UIManager>.instance.SetFxOrder(fx_Laizi, 804);
                fx_Laizi.transform.SetParent(fanMaMJ.transform);
                fx_Laizi.transform.localPosition = Vector3.zero;
                AddTimer(Timer.Register(1.6f,()=>{
                    TransMgr.Instance.TransCompleted("WallFanMaPai");
                    Singleton<FXManager>.instance.DespawnFX(fx_Laizi.transform);
                    Singleton<MJResMgr>.instance.DespawnMJ(fanMaMJ.transform); 
                    fanMaMJ = null;
                }));
                fanMaPaiSequence = null;
            });
            fanMaPaiSequence.Play();
        }else{
            // An empty wall completes the step at once, so the queue does not wait for a flip that
            // never runs.
            TransMgr.Instance.TransCompleted("WallFanMaPai");
        }
    }

    /// <summary>
    /// Lays out tiles s through e - 1 on side localSeat at a fixed 0.046 spacing with unit scale,
    /// naming them from the index field, which keeps counting across calls until OnReset.
    /// </summary>
    private void SpawnMJ(int localSeat, int s, int e){
        GameObject wallmj;
        Transform Mj_child = transform.Find("Table/Table/ConVealMahjongController/ConvealMahjongChild_" + localSeat +
                                            "/MjParent").transform;
        for (int i = s; i < e; i++) {
            wallmj = Singleton<MJResMgr>.instance.GetWallMJRes(localSeat);
            wallmj.transform.SetParent(Mj_child.transform);
            wallmj.transform.localScale = Vector3.one;
            wallmj.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            if (i % 2 == 0) {
                wallmj.transform.localPosition = new Vector3(i / 2 * 0.046f, 0.0199f, 0);
            } else {
                wallmj.transform.localPosition = new Vector3(i / 2 * 0.046f, -0.0044f, 0);
            }
            wallmj.name = index.ToString();
            index++;
            WallMJ tempWall = new WallMJ();
            tempWall.wallmj = wallmj;
            mjInWall.Add(tempWall);
        }
    }
    protected override void RegisterComponent(){ }
    protected override void RegisterMediator(){
        AddMediator(new WallMediator(WallPanelMediatorName, this));
    }

    

    /// <summary>
    /// The flip sequence is killed before its tile returns to the pool, and wall tiles are returned
    /// before the list is cleared, so nothing pooled is still referenced here.
    /// </summary>
    public override void OnReset() {
        mFaPaiData = null;
        index = 0;
        if (fanMaPaiSequence != null) {
            fanMaPaiSequence.Kill(false);
            fanMaPaiSequence = null;
        }
        if (fanMaMJ != null) {
            Singleton<MJResMgr>.instance.DespawnMJ(fanMaMJ.transform);
            fanMaMJ = null;
        }

        for(int i = 0; i < mjInWall.Count; ++i){
            Singleton<MJResMgr>.instance.DespawnMJ(mjInWall[i].wallmj.transform);
        }
        mjInWall.Clear();

        base.OnReset();
    }
}
