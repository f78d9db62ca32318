/*
 * Drives the jubaopen button on the end-of-game screen. It reads saved-coin data from
 * JuBaoPenProxy, chooses the idle or full animation and the text colors, and opens the jubaopen
 * panel when the button is clicked. OnRegister fetches the room, jubaopen and teach-guide proxies,
 * throws if any is missing, and then renders the current data. RefreshJuBaoPen notifications
 * re-render from the notification body, while ShowEnterBtnIncreaseAnim counts the number up and
 * then starts the end-screen teaching step, which temporarily replaces the module's click action
 * until ResetTeachBtn restores it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facade = PureMVC.Patterns.Facade;

/// <summary>
/// 在结算面板显示聚宝盆的通知回调
/// </summary>
public class UIJubaopenEndMediator : Mediator
{
    public static string UIJubaopenEndMediatorName = "UIJubaopenEndMediatorName";

    private RoomProxy roomProxy;
    private JuBaoPenProxy jubaopenProxy;
    private TeachGuideProxy teachGuideProxy;

    /// <summary>
    /// The normal pair is white text with a brown outline; the limit pair, light red text with a
    /// white outline, marks a pen that has reached its peak.
    /// </summary>
    private Color normalColor = Color.white;
    private Color normalOutLineColor = new Color(0.53f, 0.27f, 0.1f);
    private Color limitColor = new Color(1.0f, 0.345f, 0.345f);
    private Color limitOutLineColor = Color.white;


    public UIJubaopenEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // This is a plain assignment, so it replaces any earlier click action; ShowTeachGuide
            // and ResetTeachBtn later reassign it the same way.
            GetUIPanel.OnBtnClickCall = () =>
            {
                SendNotification(NotificationName.ShowJuBaoPenPanelBefore);
                var param = new JuBaoPenStartEndParam();
                ApplicationFacade.Instance.CreateUIHandle(UIName.UIJubaopenPanel, param, UIManager.UIOpenAction.DestorySameLayer);
                TalnotiaSDK.Instance.BIReport(23302.ToString());
            };
        }
    }

    protected UIJubaopenEndModule GetUIPanel
    {
        get { return ViewComponent as UIJubaopenEndModule; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
            throw new Exception(RoomProxy.NAME + "is null.");
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
            throw new Exception(JuBaoPenProxy.NAME + "is null.");
        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachGuideProxy == null)
            throw new Exception(TeachGuideProxy.NAME + "is null.");

        // Copies whether the current scene is the game scene onto the module before the first
        // render.
        bool isInGame = SceneMgr.Instance.CurrentSceneName == SceneName.Game;
        GetUIPanel.isInGame = isInGame;

        var data = jubaopenProxy.Data as JuBaoPenData;
        RefreshUI(data);
        // RefreshUI above has already written a number, and while the reward is not yet taken that
        // number is overwritten here. Before the end animation has played, the text shows the
        // value before today's increase: todaySaveCoin 1500 with saveCoinDifferent 300 shows 1200,
        // so the later count-up can climb to 1500.
        if (GetUIPanel.getNumText() != null && !data.isgetReward)
        {
            if (!jubaopenProxy.IsAlreadyShowEndAnim)
            {
                GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todaySaveCoin - data.saveCoinDifferent);
            }
            else
            {
                GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todaySaveCoin, 4);
            }
        }
        SendNotification(NotificationName.CloseAllWindow);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var notifyList = new System.Collections.Generic.List<string>
            {
                NotificationName.RefreshJuBaoPen,
                NotificationName.ShowEnterBtnIncreaseAnim
            };
        return notifyList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
            case NotificationName.RefreshJuBaoPenBySelf:
                {
                    var data = jubaopenProxy.Data as JuBaoPenData;
                    RefreshUI(data);
                }
                break;
            case NotificationName.RefreshJuBaoPen:
                {
                    var data = notification.Body as JuBaoPenData;
                    RefreshUI(data);
                }
                break;
            case NotificationName.ShowEnterBtnIncreaseAnim:
                {
                    ShowIncreaseAnim();
                    ShowTeachGuide();
                }
                break;
            default:
                break;
        }
    }

    void ShowIncreaseAnim()
    {
        GetUIPanel.ShowIncreaseAnim();
        if (jubaopenProxy != null)
        {
            var data = jubaopenProxy.GetData;
            if (GetUIPanel.getNumText() != null)
            {
                GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todaySaveCoin - data.saveCoinDifferent);
            }
            // Counts up from the pre-increase value to todaySaveCoin; when the count finishes,
            // RefreshUI reapplies the animation and colors for the final value.
            GetUIPanel.TimeNumJump(data.todaySaveCoin - data.saveCoinDifferent, data.todaySaveCoin, () =>
            {
                RefreshUI(data);
            });
        }
    }

    /// <summary>
    /// Once the reward is taken, the idle animation plays and todayReceiveCoin is shown in normal
    /// colors. Otherwise the saved amount is shown, in limit colors with the full animation when it
    /// is positive and at or above basinPeak. For example, basinPeak 5000 with todaySaveCoin 5000
    /// gives the full state, while todaySaveCoin 0 stays idle even if basinPeak is 0.
    /// </summary>
    void RefreshUI(JuBaoPenData data)
    {
        if (data == null)
        {
            return;
        }
        if (data.isgetReward)
        {
            GetUIPanel.PlayIdleAnim();
            if (GetUIPanel.getNumText() != null)
            {
                GetUIPanel.getNumText().Color = normalColor;
                // Assumes the number text carries a UI Outline component; without one,
                // GetComponent returns null and this line throws.
                GetUIPanel.getNumText().transform.GetComponent<Outline>().effectColor =normalOutLineColor;
                GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todayReceiveCoin);
            }
        }
        else
        {
            if (data.todaySaveCoin > 0 && data.todaySaveCoin >= data.basinPeak)
            {
                GetUIPanel.PlayFullAnim();
                if (GetUIPanel.getNumText() != null)
                {
                    GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todaySaveCoin);
                    GetUIPanel.getNumText().Color = limitColor;
                    GetUIPanel.getNumText().transform.GetComponent<Outline>().effectColor = limitOutLineColor;
                }
            }
            else
            {
                GetUIPanel.PlayIdleAnim();
                if (GetUIPanel.getNumText() != null)
                {
                    GetUIPanel.getNumText().Text = GameUtility.GetMoneyTxt(data.todaySaveCoin);
                    GetUIPanel.getNumText().Color = normalColor;
                    GetUIPanel.getNumText().transform.GetComponent<Outline>().effectColor = normalOutLineColor;
                }
            }
        }
    }

    /// <summary>
    /// Only at step 0 is a hover target added: the btn_jubaopen button under the parent manager, on
    /// layer End at order 801, with a hand pointer. At any other step, ShowTeachTips is still sent,
    /// with the current step and an empty hover list.
    /// </summary>
    void ShowTeachGuide()
    {
        var hoverBtnList = new System.Collections.Generic.List<TeachGuideHoverData>();
        TeachGuideHoverData btnData = new TeachGuideHoverData();
        var hoverBtnData = new HoverBtnManger.HoverBtnData();
        int step = teachGuideProxy.GetCurStep(TeachGuideViewType.GameEnd);

        if (step == 0)
        {
            // During step 0, a click advances the guide, clears the hover button, closes windows,
            // opens the jubaopen panel and sends the same BI report as a normal click. It then
            // restores the normal click action through ResetTeachBtn.
            GetUIPanel.OnBtnClickCall = () =>
            {
                teachGuideProxy.AddStep(TeachGuideViewType.GameEnd);
                HoverBtnManger.Instance.ResetHoverBtn();
                SendNotification(NotificationName.CloseAllWindow);
                SendNotification(NotificationName.ShowJuBaoPenPanelBefore);
                var param = new JuBaoPenStartEndParam();
                ApplicationFacade.Instance.CreateUIHandle(UIName.UIJubaopenPanel, param, UIManager.UIOpenAction.DestorySameLayer);
                TalnotiaSDK.Instance.BIReport(23302.ToString());
                ResetTeachBtn();
            };
            hoverBtnData.btnName = "btn_jubaopen";
            hoverBtnData.mgr = GetUIPanel.parentMgr;
            hoverBtnData.fromLayer = "End";
            hoverBtnData.fromOrder = 801;
            hoverBtnData.hasHand = true;
            btnData.hoverBtnData = hoverBtnData;
            btnData.fromRootParent = GetUIPanel.parentMgr.transform;
            hoverBtnList.Add(btnData);
        }

        SendNotification(NotificationName.ShowTeachTips, new CommonUITeachData
        {
            viewType = TeachGuideViewType.GameEnd,
            step = step,
            teachGuideHoverDatas = hoverBtnList,
            customType = 0

        });
    }

    /// <summary>
    /// Reinstalls the same click action the constructor sets and resets the hand pointer used by
    /// the guide.
    /// </summary>
    void ResetTeachBtn()
    {
        GetUIPanel.OnBtnClickCall = () =>
        {
            SendNotification(NotificationName.ShowJuBaoPenPanelBefore);
            var param = new JuBaoPenStartEndParam();
            ApplicationFacade.Instance.CreateUIHandle(UIName.UIJubaopenPanel, param, UIManager.UIOpenAction.DestorySameLayer);
            TalnotiaSDK.Instance.BIReport(23302.ToString());
        };
        UIHandManager.Instance.HandReset();
    }

}
