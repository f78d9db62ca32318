/*
 * Builds a store screen whose five category tabs each pair a tab button with its own content
 * module and a category-specific handler component, showing only one category at a time. OnCreate
 * builds the layout, wires the buttons and selects the first tab. Outside code feeds data in
 * through RefreshAllHandler and reacts through the public Action callbacks. Show restores the last
 * selected tab and spawns an effect tracked in fxObj. Hide and BeforeDispose despawn those effects
 * through TimerReset, and ChangeBG replaces the background image a frame later.
 */
using LGui;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreUI : BaseUI
{
    public const string Name = "StoreUI";
    public enum StoreHandlerTpye
    {
        HappyBag,   //体验装
        Pro,        //道具
        Suit,       //西装
        Table,      //桌子
        BG,         //背景
    }

    LGuiRootMgr rootMgr;

    /// <summary>
    /// Filled in OnCreate with one entry per enum value; Dictionary.Add throws on a repeated key,
    /// so OnCreate can run only once per instance.
    /// </summary>
    public Dictionary<StoreHandlerTpye, UICommonHandler> handlerDic = new Dictionary<StoreHandlerTpye, UICommonHandler>();
    /// <summary>
    /// Show adds one effect per call, and entries stay here until TimerReset despawns and clears
    /// them.
    /// </summary>
    public List<GameObject> fxObj = new List<GameObject>();

    public System.Action OnBagBtnClickCall;
    public System.Action OnBackBtnClickCall;
    public System.Action OnHideCall;
    public LGuiBase roleRotate;
    LGuiBase btn_Shop;
    LGuiBase btn_out;
    public System.Action OnShowCall;
    /// <summary>
    /// Tab that Show reselects; before any RefreshSelect call it holds the enum default, HappyBag.
    /// </summary>
    StoreHandlerTpye storeHandlerTpye;
    public System.Action OnDisposeCallBack;
    private GameObject bg;
    public System.Action<string> OnOpenCallBack;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Every later Get looks up a named child inside this module.
        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "Shop", 0, SortingLayerName);

        roleRotate = rootMgr.Get("RoleRotate");

        btn_Shop = rootMgr.Get("btn_Shop");
        btn_Shop.AddOnClick(OnBagBtnClick, null, BtnAnimType.Scale);

        btn_out = rootMgr.Get("btn_out");
        btn_out.AddOnClick(OnBackBtnClick, null, BtnAnimType.Scale);

        handlerDic.Add(StoreHandlerTpye.HappyBag, new UICommonHandler()
        {
            itemButton = rootMgr.Get("btn_Option_gift"),
        });
        handlerDic.Add(StoreHandlerTpye.Suit, new UICommonHandler()
        {
            itemButton = rootMgr.Get("btn_Option_suit"),
        });
        handlerDic.Add(StoreHandlerTpye.Pro, new UICommonHandler()
        {
            itemButton = rootMgr.Get("btn_Option_item"),
        });
        handlerDic.Add(StoreHandlerTpye.Table, new UICommonHandler()
        {
            itemButton = rootMgr.Get("btn_Option_table"),
        });
        handlerDic.Add(StoreHandlerTpye.BG, new UICommonHandler()
        {
            itemButton = rootMgr.Get("btn_Option_bg"),
        });

        foreach (var item in handlerDic)
        {
            string pre = "ShopScrollView";
            // Only the HappyBag tab uses the "Shop_New" prefab; every other tab shares
            // "ShopScrollView".
            if (item.Key == StoreHandlerTpye.HappyBag)
            {
                pre = "Shop_New";
            }
            // Each tab gets its own module instance under ShopContent, so the five contents
            // coexist and are toggled rather than rebuilt.
            var uiMgr = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("ShopContent"), pre, 0, SortingLayerName);
            switch (item.Key)
            {
                case StoreHandlerTpye.HappyBag:
                    item.Value.uIHandlerBase = uiMgr.gameObject.AddComponent<StoreUIHappyBagHandler>();
                    break;
                case StoreHandlerTpye.Suit:
                    item.Value.uIHandlerBase = uiMgr.gameObject.AddComponent<StoreUISuitHandler>();
                    break;
                case StoreHandlerTpye.Pro:
                    item.Value.uIHandlerBase = uiMgr.gameObject.AddComponent<StoreUIProHandler>();
                    break;
                case StoreHandlerTpye.Table:
                    item.Value.uIHandlerBase = uiMgr.gameObject.AddComponent<StoreUITableHandler>();
                    break;
                case StoreHandlerTpye.BG:
                    item.Value.uIHandlerBase = uiMgr.gameObject.AddComponent<StoreUIBGHandler>();
                    break;
            }

            // A key with no case above would leave uIHandlerBase null and throw here.
            item.Value.uIHandlerBase.InitHandler(uiMgr, this);
            // The enum key is passed as the click argument and cast back in OnHandlerItemClick.
            item.Value.itemButton.AddOnClick(OnHandlerItemClick, item.Key, BtnAnimType.Scale);
        }

        // All handlers exist before this call, which hides every tab but HappyBag.
        RefreshSelect(StoreHandlerTpye.HappyBag);
    }

    public override CanvasType GetCanvasType()
    {
        return CanvasType.all;
    }

    public void ChangeBG(string bgName)
    {
        // The coroutine is started by its name, so that string must match the method name exactly.
        base.StartCoroutine("ChangeBGCourtine", bgName);
    }

    IEnumerator ChangeBGCourtine(string bgName)
    {
        var img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "bg", bgName, true);

        // Scales the image to EventStop's height while keeping its aspect ratio, e.g. 1000x500
        // with an EventStop height of 1000 becomes 2000x1000.
        img.SizeDelta = new Vector2(img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);

        // The old background is destroyed only after this frame ends, so the new image is on
        // screen before the old one goes.
        yield return new WaitForEndOfFrame();

        // On the first call there is no previous background to remove.
        if (bg != null)
        {
            DestroyImmediate(bg);
        }
        bg = img.gameObject;
    }

    /// <summary>
    /// 刷新商品数据
    /// </summary>
    public void RefreshAllHandler(
        CurStoreGiftData storeGiftDicData,
        Dictionary<string, StoreSuitData> storeSuitData,
        Dictionary<string, StoreItemData> storeItemData,
        List<StoreTableConfigData> storeTableData,
        List<StoreBGConfigData> storeBGData)
    {
        // Each handler receives only the data set that matches its key; the other arguments are
        // ignored for it.
        foreach (var item in handlerDic)
        {
            if (item.Key == StoreHandlerTpye.HappyBag)
            {
                item.Value.uIHandlerBase.RefreshHandler(storeGiftDicData);
            }
            if (item.Key == StoreHandlerTpye.Suit)
            {
                item.Value.uIHandlerBase.RefreshHandler(storeSuitData);
            }
            if (item.Key == StoreHandlerTpye.Pro)
            {
                item.Value.uIHandlerBase.RefreshHandler(storeItemData);
            }
            if (item.Key == StoreHandlerTpye.Table)
            {
                item.Value.uIHandlerBase.RefreshHandler(storeTableData);
            }
            if (item.Key == StoreHandlerTpye.BG)
            {
                item.Value.uIHandlerBase.RefreshHandler(storeBGData);
            }
        }
    }

    public override void OnOpen(string lastUIName)
    {
        base.OnOpen(lastUIName);

        OnOpenCallBack?.Invoke(lastUIName);
    }

    public override void Show()
    {
        base.Show();

        OnShowCall?.Invoke();

        // Reopening the store returns to the tab that was selected when it was last hidden.
        RefreshSelect(storeHandlerTpye);

        // Each Show spawns a new effect under BGRoot and sorts it in this UI's layer.
        var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Sunshine", BGRoot.transform);
        Singleton<UIManager>.instance.SetFxOrder(fx, 1, this.SortingLayerName);
        fxObj.Add(fx);
    }

    public override void Hide()
    {
        // Listeners run before the base hide, and the spawned effects are released afterwards.
        OnHideCall?.Invoke();
        base.Hide();
        TimerReset();
    }

    public void TimerReset()
    {
        // Returns every tracked effect to FXManager, then empties the list so a later Show starts
        // fresh.
        foreach (var item in fxObj)
        {
            Singleton<FXManager>.instance.DespawnFX(item.transform);
        }
        fxObj.Clear();
    }

    public override void BeforeDispose()
    {
        // Listeners are notified before effects are released and the base disposal runs.
        OnDisposeCallBack?.Invoke();
        TimerReset();
        base.BeforeDispose();
    }

    public void RefreshSelect(StoreHandlerTpye storeHandlerTpye)        
    {
        this.storeHandlerTpye = storeHandlerTpye;
        foreach (var item in handlerDic)
        {
            // Exactly one handler is shown, the one matching the given key; all others are hidden.
            if (item.Key != storeHandlerTpye)
            {
                item.Value.OnHide();
            }
            else
            {
                item.Value.OnShow();
            }
        }
    }

    public override int TypeZ()
    {
        return 11000;
    }

    public void RefreshAvatar(AvatarAnimType avatarAnimType)
    {

    }

    protected override void InitDataAndSetComponentState()
    {

    }

    void OnHandlerItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var handlerType = (StoreHandlerTpye)Arguments;
        // Reports the menu event id as a numeric string, with the chosen tab's enum name as the
        // only parameter.
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BireportTypeEnum.TypeShopMenuNew).ToString(), new List<string>() { handlerType.ToString() });
        RefreshSelect(handlerType);
    }

    void OnBackBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBackBtnClickCall?.Invoke();
    }

    void OnBagBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBagBtnClickCall?.Invoke();
    }

    protected override void InitPanel()
    {

    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new StoreUIMediator(StoreUIMediator.NAME, this));
    }
}
