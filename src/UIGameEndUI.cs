/*
 * Builds the end-of-round settlement screen. The settle type picks a win or lose layout,
 * InitCustomUI looks up the shared widgets and hooks their clicks, and RefreshUI fills one entry
 * per result. The player's own seat gets the full breakdown and every other seat gets a small
 * card. Button clicks are forwarded through public Action fields that the mediator created in
 * RegisterMediator assigns. Widgets are fetched by name from mgr, so each lookup depends on the
 * loaded layout containing that name.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Patterns.Facade;
using UnityEngine;
using DG.Tweening;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class UIGameEndUI : UIBaseGameEndUI
{
    public new const string Name = "UIGameEndUI";
    private LGuiBase baopei;//双倍/包赔按钮
    /// <summary>
    /// Label on the baopei button, switched between its two texts by SetShuangBeiBaopei.
    /// </summary>
    private LGuiImageNum txBaopei;
    private LGuiImageNum txInvite;
    private LGuiBase inviteEnd;
    private LGuiBase detailBox;//番型详情弹窗
    /// <summary>
    /// Public so the mediator can toggle the laizi gift entry on each show.
    /// </summary>
    public LGuiBase laizi_libao;

    //核心事件，回调放入这里
    public Action baopeiClickCall;
    public Action shuangbeiClickCall;
    public Action onBackEndClickCall;
    /// <summary>
    /// Receives the player's total score while the self entry is drawn; the mediator uses it to set
    /// up the baopei button.
    /// </summary>
    public Action<long> ShowShuangbeiBtnCall;

    protected override void InitUIModuleName()
    {
        // Any settle type other than LOSE uses the win layout.
        uiModuleName = settleType == SettleType.LOSE ? "JiesuanNew_shibai" : "JiesuanNew_shengli";
    }

    protected override void InitCustomUI()
    {
        baopei = mgr.Get("Baopei");
        txBaopei = mgr.Get("Tx_Baopei") as LGuiImageNum;
        txInvite = mgr.Get("Tx_Invite") as LGuiImageNum;
        txInvite.Text = "返回";
        inviteEnd = mgr.Get("Invite_End");
        // The back button starts hidden, and its click only forwards to onBackEndClickCall.
        inviteEnd.AddOnClick(OnBackEndClick, null, BtnAnimType.ColorBlack);
        inviteEnd.gameObject.SetActive(false);
        laizi_libao = mgr.Get("laizi_libao");
        laizi_libao.AddOnClick(OnlaiziGiftBagClick, null, BtnAnimType.None);

        // The win effect is only added for WIN and gets sorting order 802 on this UI's sorting
        // layer.
        if (settleType == SettleType.WIN)
        {
            UIManager.instance.SetFxOrder(FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_UI_JiesuanNew_shengli", mgr.transform), 802, SortingLayerName);
        }

        // The show animation starts at the end of setup, after all widgets are in place.
        AddShowAnim(mgr.GetComponent<Animation>(), GameConstDataMgr.PlatFormAnimMap("Jiesuan_Win"));
        PlayShowAnim();
    }

    protected override void InitPanel()
    {

    }

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        // The mediator hooks its callbacks in its constructor, so each Action field above is set
        // here.
        AddMediator(new UIGameEndMediator(UIGameEndMediator.NAME, this));
    }

    public override void OnReset()
    {
        base.OnReset();
    }
    
    /// <summary>
    /// 返回大厅
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    protected virtual void OnBackEndClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        onBackEndClickCall?.Invoke();
    }
    
    private void OnlaiziGiftBagClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Opens the UIRuYiPanel directly, without going through the mediator.
        ApplicationFacade.Instance.CreateUIHandle("UIRuYiPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
    }

    /// <summary>
    /// Plays the win or lose tone, then walks every result. GetViewPos is 1-based, so subtracting 1
    /// makes seat index 0 the player's own entry and 1 and up the others, which index seatList in
    /// RefreshOthersUI.
    /// </summary>
    public void RefreshUI(RoundResultData roundResultData, GameTableProxy gameTableProxy, int maxFan, BagDetail bagDetail = null)
    {
        MonoSingleton<SoundManager>.Instance.PlaySound(settleType == SettleType.LOSE ? SoundName.LOSE_PROMPT_TONE : SoundName.WIN_PROMPT_TOME);
        List<ResultInfo> resultInfos = roundResultData.infos;
        for (int i = 0; i < resultInfos.Count; i++)
        {
            int seatIndex = gameTableProxy.GetViewPos(resultInfos[i].seatId) - 1;
            LGuiImageNum score = null;
            long inputScore = resultInfos[i].totalScore;
            if (seatIndex == 0)
            {
                RefreshSelfUI(resultInfos[i], gameTableProxy.GetGameTableData.liuShuiData, bagDetail, gameTableProxy.GetGameTableData.tableWinData, maxFan, out score);
                // The count-up runs on the absolute value and the sign is added in the callback. A
                // total of -300 animates to 300 and shows "-300", while 0 shows "+0".
                bool negative = inputScore < 0;
                PlayNumIncreaseAnim(1, negative ? -inputScore : inputScore, negative ? -inputScore : inputScore, coin =>
                {
                    score.Text = negative ? new StringBuilder().Append('-').Append(coin).ToString() : new StringBuilder().Append('+').Append(coin).ToString();
                }, true, score.GetInstanceID());
            }
            else
            {
                RefreshOthersUI(resultInfos, gameTableProxy.playerDatasList, gameTableProxy.GetGameTableData.liuShuiData, bagDetail, i, seatIndex, out score);
                // Other seats show the final value at once: 150 becomes "+150", 0 stays "0" and
                // -80 stays "-80".
                score.Text = inputScore > 0 ? "+" + inputScore : inputScore.ToString();
            }
        }
    }

    /// <summary>
    /// 获取自身玩家信息
    /// </summary>
    /// <param name="resultInfo"></param>
    /// <param name="liuShuiData"></param>
    /// <param name="bagDetail"></param>
    /// <param name="winData"></param>
    /// <param name="maxFan"></param>
    /// <param name="score"></param>
    private void RefreshSelfUI(ResultInfo resultInfo, LiuShuiData liuShuiData, BagDetail bagDetail, WinData winData, int maxFan, out LGuiImageNum score)
    {
        // The self score widget is handed back through the out parameter so the caller can animate
        // it.
        score = mgr.Get("shenglishuzi") as LGuiImageNum;
        ShowShuangbeiBtnCall?.Invoke(resultInfo.totalScore);

        // Uses the win-style avatar for any settle type except LOSE.
        DrawAvatar(bagDetail, settleType != SettleType.LOSE);
        DrawTags(resultInfo, winData, maxFan);

        // Only WIN gets the tile, count and multiplier breakdown; every other settle type takes
        // the lose branch below.
        if (settleType == SettleType.WIN)
        {
            if (resultInfo.maxBeishuTilesData != null && resultInfo.maxBeishuTilesData.winTiles != null && resultInfo.maxBeishuTilesData.winTiles.Count > 0)
            {
                GameUtility.DrawTiles(resultInfo.maxBeishuTilesData, new TileDrawData(mgr.Get("Mahjong").transform, 1.9f, GameConstDef.MjSize.x * 700, 600f, 8f, -232f, new Vector3(0, -10.5f, -22.5f), Vector3.zero, new Vector3(0, -10.5f, -22.5f), Vector3.zero, new Vector3(0, -10.5f, -22.5f), Vector3.zero, new Vector3(0f, 0f, -42f), new Vector3(0, -10.5f, -22.5f), new Vector3(20, 0, 0)), true, true);
            }

            LGuiImageNum hucishu = mgr.Get("hucishu") as LGuiImageNum;
            // The win tile count is also the displayed hu count; a missing tiles object counts as
            // 0.
            int concatDivideScore = resultInfo.maxBeishuTilesData == null || resultInfo.maxBeishuTilesData.winTiles == null ? 0 : resultInfo.maxBeishuTilesData.winTiles.Count;
            PlayNumIncreaseAnim(2, concatDivideScore, concatDivideScore, coin =>
            {
                hucishu.Text = coin;
            }, true, hucishu.GetInstanceID());

            LGuiImageNum beishu = mgr.Get("Beishu") as LGuiImageNum;
            // The multiplier is the largest one found in the flow details. If none parses, daHuFan
            // is used, and with neither above 0 the widget is hidden.
            int multiply = GetDetailMaxScale(liuShuiData.detailDes);
            if (multiply == 0 && resultInfo.daHuFan > 0)
            {
                multiply = resultInfo.daHuFan;
            }
            if (multiply > 0)
            {
                beishu.gameObject.SetActive(true);
                PlayNumIncreaseAnim(2, multiply, multiply, coin =>
                {
                    beishu.Text = coin;
                }, true, beishu.GetInstanceID());
            }
            else
            {
                beishu.gameObject.SetActive(false);
            }

            // Chooses the detail mode. A pattern name gives a title plus popup, and win tiles
            // without a pattern give a popup with no title. With neither, the title and details
            // button are hidden and the list is shown inline.
            bool usePopup = false;
            if (resultInfo.patternInfo != null && resultInfo.patternInfo.Count > 0)
            {
                (mgr.Get("Tittle") as LGuiImageNum).Text = resultInfo.patternInfo[0];
                usePopup = true;
            }
            else if (concatDivideScore > 0)
            {
                mgr.Get("Tittle").gameObject.SetActive(false);
                usePopup = true;
            }
            else
            {
                mgr.Get("Tittle").gameObject.SetActive(false);
                mgr.Get("Xiangqing").gameObject.SetActive(false);
                usePopup = false;
            }

            InitDetail(liuShuiData.detailDes, usePopup);
        }
        else
        {
            (mgr.Get("Tittle_lose") as LGuiImageNum).Text = "你输了";
            // The lose view lists the flow details directly and shows the bankrupt icon when the
            // result says so.
            DrawLiushuiDetail(liuShuiData.detailDes, mgr, "M_Score_xiangqing_shibai", "M_Score_xiangqing_sl");
            mgr.Get("icon_pochan").gameObject.SetActive(resultInfo.bankrupt);
        }
    }

    /// <summary>
    /// 获取其他玩家的信息
    /// </summary>
    /// <param name="resultInfos"></param>
    /// <param name="playerDatas"></param>
    /// <param name="liuShuiData"></param>
    /// <param name="bagDetail"></param>
    /// <param name="i"></param>
    /// <param name="seatIndex"></param>
    /// <param name="score"></param>
    private void RefreshOthersUI(List<ResultInfo> resultInfos, List<PlayerData> playerDatas, LiuShuiData liuShuiData, BagDetail bagDetail, int i, int seatIndex, out LGuiImageNum score)
    {
        // Each other player gets a card module created under the seat anchor at
        // seatList[seatIndex].
        LGuiRootMgr root = LGuiGlobal.Mgr.CreateModule(mgr.Get(seatList[seatIndex]), "Card_Other_New", 0, SortingLayerName);

        LGuiImage cardPic = root.Get("icon_HeadIcon") as LGuiImage;//头像
        score = root.Get("Svore_other_Tx") as LGuiImageNum;//赢得分数
        // Non-negative scores switch to the win number style; negative ones keep the module's
        // style.
        if (resultInfos[i].totalScore >= 0)
        {
            score.normalColor = new Color(255, 242, 208);
            score.Style = "Tx_jssl_";
        }

        // The player is matched by user id. If no one matches, the icon and name stay as the
        // module created them.
        for (int j = 0; j < playerDatas.Count; j++)//头像
        {
            if (playerDatas[j].userId == resultInfos[i].userId)
            {
                //获取头像
                Singleton<GameTableMgr>.instance.LoadIcon(playerDatas[j].pic, texture =>
                {
                    // The icon loads through a callback, so the image widget is checked again
                    // before use; a failure only logs a warning.
                    if (texture != null && cardPic != null)
                    {
                        cardPic.Texture = texture;
                    }
                    else
                    {
                        Debug.LogWarning("load pic fail:" + playerDatas[j].pic);
                    }
                });

                //用户名称
                LGuiText name = root.Get("Tx_name") as LGuiText;
                name.Text = GameUtility.FilterChar(playerDatas[j].name);

                break;
            }
        }
        
        LGuiText location = root.Get("text") as LGuiText;
        location.Text = GetSeatName(resultInfos[i].localSeatId);

        var bankrupt = root.Get("Image_bankrupt");
        var pochanTs = bankrupt.transform;
        bankrupt.gameObject.SetActive(resultInfos[i].bankrupt);
        // The bankrupt marker moves to a fixed position on the win layout.
        if (settleType == SettleType.WIN)
        {
            pochanTs.localPosition = new Vector3(-132.7f, 33.1f, 0);
        }
    }

    private void InitDetail(List<DetailDes> detailDesList, bool usePopupDetail)
    {
        // In popup mode the details are drawn into the box, and both the background and the
        // details button toggle it. Otherwise the scroll view is shown and the details are listed
        // in it.
        if (usePopupDetail)
        {
            detailBox = mgr.Get("Xiangqing_Box");
            DrawDetail(detailDesList, detailBox, "M_jiesuan_xiangqing_long", "M_Score_xiangqing_shibai", "M_Score_xiangqing_sl");
            mgr.Get("bg").AddOnClick(OnXiangqingClick, null, BtnAnimType.None);
            mgr.Get("Xiangqing").AddOnClick(OnXiangqingClick, null, BtnAnimType.ColorBlack);
        }
        else
        {
            mgr.Get("VarVScrollView").gameObject.SetActive(true);
            DrawLiushuiDetail(detailDesList, mgr, "M_Score_xiangqing_shibai", "M_Score_xiangqing_sl");
        }
    }

    private void DrawTags(ResultInfo resultInfo, WinData winData, int maxFan)
    {
        //清空标签
        mgr.Get("icon_01").gameObject.SetActive(false);
        mgr.Get("icon_02").gameObject.SetActive(false);
        mgr.Get("icon_03").gameObject.SetActive(false);
        mgr.Get("icon_04").gameObject.SetActive(false);
    }

    // 获取当中的最大倍数
    private int GetDetailMaxScale(List<DetailDes> DetailDes)
    {
        // Only entries with a non-negative score and a times text count. Non-digits are stripped
        // before parsing, so "x8" gives 8 and "2倍" gives 2, for a max of 8. Text with no digits,
        // or with too many to fit an int, fails to parse and is skipped. An empty list returns 0.
        int maxScale = 0;
        for (int i = 0; i < DetailDes.Count; ++i)
        {
            if (DetailDes[i].score >= 0 && !string.IsNullOrEmpty(DetailDes[i].times))
            {
                // 检测数字正则
                int scale;
                bool result = int.TryParse(Regex.Replace(DetailDes[i].times, "[^0-9]+", ""), out scale);
                if (result && maxScale < scale)
                {
                    maxScale = scale;
                }
            }
        }
        return maxScale;
    }

    public void RegisterChildModule()
    {
        // Attaches the two child modules to this UI's root object, each registered under this UI's
        // name.
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenEndMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UILaiziSwitchMediatorName", mgr.gameObject, mgr, Name);
    }

    /// <summary>
    /// 显示番型详情
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnXiangqingClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Toggles the popup on each click; detailBox is only assigned in popup mode.
        if (detailBox != null)
        {
            detailBox.gameObject.SetActive(!detailBox.gameObject.activeSelf);
        }
    }

    //判断胡牌方式
    private HuMode GetHuMode(int seatId, int totalFan, int winTilesCount, WinData winData)
    {
        // winMode 0 is treated as self-draw. A WIN with winning tiles returns ZIMO or CHIHU by
        // that flag, and a LOSE with a negative fan total returns DIANPAO only when not self-draw.
        // Every other case, including a missing winData, returns NONE.
        if (winData == null)
        {
            return HuMode.NONE;
        }

        var zimo = winData.winMode == 0;
        if (settleType == SettleType.WIN && winTilesCount > 0)//粗俗判断自己赢牌了
        {
            if (!zimo)
            {
                return HuMode.CHIHU;
            }

            return HuMode.ZIMO;
        }
        else if (settleType == SettleType.LOSE && totalFan < 0)
        {
            if (!zimo)
            {
                return HuMode.DIANPAO;
            }
        }

        return HuMode.NONE;
    }

    //双倍领取/包赔系统
    public void SetShuangBeiBaopei(bool isShuangbei, bool isShow)
    {
        // When hidden, the click is re-registered with a null handler and the method stops. When
        // shown, the label and handler are picked from isShuangbei.
        baopei.gameObject.SetActive(isShow);

        if (!isShow)
        {
            baopei.AddOnClick(null, null, BtnAnimType.None);
            return;
        }

        if (isShuangbei)
        {
            txBaopei.Text = "双倍领取";
            baopei.AddOnClick(OnBtnShuangbei, null, BtnAnimType.ColorBlack);
        }
        else
        {
            txBaopei.Text = "系统包赔";
            baopei.AddOnClick(OnBtnBaoPei, null, BtnAnimType.ColorBlack);
        }
    }

    /// <summary>
    /// 胡牌当庄是赔这包按钮
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    protected virtual void OnBtnBaoPei(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        baopei.gameObject.SetActive(false);//点了之后隐藏掉

        // Hiding first means the button cannot be clicked again until SetShuangBeiBaopei shows it.
        baopeiClickCall?.Invoke();
    }

    protected virtual void OnBtnShuangbei(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        baopei.gameObject.SetActive(false);//点了之后隐藏掉

        shuangbeiClickCall?.Invoke();
    }
}
