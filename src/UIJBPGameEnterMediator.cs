/*
 * Drives the jubaopen entry button. It mirrors JuBaoPenData into the button's coin label and idle
 * or full animation, decides whether the button is visible, and opens UIJubaopenPanel on click.
 * OnRegister pulls the four proxies it needs and draws once from JuBaoPenProxy; later updates
 * arrive as notifications. An increase animation counts the label up from the previous saved
 * amount to the new one before the normal refresh is reapplied. During the game-end guide the
 * click handler is swapped for one that also advances the guide step, then replaced again.
 */
using System;using UnityEngine;using System.Collections.Generic;using UnityEngine.UI;public class UIJBPGameEnterMediator : PureMVC.Patterns.Mediator.Mediator {
    public static string UIJBPGameEnterMediatorName = "UIJBPGameEnterMediatorName";

    private RoomProxy roomProxy;
    private JuBaoPenProxy jubaopenProxy;
    private GameDataProxy gameProxy;
    private TeachGuideProxy teachGuideProxy;

    /// <summary>
    /// Normal label colour and outline; the limit pair marks the label when the saved coins have
    /// reached the basin peak.
    /// </summary>
    private Color normalColor = Color.white;
    private Color normalOutLineColor = new Color(0.53f,0.27f,0.1f);
    private Color limitColor = new Color(1,0.345f,0.345f);
    private Color limitOutLineColor = Color.white;

    public UIJBPGameEnterMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Default click: announces the panel is about to open, opens it with isCanGetReward
            // false, and reports BI event 23301 only when the current scene is the hall.
            GetUIPanel.OnBtnClickCall = delegate() {
                SendNotification(JuBaoPenNotification.ShowJuBaoPenPanelBefore);
                JuBaoPenStartEndParam jbpstartEndParam = new JuBaoPenStartEndParam();
                jbpstartEndParam.isCanGetReward = false;
                ApplicationFacade.Instance.CreateUIHandle("UIJubaopenPanel",jbpstartEndParam,UIManager.UIOpenAction.DestorySameLayer);
                if(SceneMgr.Instance.CurrentSceneName == SceneName.Hall){
                    TalnotiaSDK.Instance.BIReport(23301.ToString());
                } 
            };
        }
    }

    protected UIJBPGameEnterModule GetUIPanel
    {
        get
        {
            return ViewComponent as UIJBPGameEnterModule;
        }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        // Each proxy is required; a missing one throws and aborts registration, so RoomProxy,
        // JuBaoPenProxy, GameDataProxy and TeachGuideProxy must be registered first.
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
        {
            throw new Exception(JuBaoPenProxy.NAME + "is null.");
        }
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }
        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachGuideProxy == null)
        {
            throw new Exception(TeachGuideProxy.NAME + "is null.");
        }
        // The view learns whether it sits in the game scene, then is drawn once from the proxy's
        // current data instead of waiting for a notification.
        bool isInGame = (SceneMgr.Instance.CurrentSceneName == SceneName.Game);
        GetUIPanel.isInGame = isInGame;
        JuBaoPenData data = jubaopenProxy.Data as JuBaoPenData;
        RefreshUI(data);
        RefreshEnterBtnState();
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> topicList = new List<string>();
        topicList.Add(JuBaoPenNotification.RefreshJuBaoPen);
        topicList.Add(JuBaoPenNotification.ShowEnterBtnIncreaseAnim);
        topicList.Add(JuBaoPenNotification.RefreshGameEnterBtn);
        topicList.Add("RoundResult");
        topicList.Add(JuBaoPenNotification.ShowXueZhanBtnIncreaseAnim);
        topicList.Add(JuBaoPenNotification.ShowXueZhanGameEndTeachGuide);
        topicList.Add(JuBaoPenNotification.SetGameUIEnterBtnState);
        return topicList.ToArray();
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case JuBaoPenNotification.RefreshJuBaoPenBySelf:
                JuBaoPenData dataself = jubaopenProxy.Data as JuBaoPenData;
                RefreshUI(dataself);
                break;
            case JuBaoPenNotification.RefreshJuBaoPen:
                JuBaoPenData data = notification.Body as JuBaoPenData;
                RefreshUI(data);
                break;
            case JuBaoPenNotification.RefreshGameEnterBtn:
                RefreshEnterBtnState();
                break;
            case JuBaoPenNotification.SetGameUIEnterBtnState:
                // The body must be a bool; any other type throws on unboxing.
                bool isshowEnter = (bool)notification.Body;
                GetUIPanel.SetEnterBtnState(isshowEnter);
                break;
            // A round result always shows the button, overriding the played-games check.
            case "RoundResult":
                GetUIPanel.SetEnterBtnState(true);
                break;
            case JuBaoPenNotification.ShowXueZhanBtnIncreaseAnim:
                ShowIncreaseAnim();
                break;
            case JuBaoPenNotification.ShowXueZhanGameEndTeachGuide:
                ShowGameUITeachGuide();
                break;
        }
    }

    private void RefreshUI(JuBaoPenData data){
        // A null body, e.g. a RefreshJuBaoPen sent without data, leaves the button as it is.
        if(data == null){
            return;
        }
        // Once today's reward has been taken, the label shows the received amount in the idle
        // state, never the full state.
        if(data.isgetReward){
            GetUIPanel.PlayIdleAnim();
            GetUIPanel.mText.Color = normalColor;
            GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = normalOutLineColor;
            GetUIPanel.mText.Text = GameUtility.GetMoneyTxt(data.todayReceiveCoin, 3);
        }else{
            // The full state needs a positive saved amount at or above the peak: with basinPeak
            // 5000, 5000 saved shows full and 4999 shows idle; 0 saved with a peak of 0 stays idle
            // because of the positive check.
            if(data.todaySaveCoin > 0 && data.todaySaveCoin >= data.basinPeak){
                GetUIPanel.PlayFullAnim();
                GetUIPanel.mText.Color = limitColor;
                GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = limitOutLineColor;
            }else{
                GetUIPanel.PlayIdleAnim();
                GetUIPanel.mText.Color = normalColor;
                GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = normalOutLineColor;
            }
            GetUIPanel.mText.Text = GameUtility.GetMoneyTxt(data.todaySaveCoin, 3);
        }
    }

    private void RefreshEnterBtnState(){
        // The button stays hidden while the played-game count sums to zero, and is shown
        // otherwise, including when gameProxy is null.
        if(gameProxy != null && gameProxy.GetData.playGameCount.Sum == 0){
            GetUIPanel.SetEnterBtnState(false);
        }else{
            GetUIPanel.SetEnterBtnState(true);
        }
    }
    private void ShowIncreaseAnim(){
        GetUIPanel.ShowIncreaseAnim();
        if(jubaopenProxy != null){
            // Example: todaySaveCoin 1200 and saveCoinDifferent 300 set the label to 900, count it
            // up to 1200, then RefreshUI reapplies colour and animation, which can switch to the
            // full state.
            JuBaoPenData data = jubaopenProxy.GetData;
            if(GetUIPanel.mText != null){
                GetUIPanel.mText.Text = GameUtility.GetMoneyTxt(data.todaySaveCoin - data.saveCoinDifferent, 3);
            }
            GetUIPanel.TimeNumJump(data.todaySaveCoin - data.saveCoinDifferent,data.todaySaveCoin,() => { 
                RefreshUI(data);
            }); 
        }
    }
    private void ShowGameUITeachGuide(){
        List<TeachGuideHoverData> hoverDataList = new List<TeachGuideHoverData>();
        TeachGuideHoverData hoverData = new TeachGuideHoverData();
        var btnData = new HoverBtnManger.HoverBtnData();
        // Only step 0 of the GameEnd guide gets a hover target; at any other step the tips
        // notification is still sent, with an empty hover list.
        int curStep = teachGuideProxy.GetCurStep(TeachGuideViewType.GameEnd);
        if(curStep == 0){
            // The guide click advances the GameEnd step, clears the hover highlight, closes all
            // windows, opens the panel with default parameters, reports 23302, and finally
            // installs the post-guide handler.
            GetUIPanel.OnBtnClickCall = delegate() {
                    teachGuideProxy.AddStep(TeachGuideViewType.GameEnd);
                    MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                    SendNotification("CloseAllWindow");
                    SendNotification(JuBaoPenNotification.ShowJuBaoPenPanelBefore);
                    JuBaoPenStartEndParam jbpstartEndParam = new JuBaoPenStartEndParam();
                    ApplicationFacade.Instance.CreateUIHandle("UIJubaopenPanel",jbpstartEndParam,UIManager.UIOpenAction.DestorySameLayer);
                    TalnotiaSDK.Instance.BIReport(23302.ToString());
                    ResetTeachBtn();
            }; 
            // The hover target is the btn_jubaopen node under the parent root, on the End layer at
            // order 801, with the hand shown.
            btnData.btnName = "btn_jubaopen";
            btnData.mgr = GetUIPanel.parentMgr;
            btnData.fromLayer = "End";
            btnData.fromOrder = 801;
            btnData.hasHand = true;
            hoverData.hoverBtnData = btnData;
            hoverData.fromRootParent = GetUIPanel.parentMgr.transform;
            hoverDataList.Add(hoverData);
        }
        var data = new CommonUITeachData
        {
            viewType = TeachGuideViewType.GameEnd,
            step = curStep,
            teachGuideHoverDatas = hoverDataList,
            customType = 1
        };
        SendNotification("ShowTeachTips", data);
    }

    private void ResetTeachBtn(){
        // Unlike the constructor's handler, this one leaves JuBaoPenStartEndParam at its defaults
        // and reports 23302 in any scene.
        GetUIPanel.OnBtnClickCall = delegate() {
            SendNotification(JuBaoPenNotification.ShowJuBaoPenPanelBefore);
            JuBaoPenStartEndParam jbpstartEndParam = new JuBaoPenStartEndParam();
            ApplicationFacade.Instance.CreateUIHandle("UIJubaopenPanel",jbpstartEndParam,UIManager.UIOpenAction.DestorySameLayer);
            TalnotiaSDK.Instance.BIReport(23302.ToString());
        };
    }
}
