/*
 * Drives the backdrop browser. The constructor binds the view's page and close callbacks, and
 * OnRegister reads the backdrop list and selected index from the StoreBGProxy. Paging wraps the
 * index around the list, saves it through UpdateIndex and asks the view to load that entry's
 * objUrl. Closing destroys the view and opens StoreUI. The mediator subscribes to no
 * notifications.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class StoreBGUIMediator : Mediator
{
    public static string NAME = "StoreBGUIMediator";

    private StoreBGProxy storeBGProxy;

    private int index;
    private List<StoreBGConfigData> storeBGDatas;

    public StoreBGUIMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The page callbacks use storeBGDatas and storeBGProxy, which are set only in OnRegister,
        // so clicks rely on registration having run.
        if (viewComponent != null)
        {
            GetStoreBGUI.OnBtnLeftPageClickCall += () =>
            {
                // Adding Count keeps the value non-negative: with 3 entries, index 0 goes to (0 +
                // 3 - 1) % 3 = 2. An empty list makes this modulo divide by zero.
                index = (index + storeBGDatas.Count - 1) % storeBGDatas.Count;
                storeBGProxy.UpdateIndex(index);
                GetStoreBGUI.LoadTable(storeBGDatas[index].objUrl);
            };
            GetStoreBGUI.OnBtnRightPageClickCall += () =>
            {
                // With 3 entries, index 2 wraps to (2 + 3 + 1) % 3 = 0.
                index = (index + storeBGDatas.Count + 1) % storeBGDatas.Count;
                storeBGProxy.UpdateIndex(index);
                GetStoreBGUI.LoadTable(storeBGDatas[index].objUrl);
            };
            GetStoreBGUI.OnBtnOutClickCall += () =>
            {
                UIManager.DestroyUI("StoreBGUI", true);
                ApplicationFacade.Instance.CreateUIHandle("StoreUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };
        }
    }


    protected StoreBGUI GetStoreBGUI
    {
        get { return ViewComponent as StoreBGUI; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        storeBGProxy = Facade.RetrieveProxy("StoreBGProxy") as StoreBGProxy;
        if (storeBGProxy == null)
        {
            throw new Exception("StoreTableProxy is null");
        }
        storeBGDatas = storeBGProxy.GetData.storeBGList;
        // Starts from the index the proxy saved, so reopening shows the last viewed backdrop.
        index = storeBGProxy.GetData.selectIndex;
    }

    // When Mediator is removed
    public override void OnRemove()
    {
        base.OnRemove();

        Facade.RemoveProxy("StoreTableProxy");
    }

    // Return list of Notifications that this Mediator is interested.
    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>()
        {
        };
        // The list is empty, so HandleNotification is never reached by facade notifications.
        return notificationList.ToArray();
    }

    //handle notification
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {

        }
    }
}
