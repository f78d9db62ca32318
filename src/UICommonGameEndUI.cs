/*
 * Builds and fills the four-seat round-end settlement panel. InitCustomUI looks up named widgets,
 * binds their click handlers, hides the arrows and detail view, and plays the entry animation.
 * RefreshUI then creates a win or lose sub-module under each result entry's Player0N slot and
 * fills in score, multiplier, tags, title, avatar and head icon. DrawTiles, DrawDescriptions and
 * DrawDetail are public and are called separately to draw the winning hand, the title and pattern
 * lines, and the scrollable list inside the hidden "More" view. Arrow clicks only forward a
 * direction through OnBtnArrowClickCall, and the mediator added in RegisterMediator decides what
 * happens next.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;

public class UICommonGameEndUI : UIBaseGameEndUI
{
    public const string Name = "UICommonGameEndUI";
    LGuiBase arrowLeft;
    LGuiBase arrowRight;
    LGuiBase btn_brb;
    LGuiBase Change_End;
    LGuiBase detailView;    //更多详情
    LGuiBase vbtnBg;
    LGuiBase winArrow;

    /// <summary>
    /// Receives true for the right arrow and false for the left; both arrows start hidden and
    /// appear only after ShowArrow(true).
    /// </summary>
    public Action<bool> OnBtnArrowClickCall;
    public LGuiBase laizi_libao;

    protected override void InitUIModuleName()
    {
        uiModuleName = "EndNew_SiRen";

    }

    protected override void InitCustomUI()
    {
        btn_brb = mgr.Get("btn_brb");
        // btn_brb and Change_End are both bound to the same change-opponent handler, so either
        // widget triggers the same flow.
        btn_brb.AddOnClick(OnBtnChangeOpponentClick, null, BtnAnimType.ColorBlack);
        arrowLeft = mgr.Get("Arrow_left");
        arrowRight = mgr.Get("Arrow_right");
        // The bool given as the click argument is what OnArrowClick casts back to tell the two
        // arrows apart.
        arrowLeft.AddOnClick(OnArrowClick, false, BtnAnimType.ColorYellow);
        arrowRight.AddOnClick(OnArrowClick, true, BtnAnimType.ColorYellow);
        Change_End = mgr.Get("Change_End");
        Change_End.AddOnClick(OnBtnChangeOpponentClick, null, BtnAnimType.ColorBlack);
        detailView = mgr.Get("More");
        // The detail view starts hidden; only the Result_more button on the local seat 1 row
        // toggles it, and a click on the background closes it.
        detailView.gameObject.SetActive(false);
        vbtnBg = mgr.Get("BG");
        vbtnBg.AddOnClick(OnBackGroundClick, null, BtnAnimType.None);
        winArrow = mgr.Get("Arrow");
        laizi_libao = mgr.Get("laizi_libao");
        laizi_libao.AddOnClick(OnlaiziGiftBagClick, null, BtnAnimType.None);
        ShowArrow(false);
        // The entry animation name is resolved through PlatFormAnimMap before it is registered,
        // then played at once with no completion callback.
        AddShowAnim(mgr.GetComponent<Animation>(), GameConstDataMgr.PlatFormAnimMap("End_In_new"));
        PlayShowAnim(null);
    }

    public void ShowArrow(bool isShow)
    {
        arrowLeft.gameObject.SetActive(isShow);
        arrowRight.gameObject.SetActive(isShow);
    }

    void OnArrowClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is always the bool bound in InitCustomUI, so the unboxing cast here relies on
        // that binding.
        var isRight = (bool)Arguments;
        OnBtnArrowClickCall?.Invoke(isRight);
    }

    void OnShowMoreInfoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (detailView != null)
        {
            // Flips visibility, so a second click on Result_more hides the view again.
            detailView.gameObject.SetActive(!detailView.gameObject.activeSelf);
        }
    }

    void OnBackGroundClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (detailView != null)
        {
            detailView.gameObject.SetActive(false);
        }
    }

    void OnlaiziGiftBagClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Opens the gift panel with DestorySameLayer, replacing whatever UI already sits on that
        // layer.
        ApplicationFacade.Instance.CreateUIHandle("UIRuYiPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
    }

    public void RefreshUI(RoundResultData roundResultData, List<PlayerData> playerDatas, GameTableData gameTableData, bool isShowWinType)
    {
        // Any missing input, or a table without win data, logs an error and leaves the panel
        // unfilled, including the sound and the tiles.
        if (roundResultData == null || playerDatas == null || gameTableData == null)
        {
            Debug.LogError("EndUI input params == null");
            return;
        }

        WinData tableWindata = gameTableData.tableWinData;

        if (tableWindata == null)
        {
            Debug.LogError("EndUI winData == null");
            return;
        }

        int maxFan = gameTableData.max_fan;
        // settleType from the base class picks the sound: the failed sound only for LOSE, the win
        // sound otherwise.
        MonoSingleton<SoundManager>.Instance.PlaySound(settleType == SettleType.LOSE ? SoundName.end_game_failed : SoundName.end_game_win);
        List<ResultInfo> resultInfos = roundResultData.infos;
        DrawTiles(tableWindata.tilesInfoData, gameTableData.Laizi);

        for (int i = 0; i < resultInfos.Count; i++)
        {
            int localSeatId = resultInfos[i].localSeatId;
            // Slots are named Player0 plus the local seat id, so local seat 1 fills Player01; a
            // totalScore of 0 passes the >= 0 test and gets the win layout.
            LGuiRootMgr subMgr = LGuiGlobal.Mgr.CreateModule
                (mgr.Get(string.Format("Player0{0}", localSeatId)),
                 resultInfos[i].totalScore >= 0 ? "M_End_Siren_Win" : "M_End_Siren_Lose",
                 0,
                 SortingLayerName);
            var nameTxt = subMgr.Get("01_text") as LGuiText;
            nameTxt.Text = GetSeatName(localSeatId);
            LGuiBase more = subMgr.Get("Result_more");
            // Only the viewer's own row can open details; in play mode dazhong the button shows
            // only when a bird result exists with hasBird set.
            if (resultInfos[i].localSeatId == 1)
            {
                more.gameObject.SetActive(roundResultData.playMode != "dazhong" || (tableWindata.birdResultData != null && tableWindata.birdResultData.hasBird));
                more.AddOnClick(OnShowMoreInfoClick, null, BtnAnimType.None);
            }
            else
            {
                more.gameObject.SetActive(false);
            }

            // A zero score shows the Zero mark, hides the multiplier and score number, and
            // overrides the Result_more visibility chosen above.
            if (resultInfos[i].totalScore == 0)
            {
                subMgr.Get("Zero").gameObject.SetActive(true);
                subMgr.Get("BeiResult").gameObject.SetActive(false);
                subMgr.Get("ScoreResult_01_Num").gameObject.SetActive(false);
                if (resultInfos[i].localSeatId == 1)
                {
                    more.gameObject.SetActive(false);
                }
            }
            else
            {
                (subMgr.Get("BeiResult") as LGuiText).Text = string.Format("共{0}{1}倍", (resultInfos[i].totalScore > 0 ? "赢" : "输"), Mathf.Abs(resultInfos[i].totalFan));
                LGuiImageNum scorNum = subMgr.Get("ScoreResult_01_Num") as LGuiImageNum;
                // Positive scores get the win digit style and a plus sign, so 12 becomes "+12";
                // negative scores keep their own minus sign, so -5 stays "-5". Only this losing
                // branch can show the Broke mark.
                if (resultInfos[i].totalScore > 0)
                {
                    scorNum.Style = "Tx_jssl_";
                    scorNum.Text = string.Format("+{0}", resultInfos[i].totalScore);
                }
                else
                {
                    scorNum.Style = "Tx_jsshibai_";
                    scorNum.Text = resultInfos[i].totalScore.ToString();
                    subMgr.Get("Broke").gameObject.SetActive(resultInfos[i].bankrupt);
                }

            }

            // Win and lose status is matched by the server seatId, while the slot name and arrow
            // placement use localSeatId.
            bool isWinFlag = IsWin(resultInfos[i].seatId, tableWindata);
            bool isLoseFlag = IsLose(resultInfos[i].seatId, tableWindata);
            // isChiHu depends only on the table's winMode and play mode, so it is the same for
            // every row.
            bool isChiHu = !IsZimo(tableWindata.winMode, roundResultData.playMode);
            DrawTagsAndArrow(subMgr, resultInfos[i], maxFan, localSeatId, isWinFlag, isLoseFlag, isChiHu);

            var title_01 = subMgr.Get("Result_01_1") as LGuiText;
            var title_02 = subMgr.Get("Result_01_2") as LGuiText;
            // Titles appear only on the local seat 1 row when isShowWinType is set; every other
            // row hides both title texts.
            if (localSeatId == 1 && isShowWinType)
            {
                if (isWinFlag)
                    title_01.Text = isChiHu ? "吃胡" : "自摸";
                else if (isLoseFlag)
                    title_01.Text = isChiHu ? "点炮" : "自摸";
                else
                    title_01.Text = isChiHu ? "吃胡" : "自摸";

                if (title_02 != null)
                {
                    var fanTxt = resultInfos[i].totalFan.ToString() + "倍";
                    // A plus sign is added only when this row is the table's recorded winning seat
                    // and its totalFan is positive, e.g. 4 becomes "+4倍".
                    title_02.Text = tableWindata.seatId == resultInfos[i].seatId && resultInfos[i].totalFan > 0 ? "+" + fanTxt : fanTxt;
                }
            }
            else
            {
                title_01.gameObject.SetActive(false);
                title_02.gameObject.SetActive(false);
            }

            LGuiImage spine = subMgr.Get("Player_image") as LGuiImage;
            LGuiImage headIcon = subMgr.Get("Player_HeadIcon") as LGuiImage;
            // Result entries are matched to player data by userId, and the loop stops at the first
            // match.
            for (int j = 0; j < playerDatas.Count; j++)
            {
                if (playerDatas[j].userId == resultInfos[i].userId)
                {
                    var spineTxt = subMgr.Get("Player_01_name") as LGuiText;
                    spineTxt.Text = GameUtility.FilterChar(playerDatas[j].name);
                    var avatar = playerDatas[j].avatar;
                    // With no avatar items the loop breaks here, before the head icon request, so
                    // that row gets neither a role image nor a head icon.
                    if (avatar == null || avatar.Count <= 0)
                    {
                        break;
                    }
                    // Only the first avatar item is used; it is looked up under "item:" plus its
                    // kind id, and losing rows get the "_shibai" variant of roleUrl.
                    string _itemKindId = "item:" + avatar[0].itemKindId;
                    AvatarConfig _avatarConfig = null;
                    if (GameConstDataMgr.avatarConfig.ContainsKey(_itemKindId))
                    {
                        _avatarConfig = GameConstDataMgr.avatarConfig[_itemKindId];
                    }
                    if (_avatarConfig != null)
                    {
                        spine.ImageName = resultInfos[i].totalScore < 0 ? _avatarConfig.roleUrl + "_shibai" : _avatarConfig.roleUrl;
                    }
                    // The icon arrives in a callback; a null texture or a missing headIcon widget
                    // only logs a warning.
                    Singleton<GameTableMgr>.instance.LoadIcon(playerDatas[j].pic, (texture) =>
                    {
                        if (texture != null && headIcon != null)
                        {
                            headIcon.Texture = texture;
                        }
                        else
                        {
                            Debug.LogWarning("load pic fail:" + playerDatas[j].pic);
                        }
                    });
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets one row's badges: the banker mark for seatId 0, a chi-hu, self-draw or discard-in tag,
    /// and the full-score and contract-all badges. It also moves the shared win arrow; index is the
    /// local seat id used to find the slot.
    /// </summary>
    void DrawTagsAndArrow(LGuiRootMgr subMgr, ResultInfo resultInfo, int maxFan, int index,
        bool isWinFlag, bool isLoseFlag, bool isChiHu)
    {
        subMgr.Get("zhuang").gameObject.SetActive(resultInfo.seatId == 0);
        LGuiImage tagPicture = subMgr.Get("icon_01") as LGuiImage;
        if (isWinFlag)
        {
            tagPicture.ImageName = isChiHu ? "js_icon_chihu" : "js_icon_zimo";
            Vector3 pos = winArrow.transform.localPosition;
            // The arrow keeps its y and takes the slot's x plus 20; with several winners, the last
            // row processed decides its position.
            winArrow.transform.localPosition = new Vector2(mgr.Get(string.Format("Player0{0}", index)).transform.localPosition.x + 20, pos.y);
        }
        else if (isLoseFlag && resultInfo.totalFan < 0)
        {
            // A losing row gets the discard-in tag only when its totalFan is negative and the win
            // was not self-drawn; on a self-draw the tag is hidden.
            if (isChiHu)
                tagPicture.ImageName = "js_icon_dianpao";
            else
                tagPicture.gameObject.SetActive(false);
        }
        else
        {
            tagPicture.gameObject.SetActive(false);
        }

        // The badge needs totalFan strictly above a positive maxFan, so a maxFan of 0 turns it
        // off; with maxFan 8, a totalFan of 8 shows nothing and 9 shows it.
        if (resultInfo.totalFan > maxFan && maxFan > 0)
        {
            subMgr.Get("icon_01_1").gameObject.SetActive(true);//满分标签
        }
        else
        {
            subMgr.Get("icon_01_1").gameObject.SetActive(false);//满分标签
        }

        if (resultInfo.isContractAll)
        {
            subMgr.Get("icon_01_2").gameObject.SetActive(true);//包赔标签
        }
        else
        {
            subMgr.Get("icon_01_2").gameObject.SetActive(false);//包赔标签
        }
    }

    public void DrawTiles(TilesInfoData tilesInfoData, List<int> laiziTiles)
    {
        // The hand is drawn under the Paixing widget with fixed layout values, and laizi tiles are
        // passed through for GameUtility to mark.
        GameUtility.DrawTiles(tilesInfoData, laiziTiles,
         new TileDrawData(
             mgr.Get("Paixing").transform,
             1f,
             GameConstDef.MjSize.x * 1050f,
             900f,
             10f,
             -385f,
             new Vector3(0, -10, -50),
             Vector3.zero,
             new Vector3(0, -10, -50),
             new Vector3(40, 0, 0),
             new Vector3(0, -10, -50),
             new Vector3(40, 0, 0),
             new Vector3(0, 10, -70),
             new Vector3(0, -10, -50),
             new Vector3(40, 0, 0)),
         isRandomized: false,
         repeatReverse: true);
    }

    /// <summary>
    /// 牌型描述
    /// </summary>
    /// <param name="winData"></param>
    /// <param name="localSeatId"></param>
    public void DrawDescriptions(WinData winData, int localSeatId)
    {
        // Header text combines seat name, win type, the first pattern's name and the overall
        // multiplier; the second line lists every pattern with its operator and score.
        LGuiText header = mgr.Get("Title") as LGuiText;
        LGuiText descriptionText = mgr.Get("Title_02") as LGuiText;

        // Without detail data, both lines are blanked rather than left showing an earlier round's
        // text.
        if (winData.detail == null)
        {
            header.Text = "";
            descriptionText.Text = "";
            return;
        }

        descriptionText.gameObject.SetActive(true);
        // Additive and multiplicative scores are kept apart; for patterns +2, X3, +1, addScore is
        // 3 and multipScore is 3, so the header shows 共9倍. Math.Abs keeps the shown total
        // positive.
        int addScore = 0;
        int multipScore = 1;
        string descript = "";
        string fanInfo = "";
        //1.获取winData Infos数据；
        for (int i = 0; i < winData.detail.fanPatterns.Count; i++)
        {
            // Only the first pattern's name goes into the header; the full list goes to fanInfo.
            if (i == 0)
            {
                descript = winData.detail.fanPatterns[i].fan;
            }

            string doChar;
            if (winData.detail.fanPatterns[i].isMultip)
            {
                multipScore *= winData.detail.fanPatterns[i].score;
                doChar = "X";
            }
            else
            {
                addScore += winData.detail.fanPatterns[i].score;
                doChar = "+";
            }

            // Each pattern's name, operator and score are passed to StringUtils.GetPathString
            // together with the text built so far, with a space as the last argument.
            fanInfo
                = StringUtils.GetPathString(
                    fanInfo,
                    winData.detail.fanPatterns[i].fan,
                    doChar,
                    winData.detail.fanPatterns[i].score.ToString(),
                    " ");
        }

        //2.拼接翻数和胡的牌型
        string result = StringUtils.GetPathString(
            GetSeatName(localSeatId),
            IsZimo(winData.winMode, winData.playMode) ? "自摸" : "吃胡",
                    "  ",
            descript,
            string.Format(" 共{0}倍", Math.Abs(addScore * multipScore)));

        header.Text = result;
        descriptionText.Text = fanInfo;
    }
    /// <summary>
    /// 牌型描述
    /// </summary>
    /// <param name="settlementDetailData"></param>
    /// <param name="preFix"></param>
    public void DrawDescriptions(SettlementDetailData settlementDetailData, string preFix = "")
    {
        LGuiText header = mgr.Get("Title") as LGuiText;
        LGuiText descriptionText = mgr.Get("Title_02") as LGuiText;

        if (settlementDetailData == null)
        {
            header.Text = "";
            descriptionText.Text = "";
            return;
        }
        // Unlike the WinData overload, the title comes ready-made from titleDesc, and no total is
        // computed here.
        header.Text = preFix + settlementDetailData.titleDesc;
        string fanInfo="";
        for (int i = 0; i < settlementDetailData.patternDatas.Count; i++)
        {
            string doChar = "+";
            if (settlementDetailData.patternDatas[i].isMultip)
            {
                doChar = "X";
            }
            fanInfo = StringUtils.GetPathString(fanInfo, settlementDetailData.patternDatas[i].fanName, doChar, settlementDetailData.patternDatas[i].score.ToString(), " ");
        }

        descriptionText.Text = fanInfo;
        descriptionText.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示更多详情
    /// </summary>
    public void DrawDetail(MoreUserDetailInfo detailInfo)
    {
        // A null argument returns before any change, so the previous detail content stays in
        // place.
        if (detailInfo == null) return;
        // Old rows are removed first. The view moves 150 units toward the camera only while its z
        // is above -150, so repeated calls shift it once: z 0 becomes -150 and stays there.
        detailView.DestroyChildren();

        //修改detailview层级
        if(detailView.transform.localPosition.z>-150.0f)
            detailView.transform.localPosition += new Vector3(0, 0, -150);
        // Null lists count as zero rows; the content height is 36 per row, so 2 hu entries and 1
        // gang entry give 108.
        int totalCount = (detailInfo.huInfos == null ? 0 : detailInfo.huInfos.Count)
            + (detailInfo.gangInfos == null ? 0 : detailInfo.gangInfos.Count)
            + (detailInfo.horseResultInfos == null ? 0 : detailInfo.horseResultInfos.Count)
            + (detailInfo.birdResultInfos == null ? 0 : detailInfo.birdResultInfos.Count);
        LGuiRootMgr curMgr = LGuiGlobal.Mgr.CreateModule(
         detailView, "M_jiesuan_xiangqing",
         0, SortingLayerName);
        LGuiScrollView scrollView = curMgr.Get("VarVScrollView") as LGuiScrollView;
        LGuiBase vContent = curMgr.Get("VContent");
        // The row prefab follows settleType: the win style for WIN, the failure style otherwise.
        string vItemUrl = settleType == SettleType.WIN ? "M_Score_xiangqing_sl_short" : "M_Score_xiangqing_shibai_short";
        vContent.CachedRectTransform.sizeDelta = new Vector2(vContent.CachedRectTransform.sizeDelta.x, 36 * totalCount);
        scrollView.ScrollVarInit(false, totalCount);
        if (detailInfo.huInfos != null)
        {
            for (int i = 0; i < detailInfo.huInfos.Count; i++)
            {
                // Hu and gang entries pass true for the last item of their own group; horse and
                // bird entries always pass false.
                CreateDetailModule(detailInfo.huInfos[i], i == (detailInfo.huInfos.Count - 1), vContent, scrollView, vItemUrl);
            }
        }

        if (detailInfo.gangInfos != null)
        {
            for (int i = 0; i < detailInfo.gangInfos.Count; i++)
            {

                CreateDetailModule(detailInfo.gangInfos[i], i == (detailInfo.gangInfos.Count - 1), vContent, scrollView, vItemUrl);
            }
        }

        if (detailInfo.horseResultInfos != null)
        {
            for (int i = 0; i < detailInfo.horseResultInfos.Count; i++)
            {
                CreateDetailModule(detailInfo.horseResultInfos[i], false, vContent, scrollView, vItemUrl);
            }
        }

        if (detailInfo.birdResultInfos != null)
        {
            for (int i = 0; i < detailInfo.birdResultInfos.Count; i++)
            {
                CreateDetailModule(detailInfo.birdResultInfos[i], false, vContent, scrollView, vItemUrl);
            }
        }

    }
    /// <summary>
    /// 显示吃胡结算详情
    /// </summary>
    /// <param name="settlementDetailData"></param>
    public void DrawDetail(SettlementDetailData settlementDetailData)
    {
        // Rows are counted across every group's detailItemList, skipping null lists, before the
        // content is sized at 36 per row.
        if (settlementDetailData == null || settlementDetailData.moreDetailDatas==null) return;
        detailView.DestroyChildren();

        //修改detailview层级
        if(detailView.transform.localPosition.z>-150.0f)
            detailView.transform.localPosition += new Vector3(0, 0, -150);
        int totalCount = 0;
        for(int i=0;i<settlementDetailData.moreDetailDatas.Count;i++)
        {
            if(settlementDetailData.moreDetailDatas[i].detailItemList!=null)
            {
                totalCount+= settlementDetailData.moreDetailDatas[i].detailItemList.Count;
            }
        }
        LGuiRootMgr curMgr = LGuiGlobal.Mgr.CreateModule(
         detailView, "M_jiesuan_xiangqing",
         0, SortingLayerName);
        LGuiScrollView scrollView = curMgr.Get("VarVScrollView") as LGuiScrollView;
        LGuiBase vContent = curMgr.Get("VContent");
        string vItemUrl = settleType == SettleType.WIN ? "M_Score_xiangqing_sl_short" : "M_Score_xiangqing_shibai_short";
        vContent.CachedRectTransform.sizeDelta = new Vector2(vContent.CachedRectTransform.sizeDelta.x, 36 * totalCount);
        scrollView.ScrollVarInit(false, totalCount);

        for (int i = 0; i < settlementDetailData.moreDetailDatas.Count; i++)
        {
            if (settlementDetailData.moreDetailDatas[i].detailItemList != null)
            {
                for (int j = 0; j < settlementDetailData.moreDetailDatas[i].detailItemList.Count; j++)
                {
                    // Within each group, only the last item is passed true for isNeedShowLine.
                    CreateDetailModule(settlementDetailData.moreDetailDatas[i].detailItemList[j], j == (settlementDetailData.moreDetailDatas[i].detailItemList.Count - 1), vContent, scrollView, vItemUrl);      
                }
            }
               
            
        }
    }

    void CreateDetailModule(MorePatterns info, bool isNeedShowLine, LGuiBase vContent, LGuiScrollView scrollview, string moduleName)
    {
        // A null entry is skipped, so it adds no row even though it was counted in the content
        // height.
        if (info == null || scrollview == null) return;
        LGuiRootMgr curMgr = LGuiGlobal.Mgr.CreateModule(vContent, moduleName, 0, SortingLayerName);
        (curMgr.Get("Tx_Score1") as LGuiText).Text = info.desc;
        (curMgr.Get("Tx_Score2") as LGuiText).Text = info.scoreDesc;
        // The row's root widget has the same name as its module, and its size is what the
        // variable-height scroll view records.
        LGuiBase module = curMgr.Get(moduleName);
        scrollview.AddVarItem(module, module.SizeDelta);
    }

    /// <summary>
    /// The listed winModes mean a win by discard and anything else counts as self-draw. winMode 3
    /// is a discard win in general but a self-draw in play mode huaibei, and 5 is a self-draw in
    /// both.
    /// </summary>
    bool IsZimo(int winMode, string playMode)
    {
        if (playMode == "huaibei")
        {
            switch (winMode)
            {
                case 1:
                case 13:
                case -1:
                case -4:
                    return false;
            }
            return true;
        }

        switch (winMode)
        {
            case 1:
            case 3:
            case 13:
            case -1:
            case -4:
                return false;
        }

        return true;
    }

    /// <summary>
    /// A linear scan of winSeats; null win data or a null list means not a winner.
    /// </summary>
    bool IsWin(int seat, WinData windata)
    {
        if (windata != null && windata.winSeats != null)
        {
            for (var i = 0; i < windata.winSeats.Count; i++)
            {
                if (windata.winSeats[i] == seat)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan over loseSeats.
    /// </summary>
    bool IsLose(int seat, WinData windata)
    {
        if (windata != null && windata.loseSeats != null)
        {
            for (var i = 0; i < windata.loseSeats.Count; i++)
            {
                if (windata.loseSeats[i] == seat)
                {
                    return true;
                }
            }
        }
        return false;
    }


    public  void RegisterChildModule()
    {
        // Both child modules are attached to this panel's root object and registered under this
        // panel's Name.
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenEndMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UILaiziSwitchMediatorName", mgr.gameObject, mgr, Name);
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
        // The mediator is created with this panel as its view component.
        AddMediator(new UICommonGameEndMediator("UICommonGameEndMediator", this));
    }
}
