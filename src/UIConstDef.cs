/*
 * Gathers the game's hard-coded values in one place: picture and resource name strings, effect
 * paths, option and button identifiers, integer codes for tile suits, charge states, info sources
 * and win modes, and two enums of hand types. The only evaluated code is GameConstDef's static
 * field initializers, which derive tile size vectors from scale factors when the class is first
 * used. Const members are copied into each caller at compile time, so changing one needs its
 * dependents rebuilt, while the static fields can be reassigned at runtime.
 */
using UnityEngine;

// 游戏常量定义,hardcode尽量都集中到这里来，不要hardcode在项目代码里面
public static class GameConstDef
{
    public const string CaiNiaoPicName = "NewRoomsUI_46";
    public const string PingMinPicName = "NewRoomsUI_35";
    public const string FuShangPicName = "NewRoomsUI_44";
    public const string TuHaoPicName = "NewRoomsUI_23";
    public const string GuanJiaPicName = "NewRoomsUI_43";
    public const string DiWangPicName = "NewRoomsUI_45";


    //result动画的路径
    public const string animatePath = "Avatar/Effects/";
    //下坠数字的后缀
    public const string dotSufix = "dot";
    public const string comSufix = "com";
    public const string perSufix = "per";
    public const string addSufix = "add";
    public const string minusSufix = "minus";
    public const string mulSufix = "x";
    public const string wanSufix = "wan";
    public const string yiSufix = "yi";
    //结算3字体开头路径
    public const string jiesuan3FontNamePre = "Jiesuan3_";
    public const int jiesuan3FontHead = 0;
    //结算4字体开头路径
    public const string jiesuan4FontNamePre = "Jiesuan4_";
    public const int jiesuan4FontHead = 0;


    //结算样式
    public const string SettleWinFontStyle = "Tx_jssl_";
    public const string SettleLoseFontStyle = "Tx_jsshibai_";


    /// <summary>
    /// These scales feed the size vectors below, so they must stay declared above them: static
    /// fields initialize in textual order, and a later declaration would be read as 0. The vectors
    /// are computed once, so assigning a new MJScale at runtime leaves MjSize unchanged. OwnMJScale
    /// is not used by any vector in this class.
    /// </summary>
    public static float MJScale = 0.86f;
    public static float OpenlyMJScale = 0.91f;
    public static float OwnMJScale = 1.25f;

    public static float MPOffset = 0.0122f;

    /// <summary>
    /// Each axis is the base dimension times the scale, and width also gets 0.0008 added after
    /// scaling. With MJScale 0.86 this gives (0.0438, 0.02924, 0.05762). With OpenlyMJScale 0.91
    /// the next line gives (0.0463, 0.03094, 0.06097).
    /// </summary>
    public static Vector3 MjSize = new Vector3(0.05f * MJScale + 0.0008f, 0.034f * MJScale, 0.067f * MJScale);
    public static Vector3 OpenlyMjSize = new Vector3(0.05f * OpenlyMJScale + 0.0008f, 0.034f * OpenlyMJScale, 0.067f * OpenlyMJScale);

    public static int MaxNum = 6;

    /// <summary>
    /// Holds the same unscaled base dimensions that the two size vectors above multiply, without
    /// the width padding.
    /// </summary>
    public static Vector3 MjOldSize = new Vector3(0.05f, 0.034f, 0.067f);
    public static Vector3 OwnMJPos = new Vector3(-0.186f, 0, -0.093f);
    public static Vector3 OwnMJRot = new Vector3(36, 0, 0);

}
/// <summary>
/// Each identifier's value is spelled exactly like its field name, including case, and string
/// equality in C# is case-sensitive.
/// </summary>
public class OptionType
{
    public const string chi = "chi";
    public const string peng = "peng";
    public const string gang = "gang";
    public const string guo = "guo";
    public const string hu = "hu";
    public const string ziMo = "ziMo";
    public const string gangKai = "gangKai";
    public const string haiDiLaoYue = "haiDiLaoYue";
    public const string huJiaoZhuanYi = "huJiaoZhuanYi";
    public const string qiangGangHu = "qiangGangHu";
    public const string gangKaiHaiDiLaoYue = "gangKaiHaiDiLaoYue";
    public const string ting = "ting";
    public const string cancelTing = "cancelTing";
    public const string guohu = "guohu";
    public const string liuju = "liuju";
}
/// <summary>
/// Codes run 0 to 4, so an int that was never assigned reads as wang.
/// </summary>
public class PaiType
{
    public const int wang = 0;
    public const int tong = 1;
    public const int tiao = 2;
    public const int feng = 3;
    public const int hua = 4;
}
/// <summary>
/// As in OptionType, each value matches its field name.
/// </summary>
public class BtnType
{
    public const string btnOut = "btnOut";
    public const string btnTask = "btnTask";
    public const string btnMenu = "btnMenu";
    public const string btnData = "btnData";
    public const string btnAuto = "btnAuto";
    public const string btnChat = "btnChat";
}
public class AnimationPath
{
    /// <summary>
    /// Every path repeats the prefix held in GameConstDef.animatePath but spells it out in full, so
    /// editing animatePath does not move these.
    /// </summary>
    public const string fxArrow = "Avatar/Effects/Fx_Arrow";
    public const string fxUITime = "Avatar/Effects/Fx_UI_Time";
    public const string fxUIButtonGold = "Avatar/Effects/Fx_UI_Button_Gold";
    public const string fxUIButtonHu = "Avatar/Effects/Fx_UI_Button_Hu";
    public const string fxUIKaiJu = "Avatar/Effects/Fx_UI_Kaiju";
    public const string fxUIDingQueZhong = "Avatar/Effects/Fx_UI_Dingquezhong";
    public const string fxUIXuanPaiZhong = "Avatar/Effects/Fx_UI_Xuanpaizhong";
    public const string fxUIButtonTing = "Avatar/Effects/Fx_UI_Button_Ting";
    public const string fxUIButtonGuoHu = "Avatar/Effects/Fx_UI_Button_Guohu";
    public const string fxUIXuanBeiShu = "Avatar/Effects/Fx_UI_Xuanzebeishu";
    public const string fxUIDaPiaoZhong = "Avatar/Effects/Fx_UI_Dapiaozhong";
}
/// <summary>
/// Values match their field names.
/// </summary>
public class DetailChangeType
{
    public const string HuaZhu = "HuaZhu";
    public const string TuiShui = "TuiShui";
    public const string ChaDaJiao = "ChaDaJiao";
}
/// <summary>
/// Charging is 0, the default of an int, so an unassigned status field reads as Charging rather
/// than NotCharging.
/// </summary>
public class ChargeStatus
{
    public const int Charging = 0;
    public const int ChargeFail = 1;
    public const int NotCharging = 2;
}
/// <summary>
/// Codes run 0 to 3 with no gaps.
/// </summary>
public class InfoOpenSource
{
    public const int GameHead = 0;
    public const int MainHead = 1;
    public const int MainFriend = 2;
    public const int MainRank = 3;

}
/// <summary>
/// Codes cover every integer from -9 through 16, each used once. LOSS sits among the negative codes
/// at -2, between DIANPAO_BAOZHUANG and DIANPAO, and ZIMO takes 0.
/// </summary>
public class WinMode
{
    public const int QIANGGANGYIPAODUOXIANG = -9;
    public const int QIANGGANGPAO = -8;
    public const int HUJIAOZHUANYI = -7;
    public const int HAIDIPAO = -6;
    public const int YIPAODUOXIANG = -5;
    public const int GANGSHANGPAO = -4;
    public const int DIANPAO_BAOZHUANG = -3;
    public const int LOSS = -2;
    public const int DIANPAO = -1;
    public const int ZIMO = 0;
    public const int PINGHU = 1;
    public const int GANGKAI = 2;
    public const int QIANGGANGHU = 3;
    public const int WUDUIHU = 4;
    public const int TIANHU = 5;
    public const int LOUHU = 6;
    public const int baozhongbao = 7;
    public const int guadafeng = 8;
    public const int hongzhongbao = 9;
    public const int mobao = 10;
    public const int GENZHUANG = 11;
    public const int DIHU = 12;
    public const int RENHU = 13;
    public const int HAIDILAOYUE = 14;
    public const int GANGKAI_HAIDI = 15;
    public const int MIAO_SHOU_HUI_CHUN = 16;
}
/// <summary>
/// Both nested enums are reached through this class, as XueliuHongzhongHuType.BigWinHuType and
/// XueliuHongzhongHuType.NormalHutype. Their values are explicit and contiguous from NONE = 0, so a
/// default-initialized variable of either type is NONE.
/// </summary>
public class XueliuHongzhongHuType
{
    //大胡
    public enum BigWinHuType
    {
        NONE = 0,
        MIAO_SHOU_HUI_CHUN = 1,//妙手回春
        HAI_DI_LAO_YUE = 2, //海底捞月
        SAN_JIE_GAO = 3, //三节高
        SI_JIE_GAO = 4, //四节高
        SI_AN_KE = 5, //四暗刻，听牌状态下自摸才有算
        FEI_FENG_HUANG = 6, //飞凤凰
        FEI_LONG = 7, //飞龙，需要1万，2万，3万
        LIAN_QI_DUI = 8, //连七对
        SHI_BA_LUO_HAN = 9, //十八罗汉
        TIAN_HU = 10, //天胡
        DI_HU = 11, //地胡
        LV_YI_SE = 12, //绿一色
        JIU_LIAN_BAO_DENG = 13, //九莲宝灯
        JIN_LIN_SHI_ER_CHAI = 14, //金童十二柴,胡牌是1条
    }

    //小胡
    public enum NormalHutype
    {
        NONE = 0,
        QING_YI_SE = 1, //清一色
        BU_QIU_REN = 2, //不求人
        JIN_GOU_GOU = 3,//金钩钩
        KAN_ZHANG = 4, //坎张
        JUE_ZHANG = 5, //决张
        BIAN_ZHANG = 6, //边张
        SAN_AN_KE = 7, //三暗刻
        SHUANG_AN_KE = 8, //双暗刻
        SHUANG_TONG_KE = 9, //双同刻
        LAO_SHAO_FU = 10,//老少副
        TUI_BU_DAO = 11, //推不倒
        BAI_WAN_SHI = 12, //百万石
        GANG_SHANG_PAO = 13,//杠上炮
        QIANG_GANG_HU = 14,//抢杠胡
        DUAN_YAO_JIU = 15, //断幺九
        MEN_QING = 16, //门清
    }
}
