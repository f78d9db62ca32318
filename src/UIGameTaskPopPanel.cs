/*
 * Drives a small task tip card created under the TopLeft node of the root passed to OnCreate.
 * OnCreate builds the card module, caches its texts and images, places it and hides it. ShowPop
 * fills the in-progress view (description, progress, reward amount) and reveals the card.
 * ChangePop switches the card to the completed view and binds a tap on the background to claim the
 * reward. That tap forwards the TaskGetRewardData prepared in ChangePop to OnBtnGetCall and hides
 * the card. OnCreate has to run first, because the other members use the fields it caches.
 */
using System;
using UnityEngine;
using LGui;
using DG.Tweening;

public class UIGameTaskPopPanel : ModuleUI
{

    #region 成员

    public const string UIGameTaskPopMediatorName = "UIGameTaskPopMediatorName";

    //公共
    LGuiRootMgr tipsMgr;

    //描述
    LGuiText tips_Des;
    //进度
    LGuiText tips_Progress;
    //奖励图片
    LGuiImage tips_GiftImg;
    //奖励数值
    LGuiText tips_GiftText;
    //已获得奖励
    LGuiBase tips_GetText;
    //白板
    LGuiBase tips_di;

    //获得奖励界面
    LGuiText tip_getPanel;
    //已获得装饰图片
    LGuiImage tips_GiftImg2;
    //已获得装饰文本
    LGuiText tips_GiftText2;
    #endregion

    /// <summary>
    /// The owner sets this to receive the claim. If it is null, a tap still closes the card, but
    /// nothing is claimed.
    /// </summary>
    public Action<TaskGetRewardData> OnBtnGetCall;

    #region 创建销毁回调

    /// <summary>
    /// 这个模块创建时 你可以做一些初始化的动作
    /// </summary>
    /// <param name="arg"></param>
    public override void OnCreate(object arg)
    {
        LGuiRootMgr libraryMgr = arg as LGuiRootMgr;
        var TopLeftNode = libraryMgr.Get("TopLeft");
        tipsMgr = LGuiGlobal.Mgr.CreateModule(TopLeftNode, "M_Tips_Renwu", 0, libraryMgr.mSortingLayerName);
        tips_Des = tipsMgr.Get("Renwu_text01") as LGuiText;

        tips_Progress = tipsMgr.Get("Renwu_text02") as LGuiText;
        tips_GiftImg = tipsMgr.Get("Renwu_Gift_1") as LGuiImage;
        tips_GiftText = tipsMgr.Get("Money_Num") as LGuiText;
        tips_GetText = tipsMgr.Get("Renwu_text03");
        tips_di = tipsMgr.Get("di");
        tips_GiftImg.ImageName = "Commond_jinbi_1";

        //成功部分
        tip_getPanel = tipsMgr.Get("Got_Money_Num") as LGuiText;
        tips_GiftText2 = tipsMgr.Get("Gettext") as LGuiText;
        tips_GiftImg2 = tipsMgr.Get("Renwu_Gift_2") as LGuiImage;
        tips_GiftImg2.ImageName = "Commond_jinbi_1";


        // The card sits at a fixed offset from the TopLeft node and stays hidden until ShowPop.
        tipsMgr.GetComponent<RectTransform>().anchoredPosition = new Vector2(520, -230);
        tipsMgr.gameObject.SetActive(false);
    }

    public void ShowPop(ShowGameTaskArg arg)
    {
        // Acts only for unfinished tasks. A completed arg is ignored here and must go through
        // ChangePop instead.
        if (!arg.isComplete)
        {
            tip_getPanel.gameObject.SetActive(false);
            tips_Des.gameObject.SetActive(true);
            tips_Progress.gameObject.SetActive(true);
            tips_Des.Text = arg.kindIdData.desc;
            // Task type 6 shows no progress text. Other types show current over max, e.g. progress
            // 3 with max 10 gives "3/10".
            if (arg.kindIdData.taskType == 6)
            {
                tips_Progress.Text = "";
            }
            else
            {
                tips_Progress.Text = arg.taskDetail.progress + "/" + arg.kindIdData.progressMax;
            }
            tips_GiftText.gameObject.SetActive(true);
            tips_GiftText.Text = "x" + arg.kindIdData.rewardCount;
            tips_GetText.gameObject.SetActive(false);
            tipsMgr.gameObject.SetActive(true);
            // Passes a null callback and no argument, unlike ChangePop, which binds OnBtnGetReward
            // with the claim data.
            tips_di.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        }
    }

    public void ChangePop(ShowGameTaskArg arg)
    {
        // Only completed tasks change the card. ChangePop does not activate the card, so it is
        // visible only if ShowPop revealed it earlier.
        if (arg.isComplete)
        {
            tip_getPanel.gameObject.SetActive(true);
            tips_Des.gameObject.SetActive(false);
            tips_Progress.gameObject.SetActive(false);
            tips_GiftText.gameObject.SetActive(false);
            tips_GetText.gameObject.SetActive(true);
            tips_GiftText2.Text = "奖励：";
            tip_getPanel.Text = arg.kindIdData.rewardCount.ToString();

            TaskGetRewardData getRewardData = new TaskGetRewardData();
            getRewardData.taskId = arg.taskDetail.taskId;
            getRewardData.kindId = arg.taskDetail.kindId;
            getRewardData.action = "getreward";

            // The claim data is bound as the tap's argument, so OnBtnGetReward receives exactly
            // this object.
            tips_di.AddOnClick(OnBtnGetReward, getRewardData, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
    }

    public void ClosePop()
    {
        tipsMgr.gameObject.SetActive(false);
    }

    protected void OnBtnGetReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        TaskGetRewardData getRewardData = Arguments as TaskGetRewardData;
        // The argument is the object bound in ChangePop, so the callback gets that task's taskId
        // and kindId.
        OnBtnGetCall?.Invoke(getRewardData);
        ClosePop();
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    //注册中介
    protected override void RegisterMediator()
    {
        AddMediator(new UIGameTaskPopMediator(UIGameTaskPopMediatorName, this));
    }

    #endregion


}
