/*
 * Drives the add-friend tab: a numeric-ID search box plus a grid of users rebuilt from the list
 * handed to RefreshHandler. Each grid item loads its avatar asynchronously and shows one of two
 * invite buttons chosen by isApply. Clicking invite sends an apply request and at once marks the
 * entry as applied through FriendSystemProxy; the search button checks the typed text and sends a
 * search request. InitHandler must run before RefreshHandler, since it binds the content and input
 * widgets.
 */
using UnityEngine;
using UnityEngine.UI;
using LGui;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UIAddFriendViewHandler : UIHandlerBase
{
    protected LGuiRootMgr rootMgr;
    //真正显示好友邀请数据的Content
    private LGuiBase vContent;
    //滑动
    private LGuiScrollView vScrollview;
    //输入玩家ID
    private LGuiInput friendUidTextInput;
    //添加好友按钮
    private LGuiBase addFriendBtn;


    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        base.InitHandler(lGuiRootMgr, baseUI);
        rootMgr = lGuiRootMgr;
        vContent = rootMgr.Get("HContent_2");
        vScrollview = rootMgr.Get("GridHScrollView_2") as LGuiScrollView;
        //输入UID
        friendUidTextInput = rootMgr.Get("inputUid") as LGuiInput;
        //添加
        addFriendBtn = rootMgr.Get("di_1_2");
        // The button passes no argument; OnBtnAddFriendClick reads the ID from the input field at
        // click time.
        addFriendBtn.AddOnClick(OnBtnAddFriendClick,null,  BtnAnimType.ColorYellow,ClickType.Open, SoundName.clickInterface);
    }

    public override void RefreshHandler(object data)
    {
        // Old items are destroyed first, so a null or non-list argument leaves the grid empty.
        vContent.DestroyChildren();
        List<FriendInfoData> dataList = data as List<FriendInfoData>;
        if (dataList != null)
        {
            GridLayoutGroup gridLayoutGroup = vContent.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                Vector2 cellSize = gridLayoutGroup.cellSize;
                Vector2 space = gridLayoutGroup.spacing;
                int dataCnt = gridLayoutGroup.constraintCount;//一行显示的数量
                int hCnt = dataList.Count % dataCnt + dataList.Count / dataCnt;
                // Only the height is changed; the width keeps its current sizeDelta.x.
                vContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(vContent.transform.GetComponent<RectTransform>().sizeDelta.x , cellSize.y * hCnt);
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                CreateDetailItem(dataList[i]);
            }
        }
    }

    private void CreateDetailItem(FriendInfoData data)
    {
        LGuiRootMgr item = LGuiGlobal.Mgr.CreateModule(vContent, "M_haoyoutianjia", 0);
        item.Get("di_qiandao").AddOnClick(null,null,BtnAnimType.None,ClickType.Open, SoundName.clickInterface);
        item.Get("icon_weixin").gameObject.SetActive(data.wxLogin == 1);
        (item.Get("Tx_name") as LGuiText).Text = GameUtility.FilterChar(data.name);
        LGuiImage pic = item.Get("icon_HeadIcon") as LGuiImage;
        // The callback runs after the load finishes, so it rechecks pic; a null texture leaves the
        // default image. LGuiImageEx on the parent is told about the change.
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
        });
        //邀请
        item.Get("btn_yaoqing").gameObject.SetActive(data.isApply == 0);
        item.Get("di_1_1").AddOnClick(OnBtnClickInviteGame, data, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        item.Get("btn_yaoqing_hui").gameObject.SetActive(data.isApply != 0);
    }

    //邀请玩家
    private void OnBtnClickInviteGame(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        FriendInfoData data = Arguments as FriendInfoData;
        if (data != null)
        {
            QueryFriendData query = new QueryFriendData();
            // friendType 2 is set only on this path; the search request leaves it at 0.
            query.friendType = 2;
            query.queryUserId = data.userId;
            ApplicationFacade.Instance.SendNotification("SendApplyAddFriend", query);
            FriendSystemProxy friendSystemProxy = ApplicationFacade.Instance.RetrieveProxy(FriendSystemProxy.NAME) as FriendSystemProxy;
            if (friendSystemProxy != null)
            {
                // The entry is marked as applied and handed to the proxy right after the request
                // is sent, without waiting for the server reply.
                data.isApply = 1;
                friendSystemProxy.ResetRefreshGameRecentlyUser(data);
            }
        }
    }

    //添加好友
    private void OnBtnAddFriendClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (friendUidTextInput != null)
        {
            // Empty and non-numeric text each show a tip and return with the text kept; past these
            // checks the field is cleared whether parsing succeeds or not.
            if (string.IsNullOrEmpty(friendUidTextInput.Text))
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "请输入玩家ID",
                }, UIManager.UIOpenAction.DestorySameLayer);
                return;
            }
            else if (!IsNumeric(friendUidTextInput.Text))
            {
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                    text = "请输入数字",
                }, UIManager.UIOpenAction.DestorySameLayer);
                return;
            }
            long uid;
            // IsNumeric also admits signs and decimals: +42 parses to 42 and -7 to -7, while 3.5
            // or a number beyond long's range passes the regex but fails TryParse and only logs an
            // error.
            if (long.TryParse(friendUidTextInput.Text, out uid))
            {
                QueryFriendData query = new QueryFriendData();
                query.queryUserId = uid;
                ApplicationFacade.Instance.SendNotification("SendSearchFriends", query);
            }
            else
            {
                Debug.LogErrorFormat("TryParse friendUidTextInput Text Failed, Text:{0}", friendUidTextInput.Text);
            }
            friendUidTextInput.Text = string.Empty;
        }
    }

    public bool IsNumeric(string value)
    {
        // Optional sign, then digits, then optionally a dot with more digits; spaces or a trailing
        // bare dot fail.
        return Regex.IsMatch(value, @"^[-+]?\d+(\.\d+)?$");
    }
}
