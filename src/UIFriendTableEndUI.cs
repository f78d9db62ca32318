/*
 * Shows the final summary of a friend-room session and routes its close action back to the hall.
 * UIFriendTableEndUI builds one row per DetailResultData from the TotalRoundResult passed in at
 * creation, and looks up names and avatars in GameTableProxy.playerSeatDic by seat id.
 * UIFriendTableEndMediator, added in RegisterMediator, subscribes to the UI's two callbacks.
 * Showing the panel destroys the vote panel and sends EndGameUIDestory. Closing it clears other
 * icons, sets the avatar animation type and moves to the Hall scene. The mediator also destroys
 * the panel when OutToMainUI arrives.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Observer;
using PureMVC.Patterns.Mediator;
using PureMVC.Patterns.Proxy;
using System.Collections.Generic;
using LGui;

public class UIFriendTableEndMediator : Mediator
{
    /// <summary>
    /// Handlers are attached only when a view is passed; the UI calls them from OnShow and from the
    /// close click.
    /// </summary>
    public UIFriendTableEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIFriendTableEndUI.OnShowCall += () =>
            {
                UIManager.DestroyUI("UIFriendVotePanel");

                ApplicationFacade.Instance.SendNotification("EndGameUIDestory");
            };
            GetUIFriendTableEndUI.OnBtnCloseClickCall += () => 
            {
                Singleton<GameTableMgr>.instance.RemoveOtherIcons();
                // A missing proxy or missing avatar data only logs an error; the scene transfer
                // below still runs.
                RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
                if (roleProxy == null)
                {
                    Debug.LogError("roleProxy is null");
                }
                else if (roleProxy.GetData.wearingAvatarData == null)
                {
                    Debug.LogError("wearingAvatarData is null");
                }
                else
                {
                    roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.other2Main;
                }
                SceneMgr.Instance.TransferToScene(SceneName.Hall, "MainUI", null);
            };
        }
    }
    protected UIFriendTableEndUI GetUIFriendTableEndUI
    {
        get { return ViewComponent as UIFriendTableEndUI; }
    }

    /// <summary>
    /// OutToMainUI is the only notification this mediator listens for.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();

        list.Add("OutToMainUI");

        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OutToMainUI":
                {
                    UIManager.DestroyUI(UIFriendTableEndUI.Name);
                }
                break;
        }
    }
}

public class UIFriendTableEndUI : BaseUI
{
    #region 模板方法
    /// <summary>
    /// Builds the module and wires Close before calling RefreshTotalResult, which treats showArg as
    /// a TotalRoundResult.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyoufang_djzj", 0, SortingLayerName);
        contentParent = mgr.Get("Shuipian_Pages");
        topTips = mgr.Get("tx_wanfaguize") as LGuiText;
        btnClose = mgr.Get("Close");
        btnClose.AddOnClick(OnBtnCloseClick, null, BtnAnimType.Scale);
        RefreshTotalResult(createUIMsg.showArg as TotalRoundResult);
    }

    public override void OnShow()
    {
        base.OnShow();
        // EventStop is turned on and StopEvent is called before the mediator is notified.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        OnShowCall?.Invoke();
    }
    #endregion
    public const string UIFriendTableEndUIMediatorName = "UIFriendTableEndUIMediatorName";
    public const string Name = "UIFriendTableEndUI";
    private LGuiRootMgr mgr;
    private LGuiBase btnClose;
    private LGuiText topTips;
    private LGuiBase contentParent;
    /// <summary>
    /// Both callbacks are filled in by the mediator's constructor; they stay null when it has no
    /// view.
    /// </summary>
    public System.Action OnShowCall;
    public System.Action OnBtnCloseClickCall;
    /// <summary>
    /// Clears the page container and rebuilds one row per detail, in the order the list gives.
    /// </summary>
    public void RefreshTotalResult(TotalRoundResult result)
    {
        GameTableProxy p = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (p == null)
        {
            throw new System.Exception(GameTableProxy.NAME + "is null");
        }

        // Header: play mode description, room id, round count and calcTime joined into one line.
        topTips.Text = result.playModeDesc + " 房号:" + result.ftId + " 共" + result.roundCount + "局 " + result.calcTime;
        contentParent.DestroyChildren();

        for (int i = 0; i < result.details.Count; i++)
        {
            DetailResultData detailResultData = result.details[i];
            LGuiRootMgr detailMgr = LGuiGlobal.Mgr.CreateModule(contentParent, "M_hyf_djzj", 0, SortingLayerName);
            // 创建展示胡牌详细信息的Item
            LGuiBase showParent = detailMgr.Get("VContent");
            // The click is registered with a null callback.
            showParent.AddOnClick(null, null, BtnAnimType.None);
            foreach (var key in detailResultData.statistics)
            {
                // Statistics whose value is 0 get no line.
                if (key.Value != 0)
                {
                    LGuiRootMgr statisticsMgr = LGuiGlobal.Mgr.CreateModule(showParent, "Tx_hupaixinxi", 0, SortingLayerName);
                    (statisticsMgr.Get("tx_neirong1") as LGuiText).Text = key.Key + " " + key.Value;
                }
            }

            // The rank badge follows list order: row i shows only mingci_image(i+1), so the first
            // row gets mingci_image1 and rows past the fourth show no badge.
            for (int j = 1; j <= 4; j++)
            {
                detailMgr.Get("mingci_image" + j).gameObject.SetActive(j == i + 1);
            }

            LGuiImage icon_HeadIcon = detailMgr.Get("icon_HeadIcon") as LGuiImage;
            int sid = detailResultData.sid;
            string name = "";
            string pic = "";
            int userId = 0;
            if (p != null)
            {
                // A seat missing from playerSeatDic logs an error and keeps the defaults: an empty
                // name, userId 0 and no avatar.
                if (p.playerSeatDic.ContainsKey(sid))
                {
                    name = GameUtility.FilterChar(p.playerSeatDic[sid].name);
                    userId = p.playerSeatDic[sid].userId;
                    pic = p.playerSeatDic[sid].pic;
                    Singleton<GameTableMgr>.instance.LoadIcon(pic, (texture) =>
                    {
                        if (texture != null && icon_HeadIcon != null)
                        {
                            icon_HeadIcon.Texture = texture;
                            LGuiImageEx imageEx = icon_HeadIcon.transform.parent.GetComponent<LGuiImageEx>();
                            if (imageEx != null)
                            {
                                imageEx.OnImageChange();
                            }
                        }
                        else
                        {
                            Debug.LogWarning("load pic fail:" + pic);
                        }
                    });
                }
                else
                {
                    Debug.LogError(sid + " is not exist in playerSeatDic");
                }
            }
            // Names longer than 10 characters are cut, so a 12-character name shows its first 10.
            if (name.Length > 10)
            {
                (detailMgr.Get("Tx_name") as LGuiText).Text = name.Substring(0, 10);
            }
            else
            {
                (detailMgr.Get("Tx_name") as LGuiText).Text = name;
            }
            (detailMgr.Get("Tx_ID") as LGuiText).Text = "ID:" + userId;
            // The host marker shows when the row's userId equals hostUserId.
            detailMgr.Get("fangzhu_image").gameObject.SetActive(result.hostUserId == userId);

            LGuiText redLabel = detailMgr.Get("Tx_fenshu_red") as LGuiText;
            LGuiText greenLabel = detailMgr.Get("Tx_fenshu_gre") as LGuiText;
            redLabel.Text = detailResultData.totalDeltaScore.ToString();
            greenLabel.Text = detailResultData.totalDeltaScore.ToString();
            // Positive totals use the red label, and zero or negative totals use the green one, so
            // 0 shows in green.
            redLabel.gameObject.SetActive(detailResultData.totalDeltaScore > 0);
            greenLabel.gameObject.SetActive(detailResultData.totalDeltaScore <= 0);
        }
    }

    /// <summary>
    /// Fixed depth value this panel reports through TypeZ.
    /// </summary>
    public override int TypeZ()
    {
        return 8000;
    }

    /// <summary>
    /// The callback runs first, then the panel destroys itself by Name.
    /// </summary>
    private void OnBtnCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseClickCall?.Invoke();
        UIManager.DestroyUI(Name);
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

    protected override void RegisterMediator()
    {
        AddMediator(new UIFriendTableEndMediator(UIFriendTableEndUIMediatorName, this));
    }
}
