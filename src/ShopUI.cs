/*
 * Opens the shop's gold-coin or diamond panel under this UI's root. A mediator calls Show with a
 * ShopTypeData. On first use, Show builds the matching panel module and registers its mediator
 * under this UI's Name. It then asks that panel to display the data through a notification.
 * Disable is hooked to the data's noCallBack and hides both the event blocker and this UI.
 */
using LGui;
using UnityEngine;

public class ShopUI : BaseUI
{
	public const string ShopUIMediatorName = "ShopUIMediatorName";
    public new const string Name = "ShopUI";
    LGuiRootMgr JinBiPanel;
    LGuiRootMgr ZuansShiPanel;
    public override void OnCreate(ShowUIArg createUIMsg)
    {

    }

    public override int TypeZ()
    {
        return 7000;
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void InitPanel()
    {

    }

    public void Show(ShopTypeData shopTypeData)
    {
        StopEvent();
		
        // If the store proxy is registered but has no coin items yet, a store request with action
        // "ui" is sent so the coin list gets filled. If the proxy is missing, no request is made.
        var t1 = ApplicationFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if(t1 != null && t1.GetData.jinBiDatas.Count == 0)
        {
            ApplicationFacade.Instance.SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });
        }
        EventStop.gameObject.SetActive(true);
        // Each call adds Disable to this data's noCallBack, so whoever invokes that delegate
        // closes the shop.
        shopTypeData.noCallBack += Disable;
        if (shopTypeData.shopType == ShopType.JinBi)
        {
            if (JinBiPanel == null)
            {                
                JinBiPanel = LGuiGlobal.Mgr.CreateModule(Root, "Shop_Jinbi");

                ApplicationFacade.Instance.CreateUIModule("ShopJinBiUIPanelMediatorName"
                    , JinBiPanel.gameObject
                    , JinBiPanel
                    , Name);
                // On first creation the panel may not have started yet, so the show notification
                // waits for its OnStartFinish. The delegate captures the shopTypeData of this
                // first call.
                var t2 = JinBiPanel.GetComponent<ShopJinBiUIPanel>();

                System.Action t3 = delegate
               {
                   ApplicationFacade.Instance.SendNotification("ShowJinBiUI", shopTypeData);
               };
                t2.OnStartFinish += t3;
                var t4 = JinBiPanel.Get("btn_Service");
                t4.gameObject.SetActive(false);
			}
            else
            {
                // The panel already exists, so the show notification goes out at once.
                ApplicationFacade.Instance.SendNotification("ShowJinBiUI", shopTypeData);
            }
        }
        else if (shopTypeData.shopType == ShopType.ZuanShi)
        {
			if (ZuansShiPanel == null)
            {
                ZuansShiPanel = LGuiGlobal.Mgr.CreateModule(Root, "Shop_Zuanshi");

                ApplicationFacade.Instance.CreateUIModule("ShopZuanShiUIMediatorName"
                    , ZuansShiPanel.gameObject
                    , ZuansShiPanel
                    , Name);

                var t2 = ZuansShiPanel.GetComponent<ShopZuanShiUIPanel>();

                System.Action t3 = delegate
               {
                   ApplicationFacade.Instance.SendNotification("ShowZuanShiUI", shopTypeData);
               };
                t2.OnStartFinish += t3;
                var t4 = ZuansShiPanel.Get("btn_Service");
                t4.gameObject.SetActive(false);
            }
            else
            {
                ApplicationFacade.Instance.SendNotification("ShowZuanShiUI", shopTypeData);
            }
        }
    }

    public void Disable()
    {
        EventStop.gameObject.SetActive(false);
        UIManager.HideUI(Name);

    }

    protected override void RegisterComponent()
	{
    }


    protected override void RegisterMediator()
	{
        AddMediator(new ShopUIMediator(ShopUIMediatorName, this));
    }
}

public class ShopTypeData
{
	public ShopType shopType;
	public System.Action noCallBack;
	public bool isClick;
}
