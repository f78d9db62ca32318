/// <summary>
/// Holds Resources paths for effect, motion and magic prefabs as string constants, in the form
/// FXPool's name arrays and GetFX take. GetFX uses the text after the last slash as the pool key,
/// so each constant both locates a prefab under Resources and, through its last segment, names its
/// pool. Most paths are under Avatar/Effects; the Motion region points under UI/Motion and the
/// Magic region under Avatar/Magic. Where a constant's name differs from the file it points at, the
/// pool key follows the path, not the constant name.
/// </summary>
public class FXPrefabName  
{
    /// <summary>
    /// These main-screen button, icon and gift effects, down to Fx_Fuchoulibao, appear in none of
    /// FXPool's name arrays. The array loops in ResetPool therefore never remove their pools once
    /// GetFX has built them.
    /// </summary>
    public const string Fx_UI_Main_btn_xueliu = "Avatar/Effects/Fx_UI_Main_btn_xueliu";
    public const string Fx_UI_Main_btn_fast = "Avatar/Effects/Fx_UI_Main_btn_fast";
    public const string Fx_UI_Main_icon_jinbi = "Avatar/Effects/Fx_UI_Main_icon_jinbi";
    public const string Fx_UI_Main_icon_shop = "Avatar/Effects/Fx_UI_Main_icon_shop";
    public const string Fx_UI_Main_icon_zuanshi = "Avatar/Effects/Fx_UI_Main_icon_zuanshi";
    public const string Fx_UI_Btn_Activity3 = "Avatar/Effects/Fx_UI_Btn_Activity3";
    public const string Fx_UI_libao2 = "Avatar/Effects/Fx_UI_libao2";
    public const string Fx_PetUI_Light = "Avatar/Effects/Fx_PetUI_Light";
    public const string Fx_Dahu_Paixing = "Avatar/Effects/Fx_Dahu_Paixing";
    public const string Fx_Haoyunlibao = "Avatar/Effects/Fx_Haoyunlibao";
    public const string Fx_Fuchoulibao = "Avatar/Effects/Fx_Fuchoulibao";

    /// <summary>
    /// From here on, constants feed FXPool's lists. This one and Fx_UI_Drops_In are in GameFxName,
    /// while Fx_Zaibao_In is in HallFxName. Membership in a list, not position in this class,
    /// decides whether ResetPool(FxType.Game) clears a pool.
    /// </summary>
    public const string Fx_UI_Flyto_btn_Libao = "Avatar/Effects/Fx_UI_Flyto_btn_Libao";
    public const string Fx_UI_Drops_In = "Avatar/Effects/Fx_UI_Drops_In";
    public const string Fx_Zaibao_In = "Avatar/Effects/Fx_Zaibao_In";
    public const string Fx_Zaibao_Gift = "Avatar/Effects/Fx_Zaibao_Gift";
    public const string Fx_Zaibao_Upgrade = "Avatar/Effects/Fx_Zaibao_Upgrade";
    public const string Fx_Zaibao_Touchmouth = "Avatar/Effects/Fx_Zaibao_Touchmouth";
    public const string Fx_Sunshine = "Avatar/Effects/Fx_Sunshine";
    public const string Fx_UI_Renwu = "Avatar/Effects/Fx_UI_Renwu";
    /// <summary>
    /// Fx_UI_Flygold is listed in HallFxName, while the _A and _B variants are in CommonFXNames.
    /// Each gets its own key because the full last segment differs.
    /// </summary>
    public const string Fx_UI_Flygold = "Avatar/Effects/Fx_UI_Flygold";
    public const string Fx_UI_Flygold_A = "Avatar/Effects/Fx_UI_Flygold_A";
    public const string Fx_UI_Flygold_B = "Avatar/Effects/Fx_UI_Flygold_B";
    public const string Fx_Congratulations = "Avatar/Effects/Fx_Congratulations";
    public const string Fx_MjLight = "Avatar/Effects/Fx_MjLight";
    public const string Fx_Change = "Avatar/Effects/Fx_Change";
    public const string Fx_Rain = "Avatar/Effects/Fx_Rain";
    public const string Fx_UI_Press = "Avatar/Effects/Fx_UI_Press";

    //添加人物脚本特效
    public const string Fx_Role_Shadow_Main = "Avatar/Effects/Fx_Role_Shadow_Main";
    public const string Fx_Role_Shadow_Shop = "Avatar/Effects/Fx_Role_Shadow_Shop";

    public const string Fx_Wind = "Avatar/Effects/Fx_Wind";
    public const string Fx_Smoke = "Avatar/Effects/Fx_Smoke";
    public const string Fx_Hupai = "Avatar/Effects/Fx_Hupai";
    public const string Fx_Hupai_Light = "Avatar/Effects/Fx_Hupai_Light";

    public const string Fx_UI_Exchange = "Avatar/Effects/Fx_UI_Exchange";
    public const string Fx_UI_Kaiju = "Avatar/Effects/Fx_UI_Kaiju";
    public const string Fx_UI_Kaiju_Erren = "Avatar/Effects/Fx_UI_Kaiju_Erren";

    /// <summary>
    /// The pool key is Fx_UI_Gang_02, taken from the path, so looking up prefabPools by the
    /// constant's name Fx_UI_Gang finds nothing. The same holds for Fx_UI_Chi and Fx_UI_Hu below,
    /// whose keys end in _02.
    /// </summary>
    public const string Fx_UI_Gang = "Avatar/Effects/Fx_UI_Gang_02";
    public const string Fx_Moon = "Avatar/Effects/Fx_Moon";
    public const string Fx_UI_Peng = "Avatar/Effects/Fx_UI_Peng";
    public const string Fx_UI_Chi = "Avatar/Effects/Fx_UI_Chi_02";
    public const string Fx_UI_Hu = "Avatar/Effects/Fx_UI_Hu_02";
    public const string Fx_UI_Fapai = "Avatar/Effects/Fx_UI_Fapai";
    public const string Fx_UI_Fapai_01 = "Avatar/Effects/Fx_UI_Fapai_01";
    public const string Fx_UI_Zimo = "Avatar/Effects/Fx_UI_Zimo";
    public const string Fx_UI_Gangshangkaihua = "Avatar/Effects/Fx_UI_Gangshangkaihua";
    public const string Fx_UI_Yipaoduoxiang = "Avatar/Effects/Fx_UI_Yipaoduoxiang";
    public const string Fx_UI_Endgame = "Avatar/Effects/Fx_UI_Endgame";
    /// <summary>
    /// Fx_UI_Haidilaoyue and the later Fx_UI_Haidilaoyue_In and _fanxing have different last
    /// segments, so each gets a separate pool.
    /// </summary>
    public const string Fx_UI_Haidilaoyue = "Avatar/Effects/Fx_UI_Haidilaoyue";
    public const string Fx_UI_Finger = "Avatar/Effects/Fx_UI_Finger";
    public const string Fx_UI_Huazhu = "Avatar/Effects/Fx_UI_Huazhu";
   
    public const string Fx_UI_Tuishui = "Avatar/Effects/Fx_UI_Tuishui";
    public const string Fx_UI_Weitingpai = "Avatar/Effects/Fx_UI_Weitingpai";

    public const string Fx_UI_Zhuanpan_01 = "Avatar/Effects/Fx_UI_Zhuanpan_01";
    public const string Fx_UI_Zhuanpan_02 = "Avatar/Effects/Fx_UI_Zhuanpan_02";
    public const string Fx_UI_Qiangganghu = "Avatar/Effects/Fx_UI_Qiangganghu";
    public const string Fx_UI_Motions_Press = "Avatar/Effects/Fx_UI_Motions_Press";
    public const string Fx_UI_Ting = "Avatar/Effects/Fx_UI_Ting";
    public const string Fx_UI_Guohu = "Avatar/Effects/Fx_UI_Guohu";
    public const string Fx_UI_Guohu_Stars = "Avatar/Effects/Fx_UI_Guohu_Stars";
    public const string Fx_Guohu_Btn_Glow = "Avatar/Effects/Fx_Guohu_Btn_Glow";
    public const string Fx_UI_Button_Ting = "Avatar/Effects/Fx_UI_Button_Ting";
    public const string Fx_UI_Button_Guohu = "Avatar/Effects/Fx_UI_Button_Guohu";

    public const string Fx_UI_Liuju = "Avatar/Effects/Fx_UI_Liuju";

    /// <summary>
    /// The last segment here starts with FX_ in capitals, so this effect's pool key is
    /// FX_UI_Liuju_02. Any lookup of this pool by name has to use that spelling rather than
    /// Fx_UI_Liuju_02.
    /// </summary>
    public const string Fx_UI_Liuju_02 = "Avatar/Effects/FX_UI_Liuju_02";

    public const string Fx_AddCoin = "Avatar/Effects/Fx_AddCoin";
    public const string Fx_AddDiamond = "Avatar/Effects/Fx_AddDiamond";

    //战鸟
    public const string Fx_UI_Zhaniao = "Avatar/Effects/Fx_UI_Zhaniao";
    public const string Fx_Zhaniao_Fly = "Avatar/Effects/Fx_Zhaniao_Fly";
    public const string Fx_Zhaniao_Head = "Avatar/Effects/Fx_Zhaniao_Head";

    //大飘
    public const string Fx_UI_Dapiao_Head = "Avatar/Effects/Fx_UI_Dapiao_Head";
    /// <summary>
    /// The Dapiao pair is not in any of FXPool's name arrays.
    /// </summary>
    public const string Fx_UI_Dapiao = "Avatar/Effects/Fx_UI_Dapiao";

    #region Motion
    /// <summary>
    /// Motion paths sit under UI/Motion instead of Avatar/Effects, but the key rule is the same, so
    /// Motion_Angry pools under Motion_Angry. All twelve are in GameFxName and are cleared along
    /// with the table effects.
    /// </summary>
    public const string Motion_Angry = "UI/Motion/Motion_Angry";
    public const string Motion_Break = "UI/Motion/Motion_Break";
    public const string Motion_Bye = "UI/Motion/Motion_Bye";
    public const string Motion_Chuckle = "UI/Motion/Motion_Chuckle";
    public const string Motion_Crazy = "UI/Motion/Motion_Crazy";
    public const string Motion_Cry = "UI/Motion/Motion_Cry";
    public const string Motion_Despise = "UI/Motion/Motion_Despise";
    public const string Motion_Laugh = "UI/Motion/Motion_Laugh";
    public const string Motion_Like = "UI/Motion/Motion_Like";
    public const string Motion_Love = "UI/Motion/Motion_Love";
    public const string Motion_Proud = "UI/Motion/Motion_Proud";
    public const string Motion_Stun = "UI/Motion/Motion_Stun";
    #endregion
    #region Magic
    /// <summary>
    /// Magic effects load from Avatar/Magic. Apart from Fx_Magic_Bixin_Hand, each effect here has a
    /// matching _Fly path, and all of them, Bixin_Hand included, are in GameFxName.
    /// </summary>
    public const string Fx_Magic_Dabian = "Avatar/Magic/Fx_Magic_Dabian";
    public const string Fx_Magic_Bixin_Hand = "Avatar/Magic/Fx_Magic_Bixin_Hand";
    public const string Fx_Magic_Bixin = "Avatar/Magic/Fx_Magic_Bixin";
    public const string Fx_Magic_Coingun = "Avatar/Magic/Fx_Magic_Coingun";
    public const string Fx_Magic_Egg = "Avatar/Magic/Fx_Magic_Egg";
    public const string Fx_Magic_Boom = "Avatar/Magic/Fx_Magic_Boom";
    public const string Fx_Magic_Cuizi = "Avatar/Magic/Fx_Magic_Cuizi";
    public const string Fx_Magic_Rose = "Avatar/Magic/Fx_Magic_Rose";
    public const string Fx_Magic_Banzhuan = "Avatar/Magic/Fx_Magic_Banzhuan";
    public const string Fx_Magic_Banzhuan_Fly = "Avatar/Magic/Fx_Magic_Banzhuan_Fly";

    public const string Fx_Magic_Egg_Fly = "Avatar/Magic/Fx_Magic_Egg_Fly";
    public const string Fx_Magic_Boom_Fly = "Avatar/Magic/Fx_Magic_Boom_Fly";
    public const string Fx_Magic_Cuizi_Fly = "Avatar/Magic/Fx_Magic_Cuizi_Fly";
    public const string Fx_Magic_Rose_Fly = "Avatar/Magic/Fx_Magic_Rose_Fly";
    public const string Fx_Magic_Dabian_Fly = "Avatar/Magic/Fx_Magic_Dabian_Fly";
    public const string Fx_Magic_Bixin_Fly = "Avatar/Magic/Fx_Magic_Bixin_Fly";
    public const string Fx_Magic_Coingun_Fly = "Avatar/Magic/Fx_Magic_Coingun_Fly";
    #endregion
    #region Jinzhu
    /// <summary>
    /// All six Jinzhu paths are in GameFxName.
    /// </summary>
    public const string Fx_UI_Jinzhu_Title = "Avatar/Effects/Fx_UI_Jinzhu_Title";
    public const string Fx_UI_Jinzhu_Jiacheng = "Avatar/Effects/Fx_UI_Jinzhu_Jiacheng";
    public const string Fx_UI_Jinzhu = "Avatar/Effects/Fx_UI_Jinzhu";
    public const string Fx_Jinzhu_Idle = "Avatar/Effects/Fx_Jinzhu_Idle";
    public const string Fx_Jinzhu_Open = "Avatar/Effects/Fx_Jinzhu_Open";
    public const string Fx_Jinzhu_Hammer_anim = "Avatar/Effects/Fx_Jinzhu_Hammer_anim";
    #endregion

    #region 癞子牌
    /// <summary>
    /// The Laizi and MaLight paths, and Fx_2v2_anim below, are all in GameFxName.
    /// </summary>
    public const string Fx_Laizi_3D = "Avatar/Effects/Fx_Laizi_3D";
    public const string Fx_UI_Laiziqueding = "Avatar/Effects/Fx_UI_Laiziqueding";
    public const string Fx_UI_Laiziqueding_02 = "Avatar/Effects/Fx_UI_Laiziqueding_02";
    public const string Fx_Mj_Laizi = "Avatar/Effects/Fx_Mj_Laizi";
    public const string Fx_MaLight_Yel = "Avatar/Effects/Fx_MaLight_Yel";
    public const string Fx_MaLight_Yel_01 = "Avatar/Effects/Fx_MaLight_Yel_01";

    public const string Fx_MaLight_Blue = "Avatar/Effects/Fx_MaLight_Blue";

    public const string Fx_2v2_anim = "Avatar/Effects/Fx_2v2_anim";

    //圣诞节
    public const string Fx_Christmas = "Avatar/Effects/Fx_Christmas";
    /// <summary>
    /// This and Fx_Christmas above are in HallFxName.
    /// </summary>
    public const string Fx_Christmas_libao = "Avatar/Effects/Fx_Christmas_libao";

    //能领取
    public const string Fx_UI_Canget = "Avatar/Effects/Fx_UI_Canget";

    //海底捞月
    public const string Fx_UI_Haidilaoyue_In = "Avatar/Effects/Fx_UI_Haidilaoyue_In";
    /// <summary>
    /// The key follows the path exactly, so this pool is Fx_Hidilaoyue_MJ_Open. The Haidilaoyue
    /// paths around it are keyed by their own spellings.
    /// </summary>
    public const string Fx_Hidilaoyue_MJ_Open = "Avatar/Effects/Fx_Hidilaoyue_MJ_Open";
    public const string Fx_Hidilaoyue_MJ_Idle = "Avatar/Effects/Fx_Hidilaoyue_MJ_Idle";
    public const string Fx_UI_hdly_text_shuzi = "Avatar/Effects/Fx_UI_hdly_text_shuzi";
    public const string Fx_UI_Haidilaoyue_fanxing = "Avatar/Effects/Fx_UI_Haidilaoyue_fanxing";


    #region 聚宝盆
    /// <summary>
    /// All six Jubaopen paths, including the two main-screen ones, are in CommonFXNames and not in
    /// GameFxName or HallFxName. ResetPool therefore never clears their pools.
    /// </summary>
    public const string Fx_Jubaopen_Open = "Avatar/Effects/Fx_Jubaopen_Open";
    public const string Fx_Jubaopen_Idle = "Avatar/Effects/Fx_Jubaopen_Idle";
    public const string Fx_UI_JubaopenLibao = "Avatar/Effects/Fx_UI_JubaopenLibao";
    public const string Fx_Jubaopen_Full = "Avatar/Effects/Fx_Jubaopen_Full";

    public const string Fx_UI_Main_Jubaopen_Idle = "Avatar/Effects/Fx_UI_Main_Jubaopen_Idle";
    public const string Fx_UI_Main_Jubaopen_Full = "Avatar/Effects/Fx_UI_Main_Jubaopen_Full";
    #endregion

    //金猪界面飞币特俄
    public const string Fx_UI_Flygold_new = "Avatar/Effects/Fx_UI_Flygold_new";

    /// <summary>
    /// Both Haoyoufang room effects are in CommonFXNames.
    /// </summary>
    public const string Fx_UI_Haoyoufang_jiarufangjian = "Avatar/Effects/Fx_UI_Haoyoufang_jiarufangjian";
    public const string Fx_UI_Haoyoufang_chuangjianfangjian = "Avatar/Effects/Fx_UI_Haoyoufang_chuangjianfangjian";
    /// <summary>
    /// Fx_Exchange_Huansanzhang and Fx_Exchange get separate keys, and Fx_UI_Exchange, defined
    /// earlier, is a third. All three are in GameFxName.
    /// </summary>
    public const string Fx_Exchange_Huansanzhang = "Avatar/Effects/Fx_Exchange_Huansanzhang";
    public const string Fx_Exchange = "Avatar/Effects/Fx_Exchange";

    /// <summary>
    /// The Zhuoji and Zhuajijiesuan paths, and the three Zhuoniao ones, are in GameFxName.
    /// </summary>
    public const string Fx_Zhuojipai = "Avatar/Effects/Fx_Zhuojipai";
    public const string Fx_Mj_Zhuoji_001 = "Avatar/Effects/Fx_Mj_Zhuoji_001";
    public const string Fx_Mj_Zhuoji_002 = "Avatar/Effects/Fx_Mj_Zhuoji_002";
    public const string Fx_Mj_Zhuoji_003 = "Avatar/Effects/Fx_Mj_Zhuoji_003";

    public const string Fx_Zhuajijiesuan_Hupai = "Avatar/Effects/Fx_Zhuajijiesuan_Hupai";
    public const string Fx_Zhuajijiesuan_Jiaozui = "Avatar/Effects/Fx_Zhuajijiesuan_Jiaozui";

    public const string Fx_UI_Zhuoniao_Chongfengji = "Avatar/Effects/Fx_UI_Zhuoniao_Chongfengji";
    public const string Fx_UI_Zhuoniao_Zerenji = "Avatar/Effects/Fx_UI_Zhuoniao_Zerenji";
    public const string Fx_UI_Zhuoniao_Shaoji = "Avatar/Effects/Fx_UI_Zhuoniao_Shaoji";

    //新手指引
    public const string Fx_Teach_Finger = "Avatar/Effects/Fx_Teach_Finger";

    #region 摇钱树
    /// <summary>
    /// From here, the money-tree, VIP, settlement, EndNew and Kaiju text paths appear in none of
    /// FXPool's name arrays. ResetPool's array loops leave their pools alone.
    /// </summary>
    public const string Fx_UI_Yaoqianshu_Touch = "Avatar/Effects/Fx_UI_Yaoqianshu_Touch";
    public const string Fx_UI_Yqs_UI = "Avatar/Effects/Fx_UI_Yqs_UI";
    public const string Fx_Yaoqianshu_Bone006 = "Avatar/Effects/Fx_Yaoqianshu_Bone006";
    public const string Fx_Yaoqianshu_Rzhigan002 = "Avatar/Effects/Fx_Yaoqianshu_Rzhigan002";
    public const string Fx_Yaoqianshu_Zhigan004 = "Avatar/Effects/Fx_Yaoqianshu_Zhigan004";

    public const string Fx_UI_Touch = "Avatar/Effects/Fx_UI_Touch";
    #endregion

    #region VIP入口特效
    public const string Fx_UI_Vip = "Avatar/Effects/Fx_UI_Vip";
    public const string Fx_UI_Vip_Leftbtn = "Avatar/Effects/Fx_UI_Vip_Leftbtn";
    public const string Fx_UI_Vipdengji_Common = "Avatar/Effects/Fx_UI_Vipdengji_Common";

    public const string Fx_UI_Vip_Tequan = "Avatar/Effects/Fx_UI_Vip_Tequan";
    public const string Fx_UI_Vip_TopLeft = "Avatar/Effects/Fx_UI_Vip_TopLeft";
    public const string Fx_UI_Vip_Diamond = "Avatar/Effects/Fx_UI_Vip_Diamond";
    #endregion

    #region 结算界面
    public const string Fx_UI_JiesuanNew_shengli = "Avatar/Effects/Fx_UI_JiesuanNew_shengli";
    #endregion

    public const string Fx_UI_EndNew_2v2 = "Avatar/Effects/Fx_UI_EndNew_2v2";
    public const string Fx_UI_EndNew_2v2_shengli = "Avatar/Effects/Fx_UI_EndNew_2v2_shengli";

    //开局特效
    public const string Fx_UI_Kaiju_Text_Common = "Avatar/Effects/Fx_UI_Kaiju_Text_Common";
    public const string Fx_UI_Kaiju_Text_Erren = "Avatar/Effects/Fx_UI_Kaiju_Text_Erren";

    //特殊牌型特效
    public const string Fx_UI_Sanjiegao = "Avatar/Effects/Fx_UI_Sanjiegao";
    /// <summary>
    /// Of the special-hand effects, Fx_UI_Jinling and Fx_UI_feilong are the only ones absent from
    /// GameFxName. The rest, Sanjiegao above included, are listed there.
    /// </summary>
    public const string Fx_UI_Jinling = "Avatar/Effects/Fx_UI_Jinling";
    public const string Fx_UI_feilong = "Avatar/Effects/Fx_UI_feilong";
    public const string Fx_UI_Jiulianbaodeng = "Avatar/Effects/Fx_UI_Jiulianbaodeng";
    public const string Fx_UI_Sijiegao = "Avatar/Effects/Fx_UI_Sijiegao";
    public const string Fx_UI_Feifenghuang = "Avatar/Effects/Fx_UI_Feifenghuang";
    /// <summary>
    /// The path ends in Fx_UI_Qingyise_B, so that is the pool key for this constant rather than
    /// Fx_UI_Qingyise.
    /// </summary>
    public const string Fx_UI_Qingyise = "Avatar/Effects/Fx_UI_Qingyise_B";
    public const string Fx_UI_Tianhudihu = "Avatar/Effects/Fx_UI_Tianhudihu";
    public const string Fx_UI_Shibaluohan = "Avatar/Effects/Fx_UI_Shibaluohan";
    public const string Fx_UI_Lianqidui = "Avatar/Effects/Fx_UI_Lianqidui";
    public const string Fx_UI_Miaoshouhuichun = "Avatar/Effects/Fx_UI_Miaoshouhuichun";
    public const string Fx_UI_Lvyise = "Avatar/Effects/Fx_UI_Lvyise";
    #endregion
}
