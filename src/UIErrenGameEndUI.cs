/*
 * Builds the two-player settlement screen after a round. It picks a win or lose module layout from
 * settleType, plays the show animation, and then RefreshUI fills the panel from a RoundResultData
 * that must hold exactly two results. The result whose seat maps to view position 0 goes through
 * RefreshSelfUI, which draws the avatar, tags, tile hand, counters and detail list; the other
 * result goes through RefreshOthersUI, which builds an opponent card. GetHuMode stores selfHuMode
 * during the self pass, and DrawDetail reads it later in that same pass to word its single score
 * line.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using DG.Tweening;
using System.Text;
using LGui;

/*
 * @Description:二人麻将结算界面
 */
public class UIErrenGameEndUI : UIBaseGameEndUI
{
    /// <summary>
    /// Passed as the parent name when RegisterChildModule creates the child module.
    /// </summary>
    public const string Name = "UIErrenGameEndUI";
    #region 局部变量
    /// <summary>
    /// Looked up and hidden in InitCustomUI; nothing else in this class shows it again.
    /// </summary>
    private LGuiBase btn_brb;
    /// <summary>
    /// Popup detail container. It stays null unless InitDetail takes the popup branch, and
    /// OnXiangqingClick does nothing while it is null.
    /// </summary>
    private LGuiBase detailBox;
    /// <summary>
    /// Set in RefreshSelfUI before any detail row is drawn; DrawDetail uses it to pick the wording
    /// of its score line.
    /// </summary>
    private HuMode selfHuMode;
    #endregion
    protected override void InitUIModuleName()
    {
        // Only LOSE loads the two-player lose layout; WIN and any other settleType share the win
        // layout.
        uiModuleName = settleType == SettleType.LOSE ? "JiesuanNew_shibai_Erren" : "JiesuanNew_shengli";
    }

    #region lantaToGameEndUI初始化
    protected override void InitCustomUI()
    {
        btn_brb = mgr.Get("btn_brb");
        btn_brb.gameObject.SetActive(false);

        if (settleType == SettleType.WIN)
        {
            // Only a win spawns the effect. It is parented under the module and given sorting
            // order 802 on this panel's sorting layer.
            GameObject fx_JiesuanshengliPrefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_JiesuanNew_shengli", mgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(fx_JiesuanshengliPrefab, 802, SortingLayerName);
        }


        // The clip name goes through PlatFormAnimMap, and the show animation is started right
        // after it is registered.
        AddShowAnim(mgr.GetComponent<Animation>(), GameConstDataMgr.PlatFormAnimMap(settleType == SettleType.LOSE ? "Jiesuan_Erren_Shibai" : "Jiesuan_Win"));
        PlayShowAnim();
    }
    #region 回调

    /// <summary>
    /// Toggles the popup detail box. InitDetail wires both the background and the Xiangqing button
    /// here, so either one opens or closes the same box.
    /// </summary>
    private void OnXiangqingClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (detailBox != null)
        {
            detailBox.gameObject.SetActive(!detailBox.gameObject.activeSelf);
        }
    }
    #endregion

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshUI(RoundResultData roundResultData, GameTableProxy gameTableProxy, bool isAlreadyFengDing, BagDetail bagDetail = null)
    {
        MonoSingleton<SoundManager>.Instance.PlaySound(settleType == SettleType.LOSE ? SoundName.fail : SoundName.gamewin, SoundType.Fx, false, true, false);

        List<ResultInfo> resultInfos = roundResultData.infos;
        // The two-player layout needs exactly two results. Any other count logs an error and
        // leaves the panel without scores.
        if (resultInfos.Count != 2)
        {
            Debug.LogError("RefreshEndGamePanel count error");
            return;
        }
        
        for (int i = 0; i < resultInfos.Count; i++)
        {
            // GetViewPos is shifted down by 1, so a seat at view position 1 becomes 0 and is drawn
            // as self; every other position takes the opponent branch.
            int viewPos = gameTableProxy.GetViewPos(resultInfos[i].seatId) - 1;
            LGuiImageNum score = null;           
            long totalScore = resultInfos[i].totalScore;
            if (viewPos == 0)
            {
                RefreshSelfUI(resultInfos[i], bagDetail, gameTableProxy.GetGameTableData, isAlreadyFengDing, out score);
                // The counter animates the absolute value, and the sign is added in the callback.
                // For example, -300 counts up to 300 and shows "-300", while 0 shows "+0".
                bool isNegative = totalScore < 0;
                PlayNumIncreaseAnim(1, isNegative ? -totalScore : totalScore, isNegative ? -totalScore : totalScore, (coin) =>
                {
                    score.Text = isNegative ? new StringBuilder().Append('-').Append(coin).ToString() : new StringBuilder().Append('+').Append(coin).ToString();
                }, true, score.GetInstanceID());
            }
            else
            {
                RefreshOthersUI(resultInfos[i], gameTableProxy.playerDatasList, out score);
                // The opponent score is set without animation. Positive values get a '+', and zero
                // or negative values use ToString, so 0 shows "0" and -50 shows "-50".
                score.Text = totalScore > 0 ? "+" + totalScore : totalScore.ToString();
            }

        }
    }

    /// <summary>
    /// Fills the player's own half from the table's win data: avatar, then tags, then tiles and
    /// text. The win branch draws maxBeishuTilesData and sets up a popup or inline detail. The lose
    /// branch draws the table tiles with laizi and fills the detail row in place. The score widget
    /// is returned through out so RefreshUI can animate it.
    /// </summary>
    private void RefreshSelfUI(ResultInfo resultInfo, BagDetail bagDetail, GameTableData gameTableData, bool isAlreadyFengDing, out LGuiImageNum score)
    {
        WinData winData = gameTableData.tableWinData;
        TilesInfoData tiles = winData.tilesInfoData;
        List<int> laizi = gameTableData.Laizi;
        score = mgr.Get("shenglishuzi") as LGuiImageNum;
        #region 头像
        DrawAvatar(bagDetail, settleType != SettleType.LOSE);
        #endregion
        #region 标记
        // Must run before DrawDetail, which is reached through InitDetail or the lose branch and
        // reads selfHuMode.
        selfHuMode = GetHuMode(winData);
        DrawTags(resultInfo, selfHuMode, isAlreadyFengDing);
        #endregion

        #region 牌
        // isSelf is true when the winning seat is the local seat; DrawDescriptions uses it only
        // for the lose-side title.
        DrawDescriptions(winData, winData.seatId == gameTableData.selfSeatId);
        if (settleType == SettleType.WIN)
        {
            // On a win, the hand is drawn at scale 1.9 into the Mahjong node, and the remaining
            // numbers are layout values handed straight to TileDrawData.
            GameUtility.DrawTiles(resultInfo.maxBeishuTilesData, new TileDrawData(mgr.Get("Mahjong").transform, 1.9f, GameConstDef.MjSize.x * 700, 600, 8, -232, new Vector3(0f, -10.5f, -22.5f), Vector3.zero, new Vector3(0f, -10.5f, -22.5f), Vector3.zero, new Vector3(0f, -10.5f, -22.5f), Vector3.zero, new Vector3(0f, 0f, -42f), new Vector3(0f, -10.5f, -22.5f), new Vector3(20f, 0f, 0f)), true, true);

            #region 文字描述
            LGuiImageNum hucishu = mgr.Get("hucishu") as LGuiImageNum;
            // The count is the number of winTiles. It is 0 when either maxBeishuTilesData or its
            // winTiles list is null.
            int huCount = resultInfo.maxBeishuTilesData == null || resultInfo.maxBeishuTilesData.winTiles == null ? 0 : resultInfo.maxBeishuTilesData.winTiles.Count;
            PlayNumIncreaseAnim(2, huCount, huCount, (coin) =>
            {
                hucishu.Text = coin;
            }, true, hucishu.GetInstanceID());

            LGuiImageNum Beishu = mgr.Get("Beishu") as LGuiImageNum;
            PlayNumIncreaseAnim(2, resultInfo.totalFan, resultInfo.totalFan, (coin) =>
            {
                Beishu.Text = coin;
            }, true, Beishu.GetInstanceID());
            // A pattern name shows its first entry as the title and uses the popup. With no
            // pattern but at least one winning tile, the title is hidden and the popup is still
            // used. With neither, both the title and the Xiangqing button are hidden and details
            // render inline.
            bool usePopupDetail;
            if (resultInfo.patternInfo != null && resultInfo.patternInfo.Count > 0)
            {
                (mgr.Get("Tittle") as LGuiImageNum).Text = resultInfo.patternInfo[0];
                usePopupDetail = true;
            }
            else if (huCount > 0)
            {
                mgr.Get("Tittle").gameObject.SetActive(false);
                usePopupDetail = true;
            }
            else
            {
                mgr.Get("Tittle").gameObject.SetActive(false);
                mgr.Get("Xiangqing").gameObject.SetActive(false);
                usePopupDetail = false;
            }
            InitDetail(resultInfo, usePopupDetail);
            #endregion
        }
        else
        {
            // On a loss, the hand comes from the table's win data plus laizi and goes into the
            // Paixing node at scale 1.
            GameUtility.DrawTiles(tiles, laizi, new TileDrawData(mgr.Get("Paixing").transform, 1f, GameConstDef.MjSize.x * 1050, 900, 10, -336, new Vector3(0f, -10f, -50f), Vector3.zero, new Vector3(0f, -10f, -50f), Vector3.right * 20, new Vector3(0f, -10f, -50f), Vector3.right * 20, new Vector3(0f, 10f, -70f), new Vector3(0f, -10f, -50f), Vector3.right * 20), false, true);
            #region 文字描述
            //显示你输了
            (mgr.Get("Tittle_lose") as LGuiImageNum).Text = "你输了";

            // With no sub-manager, DrawDetail writes into this panel's own scroll view.
            DrawDetail(resultInfo);

            //爆仓icon
            mgr.Get("icon_pochan").gameObject.SetActive(resultInfo.bankrupt);
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Builds an opponent card under Duijia. It finds the player whose userId matches the result to
    /// set the avatar and name, and labels the seat through GetSeatName.
    /// </summary>
    private void RefreshOthersUI(ResultInfo resultInfo, List<PlayerData> playerDatas, out LGuiImageNum score)
    {
        LGuiRootMgr duiJiaMgr = LGuiGlobal.Mgr.CreateModule(mgr.Get("Duijia"), "Card_Other_New", 0, SortingLayerName);
        if (settleType == SettleType.LOSE)
        {
            // The lose layout lifts the card by 20 units on y.
            duiJiaMgr.transform.localPosition += new Vector3(0, 20, 0);
        }
        LGuiImage cardPic = duiJiaMgr.Get("icon_HeadIcon") as LGuiImage;
        score = duiJiaMgr.Get("Svore_other_Tx") as LGuiImageNum;
        // Non-negative scores switch to the Tx_jssl_ style; negative scores keep the module's
        // default look.
        if (resultInfo.totalScore >= 0)
        {
            score.normalColor = new Color(255, 242, 208);
            score.Style = "Tx_jssl_";
        }
        for (int i = 0; i < playerDatas.Count; i++)
        {
            if (playerDatas[i].userId == resultInfo.userId)
            {
                // The texture arrives through a callback. It is assigned only when both the
                // texture and cardPic are non-null; otherwise a warning is logged.
                Singleton<GameTableMgr>.instance.LoadIcon(playerDatas[i].pic, (texture) =>
                {
                    if (texture != null && cardPic != null)
                    {
                        cardPic.Texture = texture;
                    }
                    else
                    {
                        Debug.LogWarning("load pic fail:" + playerDatas[i].pic);
                    }
                });

                (duiJiaMgr.Get("Tx_name") as LGuiText).Text = GameUtility.FilterChar(playerDatas[i].name);
                // The first userId match ends the search. If nothing matches, the name and avatar
                // keep the module defaults.
                break;
            }
        }

        (duiJiaMgr.Get("text") as LGuiText).Text = GetSeatName(resultInfo.localSeatId);

        Transform bankrupt = duiJiaMgr.Get("Image_bankrupt").transform;
        bankrupt.gameObject.SetActive(resultInfo.bankrupt);
        if (settleType == SettleType.WIN)
        {
            // Only the win layout moves the bankrupt marker, and only to this fixed spot.
            bankrupt.localPosition = new Vector3(-132.7f, 33.1f, 0);
        }

    }

    /// <summary>
    /// The popup path rebuilds the detail inside Xiangqing_Box and wires the toggle. The inline
    /// path shows the panel's own scroll view and fills it directly.
    /// </summary>
    private void InitDetail(ResultInfo resultInfo, bool usePopupDetail)
    {
        if (usePopupDetail)
        {
            detailBox = mgr.Get("Xiangqing_Box");
            DrawDetailPop(resultInfo, detailBox);

            mgr.Get("bg").AddOnClick(OnXiangqingClick, null, BtnAnimType.None);
            mgr.Get("Xiangqing").AddOnClick(OnXiangqingClick, null, BtnAnimType.ColorBlack);
        }
        else
        {
            mgr.Get("VarVScrollView").gameObject.SetActive(true);
            DrawDetail(resultInfo);
        }
    }

    private void DrawTags(ResultInfo resultInfo, HuMode huMode, bool isAlreadyFengDing)
    {
        // icon_01 shows only when the result's seatId is 0.
        mgr.Get("icon_01").gameObject.SetActive(resultInfo.seatId == 0);
        switch (huMode)
        {
            case HuMode.NONE:
                mgr.Get("icon_02").gameObject.SetActive(false);
                break;
            case HuMode.ZIMO:
                mgr.Get("icon_02").gameObject.SetActive(true);
                (mgr.Get("icon_02") as LGuiImage).ImageName = "js_icon_zimo";
                break;
            case HuMode.CHIHU:
                mgr.Get("icon_02").gameObject.SetActive(true);
                (mgr.Get("icon_02") as LGuiImage).ImageName = "js_icon_chihu";
                break;
            case HuMode.DIANPAO:
                mgr.Get("icon_02").gameObject.SetActive(true);
                (mgr.Get("icon_02") as LGuiImage).ImageName = "js_icon_dianpao";
                break;
            default:
                mgr.Get("icon_02").gameObject.SetActive(false);
                break;
        }
        // icon_03 follows the isAlreadyFengDing flag passed in; icon_04 is always hidden here.
        mgr.Get("icon_03").gameObject.SetActive(isAlreadyFengDing);
        mgr.Get("icon_04").gameObject.SetActive(false);
    }

    /// <summary>
    /// Combines IsZimo with settleType. A win gives ZIMO or CHIHU. A loss gives DIANPAO when IsZimo
    /// is false and NONE when it is true. Missing win data gives NONE.
    /// </summary>
    private HuMode GetHuMode(WinData winData)
    {
        if (winData == null)
        {
            return HuMode.NONE;
        }
        else
        {
            bool isZimo = IsZimo(winData.winMode);
            if (settleType == SettleType.WIN)
            {
                return isZimo ? HuMode.ZIMO : HuMode.CHIHU;
            }
            else
            {
                return !isZimo ? HuMode.DIANPAO : HuMode.NONE;
            }
        }
    }

    private void DrawDetailPop(ResultInfo resultInfo, LGuiBase mountPoint)
    {
        if (mountPoint == null)
            return;
        mountPoint.DestroyChildren();
        // The box is pushed back 150 on z only while it sits in front of -150. For example, z 0
        // becomes -150, and a second call sees -150 and leaves it there.
        if (mountPoint.transform.localPosition.z > -150f)
        {
            mountPoint.transform.localPosition += new Vector3(0, 0, -150);
        }
        // The popup module is created fresh after DestroyChildren, so repeated calls do not stack
        // rows.
        DrawDetail(resultInfo, LGuiGlobal.Mgr.CreateModule(mountPoint, "M_jiesuan_xiangqing_long", 0, SortingLayerName));
    }

    /// <summary>
    /// Adds one score row to a scroll view, using this panel's manager when subMgr is null. Win
    /// rows use the ZIMO or CHIHU wording with '+' prefixes on fan and score. Lose rows use the
    /// opponent wording and show fan and score as they are.
    /// </summary>
    private void DrawDetail(ResultInfo resultInfo, LGuiRootMgr subMgr = null)
    {
        if (subMgr == null)
        {
            subMgr = mgr;
        }
        LGuiScrollView ScrollView = subMgr.Get("VarVScrollView") as LGuiScrollView;
        LGuiBase content = subMgr.Get("VContent");
        bool winFlag = settleType == SettleType.WIN ? true : false;
        string VItemName = winFlag ? "M_Score_xiangqing_sl" : "M_Score_xiangqing_shibai";
        // The content height is reset to 36 and the scroll view is reinitialised before the single
        // row is added.
        content.CachedRectTransform.sizeDelta = new Vector2(content.CachedRectTransform.sizeDelta.x, 36);
        ScrollView.ScrollVarInit(false);
        if (winFlag)
        {
            LGuiRootMgr detailWinMgr = LGuiGlobal.Mgr.CreateModule(content, VItemName, 0, SortingLayerName);
            (detailWinMgr.Get("Tx_Score1") as LGuiText).Text = string.Format("本家{0}", selfHuMode == HuMode.ZIMO ? "自摸" : "吃胡");
            (detailWinMgr.Get("Tx_Score2") as LGuiText).Text = string.Format("+{0}倍", resultInfo.totalFan);
            (detailWinMgr.Get("Tx_Score3") as LGuiImageNum).Text = string.Format("+{0}", resultInfo.totalScore);
            (detailWinMgr.Get("Tx_Score4") as LGuiText).Text = "对家";
            LGuiBase detail = detailWinMgr.Get(VItemName);
            ScrollView.AddVarItem(detail, detail.SizeDelta);
        }
        else
        {
            LGuiRootMgr detailLoseMgr = LGuiGlobal.Mgr.CreateModule(content, VItemName, 0, SortingLayerName);
            (detailLoseMgr.Get("Tx_Score1") as LGuiText).Text = string.Format("对家{0}", selfHuMode == HuMode.DIANPAO ? "吃胡" : "自摸");
            (detailLoseMgr.Get("Tx_Score2") as LGuiText).Text = string.Format("{0}倍", resultInfo.totalFan);
            (detailLoseMgr.Get("Tx_Score3") as LGuiImageNum).Text = string.Format("{0}", resultInfo.totalScore);
            (detailLoseMgr.Get("Tx_Score4") as LGuiText).Text = "本家";
            LGuiBase detail = detailLoseMgr.Get(VItemName);
            ScrollView.AddVarItem(detail, detail.SizeDelta);
        }
    }

    /// <summary>
    /// Builds the fan breakdown. Each fan pattern appends its name and "+score", and the scores are
    /// summed. The guohu scores are summed into a multiplier. For example, fans of 2 and 3 give a
    /// total of 5, and guohu scores of 1 and 1 give 2, so "X2" is appended and the total becomes
    /// 10.
    /// </summary>
    public void DrawDescriptions(WinData winData, bool isSelf)
    {
        LGuiText huPaiXinxi = mgr.Get("Title_02") as LGuiText;
        // With no detail, the text is cleared, and on a non-win the Title is hidden as well.
        if (winData.detail == null)
        {
            huPaiXinxi.Text = "";
            if (settleType != SettleType.WIN)
            {
                mgr.Get("Title").gameObject.SetActive(false);
            }
        }
        else
        {
            huPaiXinxi.gameObject.SetActive(true);
            int totalScore = 0;
            int guoHuCount = 0;
            string guohu = "";
            string tempstring = "";
            string strFanPattern = "";
            for (int i = 0; i < winData.detail.fanPatterns.Count; i++)
            {
                if (i == 0)
                {
                    strFanPattern = winData.detail.fanPatterns[i].fan;
                }
                totalScore += winData.detail.fanPatterns[i].score;
                tempstring = StringUtils.GetPathString(tempstring, winData.detail.fanPatterns[i].fan, "+", winData.detail.fanPatterns[i].score.ToString(), " ");
            }
            for (int i = 0; i < winData.detail.guohuPatterns.Count; i++)
            {
                guoHuCount += winData.detail.guohuPatterns[i].score;
                // Only the last guohu pattern's name is kept for the multiplier text.
                guohu = winData.detail.guohuPatterns[i].fan;
            }
            // A multiplier of 0 or 1 is ignored, so it neither appears in the text nor changes the
            // total.
            if (guoHuCount > 1)
            {
                tempstring = StringUtils.GetPathString(tempstring, guohu, "X", guoHuCount.ToString(), " ");
                totalScore *= guoHuCount;
            }

            // Only non-win layouts show the title line, and they use the absolute total; a total
            // of -10 reads as 10.
            if (settleType != SettleType.WIN)
            {
                (mgr.Get("Title") as LGuiText).Text = StringUtils.GetPathString(isSelf ? "本家" : "对家", IsZimo(winData.winMode) ? "自摸" : "吃胡", "  ", strFanPattern, " 共" + Mathf.Abs(totalScore) + "倍");
            }
            huPaiXinxi.Text = tempstring;
        }
    }

    /// <summary>
    /// Every winMode except 1, 3, 13, -1 and -4 counts as zimo. For example, 2 returns true and 13
    /// returns false.
    /// </summary>
    private bool IsZimo(int winMode)
    {
        return winMode != 1
            && winMode != 3
            && winMode != 13
            && winMode != -1
            && winMode != -4;
    }

    #endregion

    #region mgrGameEndUI继承
    /// <summary>
    /// These base hooks do nothing here; the content is built in InitCustomUI and RefreshUI.
    /// </summary>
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
        // The mediator is registered under its own type name with this panel as its view.
        AddMediator(new UIErrenGameEndMediator(typeof(UIErrenGameEndMediator).Name, this));
    }

    public void RegisterChildModule()
    {
        // Passes this panel's game object, its manager and Name to CreateUIModule under the given
        // module name string.
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenEndMediatorName", mgr.gameObject, mgr, Name);    
    }
    #endregion
}
