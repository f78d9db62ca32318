/*
 * Holds the string names of in-table UI events: panel show and hide pairs, animation triggers,
 * names in the Send_ block marked as going to the server, and refreshes for scores, chat and
 * tiles. Every member is a const string, so its text is fixed at compile time and copied into each
 * place that uses it, and two pieces of code agree on an event only if they use the same text.
 * Most values repeat their member name, but a few do not, and several names come in Show/Hide or
 * Begin/Canel pairs that share a stem.
 */
using UnityEngine;

public static class GameUINotificationDef
{

    public const string KaiJuEffectStart = "KaiJuEffectStart";
    public const string KaiJuEffectEnd = "KaiJuEffectEnd";
    public const string TableGameStartUp = "TableGameStartUp";
    public const string GameUIPanelDestroy = "GameUIPanelDestroy";
    public const string UIGamePopDestroy = "UIGamePopDestroy";

    /// <summary>
    /// 定缺相关
    /// </summary>
    public const string ShowDingQue = "ShowDingQue";

    /// <summary>
    /// CheckDingQue and DingQueComplete follow ShowDingQue above as one group, and
    /// Send_ding_absence further down belongs with them by name.
    /// </summary>
    public const string CheckDingQue = "CheckDingQue";
    public const string DingQueComplete = "DingQueComplete";
    /*操作面板*/

    public const string ShowOption = "ShowOption";

    /// <summary>
    /// ShowOption, HideOption and OptionComplete form a show, hide and complete trio, the same
    /// shape as the DingQue group.
    /// </summary>
    public const string HideOption = "HideOption";

    public const string OptionComplete = "OptionComplete";

    /*杠子*/

    public const string ShowGangChoose = "ShowGangChoose";

    /// <summary>
    /// Gang and Chi choices each get their own Show/Hide pair instead of sharing one.
    /// </summary>
    public const string HideGangChoose = "HideGangChoose";

    public const string ShowChiChoose = "ShowChiChoose";

    public const string HideChiChoose = "HideChiChoose";
    /*个人信息*/

    public const string ShowInfo = "ShowInfo";


    public const string HideInfo = "HideInfo";


    /*TuoGuan*/

    public const string ShowTuoGuan = "ShowTuoGuan";

    /// <summary>
    /// The value repeats the Cannel spelling, and any comparison against it has to use that exact
    /// text.
    /// </summary>
    public const string CannelTuoGuan = "CannelTuoGuan";

    /// <summary>
    /// The value is SendTuoGuan, without Remove, so a comparison against the member name's text
    /// would miss it; SendSetTrustee further down has its own separate text.
    /// </summary>
    public const string SendRemoveTuoGuan = "SendTuoGuan";

    public const string ShowHuanSanZhang = "ShowHuanSanZhang";
    public const string HideHuanSanZhang = "HideHuanSanZhang";
    /// <summary>
    /// From ShowUserChoice to NotifyUserAleadyChoice these are the choice-panel names; Aleady is
    /// spelled that way in both the member and the value.
    /// </summary>
    public const string ShowUserChoice = "ShowUserChoice";
    public const string HideUserChoice = "HideUserChoice";
    public const string UserChoiceComplete = "UserChoiceComplete";
    public const string RefreshUserRecommendChoiceInfo = "RefreshUserRecommendChoiceInfo";
    public const string NotifyUserAleadyChoice = "NotifyUserAleadyChoice";

    /// <summary>
    /// SyncChooseTime and the two refresh names after it keep the spelling Chooice in their values,
    /// and those must be matched as written.
    /// </summary>
    public const string SyncChooseTime = "SyncChooseTime";
    public const string RefreshBtnChooiceStatus = "RefreshBtnChooiceStatus";
    public const string Refresh2v2SelfChooiceTiles = "Refresh2v2SelfChooiceTiles";

    public const string ShowTingInfo = "ShowTingInfo";
    public const string HideTingInfo = "HideTingInfo";

    public const string ShowLoading = "ShowLoading";
    public const string HideLoading = "HideLoading";


    /// <summary>
    /// Six HuInfo names: show and hide, separate refreshes for self and friend, a height refresh,
    /// and HideHuInfoBtn, which is distinct from HideHuInfo.
    /// </summary>
    public const string ShowHuInfo = "ShowHuInfo";
    public const string RefreshHuInfo = "RefreshHuInfo";
    public const string RefreshFriendHuInfo = "RefreshFriendHuInfo";
    public const string HideHuInfo = "HideHuInfo";
    public const string HideHuInfoBtn = "HideHuInfoBtn";
    public const string RefreshHuInfoHeight = "RefreshHuInfoHeight";


    public const string ShowTips = "ShowTips";
    public const string HideTips = "HideTips";
    //怼脸的客户端飘字
    public const string ShowClientTips = "ShowClientTips";
    public const string HideClientTips = "HideClientTips";

    public const string ShowFlyScore = "ShowFlyScore";
    public const string HideFlyScore = "HideFlyScore";


    ///特效
    public const string HuaZhuAnimate = "HuaZhuAnimate";
    /// <summary>
    /// HuaZhu, ChaDaJiao and TuiShui each have an Animate name and a Score name, so the animation
    /// and the score display can be raised separately; YiPaoDuoXiang has only one name.
    /// </summary>
    public const string HuaZhuScore = "HuaZhuScore";
    public const string ChaDaJiaoAnimate = "ChaDaJiaoAnimate";
    public const string ChaDaJiaoScore = "ChaDaJiaoScore";
    public const string TuiShuiAnimate = "TuiShuiAnimate";
    public const string TuiShuiScore = "TuiShuiScore";
    public const string YiPaoDuoXiang = "YiPaoDuoXiang";


    /// <summary>
    /// 总结算
    /// </summary>
    public const string RoundResult = "RoundResult";


    public const string ChargedQuit = "ChargedQuit";
    public const string LeaveTable = "LeaveTable";
    public const string UserReady = "UserReady";
    public const string ReadyRequest = "ReadyRequest";
    public const string DissolutionTable = "DissolutionTable";
    public const string SendPlay = "SendPlay";

    public const string ShowLiuShui = "ShowLiuShui";
    public const string HideLiuShui = "HideLiuShui";
    public const string RefreshLiuShui = "RefreshLiuShui";

    public const string ShowMenu = "ShowMenu";
    public const string HideMenu = "HideMenu";
    public const string ShowLaiziInfo = "ShowLaiziInfo";
    public const string HideLaiziInfo = "HideLaiziInfo";
    public const string SendDiceDone = "SendDiceDone";

    public const string ShowDingQueFlyAction = "ShowDingQueFlyAction";

    public const string MoveArrowAfterGang = "MoveArrowAfterGang";

    public const string ShowGuoHuStarAnim = "ShowGuoHuStarAnim";
    public const string RefreshUserGuohuInfo = "RefreshUserGuohuInfo";

    public const string ShowLiuJuAnim = "ShowLiuJuAnim";

    public const string ShowLaiziQueDingAnim = "ShowLaiziQueDingAnim";

    /*---------给服务器的消息-----------*/
    public const string Send_ask_huanPai = "Send_ask_huanPai";
    public const string Send_ding_absence = "Send_ding_absence";  //换牌后定缺
    public const string Send_peng = "Send_peng";
    public const string Send_chi = "Send_chi";
    public const string Send_hu = "Send_hu";
    public const string Send_gang = "Send_gang";
    public const string Send_guo = "Send_guo";
    public const string Send_ting = "Send_ting";
    /// <summary>
    /// Separate from Send_ask_huanPai at the top of this block; the pre and ask names are two
    /// distinct values.
    /// </summary>
    public const string Send_pre_huanPai = "Send_pre_huanPai";
    /*选听*/
    public const string Choose_ting = "Choose_ting";
    /// <summary>
    /// Pairs with Choose_ting; the value keeps the Cancle spelling, which has to be matched as
    /// written.
    /// </summary>
    public const string Cancle_ting = "Cancle_ting";
    public const string ShowUserAlreadyTing = "ShowUserAlreadyTing";
    public const string ShowUserGameState = "ShowUserGameState";

    /*---------桌上麻将-----------*/
    public const string RefreshRemainCount = "RefreshRemainCount";
    public const string RefreshArrow = "RefreshArrow";
    public const string RefreshMJSelect = "RefreshMJSelect";
    /// <summary>
    /// DisableMJArrow belongs with the table-tile names, while DisableUIArrow further down sits
    /// with DeleteMJCount; the two are different values.
    /// </summary>
    public const string DisableMJArrow = "DisableMJArrow";

    public const string ShowOperateTing = "ShowOperateTing";
    /*------------------------*/
    public const string HideStartGameUI = "HideStartGameUI";
    /*--------结算Ui--------*/
    public const string EndGameUIDestory = "EndGameUIDestory";
    public const string EndGameUICloseClick = "EndGameUICloseClick";
    /*-------FX--------*/
    public const string FaiPaiFX = "FaiPaiFX";
    public const string EndGameAnimate = "EndGameAnimate";
    public const string BirdTextAnimate = "BirdTextAnimate";
    public const string BirdFlyFxAnimate = "BirdFlyFxAnimate";
    /*double --------*/
    public const string ShowBirdBeiShu = "ShowBirdBeiShu";
    /*-----zhuang--------*/
    public const string ShowZhuangIcon = "ShowZhuangIcon"; //显示庄图标
    //初始化所有玩家信息后再加牌
    public const string TableInfoFinish = "InitFinishAddCmd";

    ///金币场（删除牌 箭头）
    public const string DeleteMJCount = "DeleteMJCount";
    public const string DisableUIArrow = "DisableUIArrow";

    ///Charge(desk)
    public const string RefreshChargeStatus = "RefreshChargeStatus";  //刷新补金币界面
    /// <summary>
    /// ChargeFail and ChargeSucc are the two outcome names in the charge group, and ChargingInTable
    /// is a third, separate name.
    /// </summary>
    public const string ChargeFail = "ChargeFail";
    public const string ChargeSucc = "ChargeSucc";
    public const string ChargingInTable = "ChargingInTable";
    /// <summary>
    /// 自己托管
    /// </summary>
    public const string SendSetTrustee = "SendSetTrustee";
    public const string ReceiveDailyGiveSuccess = "ReceiveDailyGiveSuccess";

    /// <summary>
    /// 两个UI信息从一个数据通道中获取
    /// </summary>
    public const string RefreshTextMoney = "RefreshTextMoney";

    public const string RefreshTextScore = "RefreshTextScore";

    ///聊天
    public const string SendTableChat = "sendTableChat";

    /// <summary>
    /// SendTableChat above has the value sendTableChat with a lowercase s, and ordinal string
    /// comparison is case-sensitive, so the capitalized member text would not match it.
    /// </summary>
    public const string ShowUserChat = "ShowUserChat";
    public const string ShowEmotions = "ShowEmotions";
    public const string ShowMagicEmotion = "ShowMagicEmotion";
    public const string ShowFriendContent = "ShowFriendContent";
    public const string ShowAudioContent = "ShowAudioContent";

    public const string ShowTableChat = "ShowTableChat";
    public const string HideTableChat = "HideTableChat";

    //抢杠胡
    public const string GrabHuGang = "GrabHuGang"; //抢杠胡提示

    public const string PlayRandomAIHandGuesture = "PlayRandomAIHandGuesture";

    /// <summary>
    /// Task pop-up names for show, change and hide, plus a separate effect name, PlayLittleTaskFx.
    /// </summary>
    public const string ShowGameTaskPop = "ShowGameTaskPop";
    public const string ChangeGameTaskPop = "ChangeGameTaskPop";
    public const string HideGameTaskPop = "HideGameTaskPop";
    public const string PlayLittleTaskFx = "PlayLittleTaskFx";

    /// <summary>
    /// OnInitTableFinish, InitTableInfo below and TableInfoFinish, whose value is InitFinishAddCmd,
    /// are three distinct texts despite their similar names.
    /// </summary>
    public const string OnInitTableFinish = "OnInitTableFinish";

    public const string ShowGameUIPanel = "ShowGameUIPanel";
    public const string HideGameUIPanel = "HideGameUIPanel";

    public const string RefreshWIFI = "RefreshWIFI";

    public const string InitTableInfo = "InitTableInfo";

    public const string RetryShowLoading = "RetryShowLoading";
    ////2倍包赔
    public const string HideAllPopTips = "HideAllPopTips";
    /// <summary>
    /// SendShuangbeiBoapei and ShowShuangbeiBoapei differ only in their verb, and both keep the
    /// Boapei spelling in their values.
    /// </summary>
    public const string SendShuangbeiBoapei = "SendShuangbeiBoapei";
    public const string ShowShuangbeiBoapei = "ShowShuangbeiBoapei";
    public const string UIEndGameResetHand = "UIEndGameResetHand";
    public const string BeginZhiDingTileOperate = "BeginZhiDingTileOperate";
    /// <summary>
    /// Canel, not Cancel, in both the member and the value; it pairs with BeginZhiDingTileOperate,
    /// and SelectOneTile follows in the same group.
    /// </summary>
    public const string CanelZhiDingTileOperate = "CanelZhiDingTileOperate";
    public const string SelectOneTile = "SelectOneTile";

    public const string ShowUITilesPanel = "ShowUITilesPanel";
    public const string HideUITilesPanel = "HideUITilesPanel";
    /// <summary>
    /// 显示上盘比赛结果
    /// </summary>
    public const string ShowUIDuiWuFen = "ShowUIDuiWuFen";

    public const string HideUIDuiWuFen = "HideUIDuiWuFen";

    public const string RefreshDuiWuFen = "RefreshDuiWuFen";

    public const string RefreshTotalScore = "RefreshTotalScore";

    public const string HoverBtnInGameTable = "HoverBtnInGameTable";

    public const string QuitTableCheck = "QuitTableCheck";

    //牌局中自己手上牌的列表
    public const string GetSelfOwnMJInfoList = "GetSelfOwnMJInfoList";
    /// <summary>
    /// Pairs by name with GetSelfOwnMJInfoList above; the two values differ only in the Get or Send
    /// prefix.
    /// </summary>
    public const string SendSelfOwnMJInfoList = "SendSelfOwnMJInfoList";

    public const string DestroyDoublePanel = "DestroyDoublePanel";

    public const string ShowJieSuanPanel = "ShowJieSuanPanel";
    /// <summary>
    /// 拉跑坐panel
    /// </summary>
    public const string ShowLaPaoPanel = "ShowLaPaoPanel";

    public const string HideLaPaoPanel = "HideLaPaoPanel";

    /// <summary>
    /// Both the member and the value start with a lowercase s, unlike the other Send names, so it
    /// has to be matched in that case.
    /// </summary>
    public const string sendLaPaoZuo = "sendLaPaoZuo";

    public const string LaPaoZuoDone = "LaPaoZuoDone";

    public const string ShowUserChoiceBei = "ShowUserChoiceBei";

    public const string HideUserChoiceBei = "HideUserChoiceBei";

    public const string ShowUserLaPaoZuoIcon = "ShowUserLaPaoZuoIcon";

    public const string HideUserLaPaoZuoIcon = "HideUserLaPaoZuoIcon";
    ///大飘分

    public const string ShowPiaoChoosePanel = "ShowPiaoChoosePanel";

    public const string HidePiaoChoosePanel = "HidePiaoChoosePanel";

    /// <summary>
    /// SendPiaoScore, DaPiaoDone and SetPiaoScoreConfig belong to the group that
    /// ShowPiaoChoosePanel starts, which keeps separate Show/Hide pairs for the panel, the zhong
    /// mark and the score icon.
    /// </summary>
    public const string SendPiaoScore = "SendPiaoScore";

    public const string ShowUserDaPiaoZhong = "ShowUserDaPiaoZhong";

    public const string HideUserDaPiaoZhong = "HideUserDaPiaoZhong";

    public const string ShowUserDaPiaoScoreIcon = "ShowUserDaPiaoScoreIcon";

    public const string HideUserDaPiaoScoreIcon = "HideUserDaPiaoScoreIcon";

    public const string DaPiaoDone = "DaPiaoDone";

    public const string SetPiaoScoreConfig = "SetPiaoScoreConfig";

    /// <summary>
    /// Has the Send_ prefix of the block marked as going to the server, but sits at the end of the
    /// class.
    /// </summary>
    public const string Send_client_game_over = "Send_client_game_over";

    /// <summary>
    /// ShowChongFengJiAnim, ShowZeRenJiAnim and ShowShaoJiAnim match the three GyChickenType
    /// members by name; nothing in this class links them.
    /// </summary>
    public const string ShowChongFengJiAnim = "ShowChongFengJiAnim";

    public const string ShowZeRenJiAnim = "ShowZeRenJiAnim";

    public const string ShowShaoJiAnim = "ShowShaoJiAnim";
    /// <summary>
    /// ShowZhuoJiAnim has a HideZhuoJiAnim partner, while the three animations above have no hide
    /// name.
    /// </summary>
    public const string ShowZhuoJiAnim = "ShowZhuoJiAnim";
    public const string HideZhuoJiAnim = "HideZhuoJiAnim";

    public const string ShowChickenResultView = "ShowChickenResultView";

    public const string HideChickenResultView = "HideChickenResultView";

    /// <summary>
    /// There is one ChickenAnimDone name, not one per chicken animation.
    /// </summary>
    public const string ChickenAnimDone = "ChickenAnimDone";

    public const string ShowUserChickenIcon = "ShowUserChickenIcon";

    //血流红中小胡金
    public const string XlhzSpecialHuAnim = "XlhzSpecialHuAnim";
    //血流红中五财神
    public const string XlhzSpecialHuBigWinAnim = "XlhzSpecialHuBigWinAnim";
}
