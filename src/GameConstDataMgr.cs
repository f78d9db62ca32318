/*
 * Loads the game's configuration tables from JSON text assets and keeps them in static fields.
 * Most tables are loaded lazily: a public property checks its private backing field and, when it
 * is null, runs a matching Init or Read method. That method loads the text through
 * ResourcesManager, parses it with LitJson into typed objects, stores them and returns the parsed
 * tree to MiniPool.JsonDataPool. Init fills the built-in mode and tutorial tables once at startup
 * and loads local resource switches. Dispose clears the cached tables so the next property access
 * reads the files again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
/// <summary>
/// Game const data manager.游戏常用数据管理器，常量文件读取放在这里
/// </summary>
public static class GameConstDataMgr
{
    #region 常量数据
    /// <summary>
    /// Maps a mode key to its mode data and is filled only by Init. Several keys share a modeName
    /// and gameId and differ only in chinaName or roomType. Dispose does not clear it.
    /// </summary>
    public static Dictionary<string, GameTypeData> gameTypeDic = new Dictionary<string, GameTypeData>();
    /// <summary>
    /// Maps each tutorial view to its ordered step indices, filled by Init with Dictionary.Add. A
    /// second call to Init throws on the duplicate keys, because nothing here clears this table.
    /// </summary>
    public static Dictionary<TeachGuideViewType, List<int>> teachGuideStepDic = new Dictionary<TeachGuideViewType, List<int>>();
    #endregion


    #region 配置数据
    /// <summary>
    /// Activity settings grouped in two levels: an outer group key, then an inner activity key. The
    /// table is built on the first read and reused until Dispose clears it.
    /// </summary>
    public static Dictionary<string, Dictionary<string, ActivityConfig>> ActivityConfigData
    {
        get
        {
            if (vActivityConfigData == null)
            {
                InitActivityConfigData();
            }
            return vActivityConfigData;
        }
    }

    /// <summary>
    /// Backing field for ActivityConfigData. Null means not loaded yet.
    /// </summary>
    private static Dictionary<string, Dictionary<string, ActivityConfig>> vActivityConfigData;
    #endregion


    #region 当前房间列表配置数据
    /// <summary>
    /// Unlike the other properties, this one has no cache. Every read loads and parses the room
    /// list file again and returns the raw JsonData tree to the caller, without handing it back to
    /// the pool.
    /// </summary>
    public static JsonData RoomListConfig
    {
        get
        {
            TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/RoomListConfig");
            JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
            return jsonData;
        }
    }
    #endregion


    #region 任务常量配置数据
    /// <summary>
    /// Task definitions keyed first by the JSON top-level group name, then by kindId.
    /// InitTaskConfig fills it on the first read.
    /// </summary>
    public static Dictionary<string, Dictionary<int, KindIdData>> TaskConfigData
    {
        get
        {
            if (vTaskConfigData == null)
            {
                InitTaskConfig();
            }
            return vTaskConfigData;
        }
    }

    private static Dictionary<string, Dictionary<int, KindIdData>> vTaskConfigData;
    #endregion


    #region 归来配置数据
    /// <summary>
    /// Returning-player activity data: daily rewards, gift bags and activity text. All of it is
    /// built in one pass by InitComeBackConfig.
    /// </summary>
    public static ComeBackConfigData ComeBackData
    {
        get
        {
            if (vComeBackData == null)
            {
                InitComeBackConfig();
            }
            return vComeBackData;
        }
    }

    private static ComeBackConfigData vComeBackData;
    #endregion


    #region RoomUIResDic
    /// <summary>
    /// roomUIResDic, room2v2UIResDic and roomNameDic all come from the same file and share
    /// InitRoomUIResConfig. A null check on any of them reloads all three. If the file lacks one
    /// section, that field stays null, and every later read of it parses the whole file again and
    /// replaces the other two dictionaries with fresh copies.
    /// </summary>
    public static Dictionary<string, string> roomUIResDic
    {
        get
        {
            if (vRoomUIResDic == null)
            {
                InitRoomUIResConfig();
            }
            return vRoomUIResDic;
        }
    }

    /// <summary>
    /// Resource names for 2v2 rooms, keyed by the entry's "key" field. Filled together with the
    /// other room dictionaries.
    /// </summary>
    public static Dictionary<string, string> room2v2UIResDic
    {
        get
        {
            if (vRoom2v2UIResDic == null)
            {
                InitRoomUIResConfig();
            }
            return vRoom2v2UIResDic;
        }
    }

    /// <summary>
    /// Display names for rooms, keyed by the entry's "key" field. Loaded together with the other
    /// two room dictionaries.
    /// </summary>
    public static Dictionary<string, string> roomNameDic
    {
        get
        {
            if (vRoomNameDic == null)
            {
                InitRoomUIResConfig();
            }
            return vRoomNameDic;
        }
    }

    private static Dictionary<string, string> vRoomUIResDic;
    private static Dictionary<string, string> vRoom2v2UIResDic;
    private static Dictionary<string, string> vRoomNameDic;
    #endregion


    #region 音效配置数据
    /// <summary>
    /// Maps the integer value of a SoundText member to the SoundName member with the same name. It
    /// is built from the ChatText name list.
    /// </summary>
    public static Dictionary<int, SoundName> chatTextDic
    {
        get
        {
            if (vChatTextDic == null)
            {
                InitSountChatTextConfig();
            }
            return vChatTextDic;
        }
    }

    private static Dictionary<int, SoundName> vChatTextDic;
    #endregion

    #region 商品配置数据

    /// <summary>
    /// Product definitions from ShopConfig, keyed by productId. InitCoinConfig and the store coin
    /// list look up entries here, so reading either of those also loads this table.
    /// </summary>
    public static Dictionary<string, ShopItemConstData> shopItem
    {
        get
        {
            if (vShopItem == null)
            {
                ReadShopConfig();
            }
            return vShopItem;
        }
    }

    private static Dictionary<string, ShopItemConstData> vShopItem;
    #endregion

    #region 金币商品配置数据

    /// <summary>
    /// Coin and diamond products selected by CoinConfig. Each entry is looked up in shopItem by
    /// productId.
    /// </summary>
    public static Dictionary<string, ShopItemConstData> coinItem
    {
        get
        {
            if (vCoinItem == null)
            {
                InitCoinConfig();
            }
            return vCoinItem;
        }
    }

    private static Dictionary<string, ShopItemConstData> vCoinItem;
    #endregion

    #region 物品配置数据
    /// <summary>
    /// Item definitions keyed by itemId, built on first read.
    /// </summary>
    public static Dictionary<string, ItemConfig> itemConfig
    {
        get
        {
            if (vItemConfig == null)
            {
                InitItemConfig();
            }
            return vItemConfig;
        }
    }

    private static Dictionary<string, ItemConfig> vItemConfig;
    #endregion


    #region 公告配置数据
    /// <summary>
    /// Notices keyed by noticeId converted to a string, for example noticeId 12 is stored under
    /// "12".
    /// </summary>
    public static Dictionary<string, NoticeData> noticeConfig
    {
        get
        {
            if (vNoticeConfig == null)
            {
                InitNoticeConfig();
            }
            return vNoticeConfig;
        }
    }

    private static Dictionary<string, NoticeData> vNoticeConfig;
    #endregion


    #region 小二配置数据
    /// <summary>
    /// Mascot milestones in file order, as a list rather than a dictionary.
    /// </summary>
    public static List<MascotMilestoneData> mascotMilestoneConfig
    {
        get
        {
            if (vMascotMilestoneConfig == null)
            {
                InitMascotMilestoneConfig();
            }
            return vMascotMilestoneConfig;
        }
    }

    /// <summary>
    /// The RuleTextData instance is created before InitMascotRuleConfig runs. That method writes
    /// through this property, so the backing field must already be non-null; otherwise the read
    /// inside it would start the load again.
    /// </summary>
    public static RuleTextData mascotRuleData
    {
        get
        {
            if (vMascotRuleData == null)
            {
                vMascotRuleData = new RuleTextData();
                InitMascotRuleConfig();
            }
            return vMascotRuleData;
        }
    }

    /// <summary>
    /// Mascot dialogue lines in file order.
    /// </summary>
    public static List<string> mascotSpeakConfig
    {
        get
        {
            if (vMascotSpeakConfig == null)
            {
                InitMascotSpeakConfig();
            }
            return vMascotSpeakConfig;
        }
    }

    private static List<MascotMilestoneData> vMascotMilestoneConfig;
    private static RuleTextData vMascotRuleData = null;
    private static List<string> vMascotSpeakConfig;
    #endregion


    #region 小二抽奖商城数据
    /// <summary>
    /// Ticket shop items keyed by productId; a later entry with the same productId replaces an
    /// earlier one.
    /// </summary>
    public static Dictionary<string, TicketShopItem> ticketShopConfig
    {
        get
        {
            if (vTicketShopConfig == null)
            {
                InitTicketShopConfig();
            }
            return vTicketShopConfig;
        }
    }
    private static Dictionary<string, TicketShopItem> vTicketShopConfig;
    #endregion


    #region 幸运抽奖
    /// <summary>
    /// normalLotteryList, superLotteryList and daysRewardList are all built by InitLuckConfig. A
    /// read of any one whose field is still null rebuilds all three from the file.
    /// </summary>
    public static List<LotteryDetail> normalLotteryList
    {
        get
        {
            if (vNormalLotteryList == null)
            {
                InitLuckConfig();
            }
            return vNormalLotteryList;
        }
    }
    public static List<LotteryDetail> superLotteryList
    {
        get
        {
            if (vSuperLotteryList == null)
            {
                InitLuckConfig();
            }
            return vSuperLotteryList;
        }
    }
    /// <summary>
    /// Reward tiers by day count, loaded together with the two lottery lists.
    /// </summary>
    public static List<RewardList> daysRewardList
    {
        get
        {
            if (vDaysRewardList == null)
            {
                InitLuckConfig();
            }
            return vDaysRewardList;
        }
    }
    private static List<LotteryDetail> vNormalLotteryList;
    private static List<LotteryDetail> vSuperLotteryList;
    private static List<RewardList> vDaysRewardList;
    #endregion

    #region 每日登录相关数据
    /// <summary>
    /// Daily login rewards in file order, each with its own item list.
    /// </summary>
    public static List<DailyLoginRewardsData> dailyLoginRewardList
    {
        get
        {
            if (vDailyLoginRewardList == null)
            {
                InitDailyLogin();
            }
            return vDailyLoginRewardList;
        }
    }

    private static List<DailyLoginRewardsData> vDailyLoginRewardList;

    #endregion



    #region 游戏进入区分点击更多的场次
    /// <summary>
    /// Per-play-mode display settings for the "more" room entry, keyed by playMode.
    /// </summary>
    public static Dictionary<string, RoomMoreData> roomMoreConfig
    {
        get
        {
            if (vRoomMoreConfig == null)
            {
                ReadRoomMoreConfig();
            }
            return vRoomMoreConfig;
        }
    }


    private static Dictionary<string, RoomMoreData> vRoomMoreConfig;


    /// <summary>
    /// 获取playmode类型
    /// </summary>
    /// <returns></returns>
    public static string GetGameModeFromRoomId(long roomid)
    {
        // The room type ranges are loaded here rather than through a property, because the only
        // reader is this method.
        if (vRoomTypeIDConfig == null)
        {
            ReadRoomTypeIdConfig();
        }

        // Returns the first play mode whose inclusive range contains roomid, in dictionary
        // enumeration order. For example, a mode with min 100 and max 199 matches roomid 100, 150
        // and 199 but not 200. If ranges overlap, the order of entries decides the result.
        foreach (var number in vRoomTypeIDConfig)
        {
            if (number.Value.minRoomTypeId <= roomid && number.Value.maxRoomTypeId >= roomid)
            {
                return number.Key;
            }
        }
        // No range matched, so callers get an empty string rather than null.
        return string.Empty;
    }

    /// <summary>
    /// Play mode to room type id range, filled by ReadRoomTypeIdConfig and read only by
    /// GetGameModeFromRoomId.
    /// </summary>
    private static Dictionary<string, RoomTypeIdData> vRoomTypeIDConfig;
    #endregion
    #region 帮助配置信息
    /// <summary>
    /// Help pages in file order, one per game type entry.
    /// </summary>
    public static List<HelpData> helpConfig
    {
        get
        {
            if (vHelpConfig == null)
            {
                InitHelpConfig();
            }
            return vHelpConfig;
        }
    }

    private static List<HelpData> vHelpConfig;
    #endregion


    #region 头像相关配置信息
    /// <summary>
    /// Avatar definitions keyed by itemId. Each entry carries a preset scale chosen from its
    /// fiveHeads flag.
    /// </summary>
    public static Dictionary<string, AvatarConfig> avatarConfig
    {
        get
        {
            if (vAvatarConfig == null)
            {
                InitAvatarConfig();
            }
            return vAvatarConfig;
        }
    }

    /// <summary>
    /// Avatar hand resources keyed by prefabName.
    /// </summary>
    public static Dictionary<string, AvatarHandConfig> avatarHandConfig
    {
        get
        {
            if (vAvatarHandConfig == null)
            {
                InitAvatarHandConfig();
            }
            return vAvatarHandConfig;
        }
    }

    private static Dictionary<string, AvatarConfig> vAvatarConfig;
    private static Dictionary<string, AvatarHandConfig> vAvatarHandConfig;
    #endregion

    #region 开启抗锯齿的机型配置
    /// <summary>
    /// CPU type mapped to the device model names listed under that key in the anti-aliasing file.
    /// If the file has no CPUType list, the field stays null and every read parses the file again.
    /// </summary>
    public static Dictionary<string, List<string>> openAntiAliasingModelDic
    {
        get
        {
            if (vOpenAntiAliasingModelDic == null)
            {
                InitOpenAntiAliasingModelDic();
            }
            return vOpenAntiAliasingModelDic;
        }
    }

    private static Dictionary<string, List<string>> vOpenAntiAliasingModelDic;

    #endregion

    #region 商场配置信息


    /// <summary>
    /// Like mascotRuleData, the StoreConfig instance is created before InitStoreConfig runs,
    /// because that method fills fields on vStoreConfig directly instead of assigning a new object.
    /// </summary>
    public static StoreConfig storeConfig
    {
        get
        {
            if (vStoreConfig == null)
            {
                vStoreConfig = new StoreConfig();
                InitStoreConfig();
            }
            return vStoreConfig;
        }
    }

    private static StoreConfig vStoreConfig = null;
    #endregion


    #region 礼包配置

    /// <summary>
    /// Gift bags keyed by productId. Built with Dictionary.Add, so a duplicate productId in the
    /// file throws during loading.
    /// </summary>
    public static Dictionary<string, GiftBagConfig> giftBagConfig
    {
        get
        {
            if (vGiftBagConfig == null)
            {
                InitGiftBagConfig();
            }
            return vGiftBagConfig;
        }
    }


    private static Dictionary<string, GiftBagConfig> vGiftBagConfig;
    #endregion


    #region 预约
    //预约配置表
    public static Dictionary<string, YuYueConfigData> yuYueConfig
    {
        // Reservation entries keyed by name. A repeated name in the file throws from
        // Dictionary.Add while loading.
        get
        {
            if (vYuYueConfig == null)
            {
                InitYuYueConfig();
            }
            return vYuYueConfig;
        }
    }

    private static Dictionary<string, YuYueConfigData> vYuYueConfig;

    #endregion



    #region 游戏设置相关配置

    /// <summary>
    /// Share picture URL from GameSettingConfig.
    /// </summary>
    public static string sharePicUrl
    {
        get
        {
            // Uses IsNullOrEmpty rather than a null check, because the field starts as, and is
            // reset by Dispose to, string.Empty. A config value that is itself empty makes every
            // read reload the file.
            if (string.IsNullOrEmpty(vSharePicUrl))
            {
                InitGameSettingConfig();
            }
            return vSharePicUrl;
        }
    }

    private static string vSharePicUrl = string.Empty;
    #endregion


    #region 退出游戏检查开关配置

    /// <summary>
    /// 推出游戏检查类型配置
    /// </summary>
    public static Dictionary<string, QuitGameCheckConfigData> quitGameCheckConfig
    {
        // Quit-game check texts keyed by entry name; a repeated name throws while loading.
        get
        {
            if (vQuitGameCheckConfig == null)
            {
                InitQuitGameCheckConfig();
            }
            return vQuitGameCheckConfig;
        }
    }

    private static Dictionary<string, QuitGameCheckConfigData> vQuitGameCheckConfig;
    #endregion


    #region 弹窗ui管理数据
    /// <summary>
    /// Popup queue settings: a maximum count and the normal popup list, built in one pass.
    /// </summary>
    public static PopupUIConfigData popUpUIconfig
    {
        get
        {
            if (vPopUpUIconfig == null)
            {
                InitPopupUIConfig();
            }
            return vPopUpUIconfig;
        }
    }

    private static PopupUIConfigData vPopUpUIconfig = null;
    #endregion


    #region 头像行为树配置
    /// <summary>
    /// Root node of the avatar behaviour tree, built recursively by ReadBtNode.
    /// </summary>
    public static BehaviorTreeNode.BTConfigNode avatarBTConfig
    {
        get
        {
            if (vAvatarBTConfig == null)
            {
                InitAvatarBTConfig();
            }
            return vAvatarBTConfig;
        }
    }
    private static BehaviorTreeNode.BTConfigNode vAvatarBTConfig = null;
    #endregion

    #region 吉祥物行为树配置
    /// <summary>
    /// Mascot behaviour trees keyed by JxwBTType. InitJxwBTConfig fills the Main, Mascot and
    /// Loading entries from one file.
    /// </summary>
    public static Dictionary<JxwBTType, BehaviorTreeNode.BTConfigNode> jxwBTConfig
    {
        get
        {
            if (vJxwBTConfig == null)
            {
                InitJxwBTConfig();
            }
            return vJxwBTConfig;
        }
    }
    private static Dictionary<JxwBTType, BehaviorTreeNode.BTConfigNode> vJxwBTConfig = null;
    #endregion

    /// <summary>
    /// Maps the "type" field of each entry to its productId. A repeated type throws from
    /// Dictionary.Add during loading.
    /// </summary>
    public static Dictionary<string, string> doublePanelShopItemConfig
    {
        get
        {
            if (vDoublePanelShopItemConfig == null)
            {
                InitDoublePanelShopItemConfig();
            }
            return vDoublePanelShopItemConfig;
        }
    }
    /// <summary>
    /// This backing field is public, unlike most others, so outside code can read it directly
    /// without triggering the load.
    /// </summary>
    public static Dictionary<string, string> vDoublePanelShopItemConfig;
    #region 新春秒杀相关配置
    /// <summary>
    /// The NewYearActConfig instance is created first because InitNewYearConfig adds into its lists
    /// and dictionaries rather than assigning a new object.
    /// </summary>
    public static NewYearActConfig newYearActConfg
    {
        get
        {
            if (vNewYearActConfg == null)
            {
                vNewYearActConfg = new NewYearActConfig();
                InitNewYearConfig();
            }
            return vNewYearActConfg;
        }
    }

    /// <summary>
    /// Public backing field for newYearActConfg; direct reads skip the lazy load.
    /// </summary>
    public static NewYearActConfig vNewYearActConfg = null;
    #endregion

    #region 双倍RoomId
    /// <summary>
    /// The list is created before InitDoubleRoomIdConfig runs. That method adds through this same
    /// property, which only works without re-entering the load because the field is already
    /// non-null.
    /// </summary>
    public static List<long> doubleRoomIdConfig
    {
        get
        {
            if (vDoubleRoomIdConfig == null)
            {
                vDoubleRoomIdConfig = new List<long>();
                InitDoubleRoomIdConfig();
            }
            return vDoubleRoomIdConfig;
        }
    }

    private static List<long> vDoubleRoomIdConfig = null;

    #endregion

    /// <summary>
    /// Ids of items flagged as new, kept in a JSON file under the persistent data path so they
    /// survive restarts. SaveNewItemListConfig writes them back.
    /// </summary>
    public static List<int> newItemListConfig
    {
        get
        {
            if (vNewItemListConfig == null)
            {
                InitNewItemListConfig();
            }
            return vNewItemListConfig;
        }
    }

    private static List<int> vNewItemListConfig = null;

    #region 救宝庄
    private static JuBaoPenConfig vJuBaoPenConfig = null;

    /// <summary>
    /// Treasure-pot texts and tips from JuBaoPenLocalConfig; every field in it is optional.
    /// </summary>
    public static JuBaoPenConfig juBaoPenConfig
    {
        get
        {
            if (vJuBaoPenConfig == null)
            {
                InitJuBaoPenConfig();
            }
            return vJuBaoPenConfig;
        }
    }
    #endregion
    /// <summary>
    /// Maps a productId to its cash productId.
    /// </summary>
    public static Dictionary<string, string> haiDiLaoYueShopConfig
    {
        get
        {
            if (vHaiDiLaoYueShopConfig == null)
            {
                InitHaiDiLaoYueShopConfig();
            }
            return vHaiDiLaoYueShopConfig;
        }
    }

    private static Dictionary<string, string> vHaiDiLaoYueShopConfig = null;

    #region Ios替换预设
    private static Dictionary<string, string> vPlatFormPrefabConfig = null;

    public static string PlatFormPrefabConfig(string name)
    {
        return name;
    }


    private static Dictionary<string, string> vPlatFormPicMap = null;
    public static string PlatFormPicMap(string name)
    {
        return name;
    }

    private static Dictionary<string, string> vPlatFormAnimMap = null;
    public static string PlatFormAnimMap(string name)
    {
        return name;
    }


    private static Dictionary<string, string> vPlatFormEffectMap = null;
    public static string PlatFormEffectMap(string name)
    {
        return name;
    }

    /// <summary>
    /// ios麻将牌材质球配置
    /// </summary>
    private static Dictionary<string, PlatformMaterialConfig> vPlatFormMjMaterialConfig = null;

    /// <summary>
    /// Material names per mahjong tile key, each with a common and an iOS variant. If the file has
    /// no MjMaterials section, the field stays null and each read parses the file again.
    /// </summary>
    public static Dictionary<string, PlatformMaterialConfig> platformMjMaterialConfig
    {
        get
        {
            if (vPlatFormMjMaterialConfig == null)
            {
                InitPlatformMjMaterialConfig();
            }
            return vPlatFormMjMaterialConfig;
        }
    }



    #endregion

    #region vip配置
    /// <summary>
    /// VIP tab data, experience cap and help text, built in one pass by InitVIPItemData.
    /// </summary>
    public static VIPConfigData GetVIPItemData
    {
        get
        {
            if (vVIPConfigData == null)
            {
                InitVIPItemData();
            }
            return vVIPConfigData;
        }
    }

    private static VIPConfigData vVIPConfigData = null;
    #endregion

    #region 特殊胡配置
    /// <summary>
    /// Special win effects split into normal and big-win tables keyed by win type name.
    /// </summary>
    public static SpecialHuConfigData SpecialHuConfigData
    {
        get
        {
            if (vSpecialHuConfigData == null)
            {
                InitSpecialHuConfigData();
            }
            return vSpecialHuConfigData;
        }
    }

    private static SpecialHuConfigData vSpecialHuConfigData = null;
    #endregion
    /// <summary>
    /// Fills the built-in mode table and tutorial step lists, then loads local resource switches
    /// through InitConfig. Run it once: the tutorial table uses Add and throws on a second call,
    /// while the mode table uses the indexer and would simply be overwritten.
    /// </summary>
    public static void Init()
    {
        // Each key maps to a GameTypeData. The key and modeName can differ: the 2v2 and friend
        // room keys reuse modeName "xueliu" or "xuezhan" and gameId 201, and are told apart by
        // roomType.
        gameTypeDic["xueliu"] = new GameTypeData()
        {
            modeName = "xueliu",
            gameId = 201,
            chinaName = "血流麻将", 
            MJTotalCount = 108,
        };
        gameTypeDic["xuezhan"] = new GameTypeData()
        {
            modeName = "xuezhan",
            gameId = 201,
            chinaName = "血战麻将", 
            MJTotalCount = 108,
        };
        gameTypeDic["erren"] = new GameTypeData()
        {
            modeName = "erren",
            gameId = 203,
            chinaName = "二人麻将",
            MJTotalCount = 72
        };
        gameTypeDic["jipinghu"] = new GameTypeData()
        {
            modeName = "jipinghu",
            gameId = 202,
            chinaName = "广东麻将",
            MJTotalCount = 136,
        };
        gameTypeDic["xueliuhongzhong"] = new GameTypeData()
        {
            modeName = "xueliuhongzhong",
            gameId = 216,
            chinaName = "血流红中",
            MJTotalCount = 112,
        };
        gameTypeDic["xueliuhongzhong6"] = new GameTypeData()
        {
            modeName = "xueliuhongzhong6",
            gameId = 216,
            chinaName = "血流红中",
            MJTotalCount = 114,
        };
        gameTypeDic["dazhong"] = new GameTypeData()
        {
            modeName = "dazhong",
            gameId = 207,
            chinaName = "大众麻将",
            MJTotalCount = 144,
        };
        // This entry sets no MJTotalCount, so it keeps the type's default value.
        gameTypeDic["jisu"] = new GameTypeData()
        {
            modeName = "jisu",
            gameId = 282,
            chinaName = "急速麻将"
        };
        // The key ends in "_room" but modeName is plain "xueliu". Lookups by mode name and lookups
        // by key therefore find different entries.
        gameTypeDic["xueliu2v2_room"] = new GameTypeData()
        {
            modeName = "xueliu",
            gameId = 201,
            chinaName = "血流2v2",
            MJTotalCount = 108,
            roomType = GameRoomType.TwoVsTwoRoom,
        };
        gameTypeDic["huaibei"] = new GameTypeData()
        {
            modeName = "huaibei",
            gameId = 208,
            chinaName = "淮北麻将",
            MJTotalCount = 136
        };
        gameTypeDic["beifangtuidaohu"] = new GameTypeData()
        {
            modeName = "beifangtuidaohu",
            gameId = 204,
            chinaName = "北方推倒胡",
            MJTotalCount = 136
        };

        gameTypeDic["guiyang"] = new GameTypeData()
        {
            modeName = "guiyang",
            gameId = 205,
            chinaName = "贵阳捉鸡",
            MJTotalCount = 108
        };
        gameTypeDic["xueliufriend_room"] = new GameTypeData()
        {
            modeName = "xueliu",
            gameId = 201,
            chinaName = "血流好友房",
            MJTotalCount = 108,
            roomType = GameRoomType.FriendRoom,
        };
        gameTypeDic["xuezhanfriend_room"] = new GameTypeData()
        {
            modeName = "xuezhan",
            gameId = 201,
            chinaName = "血战好友房",
            MJTotalCount = 108,
            roomType = GameRoomType.FriendRoom,
        };
        // Step lists are stored in the order written. For NewComer the order runs 0, 1, 4, 3, so
        // anything walking the list visits step 4 before step 3.
        teachGuideStepDic.Add(TeachGuideViewType.NewComer, new List<int>() { 0, 1, 4,3});
        teachGuideStepDic.Add(TeachGuideViewType.NewComerLeiDa, new List<int>() { 0 });
        teachGuideStepDic.Add(TeachGuideViewType.GuangDong, new List<int>() { 0,1,2, 3,4});
        teachGuideStepDic.Add(TeachGuideViewType.YouXue, new List<int>() { 0 });
        teachGuideStepDic.Add(TeachGuideViewType.ErReng, new List<int>() { 0 });
        teachGuideStepDic.Add(TeachGuideViewType.HongZhong, new List<int>() { 0, 1,2 });

        // Only the local resource config is read at startup. Every other table waits for its first
        // property read.
        InitConfig();
    }
    #region 时配置数据
    /// <summary>
    /// Kept separate from Init, so the channel identity is read only when a caller asks for it here
    /// or through ReloadConfig.
    /// </summary>
    public static void ReadChannelConfig()
    {
        InitChannelConfig();
    }
    #endregion


    /// <summary>
    /// Currently loads only GameLocalResConfig values.
    /// </summary>
    public static void InitConfig()
    {
        InitGameResDef();
    }

    /// <summary>
    /// Re-reads the local resource switches and the channel identity into their static holders. The
    /// lazily cached tables are left as they are; Dispose is the way to force those to reload.
    /// </summary>
    public static void ReloadConfig()
    {
        InitGameResDef();
        ReadChannelConfig();
    }

    /// <summary>
    /// Each top-level key of TaskConfig holds an array of tasks. Every task is parsed by
    /// ReadTaskConfig and stored under its kindId within that group.
    /// </summary>
    private static void InitTaskConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/TaskConfig/TaskConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vTaskConfigData = new Dictionary<string, Dictionary<int, KindIdData>>();
        foreach (var key in jsonData.Inst_Object)
        {
            // The capacity is set from the array length, so each group's dictionary is sized to
            // its task count.
            Dictionary<int, KindIdData> kindIdDi = new Dictionary<int, KindIdData>(jsonData[key.Key].Count);
            for (int i = 0; i < jsonData[key.Key].Count; i++)
            {
                KindIdData data = ReadTaskConfig(jsonData[key.Key][i]);
                // Add throws if two tasks in the same group share a kindId. The outer field is
                // already assigned at that point, so a throw leaves a partly filled table that
                // later reads return without reloading.
                kindIdDi.Add(data.kindId, data);
            }
            vTaskConfigData[key.Key] = kindIdDi;
        }

        // The parsed tree goes back to the pool after all values have been copied into typed
        // objects. No JsonData reference is kept past this point.
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Reads a two-level JSON object: group key, then activity key, then an object with
    /// activityName, activityType and desc. All three fields are required.
    /// </summary>
    private static void InitActivityConfigData()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/ActivityConfig/ActivityConfig");
        vActivityConfigData = new Dictionary<string, Dictionary<string, ActivityConfig>>();

        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        foreach (var item in jsonData.Inst_Object)
        {
            Dictionary<string, ActivityConfig> dic = new Dictionary<string, ActivityConfig>();
            foreach (var item1 in item.Value.Inst_Object)
            {
                ActivityConfig activityConfig = new ActivityConfig();
                activityConfig.activityName = item1.Value["activityName"].ToString();
                activityConfig.activityType = item1.Value["activityType"].ToInt32();
                activityConfig.desc = item1.Value["desc"].ToString();
                dic.Add(item1.Key, activityConfig);
            }
            vActivityConfigData[item.Key] = dic;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    #region 归来配置
    /// <summary>
    /// ComeBackReward, GiftBag and Activity must all be present. Within a gift bag, pic and items
    /// are optional. Results are assembled into local lists first and attached to vComeBackData at
    /// the end.
    /// </summary>
    private static void InitComeBackConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/ComeBackConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vComeBackData = new ComeBackConfigData();

        List<ComeBackDailyRewardsConfigData> comeBackDailyRewardsConfigDatas =
                 new List<ComeBackDailyRewardsConfigData>(jsonData["ComeBackReward"].Count);
        for (int i = 0; i < jsonData["ComeBackReward"].Count; i++)
        {
            JsonData itemJsonData = jsonData["ComeBackReward"][i];
            ComeBackDailyRewardsConfigData comeBackDailyRewards = new ComeBackDailyRewardsConfigData();
            comeBackDailyRewards.days = itemJsonData["days"].ToInt32();
            comeBackDailyRewards.desc = itemJsonData["desc"].ToString();
            comeBackDailyRewards.comeBackDailyRewardsItems = new List<ItemData>();
            for (int j = 0; j < itemJsonData["items"].Count; j++)
            {
                JsonData itemDataJson = itemJsonData["items"][j];
                ItemData itemData = new ItemData();
                itemData.count = itemDataJson["count"].ToInt32();
                itemData.itemId = itemDataJson["itemId"].ToString();
                itemData.pic = itemDataJson["pic"].ToString();
                itemData.unit = itemDataJson["unit"].ToString();
                comeBackDailyRewards.comeBackDailyRewardsItems.Add(itemData);
            }
            comeBackDailyRewardsConfigDatas.Add(comeBackDailyRewards);
        }

        List<ComeBackGiftConfigData> giftConfigDatas = new List<ComeBackGiftConfigData>(jsonData["GiftBag"].Count);
        for (int j = 0; j < jsonData["GiftBag"].Count; j++)
        {
            JsonData itemBagJson = jsonData["GiftBag"][j];
            ComeBackGiftConfigData comeBackGiftData = new ComeBackGiftConfigData();
            comeBackGiftData.desc = itemBagJson["desc"].ToString();
            comeBackGiftData.displayName = itemBagJson["displayName"].ToString();
            comeBackGiftData.discount = itemBagJson["discount"].ToString();
            comeBackGiftData.originPrice = itemBagJson["originPrice"].ToString();
            comeBackGiftData.buyButton = itemBagJson["buyButton"].ToString();
            // pic is optional. When it is absent, the gift keeps its default pic value.
            if (itemBagJson["pic"] != null)
            {
                comeBackGiftData.pic = itemBagJson["pic"].ToString();
            }
            comeBackGiftData.price = itemBagJson["price"].ToInt32();
            comeBackGiftData.priceDiamond = itemBagJson["priceDiamond"].ToLong();
            comeBackGiftData.productId = itemBagJson["productId"].ToString();

            // Only gift bags that list items get a storeGiftContents list. Readers must allow for
            // it being unset.
            if (itemBagJson["items"] != null)
            {
                comeBackGiftData.storeGiftContents = new List<StoreGiftContentItem>();
                var content = itemBagJson["items"];
                for (int i = 0; i < content.Count; i++)
                {
                    var storeContent = new StoreGiftContentItem();
                    storeContent.count = content[i]["count"].ToInt32();
                    storeContent.itemId = content[i]["itemId"].ToString();
                    storeContent.des = content[i]["des"].ToString();
                    storeContent.name = content[i]["name"].ToString();
                    storeContent.picUrl = content[i]["picUrl"].ToString();
                    comeBackGiftData.storeGiftContents.Add(storeContent);
                }
            }
            giftConfigDatas.Add(comeBackGiftData);
        }

        // Activity name and text come from a single object, not an array.
        vComeBackData.comeBackActivity = new ComeBackActivity();
        vComeBackData.comeBackActivity.activityName = jsonData["Activity"]["activityName"].ToString();
        vComeBackData.comeBackActivity.desc = jsonData["Activity"]["desc"].ToString();

        vComeBackData.comeBackDailyRewards = comeBackDailyRewardsConfigDatas;
        vComeBackData.comeBackGiftConfigDatas = giftConfigDatas;

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }
    #endregion

    /// <summary>
    /// Each of the three sections is an array of {key, name} pairs turned into a string dictionary.
    /// A missing section is skipped, and its field stays null. The indexer is used, so a repeated
    /// key keeps the last name.
    /// </summary>
    private static void InitRoomUIResConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/RoomUIResConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        // The code treats a null result from the indexer as an absent key.
        if (jsonData["roomUIResDic"] != null)
        {
            vRoomUIResDic = new Dictionary<string, string>(jsonData["roomUIResDic"].Count);

            for (int i = 0; i < jsonData["roomUIResDic"].Count; i++)
            {
                string key = jsonData["roomUIResDic"][i]["key"].ToString();
                string value = jsonData["roomUIResDic"][i]["name"].ToString();
                vRoomUIResDic[key] = value;
            }
        }
        if (jsonData["room2v2UIResDic"] != null)
        {
            vRoom2v2UIResDic = new Dictionary<string, string>(jsonData["room2v2UIResDic"].Count);

            for (int i = 0; i < jsonData["room2v2UIResDic"].Count; i++)
            {
                string key = jsonData["room2v2UIResDic"][i]["key"].ToString();
                string value = jsonData["room2v2UIResDic"][i]["name"].ToString();
                vRoom2v2UIResDic[key] = value;
            }
        }

        if (jsonData["roomNameDic"] != null)
        {
            vRoomNameDic = new Dictionary<string, string>(jsonData["roomNameDic"].Count);

            for (int i = 0; i < jsonData["roomNameDic"].Count; i++)
            {
                string key = jsonData["roomNameDic"][i]["key"].ToString();
                string value = jsonData["roomNameDic"][i]["name"].ToString();
                vRoomNameDic[key] = value;
            }
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// ChatText is an array of names that must exist in both the SoundText and SoundName enums.
    /// Enum.Parse throws for a name missing from either.
    /// </summary>
    private static void InitSountChatTextConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/SoundChatTextConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        JsonData data = jsonData["ChatText"];
        if (data != null)
        {
            vChatTextDic = new Dictionary<int, SoundName>(data.Count);
            for (int i = 0; i < data.Count; i++)
            {
                string value = data[i].ToString();
                // The name links the two enums. For example, a name whose SoundText value is 5
                // maps key 5 to the SoundName member of the same name.
                SoundText soundText = (SoundText)Enum.Parse(typeof(SoundText), value);
                SoundName soundName = (SoundName)Enum.Parse(typeof(SoundName), value);
                vChatTextDic[(int)soundText] = soundName;
            }
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Reads the DoubleBigRoomId array of long ids. The doubleRoomIdConfig getter creates the list
    /// before calling this method.
    /// </summary>
    private static void InitDoubleRoomIdConfig()
    {
        var ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/DoubleRoomIdConfig");
        var root = JsonMapper.ToObject(new JsonReader(ta.text));
        var data = root["DoubleBigRoomId"];
        for (int i = 0; i < data.Count; i++)
        {
            // Adds through the property. The getter has already set the field, so this does not
            // start another load.
            doubleRoomIdConfig.Add(data[i].ToLong());
        }
    }

    /// <summary>
    /// Starts from an empty list. When the saved file exists, it adds each id under "itemId" in
    /// order. A missing file simply leaves the list empty.
    /// </summary>
    private static void InitNewItemListConfig()
    {
        vNewItemListConfig = new List<int>();

        // The same path is built in SaveNewItemListConfig. The two must stay in step or saved ids
        // will not be read back.
        string localPath = Path.Combine(Application.persistentDataPath, "newItemId.json");
        if (File.Exists(localPath))
        {
            try
            {
                string jsonString = File.ReadAllText(localPath);
                JsonData jsonData = JsonMapper.ToObject(jsonString);
                if (jsonData["itemId"] != null)
                {
                    for (int i = 0; i < jsonData["itemId"].Count; i++)
                    {
                        // Ids added before a parse error stay in the list, because the list was
                        // created before the try block.
                        newItemListConfig.Add(jsonData["itemId"][i].ToInt32());
                    }
                }
            }
            catch (Exception e)
            {
                // On any read or parse failure, the stack trace is logged and the file is deleted,
                // so the next launch starts with an empty list rather than failing again.
                Debug.LogError(e.StackTrace);
                File.Delete(localPath);
            }
        }
    }

    /// <summary>
    /// Writes the current new-item ids as {"itemId":[...]}. It reads through the property, so
    /// calling it before the list was ever loaded first loads the saved file; the existing ids are
    /// kept rather than replaced by an empty list.
    /// </summary>
    public static void SaveNewItemListConfig()
    {
        string localPath = Path.Combine(Application.persistentDataPath, "newItemId.json");
        // JsonData.New supplies pooled nodes, and the root is pushed back to the pool once
        // serialized.
        var root = JsonData.New();
        var itemId = JsonData.New();
        root["itemId"] = itemId;
        itemId.SetJsonType(JsonType.Array);

        // Ids are written in list order, which is the order InitNewItemListConfig reads them back.
        for (int i = 0; i < newItemListConfig.Count; i++)
        {
            itemId.Add(newItemListConfig[i]);
        }
        try
        {
            // A failed write logs the error and deletes the file, so a half-written file is not
            // left to be read next time.
            File.WriteAllText(localPath, root.ToJson());
        }
        catch (Exception e)
        {
            Debug.LogError(e.StackTrace);
            File.Delete(localPath);
        }
        MiniPool.JsonDataPool.Instance.Push(root);
    }

    /// <summary>
    /// Qiandao.items becomes the sign-in day list, each with its gift items. Kind id groups are
    /// read from Qiandao and DailyTask, which are required, and from Invite and Happy2V2 when
    /// present.
    /// </summary>
    private static void InitNewYearConfig()
    {
        var ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/NewYearConfig");
        var root = JsonMapper.ToObject(new JsonReader(ta.text));
        var data = root["Qiandao"]["items"];
        for (int i = 0; i < data.Count; i++)
        {
            NewYearQiandaoItem itemData = new NewYearQiandaoItem();
            itemData.dayDes = data[i]["dayDes"].ToString();

            var giftItem = data[i]["giftItem"];
            for (int j = 0; j < giftItem.Count; j++)
            {
                GiftItem gi = new GiftItem();
                gi.giftDes = giftItem[j]["giftDes"].ToString();
                gi.picUrl = giftItem[j]["picUrl"].ToString();
                gi.count = giftItem[j]["count"].ToInt32();
                itemData.items.Add(gi);
            }

            vNewYearActConfg.qiandaoItems.Add(itemData);
        }

        // Each kindIds array fills the matching dictionary on vNewYearActConfg, keyed by kindId as
        // a string.
        AnalysisKindId(root["Qiandao"]["kindIds"], vNewYearActConfg.qiandaoKindId);
        AnalysisKindId(root["DailyTask"]["kindIds"], vNewYearActConfg.DailyTaskKindId);
        // Invite and Happy2V2 are optional sections. When absent, their dictionaries keep whatever
        // the NewYearActConfig instance started with.
        if (root["Invite"] != null)
            AnalysisKindId(root["Invite"]["kindIds"], vNewYearActConfg.InviteKindId);
        if (root["Happy2V2"] != null)
            AnalysisKindId(root["Happy2V2"]["kindIds"], vNewYearActConfg.Happp2v2KindId);

        MiniPool.JsonDataPool.Instance.Push(root);
    }
    /// <summary>
    /// 解析KindId
    /// </summary>
    /// <param name="kindIds"></param>
    /// <param name="result"></param>
    private static void AnalysisKindId(JsonData kindIds, Dictionary<string, KindIdData> result)
    {
        // Builds KindIdData like ReadTaskConfig, but it does not read taskId or reward unit, and
        // it always gives buttonState a list, empty when no buttons are given. kindId, name, desc,
        // progressMax and rewardContent.items are required; the rest is optional.
        for (int i = 0; i < kindIds.Count; i++)
        {
            var kid = kindIds[i];
            KindIdData data = new KindIdData();
            data.kindId = kid["kindId"].ToInt32();
            if (kid["rewardCount"] != null)
                data.rewardCount = kid["rewardCount"].ToInt32();
            data.gameType = kid["name"].ToString();
            data.desc = kid["desc"].ToString();
            if (kid["taskType"] != null)
            {
                data.taskType = kid["taskType"].ToInt32();
            }
            data.progressMax = kid["progressMax"].ToInt32();
            if (kid["nextQuest"] != null)
                data.nextQuest = kid["nextQuest"].ToInt32();

            // Every reward field is optional, so a reward item with none of them still adds an
            // entry with default values.
            data.rewardContent = new List<RewardDetail>();
            var items = kid["rewardContent"]["items"];
            for (int j = 0; j < items.Count; j++)
            {
                var item = items[j];
                var detail = new RewardDetail();
                if (item["itemId"] != null)
                {
                    detail.itemId = item["itemId"].ToString();
                }
                if (item["count"] != null)
                {
                    detail.count = item["count"].ToInt32();
                }
                if (item["pic"] != null)
                {
                    detail.picUrl = item["pic"].ToString();
                }
                if (item["desc"] != null)
                {
                    detail.desc = item["desc"].ToString();
                }
                data.rewardContent.Add(detail);
            }
            // The list is created before the buttons check, so callers can iterate buttonState
            // without a null test.
            data.buttonState = new List<TaskButtonState>();
            if (kid["buttons"] != null)
            {
                var buttons = kid["buttons"];
                for (int j = 0; j < buttons.Count; j++)
                {
                    TaskButtonState btn = new TaskButtonState();
                    if (buttons[j]["name"] != null)
                        btn.des = buttons[j]["name"].ToString();
                    if (buttons[j]["status"] != null)
                        btn.state = buttons[j]["status"].ToInt32();
                    if (buttons[j]["todotask"] != null)
                        btn.todo = buttons[j]["todotask"].ToString();
                    data.buttonState.Add(btn);
                }
            }
            // Stored with the indexer under kindId.ToString(), for example 3001 becomes "3001". A
            // repeated kindId keeps the last entry.
            result[data.kindId.ToString()] = data;
        }
    }

    /// <summary>
    /// The file's root is an array of {type, productId}. Add throws on a repeated type.
    /// </summary>
    private static void InitDoublePanelShopItemConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/DoublePanelShopItemConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vDoublePanelShopItemConfig = new Dictionary<string, string>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            vDoublePanelShopItemConfig.Add(jsonData[i]["type"].ToString(), jsonData[i]["productId"].ToString());
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取头像行为树配置
    /// </summary>
    private static void InitAvatarBTConfig()
    {
        // Reads the single tree under BTConfig.AvatarBT. ReadBtNode turns the nested JSON into
        // config nodes.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/BehaviorTreeConfig/AvatarBehaviorTreeConfig");
        var jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vAvatarBTConfig = ReadBtNode(jsonData["BTConfig"]["AvatarBT"]);
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取吉祥物行为树配置
    /// </summary>
    private static void InitJxwBTConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/BehaviorTreeConfig/JxwBehaviorTreeConfig");
        var jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        // A new dictionary is built on each load. The three named trees become the Main, Mascot
        // and Loading entries, and each must exist in the file.
        vJxwBTConfig = new Dictionary<JxwBTType, BehaviorTreeNode.BTConfigNode>();
        var jxwMainBT = jsonData["BTConfig"]["JxwMainBT"];
        vJxwBTConfig[JxwBTType.Main] = ReadBtNode(jxwMainBT);
        var jxwMascotBT = jsonData["BTConfig"]["JxwMascotBT"];
        vJxwBTConfig[JxwBTType.Mascot] = ReadBtNode(jxwMascotBT);
        var jxwLoadingBT = jsonData["BTConfig"]["JxwLoadingBT"];
        vJxwBTConfig[JxwBTType.Loading] = ReadBtNode(jxwLoadingBT);

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取节点
    /// </summary>
    private static BehaviorTreeNode.BTConfigNode ReadBtNode(JsonData data)
    {
        // Builds one node and recurses into every entry of Childern. NodeType and the Childern
        // array are required at every depth, leaves included: a leaf needs an empty array.
        // AniStateName, LoopCount, RandomMin and RandomMax are optional.
        BehaviorTreeNode.BTConfigNode configNode = new BehaviorTreeNode.BTConfigNode();
        configNode.nodeType = data["NodeType"].ToString();

        if (data["AniStateName"] != null)
        {
            configNode.stateName = data["AniStateName"].ToString();
        }
        if (data["LoopCount"] != null)
        {
            configNode.loopCount = data["LoopCount"].ToInt32();
        }
        if (data["RandomMin"] != null)
        {
            configNode.randomMin = data["RandomMin"].ToInt32();
        }
        if (data["RandomMax"] != null)
        {
            configNode.randomMax = data["RandomMax"].ToInt32();
        }

        // Children are read in file order, so their order in the tree matches the file.
        for (int i = 0; i < data["Childern"].Count; i++)
        {
            configNode.childern.Add(ReadBtNode(data["Childern"][i]));
            // A weight is appended only for a child that has one. Weights stay index-aligned with
            // childern only when every child of a node has a Weight or none does.
            if (data["Childern"][i]["Weight"] != null)
            {
                configNode.weight.Add(data["Childern"][i]["Weight"].ToInt32());

            }
        }
        return configNode;
    }

    /// <summary>
    /// 读取弹窗ui数据
    /// </summary>
    private static void InitPopupUIConfig()
    {
        // Builds the normal popup queue. Each entry has a name, a flag for whether it shows after
        // the tutorial, and a list of integer weights.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/PopupUIConfig");
        var jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        List<PopUpUIData> normalPopListData = new List<PopUpUIData>();//普通list队列
        var popupUIJson = jsonData["normalPopList"];
        for (int i = 0; i < popupUIJson.Count; i++)
        {
            PopUpUIData tempData = new PopUpUIData();
            tempData.isPopAfterTeach = popupUIJson[i]["isPopAfterTeach"].ToBool();
            tempData.name = popupUIJson[i]["name"].ToString();
            for (int j = 0; j < popupUIJson[i]["weight"].Count; j++)
            {
                tempData.weight.Add(popupUIJson[i]["weight"][j].ToInt32());
            }
            // Every entry read here is tagged as the normal list type. No other list type is built
            // in this method.
            tempData.popListType = PopupManager.PopListType.normal;
            normalPopListData.Add(tempData);
        }

        // The cap comes from the root key maxNumner. The third argument is passed as null because
        // only the normal list is read.
        vPopUpUIconfig = new PopupUIConfigData(jsonData["maxNumner"].ToInt32(), normalPopListData, null);
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }


    /// <summary>
    /// Root is an array of entries with a required name and haveTxt and optional noRewardTxt and
    /// finishTxt.
    /// </summary>
    private static void InitQuitGameCheckConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/QuitGameCheckConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vQuitGameCheckConfig = new Dictionary<string, QuitGameCheckConfigData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            QuitGameCheckConfigData data = new QuitGameCheckConfigData();
            var item = jsonData[i];
            data.name = item["name"].ToString();
            if (item["noRewardTxt"] != null)
            {
                data.noRewardTxt = item["noRewardTxt"].ToString();
            }
            data.haveTxt = item["haveTxt"].ToString();
            if (item["finishTxt"] != null)
            {
                data.finishTxt = item["finishTxt"].ToString();
            }
            // Keyed by name with Add, so a repeated name throws while loading.
            vQuitGameCheckConfig.Add(data.name, data);
        }


        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }
    /// <summary>
    /// Reads only sharePicUrl. A missing key makes ToString fail, and the field remains empty.
    /// </summary>
    private static void InitGameSettingConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/GameSettingConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vSharePicUrl = jsonData["sharePicUrl"].ToString();
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Copies the channel identity fields into GameConnectDef statics. Every key is required.
    /// </summary>
    private static void InitChannelConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/CurrentChannelConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        GameConnectDef.clientId = jsonData["clientId"].ToString();
        // intClientId is parsed from its string form. int.Parse throws FormatException for a value
        // that is not an integer.
        GameConnectDef.intClientId = int.Parse(jsonData["intClientId"].ToString());
        GameConnectDef.channelName = jsonData["channelName"].ToString();
        GameConnectDef.fatherChannelName = jsonData["fatherChannelName"].ToString();
        GameConnectDef.adId = jsonData["adId"].ToString();
        GameConnectDef.policyId = jsonData["policyId"].ToString();
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }



    //更新预约
    private static void InitYuYueConfig()
    {
        // Each reservation entry needs name, index, des, titleImageName and basicNum. Entries are
        // keyed by name.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/YuYueConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vYuYueConfig = new Dictionary<string, YuYueConfigData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            YuYueConfigData data = new YuYueConfigData();
            var item = jsonData[i];
            data.name = item["name"].ToString();
            data.index = (item["index"].ToInt32());
            data.des = item["des"].ToString();
            data.titleImageName = item["titleImageName"].ToString();
            data.basicNum = item["basicNum"].ToInt32();
            vYuYueConfig.Add(data.name, data);
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    //更新礼包配置
    private static void InitGiftBagConfig()
    {
        // Each bag needs all top-level fields and a content.items array whose items also have
        // every field. Bags are keyed by productId with Add, so duplicates throw.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/GiftBagConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vGiftBagConfig = new Dictionary<string, GiftBagConfig>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            GiftBagConfig data = new GiftBagConfig();
            data.productId = item["productId"].ToString();
            data.BuyButton = item["BuyButton"].ToString();
            data.titleUrl = item["titleUrl"].ToString();
            data.displayName = item["displayName"].ToString();
            data.title = item["title"].ToString();
            data.bagType = item["bagType"].ToString();

            data.giftBagConfigItems = new List<GiftBagConfigItem>();

            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                GiftBagConfigItem data2 = new GiftBagConfigItem();

                JsonData item2 = item["content"]["items"][j];
                data2.count = item2["count"].ToInt32();
                data2.des = item2["des"].ToString();
                data2.tagUrl = item2["tagUrl"].ToString();
                data2.picUrl = item2["picUrl"].ToString();
                data2.name = item2["name"].ToString();
                data2.itemId = item2["itemId"].ToString();


                data.giftBagConfigItems.Add(data2);

            }
            // The key is productId, so the same gift must not be listed twice.
            vGiftBagConfig.Add(data.productId, data);
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }


    /// <summary>
    /// 初始化商场配置信息
    /// </summary>
    private static void InitStoreConfig()
    {
        // Fills the StoreConfig created by the getter. The gift section groups normal,
        // limit-count, limit-time, festival, product-chain, daily, enjoy and limit-time discount
        // gifts plus the coin list; suit, item, table and BG follow. Each gift kind is tagged with
        // its StoreProxyBaseDataType so shared UI can tell them apart.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/StoreConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vStoreConfig.storeGiftDatas = new StoreGiftDicData();
        JsonData jsonData1 = jsonData["gift"];
        // normalGift is required. The other gift arrays below are read only when present.
        for (int i = 0; i < jsonData1["normalGift"].Count; i++)
        {
            JsonData item = jsonData1["normalGift"][i];
            StoreGiftData data = new StoreGiftData();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.bonusChip = item["bonusChip"].ToLong();
            if (item["Avatar"] != null)
            {
                data.Avatar = new StoreGiftContentItem();
                data.Avatar.count = item["Avatar"]["count"].ToInt32();
                data.Avatar.des = item["Avatar"]["des"].ToString();
                data.Avatar.itemId = item["Avatar"]["itemId"].ToString();
                data.Avatar.name = item["Avatar"]["name"].ToString();
                data.Avatar.picUrl = item["Avatar"]["picUrl"].ToString();
            }
            data.locationWeight = item["locationWeight"].ToInt32();
            data.dataType = StoreProxyBaseDataType.normalGift;
            data.coinType = item["coinType"].ToString();
            data.giftType = item["giftType"].ToString();
            data.canBuy = item["canBuy"].ToBool();
            data.BuyButton = item["BuyButton"].ToString();
            data.price = item["price"].ToFloat();
            data.productId = item["productId"].ToString();
            data.tag = item["tag"].ToString();
            data.tagPicUrl = item["tagPicUrl"].ToString();
            data.tagNum = item["tagNum"].ToString();
            data.title = item["title"].ToString();
            data.storeGiftContent = new StoreGiftContent();
            data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                JsonData item1 = item["content"]["items"][j];
                StoreGiftContentItem data1 = new StoreGiftContentItem();
                data1.count = item1["count"].ToInt32();
                data1.des = item1["des"].ToString();
                data1.name = item1["name"].ToString();
                data1.picUrl = item1["picUrl"].ToString();
                data1.itemId = item1["itemId"].ToString();
                data.storeGiftContent.storeGiftContentItems.Add(data1);
            }
            // Gifts are keyed by productId with Add, so a productId repeated within one gift kind
            // throws. The same id may appear under different kinds, since each kind has its own
            // dictionary.
            vStoreConfig.storeGiftDatas.normalGift.Add(data.productId, data);
        }
        // Limit-count gifts use the same fields and rules as normal gifts; only the data type
        // differs.
        if (jsonData1["limitCountGift"] != null)
        {
            for (int i = 0; i < jsonData1["limitCountGift"].Count; i++)
            {
                JsonData item = jsonData1["limitCountGift"][i];
                StoreGiftData data = new StoreGiftData();
                data.displayName = item["displayName"].ToString();
                data.pic = item["pic"].ToString();
                data.bonusChip = item["bonusChip"].ToLong();
                if (item["Avatar"] != null)
                {
                    data.Avatar = new StoreGiftContentItem();
                    data.Avatar.count = item["Avatar"]["count"].ToInt32();
                    data.Avatar.des = item["Avatar"]["des"].ToString();
                    data.Avatar.itemId = item["Avatar"]["itemId"].ToString();
                    data.Avatar.name = item["Avatar"]["name"].ToString();
                    data.Avatar.picUrl = item["Avatar"]["picUrl"].ToString();
                }
                data.locationWeight = item["locationWeight"].ToInt32();
                data.dataType = StoreProxyBaseDataType.limitCountGift;
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                data.tag = item["tag"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                data.tagNum = item["tagNum"].ToString();
                data.title = item["title"].ToString();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }
                vStoreConfig.storeGiftDatas.limitCountGift.Add(data.productId, data);
            }
        }
        if (jsonData1["limitTimeGift"] != null)
        {
            for (int i = 0; i < jsonData1["limitTimeGift"].Count; i++)
            {
                JsonData item = jsonData1["limitTimeGift"][i];
                StoreGiftData data = new StoreGiftData();
                data.displayName = item["displayName"].ToString();
                data.pic = item["pic"].ToString();
                data.bonusChip = item["bonusChip"].ToLong();
                if (item["Avatar"] != null)
                {
                    data.Avatar = new StoreGiftContentItem();
                    data.Avatar.count = item["Avatar"]["count"].ToInt32();
                    data.Avatar.des = item["Avatar"]["des"].ToString();
                    data.Avatar.itemId = item["Avatar"]["itemId"].ToString();
                    data.Avatar.name = item["Avatar"]["name"].ToString();
                    data.Avatar.picUrl = item["Avatar"]["picUrl"].ToString();
                }
                data.dataType = StoreProxyBaseDataType.limitTimeGift;
                data.locationWeight = item["locationWeight"].ToInt32();
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                data.tag = item["tag"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                data.tagNum = item["tagNum"].ToString();
                data.title = item["title"].ToString();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }

                vStoreConfig.storeGiftDatas.limitTimeGift.Add(data.productId, data);
            }
        }
        // Festival gifts make displayName, pic, bonusChip, locationWeight, tag, tagPicUrl and
        // tagNum optional. coinType, giftType, canBuy, BuyButton, price, productId, title and
        // content stay required.
        if (jsonData1["festivalGift"] != null)
        {
            for (int i = 0; i < jsonData1["festivalGift"].Count; i++)
            {
                JsonData item = jsonData1["festivalGift"][i];
                StoreGiftData data = new StoreGiftData();
                if (item["displayName"] != null)
                {
                    data.displayName = item["displayName"].ToString();
                }
                if (item["pic"] != null)
                {
                    data.pic = item["pic"].ToString();
                }
                if (item["bonusChip"] != null)
                {
                    data.bonusChip = item["bonusChip"].ToLong();
                }
                if (item["Avatar"] != null)
                {
                    data.Avatar = new StoreGiftContentItem();
                    data.Avatar.count = item["Avatar"]["count"].ToInt32();
                    data.Avatar.des = item["Avatar"]["des"].ToString();
                    data.Avatar.itemId = item["Avatar"]["itemId"].ToString();
                    data.Avatar.name = item["Avatar"]["name"].ToString();
                    data.Avatar.picUrl = item["Avatar"]["picUrl"].ToString();
                }
                data.dataType = StoreProxyBaseDataType.festivalGift;
                if (item["locationWeight"] != null)
                {
                    data.locationWeight = item["locationWeight"].ToInt32();
                }
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                if (item["tag"] != null)
                {
                    data.tag = item["tag"].ToString();
                }
                if (item["tagPicUrl"] != null)
                {
                    data.tagPicUrl = item["tagPicUrl"].ToString();
                }
                if (item["tagNum"] != null)
                {
                    data.tagNum = item["tagNum"].ToString();
                }
                data.title = item["title"].ToString();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }

                vStoreConfig.storeGiftDatas.festivalGift.Add(data.productId, data);
            }
        }

        // The JSON key is read as procuctChain, and entries are tagged procuctChainGift. Both
        // spellings must match the file and the enum as written.
        if (jsonData1["procuctChain"] != null)
        {
            for (int i = 0; i < jsonData1["procuctChain"].Count; i++)
            {
                JsonData item = jsonData1["procuctChain"][i];
                StoreGiftData data = new StoreGiftData();
                data.displayName = item["displayName"].ToString();
                data.pic = item["pic"].ToString();
                data.bonusChip = item["bonusChip"].ToLong();
                if (item["Avatar"] != null)
                {
                    data.Avatar = new StoreGiftContentItem();
                    data.Avatar.count = item["Avatar"]["count"].ToInt32();
                    data.Avatar.des = item["Avatar"]["des"].ToString();
                    data.Avatar.itemId = item["Avatar"]["itemId"].ToString();
                    data.Avatar.name = item["Avatar"]["name"].ToString();
                    data.Avatar.picUrl = item["Avatar"]["picUrl"].ToString();
                }
                data.dataType = StoreProxyBaseDataType.procuctChainGift;
                data.locationWeight = item["locationWeight"].ToInt32();
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                data.tag = item["tag"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                data.tagNum = item["tagNum"].ToString();
                data.title = item["title"].ToString();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }
                vStoreConfig.storeGiftDatas.procuctChainGift.Add(data.productId, data);
            }
        }

        // dailyDiscount is an object whose keys are phases, each holding an array of discount
        // gifts. Every gift records its phase key in pharse.
        if (jsonData1["dailyDiscount"] != null)
        {

            foreach (var item in jsonData1["dailyDiscount"].Inst_Object)
            {
                JsonData item2 = item.Value;
                for (int i = 0; i < item2.Count; i++)
                {
                    JsonData item1 = item2[i];

                    StoreDiscountGiftData data = new StoreDiscountGiftData();
                    data.displayName = item1["displayName"].ToString();
                    data.pic = item1["pic"].ToString();
                    data.dataType = StoreProxyBaseDataType.dailyDiscount;
                    data.coinType = item1["coinType"].ToString();
                    data.giftType = item1["giftType"].ToString();
                    data.canBuy = item1["canBuy"].ToBool();
                    data.originPrice = item1["originPrice"].ToString();
                    data.BuyButton = item1["BuyButton"].ToString();
                    data.price = item1["price"].ToFloat();
                    data.productId = item1["productId"].ToString();
                    data.tag = item1["tag"].ToString();
                    data.tagPicUrl = item1["tagPicUrl"].ToString();
                    // The phase comes from the object key, not from a field inside the gift.
                    data.pharse = item.Key;
                    data.title = item1["title"].ToString();
                    data.limitTimeDiscountProId = item1["limitTimeDiscountProId"].ToString();
                    data.enjoyDiscountProId = item1["enjoyDiscountProId"].ToString();
                    data.storeGiftContent = new StoreGiftContent();
                    data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                    for (int j = 0; j < item1["content"]["items"].Count; j++)
                    {
                        JsonData item3 = item1["content"]["items"][j];
                        StoreGiftContentItem data3 = new StoreGiftContentItem();
                        data3.count = item3["count"].ToInt32();
                        data3.des = item3["des"].ToString();
                        data3.name = item3["name"].ToString();
                        data3.picUrl = item3["picUrl"].ToString();
                        data3.itemId = item3["itemId"].ToString();
                        data.storeGiftContent.storeGiftContentItems.Add(data3);
                    }

                    // Gifts from every phase go into one dictionary. A productId must therefore be
                    // unique across all phases, or Add throws.
                    vStoreConfig.storeGiftDatas.dailyDiscountGift.Add(data.productId, data);

                }

            }
        }
        // Enjoy discounts are a flat array with an originPrice but no limit time or linked product
        // ids.
        if (jsonData1["enjoyDiscount"] != null)
        {
            for (int i = 0; i < jsonData1["enjoyDiscount"].Count; i++)
            {
                JsonData item = jsonData1["enjoyDiscount"][i];
                StoreDiscountGiftData data = new StoreDiscountGiftData();
                data.displayName = item["displayName"].ToString();
                data.pic = item["pic"].ToString();
                data.dataType = StoreProxyBaseDataType.enjoyDiscount;
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.originPrice = item["originPrice"].ToString();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                data.tag = item["tag"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                data.title = item["title"].ToString();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }
                vStoreConfig.storeGiftDatas.enjoyDiscountGift.Add(data.productId, data);
            }
        }
        // Same shape as enjoy discounts plus a required integer limitTime.
        if (jsonData1["limitTimeDiscount"] != null)
        {
            for (int i = 0; i < jsonData1["limitTimeDiscount"].Count; i++)
            {
                JsonData item = jsonData1["limitTimeDiscount"][i];
                StoreDiscountGiftData data = new StoreDiscountGiftData();
                data.displayName = item["displayName"].ToString();
                data.pic = item["pic"].ToString();
                data.dataType = StoreProxyBaseDataType.limitTimeDiscount;
                data.coinType = item["coinType"].ToString();
                data.giftType = item["giftType"].ToString();
                data.canBuy = item["canBuy"].ToBool();
                data.originPrice = item["originPrice"].ToString();
                data.BuyButton = item["BuyButton"].ToString();
                data.price = item["price"].ToFloat();
                data.productId = item["productId"].ToString();
                data.tag = item["tag"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                data.title = item["title"].ToString();
                // limitTime is read as an integer. Its unit is whatever the consumer of
                // limitTimeDiscountGift assumes.
                data.limitTime = item["limitTime"].ToInt32();
                data.storeGiftContent = new StoreGiftContent();
                data.storeGiftContent.storeGiftContentItems = new List<StoreGiftContentItem>();
                for (int j = 0; j < item["content"]["items"].Count; j++)
                {
                    JsonData item1 = item["content"]["items"][j];
                    StoreGiftContentItem data1 = new StoreGiftContentItem();
                    data1.count = item1["count"].ToInt32();
                    data1.des = item1["des"].ToString();
                    data1.name = item1["name"].ToString();
                    data1.picUrl = item1["picUrl"].ToString();
                    data1.itemId = item1["itemId"].ToString();
                    data.storeGiftContent.storeGiftContentItems.Add(data1);
                }

                vStoreConfig.storeGiftDatas.limitTimeDiscountGift.Add(data.productId, data);
            }
        }

        // Coin list entries mostly hold display data. Price, diamond price, count and names come
        // from the shopItem entry with the same productId, which loads ShopConfig if it is not
        // loaded yet.
        if (jsonData1["coinList"] != null)
        {
            for (int i = 0; i < jsonData1["coinList"].Count; i++)
            {
                JsonData item = jsonData1["coinList"][i];
                StoreCoinConfigData data = new StoreCoinConfigData();
                data.productId = item["productId"].ToString();

                // Indexing throws KeyNotFoundException if the coin's productId is not in
                // ShopConfig.
                var data2 = GameConstDataMgr.shopItem[data.productId];

                data.dataType = StoreProxyBaseDataType.NULL;
                data.displayName = data2.displayName;
                data.pic = item["pic"].ToString();
                // The buy button text, display name and title are all taken from the shop item's
                // displayName, not from this file.
                data.BuyButton = data2.displayName;
                data.canBuy = item["canBuy"].ToBool();
                data.itemId = item["itemId"].ToString();
                data.tag = item["tag"].ToString();
                data.coinType = item["coinType"].ToString();
                data.tagPicUrl = item["tagPicUrl"].ToString();
                if (item["size"] != null)
                {
                    // size is written as "WxH". For example "200x120" splits on 'x' into "200" and
                    // "120", giving Vector2(200, 120). Anything other than two integers throws
                    // from int.Parse or from the index.
                    string[] sizeXY = item["size"].ToString().Split('x');
                    data.size = new Vector2((float)int.Parse(sizeXY[0]), int.Parse(sizeXY[1]));
                }
                data.price = data2.price;
                data.priceDiamond = data2.priceDiamond;
                data.count = data2.count;
                data.title = data2.displayName;

                vStoreConfig.storeGiftDatas.storeCoinConfigDatas.Add(data);
            }
        }

        // suit, item, table and BG are required arrays. They are read after the gift section and
        // each gets a fresh dictionary.
        vStoreConfig.storeSuitDatas = new Dictionary<string, StoreSuitData>();
        JsonData jsonData2 = jsonData["suit"];
        for (int i = 0; i < jsonData2.Count; i++)
        {
            JsonData item = jsonData2[i];
            StoreSuitData data = new StoreSuitData();
            data.dataType = StoreProxyBaseDataType.suit;
            data.locationWeight = item["locationWeight"].ToInt32();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.itemId = item["itemId"].ToString();
            data.productId = item["productId"].ToString();
            data.canBuy = item["canBuy"].ToBool();
            data.BuyButton = item["BuyButton"].ToString();
            data.tag = item["tag"].ToString();
            data.tagPicUrl = item["tagPicUrl"].ToString();
            data.title = item["title"].ToString();
            data.storeSuitContent = new StoreSuitContent();
            data.storeSuitContent.title = item["content"]["title"].ToString(); ;
            data.storeSuitContent.itemId = item["itemId"].ToString(); ;
            data.storeSuitContent.des = item["content"]["des"].ToString();
            data.storeSuitContent.storeSuitContentItems = new List<StoreSuitContentItem>();

            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                JsonData item1 = item["content"]["items"][j];
                StoreSuitContentItem data1 = new StoreSuitContentItem();

                data1.days = item1["days"].ToString();
                if (item1["originPrice"] != null)
                {
                    data1.originPrice = item1["originPrice"].ToInt32();
                }
                if (item1["presentPrice"] != null)
                {
                    data1.presentPrice = item1["presentPrice"].ToInt32();
                }
                data1.itemId = item1["itemId"].ToString();
                // A content item without its own productId or displayName falls back to the parent
                // suit's value, through ??.
                data1.productId = (item1["productId"] ?? item["productId"]).ToString();
                data1.displayName = (item1["displayName"] ?? item["displayName"]).ToString();
                if (item1["coinType"] != null)
                {
                    data1.coinType = item1["coinType"].ToString();
                }
                data.storeSuitContent.storeSuitContentItems.Add(data1);
            }
            vStoreConfig.storeSuitDatas.Add(data.productId, data);
        }

        // Store items are keyed by productId. diamondProductId and price are optional; each
        // content item needs priceDiamond and coinType and may have a "WxH" size.
        vStoreConfig.storeItemDatas = new Dictionary<string, StoreItemData>();
        JsonData jsonData3 = jsonData["item"];
        for (int i = 0; i < jsonData3.Count; i++)
        {
            JsonData item = jsonData3[i];
            StoreItemData data = new StoreItemData();
            data.dataType = StoreProxyBaseDataType.item;
            data.locationWeight = item["locationWeight"].ToInt32();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.BuyButton = item["BuyButton"].ToString();
            data.canBuy = item["canBuy"].ToBool();
            data.productId = item["productId"].ToString();
            data.itemId = item["itemId"].ToString();
            data.tag = item["tag"].ToString();
            data.tagPicUrl = item["tagPicUrl"].ToString();
            // Items without a diamondProductId or price keep the type's defaults for those fields.
            if (item["diamondProductId"] != null)
            {
                data.diamondProductId = item["diamondProductId"].ToString();
            }
            if (item["price"] != null)
            {
                data.price = item["price"].ToFloat();
            }
            data.title = item["title"].ToString();
            data.storeItemContent = new StoreItemContent();
            data.storeItemContent.storeItemContentItems = new List<StoreItemContentItem>();
            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                JsonData item1 = item["content"]["items"][j];
                StoreItemContentItem data1 = new StoreItemContentItem();
                data1.count = item1["count"].ToInt32();
                data1.des = item1["des"].ToString();
                data1.name = item1["name"].ToString();
                data1.picUrl = item1["picUrl"].ToString();
                data1.itemId = item1["itemId"].ToString();
                data1.priceDiamond = item1["priceDiamond"].ToLong();
                data1.coinType = item1["coinType"].ToString();
                if (item1["size"] != null)
                {
                    string[] sizeXY = item1["size"].ToString().Split('x');
                    data1.size = new Vector2((float)int.Parse(sizeXY[0]), int.Parse(sizeXY[1]));
                }
                data.storeItemContent.storeItemContentItems.Add(data1);
            }
            vStoreConfig.storeItemDatas.Add(data.productId, data);
        }

        // Tables are keyed by itemId, not productId. storeTableProIdDic maps each content item's
        // productId back to its parent table's itemId, so a purchase can be traced to its table.
        vStoreConfig.storeTableDatas = new Dictionary<string, StoreTableConfigData>();
        vStoreConfig.storeTableProIdDic = new Dictionary<string, string>();
        JsonData jsonData4 = jsonData["table"];
        for (int i = 0; i < jsonData4.Count; i++)
        {
            JsonData item = jsonData4[i];
            StoreTableConfigData data = new StoreTableConfigData();
            data.dataType = StoreProxyBaseDataType.table;
            data.locationWeight = item["locationWeight"].ToInt32();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.BuyButton = item["BuyButton"].ToString();
            data.canBuy = item["canBuy"].ToBool();
            data.itemId = item["itemId"].ToString();
            data.objUrl = item["objUrl"].ToString();
            data.tag = item["tag"].ToString();
            data.tagPicUrl = item["tagPicUrl"].ToString();
            data.title = item["title"].ToString();
            data.storeTableContent = new StoreTableContent();

            data.storeTableContent.title = item["content"]["title"].ToString(); ;
            data.storeTableContent.des = item["content"]["des"].ToString();
            data.storeTableContent.storeTableContentItems = new List<StoreTableContentItem>();

            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                JsonData item1 = item["content"]["items"][j];
                StoreTableContentItem data1 = new StoreTableContentItem();

                data1.days = item1["days"].ToString();
                if (item1["originPrice"] != null)
                {
                    data1.originPrice = item1["originPrice"].ToInt32();
                }
                if (item1["presentPrice"] != null)
                {
                    data1.presentPrice = item1["presentPrice"].ToInt32();
                }
                data1.itemId = item1["itemId"].ToString();
                data1.productId = item1["productId"].ToString();
                // The indexer is used here, so a productId shared by two tables ends up pointing
                // at the later one.
                vStoreConfig.storeTableProIdDic[data1.productId] = data.itemId;
                data1.coinType = item1["coinType"].ToString();

                data1.displayName = item1["displayName"].ToString();

                data.storeTableContent.storeTableContentItems.Add(data1);
            }
            // Add with itemId throws if two tables share an itemId.
            vStoreConfig.storeTableDatas.Add(data.itemId, data);
        }
        // BG data mirrors the table section: keyed by itemId, with storeBGProIdDic mapping each
        // content productId back to its background's itemId.
        vStoreConfig.storeBGDatas = new Dictionary<string, StoreBGConfigData>();
        vStoreConfig.storeBGProIdDic = new Dictionary<string, string>();
        JsonData jsonData5 = jsonData["BG"];
        for (int i = 0; i < jsonData5.Count; i++)
        {
            JsonData item = jsonData5[i];
            StoreBGConfigData data = new StoreBGConfigData();
            data.dataType = StoreProxyBaseDataType.bg;
            data.locationWeight = item["locationWeight"].ToInt32();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.BuyButton = item["BuyButton"].ToString();
            data.canBuy = item["canBuy"].ToBool();
            data.itemId = item["itemId"].ToString();
            data.objUrl = item["objUrl"].ToString();
            data.tag = item["tag"].ToString();
            data.tagPicUrl = item["tagPicUrl"].ToString();
            data.title = item["title"].ToString();
            data.storeBGContent = new StoreBGContent();

            data.storeBGContent.title = item["content"]["title"].ToString(); ;
            data.storeBGContent.des = item["content"]["des"].ToString();
            data.storeBGContent.storeBGContentItems = new List<StoreBGContentItem>();

            for (int j = 0; j < item["content"]["items"].Count; j++)
            {
                JsonData item1 = item["content"]["items"][j];
                StoreBGContentItem data1 = new StoreBGContentItem();

                data1.days = item1["days"].ToString();
                if (item1["originPrice"] != null)
                {
                    data1.originPrice = item1["originPrice"].ToInt32();
                }
                if (item1["presentPrice"] != null)
                {
                    data1.presentPrice = item1["presentPrice"].ToInt32();
                }
                data1.itemId = item1["itemId"].ToString();
                data1.productId = item1["productId"].ToString();
                vStoreConfig.storeBGProIdDic[data1.productId] = data.itemId;
                data1.coinType = item1["coinType"].ToString();

                data1.displayName = item1["displayName"].ToString();

                data.storeBGContent.storeBGContentItems.Add(data1);
            }
            vStoreConfig.storeBGDatas.Add(data.itemId, data);
        }

        // All store data has been copied into StoreConfig, so the tree can go back to the pool.
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }
    /// <summary>
    /// 读取游戏进入区分点击更多的场次的配置
    /// </summary>
    private static void ReadRoomMoreConfig()
    {
        // Root array of entries with label, zezhao, ImageName and playMode required and is2v2
        // optional. Entries are keyed by playMode, so a repeated playMode keeps the last.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/RoomMoreConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vRoomMoreConfig = new Dictionary<string, RoomMoreData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            RoomMoreData data = new RoomMoreData();
            data.isLabel = item["label"].ToBool();
            data.isZeZhao = item["zezhao"].ToBool();
            data.ImageName = item["ImageName"].ToString();
            data.playMode = item["playMode"].ToString();
            vRoomMoreConfig[item["playMode"].ToString()] = data;
            if (item["is2v2"] != null)
            {
                data.is2v2 = item["is2v2"].ToBool();
            }
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取房间类型ID配置
    /// </summary>
    private static void ReadRoomTypeIdConfig()
    {
        // Each entry gives a playMode with min and max room type ids. Both bounds are read as int
        // and compared with long room ids in GetGameModeFromRoomId.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/RoomTypeIDConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vRoomTypeIDConfig = new Dictionary<string, RoomTypeIdData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            RoomTypeIdData data = new RoomTypeIdData();
            data.playMode = item["playMode"].ToString();
            data.minRoomTypeId = item["minRoomTypeId"].ToInt32();
            data.maxRoomTypeId = item["maxRoomTypeId"].ToInt32();
            // The indexer keeps the last range for a repeated playMode.
            vRoomTypeIDConfig[data.playMode] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }




    /// <summary>
    /// 读取商店配置
    /// </summary>
    private static void ReadShopConfig()
    {
        // buyType, desc, displayName, price, priceDiamond and productId are required. Every other
        // field is optional. content may hold items, a typeId and a show block, each read only
        // when present.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/ShopConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vShopItem = new Dictionary<string, ShopItemConstData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            ShopItemConstData data = new ShopItemConstData();
            data.buyType = item["buyType"].ToString();
            if (item["bonus"] != null)
            {
                data.bonus = item["bonus"].ToString();
            }
            data.desc = item["desc"].ToString();
            data.displayName = item["displayName"].ToString();
            if (item["buyCoin"] != null)
            {
                data.buyCoin = item["buyCoin"].ToLong();
            }
            if (item["plusCoin"] != null)
            {
                data.plusCoin = item["plusCoin"].ToLong();
            }
            if (item["pic"] != null)
            {
                data.pic = item["pic"].ToString();
            }
            data.price = item["price"].ToInt32();
            data.priceDiamond = item["priceDiamond"].ToLong();
            if (item["extraDiamond"] != null)
            {
                data.extraDiamond = item["extraDiamond"].ToLong();
            }
            data.productId = item["productId"].ToString();
            if (item["count"] != null)
            {
                data.count = item["count"].ToInt32();
            }
            if (item["label"] != null)
            {
                data.label = item["label"].ToInt32();
            }
            // content, content.items and content.show are created only when present in the file,
            // so readers must allow for them being unset.
            if (item["content"] != null)
            {
                data.content = new ShopItemContent();

                JsonData itemConstentJson = item["content"]["items"];
                if (itemConstentJson != null)
                {
                    data.content.items = new List<Item>();
                    for (int j = 0; j < itemConstentJson.Count; j++)
                    {
                        Item item1 = new Item();
                        item1.count = itemConstentJson[j]["count"].ToInt32();
                        item1.itemId = itemConstentJson[j]["itemId"].ToString();
                        data.content.items.Add(item1);
                    }
                }
                if (item["content"]["typeId"] != null)
                {
                    data.content.typeId = item["content"]["typeId"].ToString();
                }
                if (item["content"]["show"] != null)
                {
                    data.content.show = new ContentShow();
                    JsonData showItem = item["content"]["show"];
                    data.content.show.diamond = showItem["diamond"].ToLong();
                    data.content.show.chip = showItem["chip"].ToLong();
                    data.content.show.left = showItem["left"].ToInt32();
                    if (showItem["exchangeId"] != null)
                    {
                        data.content.show.exchangeId = showItem["exchangeId"].ToString();
                    }
                }
            }
            // The indexer keys by productId, so a repeated productId keeps the last entry.
            vShopItem[data.productId] = data;
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取金币商场配置
    /// </summary>
    private static void InitCoinConfig()
    {
        // Selects products by id from coinList and then diamondList. Each one is looked up in
        // shopItem, and its desc is copied into aDesc and iphoneDesc.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/CoinConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vCoinItem = new Dictionary<string, ShopItemConstData>(jsonData.Count);

        // Both lists write into the same dictionary. An id present in both lists keeps a single
        // entry.
        for (int i = 0; i < jsonData["coinList"].Count; i++)
        {
            string productId = jsonData["coinList"][i].ToString();
            // Throws KeyNotFoundException if an id here is missing from ShopConfig.
            var data = shopItem[productId];
            data.aDesc = data.desc;
            data.iphoneDesc = data.desc;
            vCoinItem[productId] = data;
        }

        for (int i = 0; i < jsonData["diamondList"].Count; i++)
        {
            string productId = jsonData["diamondList"][i].ToString();
            var data = shopItem[productId];
            data.aDesc = data.desc;
            data.iphoneDesc = data.desc;
            vCoinItem[productId] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取小二兑换物品配置
    /// </summary>
    private static void InitTicketShopConfig()
    {
        // Each ticket item needs productId, displayName, pic, price and itemId, and is keyed by
        // productId.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/TicketShopConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vTicketShopConfig = new Dictionary<string, TicketShopItem>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            TicketShopItem data = new TicketShopItem();
            data.productId = item["productId"].ToString();
            data.displayName = item["displayName"].ToString();
            data.pic = item["pic"].ToString();
            data.price = item["price"].ToInt32();
            data.itemId = item["itemId"].ToString();
            vTicketShopConfig[data.productId] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取物品配置
    /// </summary>
    private static void InitItemConfig()
    {
        // count, itemDesc, itemId, itemName and picUrl are required. type, objUrl, unit, prizeMsg,
        // blurUrl and ShowCount are optional.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/ItemConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vItemConfig = new Dictionary<string, ItemConfig>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            ItemConfig data = new ItemConfig();
            data.count = item["count"].ToInt32();
            // The description is read from the JSON key itemDesc.
            data.desc = item["itemDesc"].ToString();
            if (item["type"] != null)
            {
                data.type = item["type"].ToString();
            }
            data.itemId = item["itemId"].ToString();
            data.itemName = item["itemName"].ToString();
            data.picUrl = item["picUrl"].ToString();
            if (item["objUrl"] != null)
            {
                data.objUrl = item["objUrl"].ToString();
            }
            if (item["unit"] != null)
            {
                data.unit = item["unit"].ToString();
            }
            if (item["prizeMsg"] != null)
            {
                data.prizeMsg = item["prizeMsg"].ToString();
            }
            if (item["blurUrl"] != null)
            {
                data.blurUrl = item["blurUrl"].ToString();
            }
            if (item["ShowCount"] != null)
            {
                data.ShowCount = item["ShowCount"].ToInt32();
            }
            vItemConfig[data.itemId] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取桌布配置
    /// </summary>
    private static void InitBGConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/BGConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            BGConfig data = new BGConfig();
            data.desc = item["itemDesc"].ToString();
            data.type = item["type"].ToString();
            data.itemId = item["itemId"].ToString();
            data.itemName = item["itemName"].ToString();
            data.picUrl = item["picUrl"].ToString();
            data.objUrl = item["objUrl"].ToString();
            data.rewardPicUrl = item["rewardPicUrl"].ToString();
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取头像配置
    /// </summary>
    private static void InitAvatarConfig()
    {
        // Avatars keyed by itemId. Change effects and sounds are read only when present, so those
        // lists can be unset.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/AvatarConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vAvatarConfig = new Dictionary<string, AvatarConfig>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            AvatarConfig data = new AvatarConfig();
            data.desc = item["itemDesc"].ToString();
            data.type = item["type"].ToString();
            data.itemId = item["itemId"].ToString();
            data.itemName = item["itemName"].ToString();
            data.picUrl = item["picUrl"].ToString();
            data.roleUrl = item["roleUrl"].ToString();
            data.rewardPicUrl = item["rewardPicUrl"].ToString();
            // An avatar without fiveHeads counts as true.
            data.fiveHeads = item["fiveHeads"] != null ? item["fiveHeads"].ToBool() : true;
            // fiveHeads picks the preset uniform scale: 515 when true, 310 when false.
            if (data.fiveHeads)
            {
                data.initLocalScale = new Vector3(515, 515, 515);
            }
            else
            {
                data.initLocalScale = new Vector3(310, 310, 310);
            }
            if (item["sex"] != null)
            {
                data.sex = item["sex"].ToInt32();
            }
            if (item["handName"] != null)
            {
                data.handName = item["handName"].ToString();
            }
            if (item["changeFxList"] != null)
            {
                data.avatarChangeFxes = new List<AvatarChangeFx>();
                for (int j = 0; j < item["changeFxList"].Count; j++)
                {
                    data.avatarChangeFxes.Add(new AvatarChangeFx()
                    {
                        changeAvatarFxParent = item["changeFxList"][j]["changeAvatarFxParent"].ToString(),
                        changeAvatarFx = item["changeFxList"][j]["changeAvatarFx"].ToString(),
                    });
                }
            }
            // An empty soundName array is treated like a missing one, and soundList is left unset.
            if (item["soundName"] != null && item["soundName"].Count > 0)
            {
                data.soundList = new List<string>(item["soundName"].Count);
                for (int j = 0; j < item["soundName"].Count; j++)
                {
                    data.soundList.Add(item["soundName"][j].ToString());
                }
            }
            vAvatarConfig[data.itemId] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取头像手数据配置
    /// </summary>
    private static void InitAvatarHandConfig()
    {
        // Each hand entry needs type, prefabName and path, and is keyed by prefabName.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/AvatarHandConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vAvatarHandConfig = new Dictionary<string, AvatarHandConfig>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            AvatarHandConfig data = new AvatarHandConfig();
            data.type = item["type"].ToString();
            data.prefabName = item["prefabName"].ToString();
            data.path = item["path"].ToString();
            vAvatarHandConfig[data.prefabName] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 任务数据配置的读取
    /// </summary>
    /// <param name="jsonData">Json data.</param>
    private static KindIdData ReadTaskConfig(JsonData jsonData)
    {
        // Parses one task from a TaskConfig group. kindId, name, desc, progressMax and
        // rewardContent.items are required. rewardCount, taskId, taskType, nextQuest and buttons
        // are optional, and each reward field including unit is optional.
        KindIdData data = new KindIdData();
        data.kindId = jsonData["kindId"].ToInt32();
        if (jsonData["rewardCount"] != null)
        {
            data.rewardCount = jsonData["rewardCount"].ToInt32();
        }
        if (jsonData["taskId"] != null)
        {
            data.taskId = jsonData["taskId"].ToInt32();
        }
        data.gameType = jsonData["name"].ToString();
        data.desc = jsonData["desc"].ToString();
        if (jsonData["taskType"] != null)
        {
            data.taskType = jsonData["taskType"].ToInt32();
        }
        data.progressMax = jsonData["progressMax"].ToInt32();
        if (jsonData["nextQuest"] != null)
            data.nextQuest = jsonData["nextQuest"].ToInt32();

        data.rewardContent = new List<RewardDetail>();
        var items = jsonData["rewardContent"]["items"];
        for (int j = 0; j < items.Count; j++)
        {
            var item = items[j];
            var detail = new RewardDetail();
            if (item["itemId"] != null)
            {
                detail.itemId = item["itemId"].ToString();
            }
            if (item["count"] != null)
            {
                detail.count = item["count"].ToInt32();
            }
            if (item["pic"] != null)
            {
                detail.picUrl = item["pic"].ToString();
            }
            if (item["desc"] != null)
            {
                detail.desc = item["desc"].ToString();
            }
            if (item["unit"] != null)
            {
                detail.unit = item["unit"].ToString();
            }
            data.rewardContent.Add(detail);
        }
        // buttonState is assigned only when buttons are present; otherwise it keeps its default.
        // This differs from AnalysisKindId, which always sets a list.
        if (jsonData["buttons"] != null)
        {
            data.buttonState = new List<TaskButtonState>();

            var buttons = jsonData["buttons"];
            for (int j = 0; j < buttons.Count; j++)
            {
                var button = buttons[j];
                TaskButtonState btn = new TaskButtonState();
                if (button["name"] != null)
                    btn.des = button["name"].ToString();
                if (button["status"] != null)
                    btn.state = button["status"].ToInt32();
                if (button["todotask"] != null)
                    btn.todo = button["todotask"].ToString();
                data.buttonState.Add(btn);
            }
        }
        return data;
    }

    /// <summary>
    /// 读取公告配置
    /// </summary>
    private static void InitNoticeConfig()
    {
        // Every notice field is required, including startTime and endTime, which are kept as
        // strings.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/NoticeConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vNoticeConfig = new Dictionary<string, NoticeData>(jsonData.Count);
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData item = jsonData[i];
            NoticeData data = new NoticeData();
            data.noticeId = item["noticeId"].ToInt32();
            data.noticeName = item["noticeName"].ToString();
            data.noticeType = item["noticeType"].ToInt32();
            data.noticeDesc = item["noticeDesc"].ToString();
            data.startTime = item["startTime"].ToString();
            data.endTime = item["endTime"].ToString();
            data.isHot = item["isHot"].ToBool();
            data.isNew = item["isNew"].ToBool();
            // Keyed by the id's string form, so lookups must use the same text, for example "12"
            // rather than 12.
            vNoticeConfig[data.noticeId.ToString()] = data;
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取吉祥物里程碑配置
    /// </summary>
    private static void InitMascotMilestoneConfig()
    {
        // Reads the MascotMilestoneConfig array, each entry with days, count and type, in file
        // order.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/MascotMilestoneConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        JsonData json = jsonData["MascotMilestoneConfig"];
        vMascotMilestoneConfig = new List<MascotMilestoneData>(json.Count);
        for (int i = 0; i < json.Count; i++)
        {
            JsonData item = json[i];
            MascotMilestoneData data = new MascotMilestoneData();
            data.days = item["days"].ToInt32();
            data.count = item["count"].ToInt32();
            data.type = item["type"].ToString();
            vMascotMilestoneConfig.Add(data);
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取吉祥物规则配置
    /// </summary>
    private static void InitMascotRuleConfig()
    {
        // Called only from the mascotRuleData getter after that getter has created the instance.
        // Writing through the property here therefore reuses that instance rather than loading
        // again.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/MascotRuleConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        mascotRuleData.mascotRuleText = jsonData["ruleText"].ToString();
        mascotRuleData.luckRuleText = jsonData["luckRuleText"].ToString();

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取吉祥物对话配置
    /// </summary>
    private static void InitMascotSpeakConfig()
    {
        // MascotSpeak is an array of plain strings copied in order.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/MascotSpeakConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        JsonData json = jsonData["MascotSpeak"];
        vMascotSpeakConfig = new List<string>(json.Count);
        for (int i = 0; i < json.Count; i++)
        {
            vMascotSpeakConfig.Add(json[i].ToString());
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }


    /// <summary>
    /// 读取帮助配置
    /// </summary>
    private static void InitHelpConfig()
    {
        // Each help entry needs Type, BasicRule, BasicFanXing, SpecialRule and JieSuan.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/HelpConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vHelpConfig = new List<HelpData>(jsonData.Count);

        for (int i = 0; i < jsonData.Count; i++)
        {
            HelpData hd = new HelpData();
            hd.type = jsonData[i]["Type"].ToString();
            hd.basicRule = jsonData[i]["BasicRule"].ToString();
            hd.basicFanXing = jsonData[i]["BasicFanXing"].ToString();
            hd.specialRule = jsonData[i]["SpecialRule"].ToString();
            hd.jieSuan = jsonData[i]["JieSuan"].ToString();
            vHelpConfig.Add(hd);
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);

    }

    /// <summary>
    /// Builds all three lucky-draw lists in one pass: day rewards, normal_lottery and
    /// golden_lottery. The golden list is exposed as superLotteryList.
    /// </summary>
    private static void InitLuckConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/LuckConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        JsonData daysJson = jsonData["daysRewardList"];
        vDaysRewardList = new List<RewardList>(daysJson.Count);
        for (int i = 0; i < daysJson.Count; i++)
        {
            JsonData item = daysJson[i];
            RewardList reward = new RewardList();
            reward.days = item["days"].ToInt32();
            reward.pic = item["pic"].ToString();
            Items reward_item = new Items();
            reward_item.chip = item["items"]["chip"].ToLong();
            reward_item.unit = item["items"]["unit"].ToString();
            reward.items = reward_item;
            vDaysRewardList.Add(reward);
        }

        JsonData normalLottery = jsonData["normal_lottery"];
        vNormalLotteryList = new List<LotteryDetail>(normalLottery.Count);
        for (int i = 0; i < normalLottery.Count; i++)
        {
            JsonData item = normalLottery[i];
            LotteryDetail detail = new LotteryDetail();
            detail.slotId = item["slotId"].ToInt32();
            detail.desc = item["desc"].ToString();
            ItemDetail itemDetail = new ItemDetail();
            itemDetail.count = item["item"]["count"].ToInt32();
            itemDetail.itemId = item["item"]["itemId"].ToString();
            itemDetail.pic = item["item"]["pic"].ToString();
            itemDetail.picName = item["item"]["picId"].ToString();
            itemDetail.unit = item["item"]["unit"].ToString();
            // tag is optional and set to 0 when absent, so every lottery item has an explicit tag.
            if (item["item"]["tag"] != null)
            {
                itemDetail.tag = item["item"]["tag"].ToInt32();
            }
            else
            {
                itemDetail.tag = 0;
            }
            detail.item = itemDetail;
            vNormalLotteryList.Add(detail);
        }

        // Same shape and rules as the normal lottery list.
        JsonData superLottery = jsonData["golden_lottery"];
        vSuperLotteryList = new List<LotteryDetail>(superLottery.Count);
        for (int i = 0; i < superLottery.Count; i++)
        {
            JsonData item = superLottery[i];
            LotteryDetail detail = new LotteryDetail();
            detail.slotId = item["slotId"].ToInt32();
            detail.desc = item["desc"].ToString();
            ItemDetail itemDetail = new ItemDetail();
            itemDetail.count = item["item"]["count"].ToInt32();
            itemDetail.itemId = item["item"]["itemId"].ToString();
            itemDetail.pic = item["item"]["pic"].ToString();
            itemDetail.picName = item["item"]["picId"].ToString();
            itemDetail.unit = item["item"]["unit"].ToString();
            if (item["item"]["tag"] != null)
            {
                itemDetail.tag = item["item"]["tag"].ToInt32();
            }
            else
            {
                itemDetail.tag = 0;
            }
            detail.item = itemDetail;
            vSuperLotteryList.Add(detail);
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取每日登录相关数据
    /// </summary>
    private static void InitDailyLogin()
    {
        // dailyLoginReward is an array of days, each with a desc and an items array whose entries
        // need count, itemId, pic and unit.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/DailyLoginConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vDailyLoginRewardList = new List<DailyLoginRewardsData>(jsonData["dailyLoginReward"].Count);
        for (int i = 0; i < jsonData["dailyLoginReward"].Count; i++)
        {
            var item = jsonData["dailyLoginReward"][i];
            DailyLoginRewardsData data = new DailyLoginRewardsData();
            data.days = item["days"].ToInt32();
            data.desc = item["desc"].ToString();
            data.items = new List<ItemData>();
            // The item list is always created, so a day with an empty items array still has a
            // list.
            for (int j = 0; j < item["items"].Count; j++)
            {
                var item1 = item["items"][j];
                ItemData data1 = new ItemData();
                data1.count = item1["count"].ToInt32();
                data1.itemId = item1["itemId"].ToString();
                data1.pic = item1["pic"].ToString();
                data1.unit = item1["unit"].ToString();
                data.items.Add(data1);
            }
            vDailyLoginRewardList.Add(data);
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// CPUType lists which other root keys to read. Each named key that holds an array becomes one
    /// entry of model names.
    /// </summary>
    private static void InitOpenAntiAliasingModelDic()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/OpenAntiAliasingModel");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        if (jsonData["CPUType"] != null)
        {
            List<string> cpuTypes = new List<string>();
            for (int i = 0; i < jsonData["CPUType"].Count; i++)
            {
                cpuTypes.Add(jsonData["CPUType"][i].ToString());
            }
            // The dictionary is created only when CPUType is present. A CPU type named in the list
            // but missing as a key is skipped.
            vOpenAntiAliasingModelDic = new Dictionary<string, List<string>>(cpuTypes.Count);
            for (int i = 0; i < cpuTypes.Count; i++)
            {
                string key = cpuTypes[i];
                if (jsonData[key] != null)
                {
                    List<string> resultConfig = new List<string>();
                    for (int j = 0; j < jsonData[key].Count; j++)
                    {
                        resultConfig.Add(jsonData[key][j].ToString());
                    }
                    vOpenAntiAliasingModelDic[key] = resultConfig;
                }
            }
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Copies optional switches and values into GameLocalResConfig statics. A key missing from the
    /// file leaves that static unchanged instead of resetting it.
    /// </summary>
    private static void InitGameResDef()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/GameLocalResConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        // Each block is independent, so the file can include any subset of these keys.
        if (jsonData["game2v2Date"] != null)
        {
            GameLocalResConfig.game2v2Date = jsonData["game2v2Date"].ToString();
        }
        if (jsonData["game2v2InviteUrl"] != null)
        {
            GameLocalResConfig.game2v2InviteFriendUrl = jsonData["game2v2InviteUrl"].ToString();
        }
        if (jsonData["game2v2Switch"] != null)
        {
            GameLocalResConfig.game2v2Switch = jsonData["game2v2Switch"].ToBool();
        }
        if (jsonData["DoubleEggSwitch"] != null)
        {
            GameLocalResConfig.doubleEggSwitch = jsonData["DoubleEggSwitch"].ToBool();
        }
        if (jsonData["DoubleEggTime"] != null)
        {
            GameLocalResConfig.doubleEggTime = jsonData["DoubleEggTime"].ToString();
        }
        if (jsonData["DoubleEggTime"] != null)
        {
            GameLocalResConfig.doubleEggTimeStamp = jsonData["DoubleEggTimestamp"].ToInt32();
        }
        if (jsonData["DoubleEggTime"] != null)
        {
            GameLocalResConfig.doubleEggDivideTimestamp = jsonData["DoubleEggDivideTimestamp"].ToInt32();
        }
        if (jsonData["SurveySwitch"] != null)
        {
            GameLocalResConfig.surveySwtich = jsonData["SurveySwitch"].ToBool();
        }

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Every field is optional. jinzhuTips always ends as a list, empty when the key is absent.
    /// </summary>
    private static void InitJuBaoPenConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/JuBaoPenLocalConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        vJuBaoPenConfig = new JuBaoPenConfig();
        if (jsonData["jubaopenRule"] != null)
        {
            vJuBaoPenConfig.jubaopenRule = jsonData["jubaopenRule"].ToString();
        }
        if (jsonData["getMoreGiftItem1"] != null)
        {
            vJuBaoPenConfig.GetMoreGiftItem1 = jsonData["getMoreGiftItem1"].ToString();
        }
        if (jsonData["getMoreGiftItem2"] != null)
        {
            vJuBaoPenConfig.GetMoreGiftItem2 = jsonData["getMoreGiftItem2"].ToString();
        }
        if (jsonData["addPeakItem"] != null)
        {
            vJuBaoPenConfig.addPeakItem = jsonData["addPeakItem"].ToString();
        }
        if (jsonData["addSaveItem"] != null)
        {
            vJuBaoPenConfig.addSaveItem = jsonData["addSaveItem"].ToString();
        }
        // The list is created before the check, so callers can iterate jinzhuTips without a null
        // test.
        vJuBaoPenConfig.jinzhuTips = new List<string>();
        if (jsonData["jinzhuTips"] != null)
        {
            for (int i = 0; i < jsonData["jinzhuTips"].Count; i++)
            {
                vJuBaoPenConfig.jinzhuTips.Add(jsonData["jinzhuTips"][i].ToString());
            }
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Root is an array of {productId, cashProductId}. Add throws on a repeated productId.
    /// </summary>
    private static void InitHaiDiLaoYueShopConfig()
    {

        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/HaiDiLaoYueShopConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        vHaiDiLaoYueShopConfig = new Dictionary<string, string>();

        for (int i = 0; i < jsonData.Count; i++)
        {
            vHaiDiLaoYueShopConfig.Add(jsonData[i]["productId"].ToString(), jsonData[i]["cashProductId"].ToString());
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }


    private static void InitPlatFormPrefabConfig()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/IOS/IOSPrefabConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        var uiConfig = jsonData["UI"];
        vPlatFormPrefabConfig = new Dictionary<string, string>(uiConfig.Count);
        if (uiConfig != null)
        {
            foreach (var key in uiConfig.Inst_Object)
            {
                string prefabName = key.Value["common"].ToString();
                string value = key.Value["iosPlatForm"].ToString();
                vPlatFormPrefabConfig.Add(prefabName, value);
            }
        }

        var anim = jsonData["anim"];
        vPlatFormAnimMap = new Dictionary<string, string>(anim.Count);
        if (anim != null)
        {
            foreach (var key in anim.Inst_Object)
            {
                vPlatFormAnimMap.Add(key.Key, key.Value.ToString());
            }
        }

        var effect = jsonData["effect"];
        vPlatFormEffectMap = new Dictionary<string, string>(effect.Count);
        if (effect != null)
        {
            foreach (var key in effect.Inst_Object)
            {
                vPlatFormEffectMap.Add(key.Key, key.Value.ToString());
            }
        }

        var pic = jsonData["pic"];
        vPlatFormPicMap = new Dictionary<string, string>(pic.Count);
        if (pic != null)
        {
            foreach (var key in pic.Inst_Object)
            {
                vPlatFormPicMap.Add(key.Key, key.Value.ToString());
            }
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 初始化麻将的木头材质球
    /// </summary>
    private static void InitPlatformMjMaterialConfig()
    {
        // MjMaterials is an array of {key, common, Ios}. Each key maps to a PlatformMaterialConfig
        // holding both material names.
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/IOS/IOSPlatformResConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        // When the section is absent, the field stays null, and platformMjMaterialConfig parses
        // the file again on every read.
        if (jsonData["MjMaterials"] != null)
        {
            vPlatFormMjMaterialConfig = new Dictionary<string, PlatformMaterialConfig>(jsonData["MjMaterials"].Count);
            for (int i = 0; i < jsonData["MjMaterials"].Count; i++)
            {
                PlatformMaterialConfig c = new PlatformMaterialConfig();

                string k = jsonData["MjMaterials"][i]["key"].ToString();
                string common = jsonData["MjMaterials"][i]["common"].ToString();
                string ios = jsonData["MjMaterials"][i]["Ios"].ToString();
                c.IosMaterial = ios;
                c.CommonMaterial = common;
                vPlatFormMjMaterialConfig.Add(k, c);
            }
        }
        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// Reads three VIP tabs from PrivilegeLevels, SupremacyPrivileges and SupremacyStore, then tab
    /// names and maxExp from OtherConfigs, and the help text. All the keys read here are required.
    /// </summary>
    private static void InitVIPItemData()
    {
        TextAsset ta = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/VIPConfig");
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));

        #region 添加配置信息
        vVIPConfigData = new VIPConfigData();
        vVIPConfigData.tab0Items = new List<VIPTab0ItemData>();
        vVIPConfigData.tab1Items = new List<VIPTab1ItemData>();
        vVIPConfigData.tab2Items = new List<VIPTab2ItemData>();
        #endregion

        // The privilegeLevelsJSON variable is reused for each section in turn.
        JsonData privilegeLevelsJSON = jsonData["PrivilegeLevels"];
        for (int i = 0; i < privilegeLevelsJSON.Count; i++)
        {
            VIPTab0ItemData data = new VIPTab0ItemData();
            JsonData item = privilegeLevelsJSON[i];
            data.lv = item["lv"].ToInt32();
            data.exp = item["exp"].ToFloat();
            JsonData coreAwardJSON = item["coreAward"];
            data.coreAwardImageName = coreAwardJSON["imageName"].ToString();
            data.coreAwardPic = coreAwardJSON["pic"].ToString();
            data.coreAwardCount = coreAwardJSON["count"].ToInt32();
            data.coreAwardUnit = coreAwardJSON["unit"].ToString();
            data.coreAwardDesc = coreAwardJSON["description"].ToString();
            data.dailyAwardPics = new List<string>();
            data.dailyAwardCounts = new List<int>();
            data.dailyAwardUnits = new List<string>();
            // The daily award pics, counts and units are parallel lists filled together, so index
            // i in each describes the same award.
            for (int j = 0; j < item["dailyAward"].Count; j++)
            {
                data.dailyAwardPics.Add(item["dailyAward"][j]["pic"].ToString());
                data.dailyAwardCounts.Add(item["dailyAward"][j]["count"].ToInt32());
                data.dailyAwardUnits.Add(item["dailyAward"][j]["unit"].ToString());
            }
            data.coreAwardTip = coreAwardJSON["tip"].ToString();
            data.dailyAwardTip = item["dailyAwardTip"].ToString();
            vVIPConfigData.tab0Items.Add(data);
        }

        // Supremacy privileges keep lv as a string, unlike tab 0, which reads it as an integer.
        privilegeLevelsJSON = jsonData["SupremacyPrivileges"];
        for (int i = 0; i < privilegeLevelsJSON.Count; i++)
        {
            VIPTab1ItemData data = new VIPTab1ItemData();
            JsonData item = privilegeLevelsJSON[i];
            data.productId = item["productId"].ToString();
            data.lv = item["lv"].ToString();
            data.topModuleName = item["topModuleName"].ToString();
            data.img_di_0 = item["img_di_0"].ToString();
            data.img_di_1 = item["img_di_1"].ToString();
            data.img_di_huawen1 = item["img_di_huawen1"].ToString();
            data.img_di_huawen2 = item["img_di_huawen2"].ToString();
            data.img_di_huawen3 = item["img_di_huawen3"].ToString();
            data.img_di_huawen4 = item["img_di_huawen4"].ToString();
            data.img_di_huawen5 = item["img_di_huawen5"].ToString();
            data.effectName = item["effectName"].ToString();
            data.discount = item["discount"].ToFloat();
            data.imageName = item["imageName"].ToString();
            data.tableTip = item["tableTip"].ToString();
            data.golds = item["golds"].ToInt32();
            data.baopei = item["baopei"].ToInt32();
            data.shuangbei = item["shuangbei"].ToInt32();
            data.laoyue = item["laoyue"].ToInt32();
            data.oldPrice = item["oldPrice"].ToFloat();
            data.price = item["price"].ToFloat();
            vVIPConfigData.tab1Items.Add(data);
        }

        // The store tab reuses the same variable and again keeps lv as a string.
        privilegeLevelsJSON = jsonData["SupremacyStore"];
        for (int i = 0; i < privilegeLevelsJSON.Count; i++)
        {
            VIPTab2ItemData data = new VIPTab2ItemData();
            JsonData item = privilegeLevelsJSON[i];
            data.productId = item["productId"].ToString();
            data.lv = item["lv"].ToString();
            data.topModuleName = item["topModuleName"].ToString();
            data.img_di_1 = item["img_di_1"].ToString();
            data.img_di_2 = item["img_di_2"].ToString();
            data.effectName = item["effectName"].ToString();
            data.oldDiscount = item["oldDiscount"].ToFloat();
            data.discount = item["discount"].ToFloat();
            data.imageName = item["imageName"].ToString();
            data.golds = item["golds"].ToInt32();
            data.oldPrice = item["oldPrice"].ToFloat();
            data.price = item["price"].ToFloat();
            vVIPConfigData.tab2Items.Add(data);
        }

        // Tab names are copied in order into tabNams.
        privilegeLevelsJSON = jsonData["OtherConfigs"]["tabNames"];
        vVIPConfigData.tabNams = new List<string>();
        for (int i = 0; i < privilegeLevelsJSON.Count; i++)
        {
            vVIPConfigData.tabNams.Add(privilegeLevelsJSON[i].ToString());
        }

        vVIPConfigData.maxExp = jsonData["OtherConfigs"]["maxExp"].ToFloat();

        vVIPConfigData.helpText = jsonData["HelpText"]["text"].ToString();

        MiniPool.JsonDataPool.Instance.Push(jsonData);
    }

    /// <summary>
    /// 读取特殊胡相关的配置
    /// </summary>
    private static void InitSpecialHuConfigData()
    {
        // Each top-level key is a win type name. Its object needs isBigWin, fxName and time, and
        // may give a small effect.
        TextAsset textAsset = Singleton<ResourcesManager>.instance.LoadTextAsset("Config/GameMode/SpecialHuConfig");
        JsonData data = JsonMapper.ToObject(new JsonReader(textAsset.text));

        vSpecialHuConfigData = new SpecialHuConfigData();
        vSpecialHuConfigData.normalHuTypes = new Dictionary<string, FxDetailConfig>();
        vSpecialHuConfigData.bigWinHuTypes = new Dictionary<string, FxDetailConfig>();
        // A key whose value is null is skipped entirely.
        foreach (var hurui in data.Inst_Object)
        {
            var key = hurui.Key.ToString();
            var innerdata = hurui.Value;
            if (innerdata != null)
            {
                var bigwin = innerdata["isBigWin"].ToBool();
                var fx = innerdata["fxName"].ToString();
                var time = innerdata["time"].ToFloat();

                FxDetailConfig config = new FxDetailConfig();
                config.fxName = fx;
                config.delayTime = time;
                // The small effect applies only when littleFxName is present and non-empty. In
                // that case littleTime must also be present.
                if (innerdata["littleFxName"] != null)
                {
                    var littlefx = innerdata["littleFxName"].ToString();
                    if (!string.IsNullOrEmpty(littlefx))
                    {
                        config.littleFxName = littlefx;
                        var littletime = innerdata["littleTime"].ToFloat();
                        config.littleDelayTime = littletime;
                    }
                }
                // isBigWin decides the table. Add throws if a name repeats, though JSON object
                // keys are normally unique.
                if (!bigwin)
                {
                    vSpecialHuConfigData.normalHuTypes.Add(key, config);
                }
                else
                {
                    vSpecialHuConfigData.bigWinHuTypes.Add(key, config);
                }
            }
        }
        MiniPool.JsonDataPool.Instance.Push(data);
    }

    /// <summary>
    /// Clears the cached tables so each is loaded again on its next read. gameTypeDic,
    /// teachGuideStepDic and the statics set in GameConnectDef and GameLocalResConfig are not
    /// touched.
    /// </summary>
    public static void Dispose()
    {
        // Setting a field to null is enough to trigger a reload, because every getter tests for
        // null.
        vActivityConfigData = null;
        vTaskConfigData = null;
        vComeBackData = null;
        vRoomUIResDic = null;
        vRoom2v2UIResDic = null;
        vRoomNameDic = null;
        vChatTextDic = null;
        vShopItem = null;
        vCoinItem = null;
        vItemConfig = null;
        vNoticeConfig = null;
        vMascotMilestoneConfig = null;
        vMascotRuleData = null;
        vMascotSpeakConfig = null;
        vTicketShopConfig = null;
        vNormalLotteryList = null;
        vSuperLotteryList = null;
        vDaysRewardList = null;
        vDailyLoginRewardList = null;
        vRoomMoreConfig = null;
        vRoomTypeIDConfig = null;
        vHelpConfig = null;
        vAvatarConfig = null;
        vAvatarHandConfig = null;
        vOpenAntiAliasingModelDic = null;
        vStoreConfig = null;
        vGiftBagConfig = null;
        vYuYueConfig = null;
        // Reset to empty rather than null, because the sharePicUrl getter tests with
        // IsNullOrEmpty.
        vSharePicUrl = string.Empty;
        vQuitGameCheckConfig = null;
        vPopUpUIconfig = null;
        vAvatarBTConfig = null;
        vJxwBTConfig = null;
        vDoublePanelShopItemConfig = null;
        vNewYearActConfg = null;
        vDoubleRoomIdConfig = null;
        vNewItemListConfig = null;
        vJuBaoPenConfig = null;
        vHaiDiLaoYueShopConfig = null;
        vPlatFormPrefabConfig = null;
        vPlatFormPicMap = null;
        vPlatFormAnimMap = null;
        vPlatFormEffectMap = null;
        vPlatFormMjMaterialConfig = null;
        vVIPConfigData = null;
    }
}
