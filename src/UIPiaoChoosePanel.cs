/*
 * Shows the piao score buttons and reports the one clicked. RefreshPiaoBtnClick binds four buttons
 * to scores from a configuration list. OnBtnClick forwards the chosen score through
 * BtnChooseClickCall, plays an effect on that button and schedules its removal one second later.
 * Effects and timers are tracked in lists so OnReset can despawn any effect still showing and
 * cancel the timers.
 */
using DG.Tweening;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine.UI;
using LGui;
using UnityEngine;

public class UIPiaoChoosePanel : ModuleUI
{
    //Mono
    public LGuiRootMgr gameUIPanelMgr;

    //const
    public const string UIPiaoChoosePanelName = "UIPiaoChoosePanelName";
    public const string UIPiaoChooseMediatorName = "UIPiaoChooseMediatorName";

    public System.Action<int> BtnChooseClickCall;

    /// <summary>
    /// Timers scheduled by clicks; OnReset cancels them.
    /// </summary>
    List<Timer> timers = new List<Timer>();
    /// <summary>
    /// Effects still on screen; each is removed by its timer or by OnReset.
    /// </summary>
    List<Transform> fxObjs = new List<Transform>();


    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_Dapiao").gameObject;
    }

    public void RefreshPiaoBtnClick(List<int> scores)
    {
        // Exactly four scores are required; otherwise an error is logged and the buttons keep
        // their previous bindings.
        if(scores == null || scores.Count != 4)
        {
            Debug.LogError("scores list is error");
            return;
        }
        // Scores map in order to beishu_0, beishu_1, beishu_3 and beishu_5, so scores[2] goes to
        // beishu_3.
        gameUIPanelMgr.Get("beishu_0").AddOnClick(OnBtnClick, scores[0], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        gameUIPanelMgr.Get("beishu_1").AddOnClick(OnBtnClick, scores[1], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        gameUIPanelMgr.Get("beishu_3").AddOnClick(OnBtnClick, scores[2], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        gameUIPanelMgr.Get("beishu_5").AddOnClick(OnBtnClick, scores[3], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }


    private void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the int bound in RefreshPiaoBtnClick.
        int dapiaoScore = (int)Arguments;

        if (BtnChooseClickCall != null)
        {
            BtnChooseClickCall(dapiaoScore);
        }
        // The effect target is the clicked button, whatever score it carries.
        Transform target = ReceiveObj.transform;
        GameObject go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Dapiao", target);
        if (go != null)
        {
            fxObjs.Add(go.transform);
        }

        // After one second the effect is despawned and removed from fxObjs.
        timers.Add(Timer.Register(1f, () =>
        {
            if (go != null)
            {
                Singleton<FXManager>.instance.DespawnFX(go.transform);
                fxObjs.Remove(go.transform);
            }
        }));

    }

    public void Show()
    {
        // Requires OnCreate to have set myGameObj.
        myGameObj.SetActive(true);
    }
    public void Hide()
    {
        myGameObj.SetActive(false);
    }

    public override void OnReset()
    {
        // Despawns effects whose timers have not yet fired, then cancels every tracked timer and
        // empties both lists.
        foreach (Transform fx in fxObjs)
        {
            if (fx != null)
            {
                Singleton<FXManager>.instance.DespawnFX(fx);
            }
        }
        fxObjs.Clear();

        foreach (Timer timer in timers)
        {
            if (timer != null)
            {
                timer.Cancel();
            }
        }
        timers.Clear();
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

    protected override void RegisterMediator()
    {
        AddMediator(new UIPiaoChooseMediator(UIPiaoChooseMediatorName, this));
    }
}
