/*
 * Provides an event blocker whose visibility is decided by priority. UIStopEvent owns the
 * EventStop object and a disable callback. UIStopEventMediator stores the priority of the current
 * block and handles PopUpStopEvent and PopUpOpenEvent notifications, whose body carries a
 * ControlEventStopPriority. A lower-priority request can neither replace nor release a block held
 * at a higher priority.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;

public class UIStopEvent : BaseUI
{
    public LGuiRootMgr mgr;

    public const string UIStopEventMediatorName = "UIStopEventMediatorName";
    public const string Name = "UIStopEvent";
    public override int TypeZ()
    {
        return 4000;
    }

    /// <summary>
    /// Disable invokes this after hiding the blocker. The mediator subscribes here so that its
    /// stored priority returns to NULL.
    /// </summary>
    public System.Action OnDisableCall;


    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();
        MonoSingleton<HoverBtnManger>.Instance.SetUIPopUpRoot(this);
    }

    public void PopUpStopEvent()
    {
        StopEvent();
        EventStop.gameObject.SetActive(true);
    }

    public void Disable()
    {
        EventStop.gameObject.SetActive(false);
        OnDisableCall?.Invoke();
    }

    protected override void InitPanel()
    {
        EventStop.gameObject.SetActive(false);
    }
    protected override void InitDataAndSetComponentState()
    {
    }
    protected override void RegisterComponent()
    {

    }
    protected override void RegisterMediator()
    {
        AddMediator(new UIStopEventMediator(UIStopEventMediatorName, this));
    }


    public override void BeforeDispose()
    {
        MonoSingleton<UIHandManager>.Instance.HandReset();
        base.BeforeDispose();
    }
    public override void OnReset()
    {

    }
}

public class UIStopEventMediator : Mediator
{
    public static new string UIStopEventMediatorName = "UIStopEventMediatorName";
    public enum ControlEventStopPriority
    {
        NULL = 0,
        animation = 1,
        popUI = 10,
        popTips = 1000,
    }
    /// <summary>
    /// Priority of the block currently shown, where NULL means none. Any request, NULL included,
    /// passes the &gt;= test against NULL.
    /// </summary>
    ControlEventStopPriority currentPrioriry = ControlEventStopPriority.NULL;
    ControlEventStopPriority eventStopPriority = ControlEventStopPriority.NULL;
    public UIStopEventMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIStopEvent.OnDisableCall += () =>
             {
                 currentPrioriry = ControlEventStopPriority.NULL;
             };
        }
    }

    protected UIStopEvent GetUIStopEvent
    {
        get { return ViewComponent as UIStopEvent; }
    }

    #region 重写


    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> ret = new List<string>();
        ret.Add("PopUpStopEvent");
        ret.Add("PopUpOpenEvent");
        return ret.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "PopUpStopEvent":
                {
                    // The body is unboxed to the enum, so it must carry a priority or its int
                    // value; a null body throws.
                    eventStopPriority = (ControlEventStopPriority)notification.Body;
                    // An equal priority also wins, so a second request at the same level shows the
                    // blocker again. Example: with popUI (10) held, an animation (1) request is
                    // ignored, while popTips (1000) takes over.
                    if (eventStopPriority >= currentPrioriry)
                    {
                        currentPrioriry = eventStopPriority;
                        GetUIStopEvent.PopUpStopEvent();
                    }

                    break;
                }
            case "PopUpOpenEvent":
                {
                    eventStopPriority = (ControlEventStopPriority)notification.Body;
                    // A release only succeeds at or above the stored priority. Example: with
                    // popTips (1000) held, a popUI (10) release leaves the blocker up.
                    if (eventStopPriority < currentPrioriry)
                    {
                        break;
                    }
                    else
                    {
                        currentPrioriry = ControlEventStopPriority.NULL;
                        // The blocker is hidden directly rather than through Disable, so
                        // OnDisableCall is not raised. The priority is cleared on the line above
                        // instead.
                        GetUIStopEvent.EventStop.gameObject.SetActive(false);
                        break;
                    }
                }
        }
    }

    #endregion
}
