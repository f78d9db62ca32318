/*
 * Draws one fragment-exchange page: a fragment counter against the required amount, icons for what
 * the fragments exchange into, an exchange-limit label and an exchange button. InitHandler stores
 * the settings from ActivityShuiPianPage, looks up widgets, and builds the static icons once.
 * RefreshHandler applies a TaskPieceCompleteDetail to update the counter and picks the active or
 * gray button by pieceStatus. The active button posts a consume_piece request, while the gray
 * button shows a short tip.
 */
using DG.Tweening;
using LGui;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityShuiPianPageHandler : UIHandlerBase
{    
    private LGuiText title;                                   
    private LGuiBase iconParent;                              
    private LGuiBase btnGet;
    private LGuiImageNum btnGetText;
    private LGuiBase btnGetGray;
    private LGuiImageNum btnGetGrayText;
    private LGuiText Tx_Limit;
    /// <summary>
    /// Set in InitHandler after InitComponent and before RefreshPanelAboutStatic, which reads its
    /// progressMax and rewardContent.
    /// </summary>
    private KindIdData kindIdData;

    public int index = 0;               
    public int tabIndex;                
    public string nameSufix = "";       
    private bool isCloseWhenReceive = false;//领取之后是否直接关掉当前界面

    public class ActivityShuiPianPage
    {
        public LGuiRootMgr aAchieveMgr;
        public KindIdData kindId;
        public string IconName;
        public string redPointSystemName;

        public string nameSufix;
        public int index;
        public int tabIndex;
        public bool _isCloseWhenReceive;
    }

    private LGuiRootMgr achieveMgr;                           //实体化的模块  
    public string iconName;
    public string redpointSystemName;
    /// <summary>
    /// Fragment counter module created by RefreshPanelAboutStatic. RefreshHandler writes the
    /// current progress into it when it exists.
    /// </summary>
    private LGuiRootMgr icon;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);

        ActivityShuiPianPage activtySubTask = arg as ActivityShuiPianPage;

        isCloseWhenReceive = activtySubTask._isCloseWhenReceive;
        tabIndex = activtySubTask.tabIndex;
        nameSufix = activtySubTask.nameSufix + "_" + activtySubTask.index;
        iconName = activtySubTask.IconName;
        redpointSystemName = activtySubTask.redPointSystemName;//红点系统

        // Makes the object name unique per page. The same name is passed to RedPointManager on
        // each refresh.
        gameObject.name += nameSufix;

        InitComponent(lGuiRootMgr);

        // Must be assigned before RefreshPanelAboutStatic, which reads it to build the counter and
        // reward icons.
        this.kindIdData = activtySubTask.kindId;
        RefreshPanelAboutStatic();
    }

    private void InitComponent(LGuiRootMgr aAchieveMgr)
    {
        this.achieveMgr = aAchieveMgr;
        this.iconParent = achieveMgr.Get("icon_put_here");
        achieveMgr.Get("Shuipian_di").SetRaycastTarget(true);
        this.btnGet = achieveMgr.Get("btn_get");
        this.btnGetText = achieveMgr.Get("text_1") as LGuiImageNum;
        this.btnGetGray = achieveMgr.Get("btn_get_gray");
        this.btnGetGrayText = achieveMgr.Get("text_2") as LGuiImageNum;
        this.Tx_Limit = achieveMgr.Get("Tx_Limit") as LGuiText;
        // The label starts at 0 of 1 exchanges until a refresh reports otherwise.
        this.Tx_Limit.Text = "兑换限制次数" + "0" + "/" + "1";
    }

    private void RefreshPanelAboutStatic()
    {
        icon = LGuiGlobal.Mgr.CreateModule(achieveMgr.Get("ShuipianIconContent"), "Shuipian_Icon");
        LGuiText number_1 = icon.Get("Shuipian_num_01") as LGuiText;
        LGuiImage image = icon.Get("Shuipian_image") as LGuiImage;        //修改为碎片的图片
        image.ImageName = "Commond_Icons_suipian";

        LGuiText number_2 = icon.Get("Shuipian_num_02") as LGuiText;

        // The counter starts at 0. RefreshHandler later overwrites this same Shuipian_num_01 text
        // with the task's progress.
        number_1.Text = 0.ToString(); //已领取的碎片数
        number_2.Text = "/" + kindIdData.progressMax.ToString(); //所需的碎片数

        //右侧的碎片合成物显示
        List<RewardDetail> rewardDetails = kindIdData.rewardContent;
        // Builds one icon per reward from the iconName template. The label joins count and unit,
        // so count 3 with unit "个" reads "x3个".
        for (int i = 0; i < rewardDetails.Count; i++)
        {
            // This local shadows the field icon, so the field keeps pointing at the fragment
            // counter module.
            LGuiRootMgr icon = LGuiGlobal.Mgr.CreateModule(iconParent, iconName);

            LGuiImage image1 = icon.Get("Gift_image") as LGuiImage;
            image1.ImageName = rewardDetails[i].picUrl;               //商品的图片Url

            LGuiText number = icon.Get("Achieve_num") as LGuiText;
            number.Text = "x" + rewardDetails[i].count + rewardDetails[i].unit;
        }
    }

    public class ActivityShuiPianPageRefreshData
    {
        public TaskPieceCompleteDetail task;
        public bool isShowHand;
        public int tabIndex;
    }

    /// <summary>
    /// Expects an ActivityShuiPianPageRefreshData. pieceStatus 0 means exchangeable, -1 means not
    /// enough fragments, and any other value means the exchange has already been used.
    /// </summary>
    public override void RefreshHandler(object data)
    {
        ActivityShuiPianPageRefreshData rData = data as ActivityShuiPianPageRefreshData;

        TaskPieceCompleteDetail task = rData.task;

        bool isShowHand = rData.isShowHand;

        int switchTab = rData.tabIndex;

        //红点
        Singleton<RedPointManager>.instance.SetNodeUI(redpointSystemName, gameObject.name, btnGet, RedPointType.redPoint);

        // Only the counter update sits under this check. The button logic below runs either way.
        if (icon != null)
           (icon.Get("Shuipian_num_01") as LGuiText).Text = task.progress.ToString();

            // Only the exchangeable branch assigns this. It is the target passed to the hand
            // pointer.
            LGuiBase nodeUI = null;

            if (task.pieceStatus == 0) //当前任务完成
             {
                this.Tx_Limit.Text = "兑换限制次数" + "0" + "/" + "1";
                this.btnGet.gameObject.SetActive(true);   //显示领取按钮
                this.btnGetGray.gameObject.SetActive(false); //隐藏置灰按钮

                btnGetText.Text = "去兑换";

                // Binds the kind id as the click argument, which OnBtnGetReward casts back to int.
                btnGet.AddOnClick(OnBtnGetReward, task.kindId, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

                nodeUI = btnGet;
            }
            else if (task.pieceStatus == -1) //碎片不足
            {
                 this.Tx_Limit.Text = "兑换限制次数" + "0" + "/" + "1";
                this.btnGet.gameObject.SetActive(false);   //隐藏领取按钮
                this.btnGetGray.gameObject.SetActive(true); //显示置灰按钮

                // The gray button's argument is the tip text that OnBtnGrayGet displays, here "not
                // enough fragments".
                this.btnGetGray.AddOnClick(OnBtnGrayGet, "碎片不足", BtnAnimType.Scale, ClickType.Open,SoundName.clickInterface);

                btnGetGrayText.Text = "兑换";
            }
            else    //当前碎片任务已经领取过了
            {
                // Any other status counts as the single allowed exchange being spent, so the label
                // shows 1/1 and the tip says the limit is reached.
                this.Tx_Limit.Text = "兑换限制次数" + "1" + "/" + "1";
                this.btnGet.gameObject.SetActive(false);   //隐藏领取按钮

                this.btnGetGray.AddOnClick(OnBtnGrayGet, "次数已满", BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                this.btnGetGray.gameObject.SetActive(true); //显示置灰按钮
                btnGetGrayText.Text = "兑换";

            }


            // The hand pointer tweens only when requested, when this page's tabIndex equals the
            // tab being refreshed, and when the task status is 0.
            if (isShowHand && tabIndex == switchTab)
            {
                if (task.status == 0)
                {
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(nodeUI, "UI",
                      UIHandManager.HandPriority.Center, 804, Vector3.zero);
                }
            }
    }

    private void OnBtnGrayGet(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string text = (string)Arguments;
        // Shows the bound text in a UITipsLoadingPanel with its timer set to 1.
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { text = text, timer = 1f });
    }

    /// <summary>
    /// Builds a consume_piece request for the bound kind id. It sends a BI report carrying that id,
    /// then posts the request as a HallActivityCliCmd notification.
    /// </summary>
    private void OnBtnGetReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        PieceRequestArg pieceRequestArg = new PieceRequestArg();
        pieceRequestArg.targetId = (int)Arguments;
        pieceRequestArg.action = "consume_piece";

        MonoSingleton<TalnotiaSDK>.Instance.BIReport(20350.ToString(), new List<string>() { pieceRequestArg.targetId.ToString() });

        ApplicationFacade.Instance.SendNotification("HallActivityCliCmd", pieceRequestArg);

    }

}
