/*
 * Drives the bag screen. OnCreate loads the Bag module, wires the close and shop buttons, and
 * registers five tabs, each pairing an option button with a scroll-view handler component.
 * Clicking a tab shows its handler and hides the others. When a tab is left, its category's ids
 * are purged from the shared new-item list so its new markers clear. The panel exposes Action
 * hooks that its mediator, created in RegisterMediator, fills in; Show, close and dispose invoke
 * them. Show also spawns a background effect that OnReset despawns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;
public class UIBagPanel : BaseUI
{
	public const string UIBagMediatorName = "UIBagMediatorName";
	public LGuiRootMgr BagMgr;
	/// <summary>
	/// Filled once in OnCreate with one entry per BagHandleType value, so any enum value can index
	/// it after creation.
	/// </summary>
	public Dictionary<BagHandleType, UICommonHandler> handlerDic = new Dictionary<BagHandleType, UICommonHandler>();
	/// <summary>
	/// Effect instances spawned by Show; OnReset despawns each one and clears the list.
	/// </summary>
	public List<GameObject> fxObj = new List<GameObject>();
	public string[] toggleNames = new string[5] { "手饰", "套装", "牌桌", "道具", "过期" };
	public LGuiBase rightBarParent;
	public int showPage = 1;
	public List<LGuiRootMgr> itemContent = new List<LGuiRootMgr>();
	public GameObject roleRotate;
	/// <summary>
	/// The tab currently shown. lastSelectHandlerTpye is the tab shown before the latest
	/// RefreshSelect and decides which tab's new markers to clear. Both start as suit, the enum's
	/// zero value.
	/// </summary>
	private BagHandleType selectHandlerTpye;
	private BagHandleType lastSelectHandlerTpye;
	public const string Name = "UIBagPanel";
	public Action OnBtnCloseCall;
	public Action OnShowCall;
	public Action OnBtnStoreClickCall;
	public Action OnDisposeCallBack;
	private GameObject bg;
	public override int TypeZ()
	{
		return 11000;
	}
	public override CanvasType GetCanvasType()
	{
		return CanvasType.all;
	}
	public override void OnCreate(ShowUIArg createUIMsg)
	{
		// The module must exist before any of the BagMgr.Get lookups below.
		BagMgr = LGuiGlobal.Mgr.CreateModule(Root, "Bag", 0, SortingLayerName);
		BagMgr.Get("btn_out").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
		roleRotate = BagMgr.Get("RoleRotate").gameObject;
		rightBarParent = BagMgr.Get("RightBar");
		handlerDic.Add(BagHandleType.suit, new UICommonHandler
		{
			itemButton = BagMgr.Get("btn_Option_suit"),
			uIHandlerBase = BagMgr.Get("GridVScrollView_suit").gameObject.AddComponent<BagUISuitHandler>()
		});
		handlerDic.Add(BagHandleType.item, new UICommonHandler
		{
			itemButton = BagMgr.Get("btn_Option_item"),
			uIHandlerBase = BagMgr.Get("GridVScrollView_item").gameObject.AddComponent<BagUIItemHandler>()
		});
		handlerDic.Add(BagHandleType.table, new UICommonHandler
		{
			itemButton = BagMgr.Get("btn_Option_table"),
			uIHandlerBase = BagMgr.Get("GridVScrollView_table").gameObject.AddComponent<BagUITableHandler>()
		});
		handlerDic.Add(BagHandleType.bg, new UICommonHandler
		{
			itemButton = BagMgr.Get("btn_Option_bg"),
			uIHandlerBase = BagMgr.Get("GridVScrollView_bg").gameObject.AddComponent<BagUIBGHandler>()
		});
		handlerDic.Add(BagHandleType.outdate, new UICommonHandler
		{
			itemButton = BagMgr.Get("btn_Option_overdue"),
			uIHandlerBase = BagMgr.Get("GridVScrollView_overdue").gameObject.AddComponent<BagUIOutDateHandler>()
		});
		// Each handler is initialized with the module and this panel. Its button passes the tab
		// key as the click argument, which OnHandlerItemClick casts back to BagHandleType.
		foreach (KeyValuePair<BagHandleType, UICommonHandler> item in handlerDic)
		{
			item.Value.uIHandlerBase.InitHandler(BagMgr, this);
			item.Value.itemButton.AddOnClick(OnHandlerItemClick, item.Key, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
		}
		// Opens on the suit tab. Because lastSelectHandlerTpye also starts as suit, this first
		// call clears no new markers.
		RefreshSelect(BagHandleType.suit);
		BagMgr.Get("btn_Shop").AddOnClick(OnBtnStoreClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
		BagMgr.Get("btn_Restore").gameObject.SetActive(value: false);
		// Red-point markers go on the four tab buttons other than overdue, all under the same
		// red-point node.
		Singleton<RedPointManager>.instance.SetNodeUI("RedPointBagSystem", BagMgr.name, BagMgr.Get("btn_Option_suit"), RedPointType.newTab);
		Singleton<RedPointManager>.instance.SetNodeUI("RedPointBagSystem", BagMgr.name, BagMgr.Get("btn_Option_item"), RedPointType.newTab);
		Singleton<RedPointManager>.instance.SetNodeUI("RedPointBagSystem", BagMgr.name, BagMgr.Get("btn_Option_table"), RedPointType.newTab);
		Singleton<RedPointManager>.instance.SetNodeUI("RedPointBagSystem", BagMgr.name, BagMgr.Get("btn_Option_bg"), RedPointType.newTab);
	}

	public void ChangeBG(string bgName)
	{
		// Starts the coroutine by method name, so renaming ChangeBGCourtine without updating this
		// string stops the background from changing.
		StartCoroutine("ChangeBGCourtine", bgName);
	}

	private IEnumerator ChangeBGCourtine(string bgName)
	{
		LGuiImage img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "bg", bgName, true);
		// Scales the image to EventStop's height while keeping its aspect ratio. Example: a
		// 1000x500 image with EventStop height 750 becomes 1500x750.
		img.SizeDelta = new Vector2(img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);
		// The old background is destroyed only after the frame in which the new image was created
		// ends. bg then points at the new image for the next change.
		yield return new WaitForEndOfFrame();
		if (bg != null)
		{
			UnityEngine.Object.DestroyImmediate(bg);
		}
		bg = img.gameObject;
	}

	private void OnHandlerItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		BagHandleType bagHandleType = (BagHandleType)Arguments;
		RefreshSelect(bagHandleType);
	}

	private void RefreshSelect(BagHandleType bagHandleType)
	{
		selectHandlerTpye = bagHandleType;
		// The handler for the chosen type is shown and every other one hidden.
		foreach (KeyValuePair<BagHandleType, UICommonHandler> item in handlerDic)
		{
			if (item.Key != bagHandleType)
			{
				item.Value.OnHide();
			}
			else
			{
				item.Value.OnShow();
			}
		}
		RefreshNewItemTab(bagHandleType);
	}

	private void RefreshNewItemTab(BagHandleType bagHandleType)
	{
		// Only the tab being left is cleared, and only when the choice changes; the else-if chain
		// runs at most one removal, and leaving overdue clears nothing. Example: last is suit and
		// the new choice is table, so the first branch removes suit ids and last becomes table.
		if (bagHandleType != BagHandleType.suit && lastSelectHandlerTpye == BagHandleType.suit)
		{
			RemoveNewItemTabByType(BagHandleType.suit);
		}
		else if (bagHandleType != BagHandleType.item && lastSelectHandlerTpye == BagHandleType.item)
		{
			RemoveNewItemTabByType(BagHandleType.item);
		}
		else if (bagHandleType != BagHandleType.table && lastSelectHandlerTpye == BagHandleType.table)
		{
			RemoveNewItemTabByType(BagHandleType.table);
		}
		else if (bagHandleType != BagHandleType.bg && lastSelectHandlerTpye == BagHandleType.bg)
		{
			RemoveNewItemTabByType(BagHandleType.bg);
		}
		lastSelectHandlerTpye = bagHandleType;
	}

	private void RemoveNewItemTabByType(BagHandleType bagHandleType)
	{
		// Iterates backwards so RemoveAt does not shift entries not yet visited.
		for (int index = GameConstDataMgr.newItemListConfig.Count - 1; index >= 0; index--)
		{
			int item = GameConstDataMgr.newItemListConfig[index];
			bool flag = false;
			// Each tab owns an id set: suit 5001 to 5998, item only 4513 and 4515, table 4601 to
			// 4698, bg 4701 to 4798. Overdue matches none, so for it only the tab hiding and the
			// notification below happen.
			if (bagHandleType == BagHandleType.suit && item >= 5001 && item < 5999)
			{
				flag = true;
			}
			else if (bagHandleType == BagHandleType.item && (item == 4513 || item == 4515))
			{
				flag = true;
			}
			else if (bagHandleType == BagHandleType.table && item >= 4601 && item < 4699)
			{
				flag = true;
			}
			else if (bagHandleType == BagHandleType.bg && item >= 4701 && item < 4799)
			{
				flag = true;
			}
			if (flag)
			{
				GameConstDataMgr.newItemListConfig.RemoveAt(index);
			}
		}
		// Runs after pruning even when nothing matched, then broadcasts RefreshBagNewTab.
		handlerDic[bagHandleType].uIHandlerBase.HideTabs();
		ApplicationFacade.Instance.SendNotification("RefreshBagNewTab");
	}

	private void OnBtnStoreClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnBtnStoreClickCall != null)
		{
			OnBtnStoreClickCall();
		}
	}

	private void OnZuanShiClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		// Opens ShopUI, destroying other same-layer UIs, then sends ShowShop for ShopType.ZuanShi
		// with an empty no-callback.
		ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
		ApplicationFacade.Instance.SendNotification("ShowShop", new ShopTypeData
		{
			shopType = ShopType.ZuanShi,
			noCallBack = delegate
			{
			}
		});
	}

	private void LoadFx(string FxName, Transform parent, bool isPreLoad = false)
	{
		// The effect loads outside the pool and is instantiated in the callback; a null result is
		// only logged. The copy gets zero rotation and position, unit scale, and sorting order 801
		// on the panel's layer.
		FXManager.LoadFXNotFromPool(FxName, delegate(string name, object obj)
		{
			if (obj == null)
			{
				Debug.LogError(name + "obj =null");
			}
			else
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(obj as GameObject);
				gameObject.transform.SetParent(parent);
				gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				Singleton<UIManager>.instance.SetFxOrder(gameObject, 801, SortingLayerName);
			}
		});
	}

	public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		// Clears the open tab's new markers before the close hook runs; the mediator's hook then
		// saves the new-item list, so this removal is persisted.
		RemoveNewItemTabByType(selectHandlerTpye);
		if (OnBtnCloseCall != null)
		{
			OnBtnCloseCall();
		}
	}

	public override void Show()
	{
		base.Show();
		// EventStop is enabled here and disabled again in Hide.
		EventStop.gameObject.SetActive(value: true);
		StopEvent();
		if (OnShowCall != null)
		{
			OnShowCall();
		}
		// Each Show adds one sunshine effect under BGRoot at sorting order 1, tracked in fxObj so
		// OnReset can despawn it.
		GameObject fXPrefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Sunshine", BGRoot.transform);
		Singleton<UIManager>.instance.SetFxOrder(fXPrefab, 1, SortingLayerName);
		fxObj.Add(fXPrefab);
	}

	public override void Hide()
	{
		EventStop.gameObject.SetActive(value: false);
		base.Hide();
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

	public override void OnReset()
	{
		base.OnReset();
		// Despawns every tracked effect, then empties the list so a later reset does not despawn
		// them again.
		foreach (GameObject item in fxObj)
		{
			Singleton<FXManager>.instance.DespawnFX(item.transform);
		}
		fxObj.Clear();
	}

	public override void BeforeDispose()
	{
		// The dispose hook runs before base.BeforeDispose, while the panel is still intact.
		if (OnDisposeCallBack != null)
		{
			OnDisposeCallBack();
		}
		base.BeforeDispose();
	}

	protected override void RegisterMediator()
	{
		// The mediator's constructor reads handlerDic entries, so this must run after OnCreate has
		// filled them.
		AddMediator(new UIBagPanelMediator(UIBagMediatorName, this));
	}

	/// <summary>
	/// Values double as handlerDic keys and as the tab buttons' click arguments.
	/// </summary>
	public enum BagHandleType
	{
		suit = 0,
		item = 1,
		table = 2,
		bg = 3,
		outdate = 4
	}
}
