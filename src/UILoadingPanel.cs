/*
 * Shows a matchmaking wait indicator: a spinning icon plus a label that counts down from 30 once
 * per second. StartTimeCountDown shows the panel and starts a 1-second timer that calls SetTime.
 * When the count runs out, SetTime hides the panel, sends leave and end-table notifications, and
 * opens a retry/exit dialog whose retry button restarts the countdown. Show(false) and OnReset
 * cancel the timers and put the count back to 30; BeforeDispose cancels the loop timer.
 */
using LGui;
using UnityEngine;

public class UILoadingPanel : ModuleUI
{
    public const string UILoadingMediatorName = "UILoadingMediatorName";

    /// <summary>
    /// Holds the seconds left. SetTime decrements it, and several methods reset it with the literal
    /// 30, so changing the start value means changing each of those literals.
    /// </summary>
    public int startTime = 30;

    /// <summary>
    /// Degrees per second for the icon; 60 gives one full turn every 6 s.
    /// </summary>
    public float rotateSpeed = 60;

    //********OnCreat参数LGuiBase ******************************
    public LGuiText txLoading;

    public Transform iconLoading;

    private Timer startTimer;
    private Timer tmpLoopTimer;

    private void Update()
    {
        if (iconLoading)
        {
            // Rotates about the negative z axis, scaled by frame time so the turn rate does not
            // depend on frame rate.
            iconLoading.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
        }
    }

    public override void OnCreate(object arg)
    {
        LGuiRootMgr tmpRootMrg = arg as LGuiRootMgr;
        myGameObj=tmpRootMrg.Get("Playing_Loding").gameObject;

        txLoading = tmpRootMrg.Get("Tx_Loding").GetComponent<LGuiText>();

        iconLoading = tmpRootMrg.Get("icon_Loding").transform;

        txLoading.Text = "正在匹配中(" + startTime + ")";

        // The panel is created hidden; only StartTimeCountDown shows it.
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
        if (myGameObj!=null)
        {
            myGameObj.SetActive(isShow);
        }
        // Hiding cancels any running timers and restores the count, so a later show starts again
        // at 30.
        if (!isShow)
        {
            if (startTimer!=null)
            {
                startTimer.Cancel();
            }

            if (tmpLoopTimer!=null)
            {
                tmpLoopTimer.Cancel();
            }

            startTime = 30;
        }
    }

    public void StartTimeCountDown()
    {
        // An already visible panel keeps its current countdown, so a repeated ShowLoading does not
        // restart it.
        if (this.myGameObj.activeSelf)
        {
            return;
        }
        if (startTimer!=null)
        {
            startTimer.Cancel();
        }

        if (tmpLoopTimer!=null)
        {
            tmpLoopTimer.Cancel();
        }

        startTime = 30;
        InitDataAndSetComponentState();
        Show(true);

        // Registers a timer with a 1-second interval. SetTime cancels this timer itself once the
        // count is exhausted.
        tmpLoopTimer = Timer.Register(1f,()=> {
            SetTime();
        },null, true);
        
    }

    public void SetTime()
    {
        // Trace: 30 calls take startTime from 30 down to 0 and display each value. The next call
        // finds 0 and takes this timeout path.
        if (startTime <= 0)
        {
            if (tmpLoopTimer != null)
            {
                tmpLoopTimer.Cancel();
            }
            // Hides the object directly rather than through Show(false), so startTime stays at 0
            // until StartTimeCountDown resets it.
            myGameObj.SetActive(false);
            ApplicationFacade.Instance.SendNotification("LeaveTable");
            ApplicationFacade.Instance.SendNotification("EndTableGame");
            // The leave and end-table notifications are sent before the dialog opens.
            RetryShow();
            return;
        }

        startTime--;
        txLoading.Text = "正在匹配中(" + startTime + ")";

    }

    public void RetryShow()
    {
        ApplicationFacade.Instance.CreateUIHandle(UIName.UITipsPlayingPanel.ToString(), new TwoBtnTipsData()
        {
            text= "没有找到合适的对手",
            sureBtnTxt="重试",
            cancelBtnTxt="退出",
            yesCallBack=() => {
                // Restarts the countdown first, then asks for a new quick start. The panel is
                // inactive at this point, so the early return in StartTimeCountDown does not block
                // the restart.
                StartTimeCountDown();
                ApplicationFacade.Instance.SendNotification("QuickStartCliSend");
            }
           ,
            noCallBack=() => {
                // Exiting sends TransferToHallRoom with RoomType.RoomRight as the body.
                ApplicationFacade.Instance.SendNotification("TransferToHallRoom", RoomUI.RoomType.RoomRight);
            }


        },UIManager.UIOpenAction.DestorySameLayer);
        
    }

    public override void BeforeDispose()
    {
        if (tmpLoopTimer != null)
        {
            tmpLoopTimer.Cancel();
        }
        base.BeforeDispose();
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UILoadingMediator(UILoadingMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        if (tmpLoopTimer != null)
        {
            tmpLoopTimer.Cancel();
        }

        if (startTimer!=null)
        {
            startTimer.Cancel();
        }
        startTime = 30;

        // Puts the spinning icon back to its unrotated pose.
        iconLoading.rotation= Quaternion.identity;
    }
}
