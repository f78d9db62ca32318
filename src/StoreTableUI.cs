/*
 * Screen that previews a store table or background. OnCreate builds the M_ChooseTable module,
 * labels it by where it was opened from, and binds the page, exit, buy and use buttons to public
 * Action fields that the mediator fills. LoadTable instantiates a table prefab once and swaps its
 * material, LoadBG places a scaled background image, and UpdateBuyBtn switches the button set and
 * price panel for the current item. A loading icon spins in Update while isIconLoading is true,
 * and the load callbacks clear it. The instantiated table sits outside the UI tree, so exit and
 * BeforeDispose destroy it explicitly.
 */
using UnityEngine;
using LGui;
using System;
using System.Collections.Generic;
using PureMVC.Patterns.Proxy;

public class StoreTableUI : BaseUI
{
	public const string Name = "StoreTableUI";

	public enum OpenFromUI
	{
		store, 
		bag
	}

	/// <summary>
	/// Which button set UpdateBuyBtn shows. buy shows the buy button and unequip shows the use
	/// button. equip and activityGet both show the status button, each with its own text.
	/// </summary>
	public enum UserState
	{
		buy,
		equip,
		unequip,
		activityGet
	}

	public LGuiRootMgr rootMgr;
	public LGuiBase btn_out;
    public Action OnBtnOutClickCall;
    public Action OnBtnLeftPageClickCall;
    public Action OnBtnRightPageClickCall;
    /// <summary>
    /// Set while a table or material load is pending. It drives the spin in Update and is cleared
    /// by the load callbacks and by LoadBG.
    /// </summary>
    private bool isIconLoading;
	public List<GameObject> fxObj = new List<GameObject>();
	/// <summary>
	/// Degrees per second for the loading icon.
	/// </summary>
	private float rotateSpeed = 60;
	private LGuiBase iconLoading;


	private LGuiBase leftPage;
	private LGuiBase rightPage;
    /// <summary>
    /// Scene instance of the table prefab. It is kept so later LoadTable calls only swap the
    /// material, and so it can be destroyed.
    /// </summary>
    private GameObject table;
    
	public Action OnBtnBuyCall;
	public Action OnBtnEquipClickCall;
	private LGuiBase btn_buy;
	public OpenFromUI openFromUI;

	public override void OnCreate (ShowUIArg createUIMsg)
	{
		if(createUIMsg.showArg != null){
            // showArg has to be a boxed OpenFromUI. Without one, openFromUI keeps its default,
            // store, and the title shows the store text.
            openFromUI = (OpenFromUI) createUIMsg.showArg;
		}

        rootMgr = LGuiGlobal.Mgr.CreateModule (Root, "M_ChooseTable", 0, SortingLayerName);
		LGuiText tx_Patter = rootMgr.Get ("Tx_pattern") as LGuiText;
		if (openFromUI == OpenFromUI.bag) {
			tx_Patter.Text = "背包";
		} else {
			tx_Patter.Text = "商城";
		}
		
	   	btn_out = rootMgr.Get ("btn_out");
		leftPage = rootMgr.Get ("previous");
		rightPage = rootMgr.Get ("next");
		iconLoading = rootMgr.Get ("icon_Loding");

		leftPage.AddOnClick (OnBtnLeftPageClick, null, BtnAnimType.Pulse);
		rightPage.AddOnClick (OnBtnRightPageClick, null, BtnAnimType.Pulse);
		btn_out.AddOnClick (OnBtnOutClick, null, BtnAnimType.Pulse);

		btn_buy = rootMgr.Get ("btn_buy");
		btn_buy.AddOnClick (OnBtnBuyClick, null, BtnAnimType.ScaleSmall);
		rootMgr.Get ("btn_use").AddOnClick (OnBtnEquipClick, null, BtnAnimType.Pulse);
    }
    public override BaseUI.CanvasType GetCanvasType()
    {
        return CanvasType.Top;
    }
    public override int TypeZ()
	{
		return 11000;
	}

	public   void   Update()
	{
		if (isIconLoading) {
			if (iconLoading != null) {
				// Rotation is scaled by deltaTime, so speed doesn't depend on frame rate: at 30
				// fps each frame turns 60 × 1/30 = 2 degrees.
				iconLoading.transform.Rotate (-Vector3.forward * rotateSpeed * Time.deltaTime);   
			}
		}
	}

	public   void   LoadBG(string  bgName)
	{
		var bg = LGuiGlobal.Mgr.CreateImage (BGRoot.gameObject, "bg", bgName, true);
		// The image is scaled to the EventStop height while keeping its aspect ratio. For example,
		// a 1024×512 image with a 768-high EventStop becomes 1536×768.
		bg.SizeDelta = new Vector2 (bg.SizeDelta.x * EventStop.SizeDelta.y / bg.SizeDelta.y, EventStop.SizeDelta.y);
		iconLoading.gameObject.SetActive (false);
		isIconLoading = false;
	}

	public   void   LoadTable(string  materialName)
	{
		// The spinner is shown before the load starts and hidden when the material load returns.
		isIconLoading = true;
		iconLoading.gameObject.SetActive (true);

		if (table == null)
		{
			// On the first load, the prefab arrives, the store and bag screens are hidden, and the
			// prefab is instantiated. Only then is the material loaded, because it is applied to
			// the new instance's renderers.
			LGuiGlobal.Tool.LoadImmediate(ModuleName.ShopTable, "TalnotiaTable/" + ModuleName.ShopTable, (name, obj) =>
            {
				UIManager.HideUI("StoreUI");
				UIManager.HideUI("UIBagPanel");
                // If a table already exists by the time this callback runs, it is destroyed first
                // so only one instance remains.
                if (table != null)
                {
                    GameObject.DestroyImmediate(table);
                }
                GameObject mt = obj as UnityEngine.GameObject;

                table = GameObject.Instantiate(mt);

                LGuiGlobal.Tool.LoadImmediate(materialName, "TalnotiaTable/Materials/" + materialName, (mtName, mt1) =>{

					iconLoading.gameObject.SetActive (false);
					isIconLoading = false;

					Material mtt = mt1 as UnityEngine.Material;
                    // The three mesh renderers are found by fixed paths inside the prefab and all
                    // get the same material. Renaming those nodes breaks the lookup.
                    Renderer render = table.transform.Find("ScenesObject/Table/new_zhuozi_01/Desk_new _2/Table/MahjongTable").GetComponent<MeshRenderer>();
                    Renderer render1 = table.transform.Find("ScenesObject/Table/new_zhuozi_01/MahjongTable_Move/MahjongTable_Lift_LR").GetComponent<MeshRenderer>();
                    Renderer render2 = table.transform.Find("ScenesObject/Table/new_zhuozi_01/MahjongTable_Move/MahjongTable_Lift_TB").GetComponent<MeshRenderer>();

					render.material = mtt;
					render1.material = mtt;
					render2.material = mtt;

				});

			});

		}
		else
		{
			// Later loads reuse the existing table and only replace its material.
			LGuiGlobal.Tool.LoadImmediate(materialName, "TalnotiaTable/Materials/" + materialName, (name, obj) =>
            {

				iconLoading.gameObject.SetActive (false);
				isIconLoading = false;
				Material mt = obj as UnityEngine.Material;
                Renderer render = table.transform.Find("ScenesObject/Table/new_zhuozi_01/Desk_new _2/Table/MahjongTable").GetComponent<MeshRenderer>();
                Renderer render1 = table.transform.Find("ScenesObject/Table/new_zhuozi_01/MahjongTable_Move/MahjongTable_Lift_LR").GetComponent<MeshRenderer>();
                Renderer render2 = table.transform.Find("ScenesObject/Table/new_zhuozi_01/MahjongTable_Move/MahjongTable_Lift_TB").GetComponent<MeshRenderer>();

				render.material = mt;
				render1.material = mt;
				render2.material = mt;
			});
		}
	}

	public   void   UpdateBuyBtn(string coinType, string count, string name, UserState userState)
	{
		// Each state enables exactly one of btn_buy, btn_use and btn_other.
		switch (userState) {
		case UserState.buy:
			btn_buy.gameObject.SetActive (true);
			rootMgr.Get("btn_other").gameObject.SetActive (false);
			rootMgr.Get("btn_use").gameObject.SetActive (false);
			break;
		case UserState.unequip:
			btn_buy.gameObject.SetActive (false);
			rootMgr.Get("btn_other").gameObject.SetActive (false);
			rootMgr.Get("btn_use").gameObject.SetActive (true);
			(rootMgr.Get ("Tx_use") as LGuiImageNum).Text = "使用";
			break;
		case UserState.equip:
			btn_buy.gameObject.SetActive (false);
			rootMgr.Get("btn_other").gameObject.SetActive (true);
			rootMgr.Get("btn_use").gameObject.SetActive (false);
			(rootMgr.Get ("Tx_other") as LGuiText).Text = "使用中";
			break;
		case UserState.activityGet:
			btn_buy.gameObject.SetActive (false);
			rootMgr.Get("btn_other").gameObject.SetActive (true);
			rootMgr.Get("btn_use").gameObject.SetActive (false);
			(rootMgr.Get ("Tx_other") as LGuiText).Text = "活动获得";
			break;
		}

		// Only diamond and coin switch the price panels. Any other coin type leaves them as they
		// were, though Table_Name is still updated.
		if (coinType == "diamond") {
			rootMgr.Get ("coinbuy").gameObject.SetActive (false);
			rootMgr.Get ("diamondbuy").gameObject.SetActive (true);
			(rootMgr.Get ("diamond_cost_1") as LGuiImageNum).Text = count;
		} else if (coinType == "coin") {
			rootMgr.Get ("coinbuy").gameObject.SetActive (true);
			rootMgr.Get ("diamondbuy").gameObject.SetActive (false);
			(rootMgr.Get ("diamond_cost_2") as LGuiImageNum).Text = count;
		}
		(rootMgr.Get ("Table_Name") as LGuiText).Text = name;
	}

	void OnBtnEquipClick (LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnBtnEquipClickCall != null) {
			OnBtnEquipClickCall ();
		}
	}

	void OnBtnBuyClick (LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnBtnBuyCall != null) {
			OnBtnBuyCall ();
		}
	}


    #region 按钮

    void OnBtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The table is destroyed before the callback runs because it isn't a child of the UI and
        // would otherwise stay in the scene.
        if (table != null)
        {
            GameObject.DestroyImmediate(table);
        }
        if (OnBtnOutClickCall != null)
        {
            OnBtnOutClickCall();
        }
    }

    void OnBtnLeftPageClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnLeftPageClickCall != null)
        {
            OnBtnLeftPageClickCall();
        }
    }

    void OnBtnRightPageClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnRightPageClickCall != null)
        {
            OnBtnRightPageClickCall();
        }

    }
    #endregion

    #region 重写

    public override void OnHide()
    {
        base.OnHide();
    }

    public override void BeforeDispose()
    {
        // Same cleanup as the exit button, for when the UI is disposed without it.
        if (table != null)
        {
            GameObject.DestroyImmediate(table);
        }
        base.BeforeDispose();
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

    /// <summary>
    /// Registers StoreTableUIMediator, which fills in the Action fields above.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new StoreTableUIMediator(StoreTableUIMediator.NAME, this));
    }
    #endregion
}
