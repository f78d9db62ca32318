/*
 * Loading tip overlay that shows a text with either a spinning icon or a plain centered message.
 * It can also add a background mask that blocks input and a timeout. Show can run more than once
 * on the same panel: it accumulates the close and timeout callbacks, restarts the timer, and hands
 * the input block back when the mask is dropped. When the timer fires, the mediator attached in
 * RegisterMediator destroys the panel. On dispose, that mediator releases the input block if this
 * panel still holds it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using UnityEngine;
using System;

public class UITipsLoadingPanel : BaseUI
{
    public const string UITipsLoadingMediatorName = " UITipsLoadingMediatorName";
    public const string Name = "UITipsLoadingPanel";
    /// <summary>
    /// Degrees per second. Update turns the icon by rotateSpeed * deltaTime about -Z, so at 60
    /// frames per second each frame adds 1 degree.
    /// </summary>
    private float rotateSpeed = 60;
    LGuiText txLoading;
    Transform iconLoading;
    LGuiRootMgr parent;
    public bool isRotate = true;
    /// <summary>
    /// Filled with += in Show, so repeated Show calls stack delegates; the timer runs each stack
    /// once and then clears it.
    /// </summary>
    System.Action closeCallBack;
    System.Action timerOutCallBack;
    Transform Playing_Loding;
    Timer countTimer;
    LGuiBase BG;
    /// <summary>
    /// True while this panel's mask holds the popTips input block; the mediator reads it on dispose
    /// to send the matching PopUpOpenEvent.
    /// </summary>
    public bool isStopEvent = false;
    public System.Action OnCountTimerOutCall;
    public System.Action OnDisposeCall;

    public enum LoadingTipsType
    {
        Rotate,
        CommonTips,
    }


    public override void OnCreate(ShowUIArg showUIArg)
    {
        parent = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_Loading", 0, "");
        txLoading = parent.Get("Tx_Loding") as LGuiText;
        iconLoading = parent.Get("icon_Loding").transform;
        Playing_Loding = parent.Get("Playing_Loding").transform;
        BG = parent.Get("BG");
        // showArg is cast with as, so it must be a LoadingTipsData for Show to work.
        Show(showUIArg.showArg as LoadingTipsData);
    }



    public void Update()
    {
        // Unity's bool check on a Transform is false once the icon object is destroyed, which
        // stops the rotation then.
        if (iconLoading && isRotate)
        {
            iconLoading.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
        }
    }

    public void Show(LoadingTipsData showTipsData)
    {
        closeCallBack += showTipsData.noCallBack;
        timerOutCallBack += showTipsData.timerOutCallBack;
        txLoading.Text = showTipsData.text;
        if (showTipsData.loadingTipsType == LoadingTipsType.Rotate)
        {
            isRotate = true;
            txLoading.Alignment = TextAnchor.MiddleLeft;
            // The text shifts left to leave room for the spinning icon.
            txLoading.transform.localPosition = new Vector3(-39, -2f, 0);
            (parent.Get("icon_Loding") as LGuiImage).ImageName = showTipsData.loadingImageName;
        }
        else if (showTipsData.loadingTipsType == LoadingTipsType.CommonTips)
        {
            isRotate = false;
            txLoading.Alignment = TextAnchor.MiddleCenter;
            txLoading.transform.localPosition = new Vector3(0, -2, 0);
            // CommonTips hides the icon and clears any rotation left from a spinning show.
            iconLoading.gameObject.SetActive(false);
            iconLoading.transform.localEulerAngles = Vector3.zero;
        }
        // For a type other than the two listed, isRotate keeps its prior value, so this reset
        // follows the last spinning state.
        if (!isRotate)
        {
            iconLoading.transform.localEulerAngles = Vector3.zero;
        }

        if (showTipsData.isShowBgMask)
        {
            // Each masked Show sends PopUpStopEvent with popTips priority. The matching
            // PopUpOpenEvent comes from a later unmasked Show or from the mediator on dispose.
            isStopEvent = true;
            BG.gameObject.SetActive(true);
            ApplicationFacade.Instance.SendNotification("PopUpStopEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
        }
        else
        {
            // A mask shown by an earlier Show on this panel gives its input block back.
            if (isStopEvent)
            {
                ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
            }
            isStopEvent = false;
            BG.gameObject.SetActive(false);
        }

        // Any earlier countdown is cancelled first so only the newest timer can fire.
        if (countTimer != null)
        {
            Timer.Cancel(countTimer);
            countTimer = null;
        }
        // A timer of zero or less leaves the tip open until something else destroys it.
        if (showTipsData.timer > 0.0f)
        {
            countTimer = Timer.Register(showTipsData.timer, () =>
            {
                // On timeout the close callbacks run first, then OnCountTimerOutCall (where the
                // mediator destroys the panel), then the timeout callbacks.
                if (closeCallBack != null)
                {
                    closeCallBack();
                    closeCallBack = null;
                }
                OnCountTimerOutCall?.Invoke();
                if (timerOutCallBack != null)
                {
                    timerOutCallBack();
                    timerOutCallBack = null;
                }
            });
        }
    }

    public override void BeforeDispose()
    {
        // Cancelling keeps the timer from firing callbacks after disposal. OnDisposeCall runs
        // before the base dispose so the mediator can still read isStopEvent.
        if (countTimer != null)
        {
            countTimer.Cancel();
        }
        OnDisposeCall?.Invoke();
        base.BeforeDispose();
    }
    #region 初始化
    /// <summary>
    /// 初始化数据和组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 注册需要缓存的组件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// 注册Mediator
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UITipsLoadingPanelMediator(UITipsLoadingMediatorName, this));
    }

    public override int TypeZ()
    {
        return ZType.type2000;
    }
    #endregion
}
