/*
 * Base class for top-layer popups. Showing one broadcasts PopUpStopEvent, and hiding or disposing
 * it broadcasts PopUpOpenEvent, both at popTips priority. The remaining BaseUI hooks are left
 * empty for subclasses.
 */
using LGui;
using UnityEngine;

public class TopPopUIBase : BaseUI
{
    private bool isStopEvent = true;

    public override void OnShow()
    {
        base.OnShow();
        // isStopEvent starts true and nothing in this class changes it, so OnShow sends
        // PopUpStopEvent.
        if (isStopEvent)
        {
            ApplicationFacade.Instance.SendNotification("PopUpStopEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
    }

    public override void BeforeDispose()
    {
        // The release notification is sent on disposal as well as on hide, and it goes out before
        // the base teardown runs.
        ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popTips);
        base.BeforeDispose();
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
    }

    public override int TypeZ()
    {
        return 3000;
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
    }
}
