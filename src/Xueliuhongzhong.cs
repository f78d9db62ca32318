/*
 * Turns server JSON results (mResult) for a mahjong variant into queued view notifications,
 * through AddTransNotify or SendNotification, inside PureMVC command subclasses. The file also
 * holds a test manager that records and replays server messages, a set of charge-type string tags,
 * and a fallback command for messages nothing else handles. In the win command, SetData fills two
 * pattern dictionaries. HandleFanXingAnim then reads those dictionaries to choose between a
 * big-win animation, a per-seat special animation or a plain completion notification. ClearData
 * empties the dictionaries so one result's patterns cannot leak into the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using PureMVC.Core;
using DG.Tweening;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The animation step reads the bigWinSeats, normalSeats and hasMaxFan values that SetData filled,
/// so it depends on SetData having run on the same result.
/// </summary>
public class Xueliuhongzhong_winSvrCmd : winSvrCmd
{
    /// <summary>
    /// Becomes true when at least one maxFanPattern entry matches either config table, and is reset
    /// in ClearData.
    /// </summary>
    protected bool hasMaxFan = false;

    protected override void SetData()
    {
        base.SetData();
        // Runs after the base parse, so mResult is already set when the pattern list is read.
        ParseMaxFanPattern();
    }

    protected override void ClearData()
    {
        base.ClearData();
        // Both dictionaries are keyed by list index, so clearing them matters: without it, the
        // next ParseMaxFanPattern would call Add with keys that already exist, and Dictionary.Add
        // throws on a duplicate key.
        bigWinSeats.Clear();
        normalSeats.Clear();
        this.hasMaxFan = false;
    }

    /// <summary>
    /// Each maxFanPattern entry is read as [fanName, score], and its index i becomes the dictionary
    /// key that later goes to GetViewPos as a seat id. An entry is skipped when it is null, has
    /// fewer than two items, has an empty name, or has a name in neither table. Example: [["a",8],
    /// null, ["b",16]], where b is a big-win type, gives normalSeats {0:(a,8)} and bigWinSeats
    /// {2:(b,16)}.
    /// </summary>
    private void ParseMaxFanPattern()
    {
        int seatId = mResult["seatId"].ToInt32();
        int viewPos = this.mGameTableProxy.GetViewPos(seatId);

        if (mResult["maxFanPattern"] != null)
        {
            for (int i = 0; i < mResult["maxFanPattern"].Count; i++)
            {
                JsonData listData = mResult["maxFanPattern"][i];
                if (listData != null)
                {
                    Patterns patterns = new Patterns();
                    if (listData.Count >= 2)
                    {
                        string fan = listData[0].ToString();
                        int score = listData[1].ToInt32();
                        if (!string.IsNullOrEmpty(fan))
                        {
                            // normalHuTypes is checked first, so a name listed in both tables
                            // lands only in normalSeats.
                            if (GameConstDataMgr.SpecialHuConfigData.normalHuTypes.ContainsKey(fan))
                            {
                                patterns.fan = fan;
                                patterns.score = score;
                                normalSeats.Add(i, patterns);
                                this.hasMaxFan = true;
                            }
                            else if (GameConstDataMgr.SpecialHuConfigData.bigWinHuTypes.ContainsKey(fan))
                            {
                                patterns.fan = fan;
                                patterns.score = score;
                                bigWinSeats.Add(i, patterns);
                                this.hasMaxFan = true;
                            }
                        }
                    }
                }
            }
        }
    }

    protected override void HandlePlaysWinStatus()
    {
        base.HandlePlaysWinStatus();
        // Queued after the base status handling, so the winner's hand is hidden after the base
        // notifications.
        AddTransNotify("HuHideOwnCard", mHandMJData);
    }

    /// <summary>
    /// Maps mWinMode to an animation option type, for example mode 3 to qiangGangHu and 14 to
    /// haiDiLaoYue. A mode in neither chain leaves optionType at its default. Notifications are
    /// queued in this order: the mode-specific effect, YiPaoDuoXiang, HuFX, GangKaiHaiDiLaoYueFX,
    /// and finally the special animation or OptionComplete.
    /// </summary>
    protected override void HandleFanXingAnim()
    {
        OptionAnimateData mData = new OptionAnimateData();
        mData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        if (this.mWinMode == 3)
        {
            // In mode 3 the tile taken from lastSeatId is shown face up before the win animation.
            DisCardsOpenly mData_dis = new DisCardsOpenly();
            mData_dis.localSeatId = mGameTableProxy.GetViewPos(mResult["lastSeatId"].ToInt32());
            mData_dis.mjList = new List<int>();
            mData_dis.mjList.Add(mResult["tile"].ToInt32());
            AddTransNotify("DisCardsOpenly", mData_dis);
            mData.optionType = "qiangGangHu";
        }
        else if (this.mWinMode == 0)
        {
            mData.optionType = "ziMo";
        }
        else if (this.mWinMode == 2)
        {
            mData.optionType = "gangKai";
        }
        else if (this.mWinMode == 14)
        {
            mData.optionType = "haiDiLaoYue";
            AddTransNotify("HaiDiLaoYueFX");
        }
        else if (this.mWinMode == -7)
        {
            mData.optionType = "huJiaoZhuanYi";
        }
        else if (this.mWinMode == -4)
        {
            mData.optionType = "hu";
        }
        else if (this.mWinMode == -1)
        {
            mData.optionType = "hu";
        }
        else if (this.mWinMode == 5)
        {
            mData.optionType = "hu";
        }
        else if (this.mWinMode == 12)
        {
            mData.optionType = "ziMo";
        }
        else if (this.mWinMode == 15)
        {
            mData.optionType = "gangKaiHaiDiLaoYue";
        }
        else if (this.mWinMode == 13)
        {
            mData.optionType = "hu";
        }
        // When more than one seat wins the same result, YiPaoDuoXiang is queued at the view
        // position of lastSeatId.
        if (mResult["win_seatIds"].Count > 1)
        {
            YiPaoDuoXiangData mdata3 = new YiPaoDuoXiangData();
            mdata3.localSeatId = mGameTableProxy.GetViewPos(mResult["lastSeatId"].ToInt32());
            AddTransNotify("YiPaoDuoXiang", mdata3);
        }
        mData.localSeatIdList = new List<int>();
        // Winner view positions keep server order; the normal special-animation path copies and
        // trims this list.
        for (int i = 0; i < mResult["win_seatIds"].Count; i++)
        {
            int pos = mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32());
            mData.localSeatIdList.Add(pos);
        }
        // Mode 1 gets its type only here because it is absent from the first chain. Mode 3 is set
        // again to the same value and also queues HuFX.
        if (this.mWinMode == 1)
        {
            AddTransNotify("HuFX");
            mData.optionType = "hu";
        }
        else if (this.mWinMode == 3)
        {
            AddTransNotify("HuFX");
            mData.optionType = "qiangGangHu";
        }
        if (this.mWinMode == 15)
        {
            AddTransNotify("GangKaiHaiDiLaoYueFX");
        }
        MakeSpecialHuTypeAnim(mData);
    }

    /// <summary>
    /// Returns false only when neither dictionary has entries, after queuing OptionComplete with
    /// the unchanged data. Big-win patterns take priority: if any exist, normal patterns are
    /// ignored for this result.
    /// </summary>
    private bool MakeSpecialHuTypeAnim(OptionAnimateData optionAnimateData)
    {
        if (bigWinSeats.Count == 0 && normalSeats.Count == 0)
        {
            AddTransNotify("OptionComplete", optionAnimateData);
            return false;
        }
        string aniPlayOption = optionAnimateData.optionType;
        if (bigWinSeats.Count > 0)
        {
            bool haveSelf = false;
            foreach (var item in bigWinSeats)
            {
                int seat = item.Key;
                int localSeat = this.mGameTableProxy.GetViewPos(seat);
                // View position 1 is the local player, as the inline comment says.
                if (localSeat == 1) //selfseat
                {
                    haveSelf = true;
                }
            }
            Patterns maxFanPattern = null;
            int maxFanSeat = -1;
            if (haveSelf)
            {
                // If the local player has a big-win pattern, it is shown whatever its score. This
                // lookup expects selfSeatId to be a key, because the loop above found an entry at
                // view position 1.
                maxFanPattern = bigWinSeats[this.mGameTableProxy.GetGameTableData.selfSeatId];
                maxFanSeat = this.mGameTableProxy.GetGameTableData.selfSeatId;
            }
            else
            {
                foreach (var item in bigWinSeats)
                {
                    int seat = item.Key;
                    Patterns patterns = item.Value;
                    int localSeat = this.mGameTableProxy.GetViewPos(seat);
                    // Keeps the highest score, and ties keep the entry seen first. Example:
                    // {0:(a,16), 2:(b,24)} with no local entry picks seat 2 and pattern b.
                    if (maxFanPattern == null || maxFanPattern.score < patterns.score)
                    {
                        maxFanPattern = patterns;
                        maxFanSeat = seat;
                    }
                }
            }
            if (maxFanPattern != null)
            {
                playSpecialHuAnim(maxFanSeat, maxFanPattern.fan, aniPlayOption);
            }
        }
        else
        {
            // The list is copied so that removing seats does not change
            // optionAnimateData.localSeatIdList.
            List<int> normalLocalSeatIdList = new List<int>();
            for (int i = 0; i < optionAnimateData.localSeatIdList.Count; i++)
            {
                normalLocalSeatIdList.Add(optionAnimateData.localSeatIdList[i]);
            }

            XlhzSpecialHuAnimateData data = new XlhzSpecialHuAnimateData();
            data.speciallocalSeatIds = new Dictionary<int, string>();

            // Each seat with a normal pattern moves from the plain list into speciallocalSeatIds,
            // keyed by view position. Example: winners [1,3], with a pattern "x" for the seat at
            // view 3, give special {3:"x"} and plain [1]. Two entries that map to the same view
            // position make Add throw.
            foreach (var item in normalSeats)
            {
                int seat = item.Key;
                Patterns patterns = item.Value;
                FxDetailConfig specialFanName = GameConstDataMgr.SpecialHuConfigData.normalHuTypes[patterns.fan];
                int localSeat = this.mGameTableProxy.GetViewPos(seat);
                data.speciallocalSeatIds.Add(localSeat, patterns.fan);
                normalLocalSeatIdList.Remove(localSeat);
            }

            // If every winner had a special pattern, normalLocalSeatIdList is left unset on the
            // data.
            if (normalLocalSeatIdList.Count > 0)
            {
                data.normalLocalSeatIdList = normalLocalSeatIdList;
            }
            data.optionType = aniPlayOption;
            AddTransNotify("XlhzSpecialHuAnim", data);
        }
        return true;
    }

    /// <summary>
    /// Converts the server seat to a view position and queues a single big-win animation; the
    /// return value is always true.
    /// </summary>
    private bool playSpecialHuAnim(int seat, string specialFanName, string optionType)
    {
        XlhzSpecialHuAnimateData data = new XlhzSpecialHuAnimateData();
        int localPos = this.mGameTableProxy.GetViewPos(seat);
        data.localSeatId = localPos;
        data.fanStrType = specialFanName;
        data.optionType = optionType;
        AddTransNotify("XlhzSpecialHuBigWinAnim", data);
        return true;
    }

    protected override void DeleteOpenlyMJ()
    {
        // Only these win modes remove the winning tile from lastSeatId's discard display; all
        // other modes leave it alone.
        if (mWinMode == -1 || mWinMode == 1 || mWinMode == 3 || mWinMode == -4)
        {
            int seatId = mResult["lastSeatId"].ToInt32();
            int mjValue = mResult["tile"].ToInt32();

            HandMJData data = new HandMJData();
            data.localSeat = this.mGameTableProxy.GetViewPos(seatId);
            data.mjV = mjValue;
            AddTransNotify("DeleteMJOpenly", data);
        }
    }

    /// <summary>
    /// Keyed by the index within maxFanPattern, which is used as a server seat id.
    /// </summary>
    protected Dictionary<int, Patterns> bigWinSeats = new Dictionary<int, Patterns>();

    protected Dictionary<int, Patterns> normalSeats = new Dictionary<int, Patterns>();
}

/// <summary>
/// Fills detailed win info only when the result's seatId maps to the local player's view position.
/// </summary>
public class XueliuhongzhongDetailInfoSvrCmd : detailInfoSvrCmd
{
    protected override void SetData()
    {
        base.SetData();
        if (this.mResult["seatId"] != null && mGameTableProxy.GetViewPos(this.mResult["seatId"].ToInt32()) == this.mGameTableProxy.SelfViewPos)
        {
            ParseDetailData();
        }
    }

    /// <summary>
    /// Reuses or creates moreUserDetials and huInfos on the shared table data, then clears huInfos
    /// so a repeat result replaces the previous list rather than adding to it. Each entry uses item
    /// 0 as desc and item 2 as an integer score, and item 1 is not read. Example: ["x", 5, 12]
    /// gives desc "x" and scoreDesc "12".
    /// </summary>
    private void ParseDetailData()
    {
        if (this.mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials == null)
        {
            this.mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = new MoreUserDetailInfo();
        }
        MoreUserDetailInfo moredetailInfo = this.mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials;
        if (moredetailInfo.huInfos == null)
        {
            moredetailInfo.huInfos = new List<MorePatterns>();
        }
        moredetailInfo.huInfos.Clear();

        JsonData detailList = this.mResult["detailDescList"];
        for (int i = 0; i < detailList.Count; i++)
        {
            MorePatterns item = new MorePatterns();

            JsonData itemData = detailList[i];
            item.desc = itemData[0].ToString();
            item.scoreDesc = itemData[2].ToInt32().ToString();
            moredetailInfo.huInfos.Add(item);
        }
    }
}

/// <summary>
/// ExecuteStep runs SetData, ShowLaiziInfo and RefreshLaiziHandMJ in that order, so both
/// notifications see the freshly parsed lists.
/// </summary>
public class XueliuhongzhongShowLaiziTilesSvrCmd : show_laizi_tilesSvrCmd
{
    protected int banker_seat;

    protected override void ClearData()
    {
        base.ClearData();
        // Cleared here because SetData appends to these lists rather than replacing them.
        this.laiziValueList.Clear();
        factorValueList.Clear();
        banker_seat = 0;
    }

    protected override void ExecuteStep()
    {
        SetData();
        ShowLaiziInfo();
        RefreshLaiziHandMJ();
    }
    protected virtual void SetData()
    {
        if (mResult["table_laizi_factors"] != null && mResult["table_laizi_factors"].Count > 0)
        {
            for (int i = 0; i < mResult["table_laizi_factors"].Count; i++)
            {
                this.factorValueList.Add(mResult["table_laizi_factors"][i].ToInt32());
            }
        }
        if (mResult["table_laizi_tiles"] != null && mResult["table_laizi_tiles"].Count > 0)
        {
            for (int i = 0; i < mResult["table_laizi_tiles"].Count; i++)
            {
                this.laiziValueList.Add(mResult["table_laizi_tiles"][i].ToInt32());
            }
            // Table data is updated only when the result contains at least one tile.
            this.mGameTableProxy.GetGameTableData.Laizi = laiziValueList;
        }
        banker_seat = mResult["banker_seat"].ToInt32();
    }

    protected virtual void ShowLaiziInfo()
    {
        if (this.laiziValueList != null && this.laiziValueList.Count > 0)
        {
            // Only the first laizi value is sent for the info display.
            AddTransNotify("ShowLaiziInfo", this.laiziValueList[0]);
        }
    }

    protected virtual void RefreshLaiziHandMJ()
    {
        LaiziSeatData mdata = new LaiziSeatData();
        // Fixed to view position 1, the local player's hand.
        mdata.localSeatId = 1;
        mdata.laiziValues = this.laiziValueList;
        AddTransNotify("RefreshLaiziHandMJ", mdata);
    }

    protected List<int> laiziValueList = new List<int>();

    protected List<int> factorValueList = new List<int>();
}

public class XueliuhongzhongTableInfoSvrCmd : table_infoSvrCmd
{
    /// <summary>
    /// If the local player's play_game_count is 0, an analytics event is reported first. Option
    /// info takes its type from paramsOptionInfo[0] and its base score from paramsOptionInfo[1].
    /// The notifications then go out in this fixed order, ending with InitFinishAddCmd.
    /// </summary>
    protected override void InitDataFinish()
    {
        if (mGameTableProxy.playerSeatDic[this.mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(19999.ToString());
        }
        this.mGameTableProxy.GetGameTableData.ResetLastDrop();
        OptionInfoData id = new OptionInfoData();
        id.type = this.mData.paramsOptionInfo[0];
        id.baseScore = this.mData.paramsOptionInfo[1];
        SendNotification("ShowOptionInfo", id);
        SendNotification("SetHuanPaiLimitState", false);
        SendNotification("ShowInfo");
        SendNotification("InitFinishAddCmd");
    }

    /// <summary>
    /// Appends the tile wall's points and wallData to the existing lists in mData.tableTileWall and
    /// copies the scalar wall fields. Only then does it send Reconnect, so the handler receives a
    /// filled wall.
    /// </summary>
    protected override void StartReconnectAction()
    {
        JsonData tableTileWallJson = this.mResult["tableTileWall"];
        for (int i = 0; i < tableTileWallJson["points"].Count; i++)
        {
            this.mData.tableTileWall.points.Add(tableTileWallJson["points"][i].ToInt32());
        }
        for (int i = 0; i < tableTileWallJson["wallData"].Count; i++)
        {
            this.mData.tableTileWall.wallData.Add(tableTileWallJson["wallData"][i].ToInt32());
        }
        this.mData.tableTileWall.bankerId = tableTileWallJson["bankerId"].ToInt32();
        this.mData.tableTileWall.startDirect = tableTileWallJson["startDirect"].ToInt32();
        this.mData.tableTileWall.startPosId = tableTileWallJson["startPosId"].ToInt32();
        this.mData.tableTileWall.endDirect = tableTileWallJson["endDirect"].ToInt32();
        this.mData.tableTileWall.endPosId = tableTileWallJson["endPosId"].ToInt32();
        this.mGameTableProxy.GetGameTableData.ResetLastDrop();
        SendNotification("SetHuanPaiLimitState", false);
        SendNotification("Reconnect", this.mData);
    }
}
public class xuezhan_gangSvrCmd : gangSvrCmd
{
    /// <summary>
    /// Gang type 0 plays the rain effect and type 1 the wind effect. Type 2 plays the wind effect
    /// only when isGrab is false, and any other type plays nothing.
    /// </summary>
    protected override void PlayGangFx()
    {
        if (this.mGangMJData == null)
        {
            return;
        }
        if (this.mGangMJData.type == 0)
        {
            this.AddTransNotify("AngGanRainFX", this.mGangMJData.localSeatId);
        }
        else if (this.mGangMJData.type == 1)
        {
            this.AddTransNotify("MingGanWindFX", this.mGangMJData.localSeatId);
        }
        else if (this.mGangMJData.type == 2)
        {
            if (!this.mGangMJData.isGrab)
            {
                this.AddTransNotify("MingGanWindFX", this.mGangMJData.localSeatId);
            }
        }
    }
}
public class xuezhan_grabGangHuGangSvrCmd : grabGangHuGangSvrCmd
{
    protected override void PlayGangFx()
    {
        // Uses the same type-to-effect mapping as xuezhan_gangSvrCmd, applied to m_gangMJData.
        if (this.m_gangMJData.type == 0)
        {
            this.AddTransNotify("AngGanRainFX", this.m_gangMJData.localSeatId);
        }
        else if (this.m_gangMJData.type == 1)
        {
            this.AddTransNotify("MingGanWindFX", this.m_gangMJData.localSeatId);
        }
        else if (this.m_gangMJData.type == 2)
        {
            if (!this.m_gangMJData.isGrab)
            {
                this.AddTransNotify("MingGanWindFX", this.m_gangMJData.localSeatId);
            }
        }
    }
}
public class xuezhan_winSvrCmd : winSvrCmd
{
    protected override void HandlePlaysWinStatus()
    {
        base.HandlePlaysWinStatus();
        AddTransNotify("HuHideOwnCard", mHandMJData);
    }

    protected override void PlayHuHand()
    {
        base.PlayHuHand();
        // Queued after the base hu-hand handling, with the seat list from mHandMJData.
        AddTransNotify("XueZhanWin", mHandMJData.localSeatList);
    }
}
/// <summary>
/// recordType selects the mode. RecordMsgStart and RecordMsg write only in Record mode, and the
/// replay methods read the files back and schedule each message through Timer.
/// </summary>
public class TestReGameMgr : Singleton<TestReGameMgr>
{
    public static TestReGameMgr Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Base folder for recordings under Unity's persistentDataPath.
    /// </summary>
    public static string RecordTextPath = Application.persistentDataPath + "/TestRecord/";
    
    public Record recordType = Record.None;

    /// <summary>
    /// Stays empty until RecordMsgStart runs in Record mode, and RecordMsg writes only while it is
    /// non-empty.
    /// </summary>
    private string TestPath = "";

    public string PlayRecordName = "";

    public enum Record
    {
        None = 0x1,
        Record = 0x2,
        Play = 0x4
    }

    public Record GetRecordType()
    {
        return this.recordType;
    }
    
    /// <summary>
    /// Reads a recording made by RecordMsg, with one JSON object per line that holds recordTime and
    /// cmd. Each line is scheduled at its distance from the base time, and each callback logs the
    /// raw line, dispatches it through ProtoManager, then returns the JsonData to the pool.
    /// </summary>
    public void StartRePlayMsg()
    {
        StreamReader sr = File.OpenText(RecordTextPath + "/" + this.PlayRecordName + ".txt");
        var content = sr.ReadToEnd();
        string[] RecordArray = content.Trim().Split('\n');
        long recordTime = 0;
        long nowTime = 0;
        for (int i = 0; i < RecordArray.Length; i++)
        {
            JsonData jsonData = JsonMapper.ToObject(RecordArray[i]);

            // A base of 0 counts as unset, so if the first line's recordTime is 0, the next line's
            // time becomes the base.
            if (recordTime == 0)
            {
                recordTime = jsonData["recordTime"].ToLong();
            }
            nowTime = jsonData["recordTime"].ToLong();
            TimeSpan A = new TimeSpan(recordTime);
            TimeSpan N = new TimeSpan(nowTime);

            // The times are treated as TimeSpan ticks of 100 ns, and Duration makes the gap
            // absolute. Example: a base of 10,000,000 and a line at 35,000,000 give a delay of 2.5
            // seconds.
            TimeSpan timeSpan = A.Subtract(N).Duration();
            string cmd = jsonData["cmd"].ToString();
            float seconds = (float)timeSpan.TotalSeconds;
            // Copied into a per-iteration local so each callback logs its own line.
            var jd = RecordArray[i];
            Timer.Register(seconds, () =>
            {
                Debug.Log(jd);
                ProtoManager.Instance.TryDeserializeJsonData(jsonData);
                MiniPool.JsonDataPool.Instance.Push(jsonData);
            });
        }
    }

    /// <summary>
    /// Reads one JSON array from a fixed file under temporaryCachePath, with entries that hold ts
    /// and cmd. The first entry's ts is the base, and each scheduled delay is ts minus that base.
    /// </summary>
    public void Start2DRePlayMsg()
    {
        StreamReader sr = File.OpenText(Application.temporaryCachePath + "/TestRerord/" + "xueliu-000000-1-0-357");
        var content = sr.ReadToEnd();
        JsonData jsonData = JsonMapper.ToObject(content.Trim());

        int curTimesTamp = 0;
        int preTimesTamp = 0;
        string oldcmd = "";

        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData itemData = jsonData[i];

            if (i == 0)
            {
                curTimesTamp = itemData["ts"].ToInt32();
            }
            // The first 31 entries are always scheduled. After that, an entry is skipped when its
            // cmd and ts both equal those of the last scheduled entry. Example: entries 31 and 32
            // both with cmd "x" and ts 100 means 32 is skipped.
            if (i <= 30 || oldcmd != itemData["cmd"].ToString() || preTimesTamp != itemData["ts"].ToInt32())
            {
                var _ts = itemData["ts"].ToInt32();
                oldcmd = itemData["cmd"].ToString();
                preTimesTamp = itemData["ts"].ToInt32();
                Logger.LogError("init_tilesSvrCmd init_tilesSvrCmd = " + oldcmd);

                Timer.Register(_ts - curTimesTamp, () =>
                {
                    ProtoManager.Instance.TryDeserializeJsonData(itemData);
                });
            }
        }
        sr.Close();
    }

    public void StartRecordMsg()
    {
        recordType = Record.Record;
    }

    public void StartPlayMsg()
    {
        recordType = Record.Play;
    }

    /// <summary>
    /// Call this after StartRecordMsg. It starts a new file named from local time and writes a line
    /// break to it.
    /// </summary>
    public void RecordMsgStart()
    {
        if (recordType == Record.Record)
        {
            var systemTime = System.DateTime.Now;
            TestPath = RecordTextPath + systemTime.ToString("yyyy.MM.dd_HH.mm.ss") + ".txt";
            GameUtility.SafeWriteAllText(TestPath, "\r\n");
        }
    }

    /// <summary>
    /// Each message is preceded by a line break, so every message lands on its own line for
    /// StartRePlayMsg to split.
    /// </summary>
    public void RecordMsg(string msg)
    {
        if (recordType == Record.Record && TestPath.Length > 0)
        {
            GameUtility.SafeWriteAppendText(TestPath, "\r\n");
            GameUtility.SafeWriteAppendText(TestPath, msg);

        }
    }

    /// <summary>
    /// Creates the file if missing, otherwise appends, then writes info as one line.
    /// </summary>
    private void Createfile(string path, string name, string info)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Only resets the mode, while TestPath and PlayRecordName keep their values.
    /// </summary>
    public override void Dispose()
    {
        this.recordType = Record.None;
    }
}

/// <summary>
/// String tags naming charge flows.
/// </summary>
public class ChargeType
{
    public const string None = "";

    public const string CommonCharge = "CommonCharge";

    public const string EnterGameCharge = "EnterGameCharge";

    public const string ShowNoLoss = "ShowNoLoss";

    public const string ShowNoEnough = "ShowNoEnough";

    public const string ShowAddMoreCoin = "ShowAddMoreCoin";

    public const string EndGameGiftCharge = "EndGameGiftCharge";

    public const string LimitTimeGitfBagCharge = "LimitTimeGitfBagCharge";

    public const string DiBaoGitfBagCharge = "DiBaoGitfBagCharge";

    public const string TeHuiGitfBagCharge = "TeHuiGitfBagCharge";

    public const string BankRuptGiftBagCharge = "BankRuptGiftBagCharge";

    public const string RevengeGitfBagCharge = "RevengeGitfBagCharge";

    public const string StoreGiftCharge = "StoreGiftCharge";

    public const string ChargeWithCallBack = "ChargeWithCallBack";
}


public class AppMsgCommand : SimpleCommand
{
    /// <summary>
    /// Fallback for protocols with no registered handler: it logs the protocol name. The body must
    /// be a JsonResponse, or the cast throws.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string cmd = ((JsonResponse)notification.Body).GetProtocol();
        Debug.Log("Error, cmd no deal, cmd = " + cmd);
    }
}
