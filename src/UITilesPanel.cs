/*
 * Builds the tile-picking panel on the "M_Friend_Tiles" object by adding a ScreenRaycaster that
 * uses the UI root camera and a FingerUpDetector. When a finger lifts over an object that carries
 * an MJItem, its mjV value is wrapped in ClickMJItemEventData and sent as a "SelectOneTile"
 * notification. Visibility goes only through Show, which the mediator added in RegisterMediator
 * calls. The panel starts hidden and is hidden again on reset.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UITilesPanel : ModuleUI
{
    public const string UITilesMediatorName = "UITilesMediatorName";
    public LGuiRootMgr gameUIPanelMgr;
    private ScreenRaycaster uiScreenRay;
    private FingerUpDetector mFingerUp;

    public override void OnCreate(object arg)
    {
        // arg must be the LGuiRootMgr, because the next line looks up the panel's object through
        // it.
        gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("M_Friend_Tiles").CachedGameObject;
        uiScreenRay = myGameObj.AddComponent<ScreenRaycaster>();
        // The raycaster tests only against the UI root camera, so touches are resolved against UI
        // objects seen by that camera.
        uiScreenRay.Cameras = new Camera[] { UIRoot.RootCamera };
        mFingerUp = myGameObj.AddComponent<FingerUpDetector>();
        mFingerUp.OnFingerUp += OnFingerUp;
    }

    void OnFingerUp(FingerUpEvent e)
    {
        GameObject selectObject = e.Selection;
        // A finger can lift over nothing, which leaves Selection null.
        if (selectObject != null)
        {
            // Objects without an MJItem are ignored, so only tile objects produce a selection
            // notification.
            MJItem mJItem = selectObject.GetComponent<MJItem>();
            if (mJItem != null)
            {
                ClickMJItemEventData clickMJItemEventData = new ClickMJItemEventData();
                clickMJItemEventData.value = mJItem.mjV;
                ApplicationFacade.Instance.SendNotification("SelectOneTile", clickMJItemEventData);
            }
        }
    }
    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UITilesMediator(UITilesMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }
}
