/*
 * Builds the friend search panel inside the parent's HaoyouUI element and starts it hidden. It
 * fills a list with one row per FriendInfoData: the name, a head icon loaded later, status
 * markers, and a click that sends the row's data to OnApplyAddFriendCallback. A no-data view
 * stands in for the rows when the list is null or empty. UISearchFriendMediator, added by
 * RegisterMediator, calls Show and RefreshFriendInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Facade;

public class UISearchFriendModule : ModuleUI
{
    public const string UISearchFriendMediatorName = "UISearchFriendMediatorName";

    public LGuiRootMgr parentMgr;
	public LGuiRootMgr rootMgr;
	public LGuiScrollView vScrollView;
	public LGuiBase vContent;
    private LGuiRootMgr mNoDataView;

    public Action<FriendInfoData> OnApplyAddFriendCallback;

    public override void OnCreate (object arg)
	{
		// arg must be the parent LGuiRootMgr, or the next line throws.
		parentMgr = arg as LGuiRootMgr;
		
		this.rootMgr = LGuiGlobal.Mgr.CreateModule (this.parentMgr.Get ("HaoyouUI"), "Haoyou_SousuoUI", 0, this.parentMgr.mSortingLayerName);
		this.myGameObj = rootMgr.Get ("Haoyou_SousuoUI").gameObject;
		this.rootMgr.Get ("btn_Close").AddOnClick (this.OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

		this.vContent = this.rootMgr.Get ("VContent");
		this.vScrollView = this.rootMgr.Get ("GridVScrollView") as LGuiScrollView;
        this.rootMgr.Get("bg (1)").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        // Created under the scroll view rather than under vContent, which RefreshFriendInfo and
        // OnReset clear. It stays visible until the first non-empty refresh.
        mNoDataView = LGuiGlobal.Mgr.CreateModule(this.vScrollView, "M_Nothing", 0, null);
        if (mNoDataView != null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "无数据~";
            mNoDataView.gameObject.SetActive(true);
        }

        this.Show(false);
	}

	public void Show(bool isShow)
	{
        this.myGameObj.SetActive(isShow);
	}

    public void RefreshFriendInfo(List<FriendInfoData> listData)
    {
        // Old rows are destroyed first, so each call rebuilds the list. For example, two entries
        // leave exactly two rows.
        this.vContent.DestroyChildren();
        if (listData == null || listData.Count == 0)
        {
            mNoDataView.gameObject.SetActive(true);
            return;
        }
        mNoDataView.gameObject.SetActive(false);

        for (int i = 0; i < listData.Count; i++)
        {
            LGuiRootMgr itemMgr = LGuiGlobal.Mgr.CreateModule(this.vContent, "M_jiahaoyou", 0, this.parentMgr.mSortingLayerName);

            (itemMgr.Get("Tx_name") as LGuiText).Text = GameUtility.FilterChar(listData[i].name);
            LGuiImage headImg = (itemMgr.Get("icon_HeadIcon") as LGuiImage);
            // The icon arrives through a callback. The image is replaced only when both the
            // texture and the image exist, and the parent's LGuiImageEx, if there is one, is told
            // about the change.
            Singleton<GameTableMgr>.instance.LoadIcon(listData[i].pic, (texture) =>
            {
                if (texture != null && headImg != null)
                {
                    headImg.Texture = texture;
                    LGuiImageEx headExImg = headImg.transform.parent.GetComponent<LGuiImageEx>();
                    if (headExImg != null)
                    {
                        headExImg.OnImageChange();
                    }
                }
                else
                {
                    Debug.LogWarning("load pic fail:" + listData[i].pic);
                }
            });

            LGuiBase zaixian = itemMgr.Get("zaixian");
            LGuiBase duijuzhong = itemMgr.Get("duijuzhong");
            LGuiText zaixianText = itemMgr.Get("Tx_zaixian_1") as LGuiText;
            LGuiImage zaixianImg = itemMgr.Get("zaixiankuang_1") as LGuiImage;
            //在线标志
            if (listData[i].status == 0)
            {
                zaixian.gameObject.SetActive(true);
                duijuzhong.gameObject.SetActive(false);

                zaixianText.Color = Color.grey;
                zaixianImg.Color = Color.grey;
                zaixianText.Text = "离线";
            }
            else if (listData[i].status == 1)
            {
                zaixian.gameObject.SetActive(true);
                duijuzhong.gameObject.SetActive(false);

                zaixianText.Color = Color.green;
                zaixianImg.Color = Color.green;
                zaixianText.Text = "在线";
            }
            else if (listData[i].status == 2)
            {
                zaixian.gameObject.SetActive(false);
                duijuzhong.gameObject.SetActive(true);
            }
            else if (listData[i].status == 2)
            {
                zaixian.gameObject.SetActive(false);
                duijuzhong.gameObject.SetActive(false);
            }

            // The row's FriendInfoData is passed as the click argument, and
            // OnApplyAddFriendBtnClick casts it back.
            itemMgr.Get("di_1").AddOnClick(this.OnApplyAddFriendBtnClick, listData[i], BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
    }

    protected void OnApplyAddFriendBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // If the argument is not a FriendInfoData, the callback still runs and receives null.
        FriendInfoData info = Arguments as FriendInfoData;
        if (OnApplyAddFriendCallback != null)
        {
            this.OnApplyAddFriendCallback(info);
        }
    }

    protected void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Closing only hides the panel. Rows stay until the next refresh or reset.
        this.Show(false);
    }

	protected override void InitPanel()
	{
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		this.AddMediator (new UISearchFriendMediator (UISearchFriendMediatorName, this));
	}

    public override void OnReset()
    {
        // The no-data view is not destroyed here, since it was created under the scroll view.
        this.vContent.DestroyChildren();

        base.OnReset();
    }
}
