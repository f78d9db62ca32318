using System.Collections.Generic;

/// <summary>
/// Jubaopen (savings pot) state; the trailing column in each comment gives an example value.
/// </summary>
public class JuBaoPenData
{
    public bool isNewbee;               // 	当日新手保底金开启	布尔	TRUE
    public bool isgetReward;            //TRUE或者FALSE	布尔	TRUE
    public int todaySavePercent;        //	玩家配置今天的存量比例	整型	100
    public long basinPeak;              // 	玩家获取的繁荣值 长整型	1000                       
    public long todaySaveCoin;          //	玩家存储的代币	长整型	111111
    public long todayReceiveCoin;       //	玩家领取的金币	长整型	10000
    public int todaySaveAddCnt_video;   //	玩家通过视频增加的次数	整型	3
    public int extraReceive_Video;      //	玩家还可通过视频增加的领取金币的次数	Int	7
    public bool todayFirstPop;          //	是否是当日首次弹出	布尔	TRUE
    public int todaySaveVideoCnt;       //	当日查看的金猪广告次数	整型	1
    public int todayPeakVideoCnt;       //	当日查看繁荣值猪猪广告次数	整型	2
    public int todaySaveVideoLimit;     //	当日查看的金猪广告次数上限	整型	3
    public int todayPeakVideoLimiV;     //	当日查看繁荣值猪猪广告次数上限	整型	3
    public int saveCoinDifferent;       //	海量资产和基础保底的差值，用于运算	整型	10	
    public List<JuBaoPenAwardData> rewardInfo;
    public List<JuBaoPenProduct> products;
}

public class JuBaoPenProduct
{
    public string productsID;
    public bool isCanGet;
}

public class JuBaoPenAwardData
{
    public string itemId;
    public string iconUrl;
    public string desc;
    public int count;
}

/// <summary>
/// Query flags; the defaults ask for no newbie card and mark this as the first pop-up of the day.
/// </summary>
public class QueryJubaopenParam
{
    public bool getNewbeeCard = false;
    public bool todayFirstPop = true;
}

public class JuBaoPenConfig
{
    public string jubaopenRule;
    public string GetMoreGiftItem1;
    public string GetMoreGiftItem2;
    public List<string> jinzhuTips;
    public string addPeakItem;
    public string addSaveItem;
}

/// <summary>
/// Amounts added and final totals after a claim, with example values in the comments.
/// </summary>
public class JuBaoPenIncreaseData
{
    public int increasePercent; 		    //10		本金领取比例（含通过看视屏）
    public int finalPercents;			//10      通过观看视屏后增加的领取比例	
    public long increasePeak;		    //10		繁荣值增加数（含通过看视屏增加的）		
    public long finalPeak;			    //90		最终繁荣值
    public long increaseAward;		    //10		领取保底金数量（含通过看视屏增加的）	
    public long finalAward;			    //100		最终领取保底金数
    public long finalSave; 			    //200		最终存的免费金猪数
}
