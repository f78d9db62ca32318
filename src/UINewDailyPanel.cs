/*
 * Displays the daily login reward track: reward dots placed along a slider, an arrow at the
 * player's accumulated login days, reward icons and counts, and either a claim button or a
 * disabled button with a start-game shortcut. The panel never contacts the server itself; instead
 * it raises its Action fields, which the UINewDailyMediator created in RegisterMediator subscribes
 * to. Show raises OnShowCall, and the data that comes back is applied by ReFreshInfo. ReFreshInfo
 * rebuilds the dots and a per-day table of arrow x positions, then sets every widget from the
 * reward statuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using UnityEngine.UI;

public class UINewDailyPanel : BaseUI
{
    public const string Name = "UINewDailyPanel";
    public const string UINewDailyPanelMediatorName = "UINewDailyPanelMediatorName";
    /// <summary>
    /// These fields hold the reward day thresholds in server order, the dots built from them, and
    /// the arrow x position for each accumulated day count. All three are cleared and rebuilt on
    /// every refresh.
    /// </summary>
    private List<int> setPoints = new List<int>();
    private int currenDay;
    private List<Dot> dots = new List<Dot>();
    private List<float> arrowXPosi = new List<float>();
    private string lvBtnImage = "Daily_anniu1";
    private string huiBtnImage = "Daily_anniu2";
    private List<GameObject> tagsList = new List<GameObject>();
    /// <summary>
    /// Distance in x from the first dot to the last, used to turn an arrow position into a slider
    /// fraction.
    /// </summary>
    private float barLenSum;
    LGui.LGuiBase StartGameBtn;


    /// <summary>
    /// Receives the accumulated login days. The buttons bound in OnCreate pass 0 until ReFreshInfo
    /// rebinds close with the real count.
    /// </summary>
    public System.Action<int> BtnCloseCall; //传入的参数为累计的登录天数
    /// <summary>
    /// Receives the 1-based position of the first claimable reward and the highest reward day
    /// already reached.
    /// </summary>
    public System.Action<int, int> BtnGetCall;
    public System.Action OnShowCall;
    public System.Action OnStartGameClickCall;
    private class Dot
    {
        public Vector2 position;
        public string setText;
        public int day;
        public LGui.LGuiBase imageOn;
        public LGui.LGuiBase imageOff;
    }
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "Daily",0, SortingLayerName);


        Content = mgr.Get("Content").SetTweenType(LGui.TweenType.PopUp);
        btn_close = mgr.Get("btn_close");
        btn_close.AddOnClick((ReceiveObj, Arguments, backArg) => {
            BtnCloseCall?.Invoke(0);
        },null,BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        StartGameBtn = mgr.Get("StartGameBtn");
        
        slider = mgr.Get("new Slider") as LGuiSlider;

        arrow = mgr.Get("arrow").transform;
        btn_get = mgr.Get("btn_get") as LGuiImage;
        btn_get.AddOnClick((ReceiveObj, Arguments, backArg) => {
            BtnCloseCall?.Invoke(0);
        }, null, BtnAnimType.None, ClickType.Open,SoundName.clickInterface);
        days_num = mgr.Get("days_num") as LGuiText;

        btn_get_off_text_2_1 = mgr.Get("text_2_1") as LGuiText;
        btn_get_off = mgr.Get("btn_get_off");
        btn_get_off.gameObject.SetActive(false);

        StartGameBtn.AddOnClick(OnStartGameClick, null, BtnAnimType.Scale, ClickType.Open,SoundName.clickInterface);

    }
    #region 变量
    private LGuiSlider slider;
    LGui.LGuiBase btn_close;
    LGui.LGuiRootMgr mgr;
    Transform arrow;
    LGui.LGuiImage btn_get;
    LGui.LGuiBase btn_get_off;
    LGui.LGuiText btn_get_off_text_2_1;
    LGui.LGuiText days_num;

    LGui.LGuiBase Content;

    #endregion  
    protected override void InitPanel()
	{
       
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public override void Show()
    {
        base.Show();
        OnShowCall?.Invoke();
        Content.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }
    public override void BeforeDispose()
    {
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        base.BeforeDispose();
    }
    public  void ReFreshInfo(DailyLoginData dailyLogin)
    {
        // Claim starts out bound to close. The status loop below binds it to BtnGetCall once a
        // claimable reward is found.
        btn_get.AddOnClick((ReceiveObj, Arguments, backArg) => {
            BtnCloseCall?.Invoke(0);
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        setPoints.Clear();
        dots.Clear();
        arrowXPosi.Clear();
        foreach (DailyLoginRewardsData item in dailyLogin.dailyLoginRewards)
        {
            setPoints.Add(item.days);
        }

        for (int i = 0; i < setPoints.Count; i++)
        {
            // Widget names follow dot01, dot02 and so on from the 1-based index, so index 10 would
            // look up dot010.
            var dot_on = mgr.Get("dot0" + (i + 1) + "_on");

            var dot_off = mgr.Get("dot0" + (i + 1) + "_off");

            dot_on.GetComponentInChildren<UnityEngine.UI.Text>(true).text = setPoints[i] + "";
            dot_off.GetComponentInChildren<UnityEngine.UI.Text>(true).text = setPoints[i] + "";


            Dot dot = new Dot();

            var dot0X = mgr.Get("dot0" + (i + 1));

            dot.position = dot0X.GetComponent<RectTransform>().anchoredPosition;
            dot.setText = setPoints[i]+"";
            dot.day = setPoints[i];
            dot.imageOn = dot_on;
            dot.imageOff = dot_off;
            dots.Add(dot);
        }
        var longerDistanceX = 0f;
        int arrowStopNum = 2;
        // Entries 0 and 1 both sit on the first dot, so when the first reward day is 1, the list
        // index equals the login day count. At least one reward is required.
        arrowXPosi.Add(dots[0].position.x);
        arrowXPosi.Add(dots[0].position.x);

        longerDistanceX = dots[0].position.x;

        barLenSum = dots[dots.Count - 1].position.x - dots[0].position.x;

        // Each gap between neighbouring dots is split evenly, with one entry per day. For example,
        // dots for days 1, 3 and 7 at x 0, 100 and 300 give [0, 0, 50, 100, 150, 200, 250, 300],
        // so day 3 maps to 100 and day 7 to 300. Two dots with the same day add no entries.
        for (int i = 0; i < dots.Count; i++)
        {
            if (i != dots.Count - 1)
            {
                var untilDay = dots[i].day;
                var nextUntilDay = dots[i + 1].day;
                var needMiles = dots[i + 1].position.x - dots[i].position.x;
                var dayBetween = nextUntilDay - untilDay;
                var perMiles = needMiles / dayBetween;


                for (int j = 1; j <= dayBetween; j++)
                {
                    arrowXPosi.Add(longerDistanceX + perMiles * j);
                    arrowStopNum = arrowStopNum + 1;
                }
                // arrowStopNum equals the list count, so this is the last x added, which is where
                // the next gap starts.
                longerDistanceX = arrowXPosi[arrowStopNum - 1];
            }
        }

        //箭头位置
        Vector2 arrowPosi = arrow.GetComponent<RectTransform>().anchoredPosition;

        // Counts past the end of the table are clamped to the last dot; with the table above, 10
        // days uses index 7.
        var daysIndex = dailyLogin.accumulateDays;
        if (dailyLogin.accumulateDays >= arrowXPosi.Count)
        {
            daysIndex = arrowXPosi.Count - 1;
        }
        btn_close.AddOnClick((ReceiveObj, Arguments, backArg) => {
            BtnCloseCall?.Invoke(dailyLogin.accumulateDays);
        },null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        // The arrow moves to the day's x and the slider fills the same share of the track. In the
        // example, 3 days gives (100 - 0) / 300, about 0.33.
        arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(arrowXPosi[daysIndex], arrowPosi.y);
        arrow.gameObject.SetActive(true);

        /////进度条
        slider.ExValue = (arrowXPosi[daysIndex] - arrowXPosi[0]) / barLenSum;
        days_num.Text = dailyLogin.accumulateDays + "";

        //后台过来的索引状态值
        var setDatasIndex = dailyLogin.dailyLoginRewards;

        // existNotGetMisson turns true at the first reward whose status is true and stays true for
        // the rest of the loop. Once existDayPlaySign is set, the tomorrow or day-after label is
        // no longer overwritten.
        bool existNotGetMisson = false; //可领取奖励按钮
        bool existDayPlaySign = false;//箭头停靠所需要的参数

        // Ends as the highest reward day not above the accumulated count, or 1 if there is none.
        // The claim lambda reads this variable when clicked, so it sees this final value rather
        // than its value when bound.
        int lastReceiveDayDot = 1;
        bool getClickAdded = false;
        for (int i = 0; i < dots.Count; i++)
        {
            var j = i + 1;
            if (setDatasIndex[i].status)
            {
                existNotGetMisson = true;
            }
            if (dots[i].day == dailyLogin.accumulateDays || dailyLogin.accumulateDays == 0)
            {
                arrow.gameObject.SetActive(false);
            }

            if (dots[i].day <= dailyLogin.accumulateDays)
            {
                lastReceiveDayDot = dots[i].day;

                dots[i].imageOn.gameObject.SetActive(true);
                dots[i].imageOff.gameObject.SetActive(false);
            }
            else
            {
                dots[i].imageOn.gameObject.SetActive(false);
                dots[i].imageOff.gameObject.SetActive(true);
            }

            // A true status shows the today title and hides the finished tag. Otherwise the title
            // shows either the days still needed or the dot's own day, and the finished tag
            // appears once lastReceiveDays reaches that day.
            var btnState_tagsList = mgr.Get("finish_0"+j) as LGuiImage;
            if (setDatasIndex[i].status)
            {
                btnState_tagsList.gameObject.SetActive(false);
                mgr.Get("title_toady_0" + j).gameObject.SetActive(true);
            }
            else if (!setDatasIndex[i].status)
            {
                
                mgr.Get("title_toady_0" + j).gameObject.SetActive(false);
                LGuiText text = mgr.Get("title_0" + j) as LGuiText;
                LGuiImageNum text_day = mgr.Get("title_day_0" + j) as LGuiImageNum;
                if (dots[i].day > dailyLogin.accumulateDays)
                {
                    text.Text = "再登录";
                    text_day.Text = (dots[i].day - dailyLogin.accumulateDays) + "";
                }
                else
				{
                    text.Text = "第";
                    text_day.Text = dots[i].day + "";
                }
                if(dots[i].day <= dailyLogin.lastReceiveDays)
				{
                    btnState_tagsList.gameObject.SetActive(true);
                }
                else
				{
                    btnState_tagsList.gameObject.SetActive(false);
                }
            }
            var tempData = setDatasIndex[i];
            var gift = mgr.Get("gift_0" + j) as LGuiImage;
            var num = mgr.Get("num_0" + j) as LGuiText;
            // Only the first item of each reward is shown. Item ids other than user:chip and
            // user:diamond leave the count text unchanged.
            gift.ImageName = tempData.items[0].pic;
            if (tempData.items[0].itemId == "user:chip")
            {
                num.Text = "x" + tempData.items[0].count + "金币";
            }
            else if (tempData.items[0].itemId == "user:diamond")
            {
                num.Text = "x" + tempData.items[0].count + "钻石";
            }

            if (existNotGetMisson)
            {
                StartGameBtn.gameObject.SetActive(false);
                btn_get.gameObject.SetActive(true);
                btn_get_off.gameObject.SetActive(false);
                // Bound once per refresh, with i + 1 as the argument, which the lambda passes as
                // the first value of BtnGetCall.
                if (!getClickAdded)
                {
                    getClickAdded = true;
                    btn_get.AddOnClick((ReceiveObj, Arguments, backArg) => {
                        BtnGetCall?.Invoke((int)Arguments,lastReceiveDayDot);
                    }, i + 1, BtnAnimType.ColorBlack, ClickType.Open,SoundName.clickInterface);
                }
                if (gameObject.activeSelf && !btn_get.IsSetHandUI)
                {
                    
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn_get, SortingLayerName, UIHandManager.HandPriority.Center, 804);
                }
            }
            else if (!existDayPlaySign)
            {
                // Reached only while no claimable reward has been seen and no wait label has been
                // set. A claimable reward at a later index switches the buttons back.
                btn_get.gameObject.SetActive(false);
                btn_get_off.gameObject.SetActive(true);
                // For example, with 5 accumulated days a dot at day 6 gives the tomorrow label and
                // a dot at day 7 the day-after label. Dots further ahead leave the label
                // unchanged.
                if (dots[i].day - dailyLogin.accumulateDays == 1)
                {
                    btn_get_off_text_2_1.Text = "明天领取";
                    existDayPlaySign = true;
                }
                else if (dots[i].day - dailyLogin.accumulateDays == 2)
                {
                    btn_get_off_text_2_1.Text = "后天领取";
                    existDayPlaySign = true;
                }
                if (gameObject.activeSelf && btn_get.IsSetHandUI)
                {
                    MonoSingleton<UIHandManager>.Instance.HandReset();
                }
                // Outside the Game scene the start-game button is shown with the hand guide on it;
                // inside the Game scene it stays hidden.
                if (SceneMgr.Instance.CurrentSceneName != SceneName.Game)
                {
                    StartGameBtn.gameObject.SetActive(true);
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(StartGameBtn, SortingLayerName, UIHandManager.HandPriority.Center, 804);
                }
                else
				{
                    StartGameBtn.gameObject.SetActive(false);
                }
                

            }
        }
    }
    private void OnStartGameClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnStartGameClickCall?.Invoke();
    }

    public override void Hide()
    {
        base.Hide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);

        EventStop.gameObject.SetActive(false);
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        // The mediator receives this panel as its view, which is what makes it subscribe to the
        // callbacks.
        AddMediator(new UINewDailyMediator(UINewDailyPanelMediatorName, this));
    }
    
    public override int TypeZ()
    {
        return 9000;
    }
}
