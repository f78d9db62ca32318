/*
 * Builds and runs the 2v2 exchange-tile panel inside the parent's Center node. It holds three
 * teammate tile images, three own tile images, a countdown on the confirm label and the teammate
 * status text. The player's own picks arrive as a dictionary through RefreshSelfChoiceTiles. Once
 * exactly three tiles are picked, it sends a pre-exchange message with isSure false and keeps the
 * tiles in curSelectTiles for the mediator's confirm handler. isSelfSelect and isFriendSelect
 * decide what later refreshes and SetTime show. OnReset returns all of this state to its starting
 * values for the next round.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIUser2v2ChoicePanel : ModuleUI
{
    public const string UIUser2v2ChoiceMediatorName = "UIUser2v2ChoiceMediatorName";
    private LGuiText txLoading;
    private LGuiImageNum txComfirm;
    public LGuiBase btnChoice;
    private List<LGuiImage> selfTiles;
    private List<LGuiImage> friendTiles;
    public LGuiRootMgr choiceMgr;
    public Action OnConfirmBtnClickCall;
    public LGuiBase selfSureObj;
    public LGuiBase friendSureObj;
    public bool isSelfSelect;
    public bool isFriendSelect;
    private int mStartTime;

    public List<int> curSelectTiles;

    public override void OnCreate(object arg)
    {
        LGuiRootMgr parentRootMgr = arg as LGuiRootMgr;
        // Creates the module under the parent's Center node with the parent's sorting layer, so
        // the parent root must already contain Center.
        choiceMgr = LGuiGlobal.Mgr.CreateModule(parentRootMgr.Get("Center"), "M_playing_2v2xuanpai", 0, parentRootMgr.mSortingLayerName);
        myGameObj = choiceMgr.Get("M_playing_2v2xuanpai").gameObject;

        btnChoice = choiceMgr.Get("btn_queding");
        btnChoice.AddOnClick(OnBtnClick,null,BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        txLoading = choiceMgr.Get("Tx_Loding_1") as LGuiText;

        // This runs after txLoading is fetched, which is the only label it writes, and before
        // txComfirm is fetched. mStartTime is still 0 at this point.
        SetFriendConfirmState(false);
        txComfirm = choiceMgr.Get("Tx_queding") as LGuiImageNum;
        selfSureObj = choiceMgr.Get("xuanding2");
        selfSureObj.gameObject.SetActive(false);
        friendSureObj = choiceMgr.Get("xuanding");
        friendSureObj.gameObject.SetActive(false);
        friendTiles = new List<LGuiImage>();
        // Teammate slots are pai1_1 to pai1_3 and own slots are pai1_4 to pai1_6. For example, i =
        // 0 gives pai1_1 in this loop and pai1_4 in the next.
        for (int i = 0; i < 3; i++)
        {
            LGuiImage tile = choiceMgr.Get("pai1_" + (i + 1).ToString()) as LGuiImage;
            friendTiles.Add(tile);
        }

        selfTiles = new List<LGuiImage>();
        for (int i = 0; i < 3; i++)
        {
            LGuiImage tile = choiceMgr.Get("pai1_" + (i + 4).ToString()) as LGuiImage;
            selfTiles.Add(tile);
        }

        Show(false);
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
        if (isShow)
        {
            TransMgr.Instance.TransCompleted(EventConst.ShowUserChoice);
        }
        else
        {

            TransMgr.Instance.TransCompleted(EventConst.HideUserChoice);
        }
    }

    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnConfirmBtnClickCall != null)
            OnConfirmBtnClickCall();
    }

    /// <summary>
    /// mStartTime is kept so SetFriendConfirmState can redraw the teammate text with the current
    /// countdown between ticks.
    /// </summary>
    public void SetTime(int startTime)
    {
        mStartTime = startTime;
        txComfirm.Text = "确定（" + startTime + "）";
        if (!isFriendSelect)
        {
            txLoading.Text = "队友正在选牌中(" + startTime + ")";
        }
        else
        {
            txLoading.Text = "队友已选定(" + startTime + ")";
        }
    }

    public void ChangeBtnStatus(bool isCanClick)
    {
        btnChoice.enabled = isCanClick;
        btnChoice.SetGray(!isCanClick);
        // Two fixed colors, one for the clickable state and one for the disabled state, are
        // applied to the confirm label's LGuiImageNum.
        Color color = isCanClick ? new Color(0.6784314f, 0.33333334f, 0.09411765f) : new Color(0.5803922f, 0.5803922f, 0.5803922f);
        txComfirm.GetComponent<LGuiImageNum>().normalColor = color;
    }

    public void RefreshSelfChoiceTiles(Dictionary<MJItem, int> choiceData)
    {
        // After the own confirm, player picks no longer change the shown tiles or curSelectTiles.
        if (isSelfSelect)
            return;

        List<int> selectTiles = new List<int>();
        int selectTileCount = 0;
        // Only each key's mjV is used, in dictionary enumeration order; the int values are
        // ignored.
        foreach (var data in choiceData)
        {
            selectTiles.Add(data.Key.mjV);
            selectTileCount++;
        }
        RefreshUserTiles(selectTiles);

        // With 1 or 2 picks the extra slots are hidden and nothing is sent. With more than 3,
        // RefreshUserTiles leaves the slots unchanged and nothing is sent. curSelectTiles is
        // replaced only when exactly three are picked.
        if (selectTileCount == 3)
        {
            //选择预确定
            PreHSZTilesData preHSZTilesData = new PreHSZTilesData();
            preHSZTilesData.hszTiles = selectTiles;
            preHSZTilesData.isSure = false;
            ApplicationFacade.Instance.SendNotification(EventConst.Send_pre_huanPai, preHSZTilesData);
            curSelectTiles = selectTiles;
        }
    }

    public void PreSureChoiceTiles(PreHSZTilesData data, bool isSelf)
    {
        // Only the teammate's message changes the teammate loading text and mark.
        RefreshUserTiles(data.hszTiles, isSelf);
        if (!isSelf)
        {
            SetFriendConfirmState(data.isSure);
            friendSureObj.gameObject.SetActive(data.isSure);
        }
        TransMgr.Instance.TransCompleted(EventConst.PreSureHSZTiles);
    }

    public void RefreshRecommendTiles(UserChoiceRecommendTiles data)
    {
        if (data == null)
            return;

        //自己的牌
        if (data.selfHszTiles != null && data.selfHszTiles.Count == 3)
        {
            RefreshUserTiles(data.selfHszTiles);
            curSelectTiles = data.selfHszTiles;
        }

        //队友的牌
        if (data.friendHszTiles != null && data.friendHszTiles.Count == 3)
        {
            RefreshUserTiles(data.friendHszTiles, false);
            // A teammate recommendation resets the teammate to not confirmed and hides the
            // teammate mark.
            SetFriendConfirmState(false);
            friendSureObj.gameObject.SetActive(false);
        }
    }

    private void RefreshUserTiles(List<int> tiles, bool isSelf = true)
    {
        List<LGuiImage> userTiles = isSelf ? selfTiles : friendTiles;
        // A null list, or one longer than the slot row, changes nothing. Otherwise slot i shows
        // tiles[i] and the remaining slots are hidden; for example, two tiles fill slots 0 and 1
        // and hide slot 2.
        if (tiles != null && tiles.Count <= userTiles.Count)
        {
            for (int i = 0; i < userTiles.Count; i++)
            {
                if ((i + 1) <= tiles.Count)
                {
                    userTiles[i].gameObject.SetActive(true);
                    userTiles[i].ImageName = StringUtils.GetPathString("Rule", tiles[i].ToString());
                }
                else
                {
                    userTiles[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetFriendConfirmState(bool isConfirm)
    {
        if (!isConfirm)
        {
            txLoading.Text = StringUtils.GetPathString("队友正在选牌中", "(", mStartTime.ToString(), ")");
        }
        else
        {
            txLoading.Text = StringUtils.GetPathString("队友已选定", "(", mStartTime.ToString(), ")");
        }
        // SetTime reads isFriendSelect to choose the teammate text on the next tick.
        isFriendSelect = isConfirm;
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIUser2v2ChoiceMediator(UIUser2v2ChoiceMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
        btnChoice.gameObject.SetActive(true);
        selfSureObj.gameObject.SetActive(false);
        friendSureObj.gameObject.SetActive(false);
        ChangeBtnStatus(true);
        isSelfSelect = false;
        isFriendSelect = false;
        // Cleared so the next round starts with no stored choice. A three-tile pick or a
        // recommendation sets it again.
        curSelectTiles = null;
        mStartTime = 0;
    }
}
