/*
 * Owns the player's RoleData as its proxy data and keeps it current. Construction builds fresh
 * data, with default avatar, background and table wear read from the role init config. The Update
 * methods then overwrite wear ids, names and counts, and UpdateMoney replaces balances while
 * recording whether they rose. setChargeLevel turns charge totals into a level through a config
 * table. Background, money and charge-level changes are broadcast as notifications. Login-day
 * counting converts second-based timestamps to local dates.
 */
using System;
using UnityEngine;

public class RoleProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{

    public enum WearType
    {
        main,
        shop,
        fromEquip,
    }

    public const string NAME = "RoleProxy";
    /// <summary>
    /// UpdateMoney sets this on every call, and it is true only when that call raised the balance.
    /// </summary>
    private bool isChipIncrease = false;
    private bool isDiamondIncrease = false;

    WearType wearType;

    public RoleProxy() : base()
    {
        ProxyName = typeof(RoleProxy).Name;

        // This runs during construction so the wearing objects exist before any Update method
        // dereferences them.
        InitRoleData();
    }
    //初始化数据，新用户第一次进入游戏要服上人物头像，要有表格和背景图
    public void InitRoleData()
    {
        // This replaces any previous RoleData, so calling it again discards the money, bag and
        // wear state already held.
        Data = new RoleData();

        var roleInitData = readConfig("Config/Init/RoleInitData");

        var avatarItemId = roleInitData["avatarInit"]["AvatarItemId"].ToInt32();
        var avatarkey = roleInitData["avatarInit"]["Avatarkey"].ToString();
        var avatarItemKindId = roleInitData["avatarInit"]["AvatarItemKindId"].ToInt32();


        // Each default starts with time 0. The animation type and item counts keep their defaults
        // until UpdateAvatarData and the other Update methods run.
        GetData.wearingAvatarData = new WearingAvatarData()
        {
            itemKindId = avatarItemKindId, itemId = avatarItemId, time=0
        };

 
        var BGSkinItemId = roleInitData["bgSkinInit"]["BGSkinItemId"].ToInt32();
        var bgSkinKey = roleInitData["bgSkinInit"]["BGSkinkey"].ToString();
        var BGSkinItemKindId = roleInitData["bgSkinInit"]["BGSkinItemKindId"].ToInt32();

        // Background and table names are not read from config here. The defaults in WearingBGData
        // and WearingTableData apply until UpdateBgData or UpdateTableData runs.
        GetData.wearingBGData = new WearingBGData()
        {
            itemKindId = BGSkinItemKindId,
            itemId = BGSkinItemId,
            time = 0
        };


        var tableSkinItemId = roleInitData["tableSkinInit"]["TableSkinItemId"].ToInt32();
        var tableSkinKey = roleInitData["tableSkinInit"]["TableSkinkey"].ToString();
        var tableSkinItemKindId = roleInitData["tableSkinInit"]["TableSkinItemKindId"].ToInt32();

        GetData.wearingTableData = new WearingTableData();
        GetData.wearingTableData.itemKindId = tableSkinItemKindId;
        GetData.wearingTableData.itemId = tableSkinItemId;
        GetData.wearingTableData.time = 0 ;

    }

    public RoleData GetData
    {
        get { return Data as RoleData; }
    }

    public WearType WearTypeProperty
    {
        get { return wearType; }
        set { wearType = value; }
    }

    /// <summary>
    /// This is read from config on the first setChargeLevel call and reused afterwards.
    /// </summary>
    private LitJson.JsonData ChargeLevelJudge;

    public void setChargeLevel(int sum, int singleMaxNum)
    {
            //评价默认金额是按元算得，此处单位以角传入
            sum = sum / 10;
            // Both values lose their last digit by truncation, so a sum of 1995 is judged as 199
            // and a single payment of 9 as 0.
            singleMaxNum = singleMaxNum / 10;

            ChargeLevelJudge = ChargeLevelJudge ?? readConfig("Config/ChargeLevelJudge");
            // Each judgeSequence entry holds a [min, max] pair for the total and, optionally, a
            // second pair for the largest single payment. A max of -1 means no upper limit.
            var judgeSequence = ChargeLevelJudge["judgeSequence"];

            // The level stays 5 when no entry matches, which includes the case of an empty
            // judgeSequence.
            int chargeLevel = 5;
            for (int i = 0; i < judgeSequence.Count; i++)
            {
                var judge = judgeSequence[i];
                var totalJudger = judge[0];
                var singleJudger = judge.Count > 1 ? judge[1] : null;

                bool total = false;
                bool single = false;
                if (totalJudger != null)
                {
                    var min = totalJudger[0].ToInt32();
                    var max = totalJudger[1].ToInt32();
                    if (max == -1)
                    {
                        max = int.MaxValue;
                    }
                    total = sum >= min && sum <= max;
                }
                if (singleJudger != null)
                {
                    var min = singleJudger[0].ToInt32();
                    var max = singleJudger[1].ToInt32();
                    if (max == -1)
                    {
                        max = int.MaxValue;
                    }
                    single = singleMaxNum >= min && singleMaxNum <= max;
                }

                // An entry matches if either range holds, and the first matching index wins. For
                // example, with a sum of 199 and a first total range of [100, -1], the level
                // becomes 0 whatever later entries say.
                if(total | single)
                {
                    chargeLevel = i;
                    break;
                }

            }


            //设置玩家信息中的等级
            GetData.UserChargeLevel = (UserChargeLevel)chargeLevel;
            // The loop index is cast directly to UserChargeLevel, and the new level is then
            // broadcast.
            this.SendNotification("SetChargeLevelMsg", GetData.UserChargeLevel);
    }

    //初始化玩家人物头像
    public void InitAvatarData(string avatarkey, int avatarItemId, int avatarItemKindId, int avatarTime, AvatarAnimType type)
    {
        AvatarConfig data;
        // If the key is missing, only an error is logged. No prefab is loaded and
        // wearingAvatarData is left unchanged.
        if (GameConstDataMgr.avatarConfig.TryGetValue(avatarkey, out data))
        {
            Vector3 localScale = data.initLocalScale;
            // The prefab is chosen by the kind id, not the item id. The avatar is turned 180
            // degrees around Y and scaled by the config value.
            GetData.InitAvatarPrefab(avatarItemKindId, new AavatarBasicInfo
            {
                localScale = localScale,
                localEulerAngles = new Vector3(0, 180, 0),
                shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
            });
            // This path always records the wear count as 1.
            UpdateAvatarData(avatarItemId, avatarItemKindId, avatarTime, 1, type);
        }
        else
        {
            Debug.LogError(@" do not contain key:" + avatarkey);
        }
    }

    //更行玩家人物头像
    public void UpdateAvatarData( int avatarItemId, int avatarItemKindId, int avatarTime, int itemNum, AvatarAnimType? type)
    {
        //这里刷新数据
                        GetData.wearingAvatarData.itemId = avatarItemId;
                        GetData.wearingAvatarData.itemKindId = avatarItemKindId;

            GetData.wearingAvatarData.itemNum =  itemNum;

                        GetData.wearingAvatarData.time = avatarTime;
                        // A null type keeps the stored animation type, so a caller can change the
                        // item without touching the animation.
                        GetData.wearingAvatarData.avatarAnimType = type ?? GetData.wearingAvatarData.avatarAnimType;
    }
    public bool isSameAvatar(int avatarId)
    {
        // The comparison uses the kind id, which is the same id InitAvatarData uses to pick the
        // prefab.
        return GetData.wearingAvatarData.itemKindId == avatarId;
    }

    public bool isValidAvatarId(int avatarId)
    {
        // Accepts 5001 through 5999 inclusive; 5000 itself is rejected.
        return avatarId > 5000 && avatarId <= 5999;
    }


    //初始化玩家桌子
    public void UpdateTableData( string TableSkinkey, int TableSkinItemId, int TableSkinItemKindId, int TableSkinTime)
    {
        if (GameConstDataMgr.itemConfig.ContainsKey(TableSkinkey))
        {
            // An unknown key leaves the previous material in place and logs nothing. The ids below
            // are still written.
            GetData.wearingTableData.material = GameConstDataMgr.itemConfig[TableSkinkey].objUrl;
        }
        // This path always records the wear count as 1.
        UpdateTableRawData(TableSkinItemId, TableSkinItemKindId, TableSkinTime, 1);
    }

 
    //初始化玩家桌子
    private void UpdateTableRawData(int TableSkinItemId, int TableSkinItemKindId, int TableSkinTime, int itemNum)
    {
        GetData.wearingTableData.itemId = TableSkinItemId;
        GetData.wearingTableData.itemKindId = TableSkinItemKindId;
        GetData.wearingTableData.itemNum = itemNum;
        GetData.wearingTableData.time = TableSkinTime;
    }
    public bool isSameTable(int tableId)
    {
        return GetData.wearingTableData.itemKindId == tableId;
    }

    public bool isValidTableId(int tableId)
    {
        // Accepts 4601 through 4699 inclusive.
        return tableId >= 4601 && tableId <= 4699;
    }

    //初始化玩家背景
    public void UpdateBgData(string BGSkinkey, int BGSkinItemId, int BGSkinItemKindId, int BGSkinTime, int itemNum = 1)
    {
        if (GameConstDataMgr.itemConfig.ContainsKey(BGSkinkey))
        {
            // The main and blurred names both come from the same config entry.
            UpdateWearingBg(GameConstDataMgr.itemConfig[BGSkinkey].objUrl, GameConstDataMgr.itemConfig[BGSkinkey].blurUrl);
        }
        else
        {
            Debug.LogError(BGSkinkey + @"    donot contian");
        }
        // The ids and count are written whether or not the key was found.
        GetData.wearingBGData.itemId = BGSkinItemId;
        GetData.wearingBGData.itemKindId = BGSkinItemKindId;
        GetData.wearingBGData.itemNum = itemNum;
        GetData.wearingBGData.time = BGSkinTime;
    }

    public void UpdateWearingBg(string bg, string blurbg)
    {
        //发送通知
        if (GetData.wearingBGData != null && GetData.wearingBGData.bgName != bg)
        {
            GetData.wearingBGData.bgName = bg;
            GetData.wearingBGData.blurBGName = blurbg;
            this.SendNotification("WearChangeBG");
        }
    }

    /// <summary>
    /// 判断是否是新手登录，以天为单位，今天凌晨过完后算第二天了
    /// svrTime 是用户最后登录时间
    /// createTime 是注册时间
    /// </summary>
    /// <param name="svrTime"></param>
    /// <param name="createTime"></param>
    /// <returns></returns>
    public int IsNewUser(string svrTime,string createTime)
    {         
        DateTime SvrTime = StampToDateTime(svrTime);
        DateTime CreateTime = StampToDateTime(createTime);
        // Round-tripping through ToShortDateString drops the time of day, so only calendar dates
        // are compared. For example, created at 23:00 and last seen at 01:00 the next day gives
        // Days 1, loginDay 2 and isNewUser -1.
        DateTime cD = System.Convert.ToDateTime(CreateTime.ToShortDateString());
        DateTime aD = System.Convert.ToDateTime(SvrTime.ToShortDateString());
        TimeSpan spResult = aD.Subtract(cD);
        GetData.loginDay = spResult.Days + 1;  //最后一次登录和注册时间的跨天天数+1即为登录天数
        if (spResult.Days > 0)
        {
            GetData.isNewUser = -1;
        }
        else
        {
            // Same-day logins give 1, and so does a server time earlier than the registration
            // date.
            GetData.isNewUser = 1;
        }
        return GetData.isNewUser;
    }

    public DateTime StampToDateTime(string timeStamp)
    {
        // The Unix epoch is shifted to local time before the offset is added, so the result is a
        // local DateTime.
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into 100-nanosecond ticks, so "10" becomes 100000000
        // ticks, which is 10 seconds. A non-numeric string makes long.Parse throw.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);

        return dateTimeStart.Add(toNow); ;
    }

    //-1 时为不更新
    public void UpdateMoney(long chip = -1, long diamond = -1, long coupon = -1)
    {
        // -1 means skip this value. Because the sentinel is compared by value, a real chip or
        // diamond balance of -1 cannot be written.
        if (chip != -1)
        {
            if (chip > GetData.chip)
            {
                isChipIncrease = true;
                // increaseChip is only written when the balance rises, so after a drop it still
                // holds the previous rise. Read it together with IsChipIncrease.
                GetData.increaseChip = chip - GetData.chip;
            }
            else
            {
                isChipIncrease = false;
            }
            GetData.chip = chip;
        }
        else
        {
            isChipIncrease = false;
        }

        if (diamond != -1)
        {
            if (diamond > GetData.diamond)
            {
                isDiamondIncrease = true;
                GetData.increaseDiamond = diamond - GetData.diamond;
            }
            else
            {
                isDiamondIncrease = false;
            }
            GetData.diamond = diamond;
        }
        else
        {
            isDiamondIncrease = false;
        }

        // Coupons get no increase tracking.
        if (coupon != -1)
        {
            GetData.coupon = coupon;
        }

        // The notification is sent on every call, even when all three arguments are -1.
        SendNotification("UpdateMoney");
    }

    public bool IsChipIncrease
    {
        get { return isChipIncrease; }
    }
    public bool IsDiamondIncrease
    {
        get { return isDiamondIncrease; }
    }
}
