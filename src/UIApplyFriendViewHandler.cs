/*
 * Drives the friend-request tab: RefreshHandler rebuilds a vertical list of applicants, each with
 * agree and refuse buttons, or shows a placeholder when the list is empty. The placeholder's
 * active state doubles as the empty flag that stops agree-all and refuse-all from sending. Single
 * and bulk actions go out as SendAgreeApplyFriend or SendRefuseApplyFriend notifications carrying
 * a QueryFriendData; a single refusal also hands the entry to FriendSystemProxy at once.
 */
using UnityEngine;
using UnityEngine.UI;
using LGui;
using System.Collections.Generic;

public class UIApplyFriendViewHandler : UIHandlerBase
{
    protected LGuiRootMgr rootMgr;
    //真正显示好友邀请数据的Content
    private LGuiBase vContent;
    //滑动
    private LGuiScrollView vScrollview;
    //全部接受的btn
    private LGuiBase allAgreeBtn;
    //全部拒绝的btn
    private LGuiBase allRejueseBtn;
    //暂无数据展示界面
    LGuiRootMgr mNoDataView;


    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        rootMgr = lGuiRootMgr;
        vContent = rootMgr.Get("VContent");
        vScrollview = rootMgr.Get("GridVScrollView") as LGuiScrollView;
        //全部接受的btn
        allAgreeBtn = rootMgr.Get("di_2");
        //全部拒绝的btn
        allRejueseBtn = rootMgr.Get("di_3");
        allAgreeBtn.AddOnClick(OnBtnAllAgreeClick, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        allRejueseBtn.AddOnClick(OnBtnAllRejueseClick, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        //没有申请界面
        mNoDataView = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("GridVScrollView"), "M_Nothing", 0);
        // The placeholder lives inside the scroll view and is shown right away, so the tab starts
        // in the empty state until the first RefreshHandler call.
        if (mNoDataView!=null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无申请~";
            mNoDataView.gameObject.SetActive(true);
        }
    }

    public override void RefreshHandler(object data)
    {
        List<FriendInfoData> dataList = data as List<FriendInfoData>;
        // A null or empty list shows the placeholder and removes all items, which also disables
        // the bulk buttons.
        if (dataList == null || dataList.Count == 0)
        {
            mNoDataView.gameObject.SetActive(true);
            vContent.DestroyChildren();
            return;
        }
        if (dataList != null)
        {
            mNoDataView.gameObject.SetActive(false);
            vContent.DestroyChildren();
            mNoDataView.gameObject.SetActive(false);
            GridLayoutGroup gridLayoutGroup = vContent.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                Vector2 cellSize = gridLayoutGroup.cellSize;
                Vector2 space = gridLayoutGroup.spacing;
                int dataCnt = dataList.Count;
                // Rows times cell height plus the gaps between them: 3 entries with 100-unit cells
                // and 10-unit spacing give 3*100 + 2*10 = 320; a single entry gets no gap. The x
                // part of sizeDelta is set to 0.
                vContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, cellSize.y * dataCnt + (dataCnt > 1 ? space.y * (dataCnt - 1) : 0f));
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                CreateDetailItem(dataList[i]);
            }
            // Reset after every rebuild so a scroll offset from the previous list is not kept.
            vScrollview.VerticalNormalizedPosition = 1f;
        }
    }

    private void CreateDetailItem(FriendInfoData data)
    {
        LGuiRootMgr item = LGuiGlobal.Mgr.CreateModule(vContent, "M_haoyoushenqing", 0);
        item.Get("di_1").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        item.Get("icon_weixin").gameObject.SetActive(data.wxLogin == 1);
        (item.Get("Tx_name") as LGuiText).Text = GameUtility.FilterChar(data.name);
        LGuiImage pic = item.Get("icon_HeadIcon") as LGuiImage;
        // A failed load (null texture) is logged with the URL and leaves the item's default image.
        Singleton<GameTableMgr>.instance.LoadIcon(data.pic, (Texture texture) =>
        {
            if (texture != null && pic != null)
            {
                pic.Texture = texture;
                var imgEx = pic.transform.parent.GetComponent<LGuiImageEx>();
                if (imgEx != null)
                {
                    imgEx.OnImageChange();
                }
            }
            else
            {
                Debug.LogWarning("load pic fail:" + data.pic);
            }
        });
        // Both buttons carry the entry itself as argument, which the handlers cast back to
        // FriendInfoData.
        item.Get("di_2").AddOnClick(OnBtnAgreeClick, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        item.Get("di_3").AddOnClick(OnBtnRejueseClick, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
    }

    //全部同意
    private void OnBtnAllAgreeClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // A visible placeholder means the last refresh had no entries, so nothing is sent; the
        // bulk query has isAperateAll true and queryUserId left at 0.
        if (mNoDataView.gameObject.activeSelf)
        {
            return;
        }
        QueryFriendData query = new QueryFriendData();
        query.isAperateAll = true;
        ApplicationFacade.Instance.SendNotification("SendAgreeApplyFriend", query);
    }

    //全部拒绝
    private void OnBtnAllRejueseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (mNoDataView.gameObject.activeSelf)
        {
            return;
        }
        QueryFriendData query = new QueryFriendData();
        query.isAperateAll = true;
        ApplicationFacade.Instance.SendNotification("SendRefuseApplyFriend", query);
    }

    //同意
    private void OnBtnAgreeClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Agree only sends the request; this handler leaves the displayed list as it is.
        FriendInfoData data = Arguments as FriendInfoData;
        if (data != null)
        {
            QueryFriendData query = new QueryFriendData();
            query.queryUserId = data.userId;
            query.isAperateAll = false;
            ApplicationFacade.Instance.SendNotification("SendAgreeApplyFriend", query);
        }
    }

    //拒绝
    private void OnBtnRejueseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        FriendInfoData data = Arguments as FriendInfoData;
        if (data != null)
        {
            QueryFriendData query = new QueryFriendData();
            query.queryUserId = data.userId;
            query.isAperateAll = false;
            ApplicationFacade.Instance.SendNotification("SendRefuseApplyFriend", query);
            // Unlike agree, refuse also passes the entry to the proxy's
            // DeleteAndRefreshApplyFriendListUser straight after sending, without waiting for the
            // reply.
            FriendSystemProxy friendSystemProxy = ApplicationFacade.Instance.RetrieveProxy(FriendSystemProxy.NAME) as FriendSystemProxy;
            if (friendSystemProxy != null)
            {
                friendSystemProxy.DeleteAndRefreshApplyFriendListUser(data);
            }
        }
    }


}
