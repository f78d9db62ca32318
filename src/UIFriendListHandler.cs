/*
 * Drives the friend-list tab. It keeps a pool of entry modules under a grid, sizes the grid to the
 * data, and fills each entry with a friend's name, icon, online state and buttons. When there are
 * no friends it shows a placeholder instead. Data arrives through RefreshHandler, which caches it
 * so RefreshSelf can redraw it later. Entries are built in the LoadItems coroutine, which only
 * starts while the handler's GameObject is active in the hierarchy. Entry buttons send
 * notifications (invite, delete, show person info) through ApplicationFacade, and a flag lets
 * HideAllFriendItemMoreDetail skip its work unless an entry's extra-options panel was opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using UnityEngine.UI;

public class UIFriendListHandler : UIHandlerBase
{
    protected LGuiRootMgr rootMgr;
    LGuiBase vContent;
    LGuiScrollView vScrollview;
    /// <summary>
    /// Placeholder module shown in place of entries when there is no data. It is created visible,
    /// so the tab starts in the empty state.
    /// </summary>
    private LGuiRootMgr mNoDataView;
    private List<FriendInfoData> _data;
    /// <summary>
    /// Pool of entry modules. It only grows; entries beyond the current data count are deactivated
    /// rather than destroyed.
    /// </summary>
    private List<LGuiRootMgr> listItems = new List<LGuiRootMgr>();
    /// <summary>
    /// Set when an entry's gengduo panel is opened and cleared when all of them are closed, so
    /// calls to HideAllFriendItemMoreDetail cost nothing the rest of the time.
    /// </summary>
    private bool IsNeedCallHideAll = false;
    /// <summary>
    /// Handle of the running LoadItems, kept so a newer refresh can stop it before starting a new
    /// one.
    /// </summary>
    Coroutine loadCoroutine;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        rootMgr = lGuiRootMgr;
        vContent = rootMgr.Get("HContent_1");
        mNoDataView = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("GridHScrollView_1"), "M_Nothing");
        if (mNoDataView != null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无好友~";
            mNoDataView.gameObject.SetActive(true);
        }

        vScrollview = rootMgr.Get("GridHScrollView_1") as LGuiScrollView;
        // Starting a drag on the scroll view closes any open extra-options panel.
        ScrollRect.ScrollRectEvent vScrollEvent = new ScrollRect.ScrollRectEvent();
        vScrollEvent.AddListener((Vector2 pos) =>
        {
            HideAllFriendItemMoreDetail();
        });
        vScrollview.GetComponent<LGuiScrollRect>().SetBeginDrag(vScrollEvent);
    }
    public override void RefreshHandler(object data)
    {
        // A body that is not a List<FriendInfoData> becomes null and is treated as no data.
        List<FriendInfoData> friendRankData = data as List<FriendInfoData>;
        _data = friendRankData;
        RefreshUI(friendRankData);
    }
    /// <summary>
    /// Redraws the cached list when the tab is selected. This is what builds the entries if the
    /// earlier RefreshHandler arrived while the handler was inactive and so started no coroutine.
    /// </summary>
    public override void RefreshSelf()
    {
        RefreshUI(_data);
    }
    private void RefreshUI(List<FriendInfoData> friendData)
    {
        // Null or empty data hides every pooled entry and shows the placeholder; no entries are
        // created.
        if (friendData == null || friendData.Count == 0)
        {
            //没有数据;
            HideAllItem();
            mNoDataView.gameObject.SetActive(true);
            return;
        }
        else
        {
            mNoDataView.gameObject.SetActive(false);
        }

        GridLayoutGroup layout = vContent.GetComponent<GridLayoutGroup>();
        if (layout != null)
        {
            Vector2 cellSize = layout.cellSize;
            Vector2 spacing = layout.spacing; //元素的间隔宽度
            int constraintCount = layout.constraintCount;//显示列
            // rowCount is the item count divided by the column count, rounded up. For example, 7
            // friends with constraintCount 2 give 3 remainder 1, so 4 rows, and the content height
            // becomes cellSize.y * 4.
            int rowCount = friendData.Count % constraintCount == 0 ? friendData.Count / constraintCount : friendData.Count / constraintCount + 1;
            vContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * (constraintCount) + spacing.x, cellSize.y * rowCount);
        }
        // An inactive object cannot start a coroutine, so an inactive tab only gets its sizing
        // here and builds its entries on a later RefreshSelf. Stopping the previous run keeps two
        // builds from filling the pool at the same time.
        if (gameObject.activeInHierarchy)
        {
            if(loadCoroutine != null)
            {
                StopCoroutine(loadCoroutine);
            }
            loadCoroutine = StartCoroutine(LoadItems(friendData));
        }


    }
    /// <summary>
    /// Grows the pool to listData.Count, adding one hidden entry per end of frame. It then shows
    /// exactly the first listData.Count entries, fills them in order and scrolls to the top
    /// (normalized position 1). With 3 pooled entries and 5 friends, two entries are added; with 5
    /// pooled entries and 3 friends, the last two are hidden.
    /// </summary>
    IEnumerator LoadItems(List<FriendInfoData> listData)
    {
        while (listItems.Count < listData.Count)
        {
            yield return new WaitForEndOfFrame();
            var item = LGuiGlobal.Mgr.CreateModule(vContent, "M_haoyouliebiao");
            item.gameObject.SetActive(false);
            listItems.Add(item);
        }

        for(int i = 0; i < listItems.Count; ++i)
        {
            if(i <= listData.Count - 1)
            {
                listItems[i].gameObject.SetActive(true);
            }
            else
            {
                listItems[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < listData.Count; i++)
        {
            RefreshItemData(listItems[i], listData[i]);
        }
        vScrollview.VerticalNormalizedPosition = 1;
    }

    void HideAllItem()
    {
        for (int i=0; i< listItems.Count; i++)
        {
            listItems[i].gameObject.SetActive(false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        HideAllFriendItemMoreDetail();
    }

    public override void OnHide()
    {
        base.OnHide();
        HideAllFriendItemMoreDetail();
    }
    /// <summary>
    /// Also true when no data has ever been received, which is the case JudgeShowHand in the panel
    /// checks for.
    /// </summary>
    public bool IsEmpty()
    {
        if (_data == null || _data.Count == 0) return true;
        else return false;
    }

    /// <summary>
    /// Each click handler gets this friend's data as its argument, and the handlers read it back
    /// from Arguments.
    /// </summary>
    void RefreshItemData(LGuiRootMgr item, FriendInfoData data)
    {
        if (item == null)
        {
            return;
        }
        var daojishi = item.Get("di_qiandao");
        // Clicking this area only closes open extra-options panels.
        daojishi.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            HideAllFriendItemMoreDetail();
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        (item.Get("Tx_name") as LGuiText).Text = GameUtility.FilterChar(data.name);

        var wxLogin = item.Get("icon_weixin");
        wxLogin.gameObject.SetActive(data.wxLogin == 1);
        var pic = item.Get("icon_HeadIcon") as LGuiImage;
        Singleton<GameTableMgr>.instance.LoadIcon(data.pic, (texture) =>
        {
            if (texture != null && pic != null)
            {
                pic.Texture = texture;
                var image = (pic.transform.parent).GetComponent<LGuiImageEx>();
                if (image != null) image.OnImageChange();
            }
            else
            {
                Debug.LogWarning("load pic fail:" + data.pic);
            }
        });
        pic.AddOnClick(OnBtnCheckFriendPersonalInfo, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);

        var zaixian = item.Get("zaixian");
        var duijuzhong = item.Get("duijuzhong");
        var Tx_zaixian_1 = item.Get("Tx_zaixian_1") as LGuiText;
        var zaixiankuang_1 = item.Get("zaixiankuang_1") as LGuiImage;
        // Status 0 and status 1 show the zaixian group, in grey or green with their own label;
        // status 2 shows duijuzhong instead. Because entries are reused, any other value leaves
        // these widgets as the previous friend left them.
        if (data.status == 0)
        {
            zaixian.gameObject.SetActive(true);
            duijuzhong.gameObject.SetActive(false);
            Tx_zaixian_1.Color = Color.grey;
            zaixiankuang_1.Color = Color.grey;
            Tx_zaixian_1.Text = "离线";
        }
        else if (data.status == 1)
        {
            zaixian.gameObject.SetActive(true);
            duijuzhong.gameObject.SetActive(false);
            Tx_zaixian_1.Color = Color.green;
            zaixiankuang_1.Color = Color.green;
            Tx_zaixian_1.Text = "在线";
        }
        else if (data.status == 2)
        {
            zaixian.gameObject.SetActive(false);
            duijuzhong.gameObject.SetActive(true);
        }
        var firendYaoqing = item.Get("di_1_1");
        var firendYaoqingBtnState = item.Get("btn_yaoqing");
        // Only status 1 shows btn_yaoqing; every other status shows btn_yaoqing_hui. The invite
        // click is attached to di_1_1 either way.
        firendYaoqingBtnState.gameObject.SetActive(data.status == 1);
        firendYaoqing.AddOnClick(OnBtnClickInviteGame, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        var firendYaoqingHui = item.Get("di_1_2");
        var firendYaoqingHuiBtnState = item.Get("btn_yaoqing_hui");
        firendYaoqingHuiBtnState.gameObject.SetActive(data.status != 1);
        var more = item.Get("gengduo");
        // Reset to hidden so a recycled entry never keeps an open panel from its previous use.
        more.gameObject.SetActive(false);
        var btnMore = item.Get("btn_gengduo");
        // Closes any other open panel first, then sets the flag and opens this entry's panel, so
        // at most one is open at a time.
        btnMore.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            HideAllFriendItemMoreDetail();
            IsNeedCallHideAll = true;
            more.gameObject.SetActive(true);
        }, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        var btnClose = item.Get("btn_yichu");
        btnClose.AddOnClick(OnDeleteFriendBtnClick, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
    }
    /// <summary>
    /// Opens UIPersonInfoPanel with DestorySameLayer and gives it an endCall that recreates
    /// UIFriendSystemPanel. The ShowPersonInfo notification then carries the user id, the icon url
    /// and openFrom 2.
    /// </summary>
    void OnBtnCheckFriendPersonalInfo(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        FriendInfoData _data = Arguments as FriendInfoData;
        var value = new ShowPersonInfoData();
        value.userId = _data.userId;
        value.openFrom = 2;
        value.picUrl = _data.pic;
        PersonInfoParam infoParam = new PersonInfoParam();
        infoParam.endCall = () =>
        {
            ApplicationFacade.Instance.CreateUIHandle(UIFriendSystemPanel.Name, null, UIManager.UIOpenAction.DestorySameLayer, false);
        };
        ApplicationFacade.Instance.CreateUIHandle("UIPersonInfoPanel", infoParam, UIManager.UIOpenAction.DestorySameLayer, false);
        ApplicationFacade.Instance.SendNotification("ShowPersonInfo", value);
    }
    /// <summary>
    /// UIInviteFriendMediator stores this friend and shows its module when it receives this
    /// notification.
    /// </summary>
    void OnBtnClickInviteGame(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        FriendInfoData _data = Arguments as FriendInfoData;
        ApplicationFacade.Instance.SendNotification("ShowInviteFriendView", _data);
    }
    /// <summary>
    /// Only sends the request with the friend's userId; the list itself is not changed here.
    /// </summary>
    void OnDeleteFriendBtnClick(LGuiBase ReceiveObj, System.Object Arguments, object backArg)
    {
        FriendInfoData _data = Arguments as FriendInfoData;

        QueryFriendData queryFriendData = new QueryFriendData();
        queryFriendData.queryUserId = _data.userId;
        ApplicationFacade.Instance.SendNotification("SendDeleteFriend", queryFriendData);
    }
    /// <summary>
    /// Returns at once unless the flag shows a panel was opened. Otherwise it hides gengduo on
    /// every pooled entry, inactive ones included, and clears the flag.
    /// </summary>
    public void HideAllFriendItemMoreDetail()
    {
        if(IsNeedCallHideAll == false)
        {
            return;
        }

        if (listItems == null)
        {
            return;
        }

        for (int i = 0; i < listItems.Count; i++)
        {
            if(listItems[i] != null)
            {
                var more = listItems[i].Get("gengduo");
                more.gameObject.SetActive(false);
            }
        }
        IsNeedCallHideAll = false;
    }
}
