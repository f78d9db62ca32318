/*
 * Plain data holders used as notification bodies and panel parameters for the game table, tips
 * panels, player info and tile displays. Most classes have only public fields, some with defaults.
 * The ShowTipsData family shares text, button labels, image names and callbacks, and its
 * subclasses add gift, charge, prize and loading fields. SelfTingStatusData is the only class with
 * behavior: it tracks whether the local player can ting and has chosen to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeTypeData
{
    public int type;
}
public class DingQueData
{
    public bool isHuAndGang = false;   //客户端标记
    public List<int> color;          //推荐定缺的花色
}
public class GameTipsData
{
    public string tips = null;
    public bool isCenter = false;
    /// <summary>
    /// autoHide defaults to true, so a tip hides by itself unless the sender turns that off.
    /// </summary>
    public bool autoHide = true;
}
public class OptionData
{
    public string optionType;
    /// <summary>
    /// canPass defaults to true, so an option offers passing unless the sender clears it.
    /// </summary>
    public bool canPass = true;
    public List<int> mjValue;
    public OptionChiData mjOptionChiValue;
    public List<SendTileGangData> sendTileGangData;
    public LGui.FEventHandleLGui btnHuClickCall;
}
public class OptionChiData
{
    public List<List<int>> mjInValue;
    public List<int> mjOutValue;
    public int opTile;
}
public class SendTileGangData
{
    public int tile;
    public int style;
}
public class FlyScoreData
{
    public List<long> deltaScores;
    public List<long> tableCoins;
    public bool isHuScore;		//true表示是对胡牌者的bob描述
}
public class HuPaiInfo
{
    public List<HupaiDetail> hupaiDetails;
}
public class HupaiDetail
{
    /// <summary>
    /// Starts as an empty list, so huData is not null on a newly created HupaiDetail.
    /// </summary>
    public List<int> huData = new List<int>();
}
public class CurTilesNumData
{
    public int tilesNum;
}
public class LiuShuiData
{
    /// <summary>
    /// A new LiuShuiData starts with nowNum 0 and an empty detailDes list, so entries can be added
    /// without a null check.
    /// </summary>
    public int nowNum = 0;
    public string maxFanDesc;
    public List<DetailDes> detailDes = new List<DetailDes>();
}
public class DetailDes
{
    public string des;
    public string times;
    public int score;
    public string direction;
}
public class OptionAnimateData
{
    public bool isBoy;
    public string optionType;
    public int localSeatId;
    public List<int> localSeatIdList;
}
public class XlhzSpecialHuAnimateData
{
    public bool isBoy;
    public string optionType;
    public int huType;
    public string fanStrType;
    public int localSeatId;
    public Dictionary<int, string> speciallocalSeatIds; //特俗牌型
    public List<int> normalLocalSeatIdList;             //普通牌型
}

public class DetailChangeData
{
    public List<int> loserSeatId;
    public List<long> deltaScore;
    public List<long> tableCoin;
    public string type;
    public bool isNotNeedOpSeatIds;
}
public class ChargeData
{
    public int localSeatId;
    public int result;
    public long tableCoin;
}
public class YiPaoDuoXiangData
{
    public int localSeatId;
    public float duration;
}
public class RequestTableChatData
{
    public string type;
    public int msgId;
    public int sendLocalSeatId;
    public int targetLocalSeatId;
    public string content;
    public int chatType;
    public bool isFace = true;//true 人脸  false 图片
}
public class AllUserInfo
{
    public List<UserDetailInfo> userDetailInfos;
}
public class UserDetailInfo
{
    public int userId;
    public int reqUserId;
    public Udata udata;
    public int hideGameHistory;
    public List<HistoryData> gameHistory;
    public int totalGameCnt;
    public int totalWinCnt;
    public List<InfoListData> gameInfoList;
    public long chatChip;
    public List<BagDetail> avatar;
}
public class Udata
{
    public string name;
    public int sex;
    public int isBind;
    public string phoneNumber;
    public string bindMobile;
    public string purl;
    public long diamond;
    public string myCardNo;
    public string myRealCardNumer;
    public string myRealName;
    public int antiAdditionSwitch;
    /// <summary>
    /// chip is a string here, unlike the long chip and coin fields elsewhere in this file.
    /// </summary>
    public string chip;
}
public class HistoryData
{
    public int time;
    public int gameId;
    public string playMode;
    public long roomId;
    public long changeChip;
}
public class InfoListData
{
    public int gameCnt;
    public int winCnt;
    public int maxBeishu;
    public MaxBeishuTilesData maxBeishuTiles;
    public string maxFanPattern;
    public string playMode;
}
public class MaxBeishuTilesData
{
    public List<int> tiles;
    public List<GangData> gang;
    public List<ChiData> chi;
    public List<PengData> peng;
    public List<ZhanData> zhan;
    public List<MaoData> mao;
    //长沙麻将最大番牌
    public List<int> winTiles;
    public List<int> laiziTiles;
}
public class GangData
{
    public List<int> pattern;
    public int style;
}
public class ChiData
{
    public List<int> chiTiles;
}
public class PengData
{
    public List<int> pengTiles;
}
public class ZhanData
{
    public List<int> zhanTiles;
}
public class MaoData
{
    public List<int> maoTiles;
}
public class CheckManyWinData
{
    public List<int> winSeats; //胡牌用户座位
}

public class TingAction
{
    public int PlayTile;
    public List<TingTips> tingTips;
}
public class TingData
{
    public int tingTile;
    public List<int> huTiles;
}
public class TingTips
{
    public int tile;
    public int fan;
    public int remainCount;
}
public class DailyFreeGiveData
{
    public int maxCount;
    public int leftCount;
    public int giveAmount;
}
public class NoLossGiftData
{
    public long buyCoin;
    public long plusCoin;
    public float price;
}
public class AnweiGiftData
{
    public string ts;
    public long buyCoin;
    public long plusCoin;
    public float price;
}
public class AllMagicEmotionData
{
    public List<SingleMagicEmotionData> singleData;
}
public class SingleMagicEmotionData
{
    public int sendId;
    public List<MagicEmotionDetail> details;
}
public class MagicEmotionDetail
{
    public int index;
    public int msgId;
    public int sendId;
    public int targetId;
}
public class ShowTipsData
{
    public bool isShowUIHand;   //是否显示引导
    public bool isShowCloseBtn; //是否显示关闭按钮
    public bool isStopEvent = true;//是否阻止底层点击事件
    /// <summary>
    /// Default sprite names for the loading, head, prize-head and money images, used when the
    /// sender leaves them unchanged.
    /// </summary>
    public string loadingImageName = "Commond_UI1_53";
    public string HeadImg = "Commond_UI1_57";
    public string text;
    public string sureBtnTxt;
    public string cancelBtnTxt;
    public string prizeMsgText;
    public string prizeMsgHeadImgName = "Commond_UI1_113";
    public string iconMoney = "Commond_jinbi_5";
    public ShowRewardData showRewardData;
    public DailyFreeGiveData dailyFreeGiveData;
    public float timer;
    //点击确定回调
    public Action yesCallBack;
    //点击取消回调
    public Action noCallBack;

    /// <summary>
    /// Like yesCallBack and noCallBack, this stays null unless the sender sets it.
    /// </summary>
    public Action timerOutCallBack;
}
/// <summary>
/// 用户协议提示数据
/// </summary>
public class UserAgreementData : ShowTipsData
{
    public bool TFFLag;   //玩法提示开关
}
/// <summary>
/// 礼包数据
/// </summary>
public class NoLossTipsData : ShowTipsData
{
    /// <summary>
    /// Separate click actions for the anwei and no-loss buttons. RoundResultCommand picks
    /// UIFanbenPanel or UINoLossPanel by whether anweiGiftData is null.
    /// </summary>
    public Action anweiBuyClick;
    public Action noLossBuyClick;

    public NoLossGiftData noLossGiftData;
    public AnweiGiftData anweiGiftData;
}
/// <summary>
/// 限时礼包
/// </summary>
public class LimitTimeGiftBagTipsData : ShowTipsData
{
    
}

/// <summary>
/// 好运券财神钱袋界面显示数据
/// </summary>
public class GoodLuckTipsData : ShowTipsData
{
    public string chargeWindow;//充值窗口
    public long chipNum;
    public string tagTxt;
    public string chipImage;
    public string prodId;
    public bool isBankrupt;
    public bool isLimitTimeGift;

    /// <summary>
    /// buyCoin and plusCoin default to -1 rather than 0 when the sender does not set them.
    /// </summary>
    public long buyCoin = -1;
    public long plusCoin = -1;
}
/// <summary>
/// 破产礼包数据
/// </summary>
public class BankRuptTipsData : ShowTipsData
{
    public string prodId;
    /// <summary>
    /// Same -1 defaults as in GoodLuckTipsData.
    /// </summary>
    public long buyCoin = -1;
    public long plusCoin = -1;
}
/// <summary>
/// 锦鲤翻倍界面数据
/// </summary>
public class RevengeTipsData : ShowTipsData
{
    public long buyChipNum;
    public long plusChipNum;
    public string tagTxt;
    public string chipImage;
    public string prodId;
}
/// <summary>
/// 充值界面数据
/// </summary>
public class ChargeTipsData : ShowTipsData
{
    public string chargeWindow;//充值窗口
    public ChargeRequestType chargeRequestType;
    public ShopItemConstData shopItemData;
    public long chipNum;
    public long needDiamondNum;//需要钻石数量
}
/// <summary>
/// 中奖弹窗
/// </summary>
public class PrizeTipsData : ShowTipsData
{
    /// <summary>
    /// Callbacks for the normal and double choices, in addition to the inherited yesCallBack and
    /// noCallBack.
    /// </summary>
    public Action normalCallBack;
    public Action doubleCallBack;
    public PrizeTipsType prizeTipsType;
}
/// <summary>
/// 加载时显示的提示数据
/// </summary>
public class LoadingTipsData : ShowTipsData
{
    public bool isShowBgMask;//是否显示背景遮罩
    public UITipsLoadingPanel.LoadingTipsType loadingTipsType;

}
/// <summary>
/// 显示两个按钮的面板
/// </summary>
public class TwoBtnTipsData : ShowTipsData
{
    public float yOffset;//按钮y偏移量
    public bool BtnReverse;//颠倒两个按钮位置
}
/// <summary>
/// 免费/七日登录界面数据
/// </summary>
public class FreeGiveTipsData : ShowTipsData
{
    public bool is2v2;
    public bool isEnterGame;
    public EnterTableManager.SelectRoomData enterGameSelectRoom;
}
public class UserStateData
{
    public UserState state;
    public int localSeatId;         //座位号
    public int guoHuCount;          //国庆活动过胡累计次数
}

/// <summary>
/// Tracks the local player's ting state. Ting counts as active only when isCanTing and
/// isPlayerChooseTing are both set. isSureTing survives RoundReset and is cleared only by Clear.
/// </summary>
public class SelfTingStatusData
{
    private bool isCanTing = false;//可以听牌
    private bool isPlayerChooseTing = false;//玩家选择听牌
    private bool isSureTing = false;//玩家结束听牌

    /// <summary>
    /// Candidate ting tiles, matched by tingTile in IsTingMJValue. Null until set and again after
    /// RoundReset.
    /// </summary>
    public List<TingData> curTingData;

    public bool IsCanTing { get => isCanTing; set => isCanTing = value; }
    public bool IsPlayerChooseTing { get => isPlayerChooseTing; set => isPlayerChooseTing = value; }
    public bool IsSureTing { get => isSureTing; set => isSureTing = value; }

    public bool IsTing()
    {
        return isCanTing && isPlayerChooseTing;
    }
    /// <summary>
    /// Returns true only while ting is active and curTingData has an entry whose tingTile equals
    /// mjvalue. For example, with entries for tiles 5 and 12, IsTingMJValue(12) is true and
    /// IsTingMJValue(7) is false. Null data gives false.
    /// </summary>
    public bool IsTingMJValue(int mjvalue)
    {
        if (!IsTing()) return false;
        if (curTingData == null) return false;

        bool isting = false;
        for (int i = 0; i < curTingData.Count; i++)
        {
            if (curTingData[i].tingTile == mjvalue)
            {
                isting = true;
                break;
            }
        }
        return isting;
    }
    /// <summary>
    /// 规则局重置
    /// </summary>
    public void RoundReset()
    {
        // Clears the per-round flags and candidates but leaves isSureTing as it is.
        isCanTing = false;
        isPlayerChooseTing = false;
        curTingData = null;
    }
    /// <summary>
    /// 清理数据
    /// </summary>
    public void Clear()
    {
        // Full reset: the round reset plus isSureTing.
        RoundReset();
        this.IsSureTing = false;
    }
}
/// <summary>
/// 玩家选择换三张牌
/// </summary>
public class UserChoiceHSZTilesData
{
    public List<int> choiceTiles;   //玩家选择的牌
    public long uid; 
    public int localSeatId;
    public bool isSelf;             //是不是自己
}

public class TableChatData
{
    public string chat;
    public long speakerUid;
    public int localSeatId;
}

public class ClickMJItemEventData
{
    public int value;
    public int SeatId;
}

public class LaPaoZuoData
{
    public Dictionary<int, LaPaoZuoItemData> dataDict;
}
public class ShowLaZuoPaoData
{
    public LaPaoZuoConfigData config; //配置
    public int time;                  //显示出来挂，泡，坐时，时间戳
}
public class LaPaoZuoConfigData
{
    public int defLa;
    public int defPao;
    public int defZuo;
    public List<int> laList;
    public List<int> paoList;
    public List<int> zuoList;
}
public class LaPaoZuoItemData
{
    public int localSeatId;
    public int laCount;
    public int paoCount;
    public int zuoCount;
}
public class ChickenAnimData
{
    public int localSeatId;
    public GyChickenType chickType;
    public bool isReconnect;//是否是重连发牌
    public List<int> targetSeatIds;
    public List<int> chickenTiles;//鸡牌列表
}
public class ZhuoJiResultData
{
    public List<FanChickenData> fanJiDatas;//翻鸡数据
    public bool isLiuju;
}
public class FanChickenData
{
    public int localSeatId;
    public int chickenJiaoZuiType;
    public int shaoJiType;
    public List<int> fanPaiJiFactorTiles;//打出去的牌
    public List<int> fanPaiJiTiles;//翻的牌列表
    public List<FanChickenResultData> fanChickenResultData;
    public bool isHu;
}
public class FanChickenResultData
{
    public string chickenName;
    public int chickenTile;
    public int count;
    public string fanJiTypeName;
    public int score;
}
