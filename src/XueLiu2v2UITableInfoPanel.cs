/*
 * Wires the two-versus-two table's leave button to OnBtnOutClickCall and runs a short wait timer.
 * StartTimer begins EnterRoom2v2Timer by name. While waitForResult stays true, the timer calls
 * enterRoomTimerOut once. ResetWaitForResult clears the flag and stops the timer.
 */
using LGui;
using UnityEngine;
 using System;
 using System.Collections;

public class XueLiu2v2UITableInfoPanel : ModuleUI
{
    public const string XueLiu2v2UITableInfoMediatorName = "XueLiu2v2UITableInfoMediatorName";
    LGuiRootMgr gameUIPanelMgr;
    private LGuiBase btn_out;

    //一个人要等待另一个人返回的情况，设置为true。等待2秒，如果对方没有反应，就是异常情况强制返回
    public bool waitForResult;
    public Action enterRoomTimerOut;

    public Action OnBtnOutClickCall;
    public Action OnOutYesPlayingClickCall;

    public void StartTimer()
    {
        // Started by name so that the StopCoroutine call with the same string can stop it.
        StartCoroutine("EnterRoom2v2Timer");
    }
    
    public void ResetWaitForResult()
    {
        waitForResult = false;
        this.StopCoroutine("EnterRoom2v2Timer");
    }

    /// <summary>
    /// On the first pass timer is 1 and it waits 1 s. On the second pass timer is 2, so
    /// enterRoomTimerOut fires if waiting continues. If waitForResult is false at the start or
    /// turns false during the wait, the loop ends without firing.
    /// </summary>
    IEnumerator EnterRoom2v2Timer()
    {
        int timer = 0;
        while (waitForResult)
        {
            timer++;
            if (timer >= 2)
            {
                if (waitForResult)
                {
                    if (enterRoomTimerOut != null)
                    {
                        enterRoomTimerOut();
                    }
                }
                break;
            }
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }
    
    
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        btn_out = gameUIPanelMgr.Get("btn_out");
        btn_out.AddOnClick(OnBtnOutClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }
    void OnBtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnOutClickCall != null)
        {
            OnBtnOutClickCall();
        }
    }
    protected override void InitPanel() { }
    
    protected override void InitDataAndSetComponentState() { }
    protected override void RegisterComponent() { }
    protected override void RegisterMediator()
    {
        AddMediator(new XueLiu2v2UITableInfoMediator(XueLiu2v2UITableInfoMediatorName, this));
    }
}
