/*
 * Runs a booking screen and carries booking and share clicks to the rest of the game. UIYuYue
 * builds one row per entry passed to InitUI, then shows a details panel, a share picture and a
 * success tip, and reports clicks through its public Action fields. UIYuYueMediator subscribes to
 * those actions in its constructor and turns them into proxy calls, UI destruction, notifications
 * and a camera capture. Its OnRegister fills the rows from YuYueProxy data, and its BookSuccess
 * and RefreshYuYueUI notifications call back into the view. AppMsgMgr maps protocol names to
 * notification names and forwards each response to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LGui;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using DG.Tweening;


#region UI界面
public class UIYuYue : BaseUI
{
    public const string Name = "UIYuYue";

    LGuiBase VContent_1;
    LGuiBase btn_Close_1;
    LGuiBase btn_Close_2;
    LGuiBase btn_Book_1;

    LGuiBase M_Booking_Details;
    LGuiBase DetailsEventStop;
    LGuiBase SuccessEventStop;
    /// <summary>
    /// Holds the "btn_Book_2" node, the book button inside the details panel; its click handler is
    /// bound per entry each time that panel opens.
    /// </summary>
    LGuiBase yuyueBtn;

    LGuiBase M_Tips_Book_Success;
    /// <summary>
    /// Set by UIYuYueMediator, which sends "GetClientData" through this action whenever the screen
    /// is shown.
    /// </summary>
    public Action OnShowCall;
    /// <summary>
    /// Receives the entry being booked; the mediator passes its config name to
    /// YuYueProxy.BookWanFa.
    /// </summary>
    public Action<YuYueBasicData> OnYuYueBtnClickCall;
    LGuiRootMgr parent;
    LGuiImageNum BookedNum_imageText;

    LGuiBase btn_Book_gray;

    public Action<YuYueShareData> OnInviteBtnClickCall;
    public Action OnCloseYuYueBtnClickCallBack;

    public LGuiBase btn_Invite_2;
    public LGuiBase Invite_more_2;
    public LGuiBase btn_Wechat_2;
    public LGuiBase btn_Share_2;
    /// <summary>
    /// Created on the first share click, reused on later ones, and destroyed in OnHide, so the next
    /// share after hiding builds it again.
    /// </summary>
    private LGuiRootMgr sharePic;

    public LGuiBase btn_Invite_1;
    public LGuiBase Invite_more_1;
    public LGuiBase btn_Wechat_1;
    public LGuiBase btn_Share_1;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Every later Get call in this class resolves nodes through this "Booking" module; InitUI
        // declares a local of the same name for each row.
        parent = LGuiGlobal.Mgr.CreateModule(Root, "Booking", 0, SortingLayerName);
        // The success tip and the details panel start hidden and only appear through BookSuccess
        // and OnBookingBtnClick.
        M_Tips_Book_Success = parent.Get("M_Tips_Book_Success");
        M_Tips_Book_Success.gameObject.SetActive(false);
        M_Booking_Details = (LGuiBase)parent.Get("M_Booking_Details");
        M_Booking_Details.gameObject.SetActive(false);

        DetailsEventStop = (LGuiBase)parent.Get("DetailsEventStop");
        SuccessEventStop = (LGuiBase)parent.Get("SuccessEventStop");

        btn_Book_gray = (LGuiBase)parent.Get("btn_Book_gray");

        btn_Close_1 = (LGuiBase)parent.Get("btn_Close_1");
        // Only raises OnCloseYuYueBtnClickCallBack; the mediator's handler destroys the UI.
        btn_Close_1.AddOnClick(OnCloseYuYueBtnClick, null, BtnAnimType.Zoom5, ClickType.Open);

        VContent_1 = (LGuiBase)parent.Get("VContent_1");

        yuyueBtn = (LGuiBase)parent.Get("btn_Book_2");

        btn_Invite_1 = (LGuiBase)parent.Get("btn_Invite_1");
        btn_Invite_2 = (LGuiBase)parent.Get("btn_Invite_2");

        btn_Close_2 = (LGuiBase)parent.Get("btn_Close_2");
        btn_Close_2.AddOnClick(OnCloseDetailBtnClick, null, BtnAnimType.Zoom5, ClickType.Open);

        BookedNum_imageText = parent.Get("BookedNum_imageText") as LGuiImageNum;

        btn_Book_1 = (LGuiBase)parent.Get("btn_Book_1");
        // Despite its name, this button closes the success tip and its event stop rather than
        // booking.
        btn_Book_1.AddOnClick(OnCloseSucessBtnClick, null, BtnAnimType.Zoom5, ClickType.Open);

        //邀请按钮
        btn_Invite_2 = (LGuiBase)parent.Get("btn_Invite_2");
        // Each invite button only reveals its submenu; the submenu's Wechat and Share buttons get
        // handlers later in OnBookingBtnClick, carrying the entry that is open.
        btn_Invite_2.AddOnClick(Onbtn_Invite_2Click, null, BtnAnimType.Zoom5, ClickType.Open);
        Invite_more_2 = (LGuiBase)parent.Get("Invite_more_2");

        btn_Wechat_2 = (LGuiBase)parent.Get("btn_Wechat_2");
        btn_Share_2 = (LGuiBase)parent.Get("btn_Share_2");

        btn_Invite_1 = (LGuiBase)parent.Get("btn_Invite_1");
        btn_Invite_1.AddOnClick(Onbtn_Invite_1Click, null, BtnAnimType.Zoom5, ClickType.Open);
        Invite_more_1 = (LGuiBase)parent.Get("Invite_more_1");
        btn_Wechat_1 = (LGuiBase)parent.Get("btn_Wechat_1");
        btn_Share_1 = (LGuiBase)parent.Get("btn_Share_1");

    }
    /// <summary>
    /// 隐藏微信邀请好友按钮
    /// </summary>
    public void HideWxInvite()
    {
        // Hides both invite buttons and moves the three book buttons to x = 0 while keeping their
        // y, so they sit centred once the invite button beside them is gone.
        btn_Invite_2.gameObject.SetActive(false);
        btn_Invite_1.gameObject.SetActive(false);
        btn_Book_1.CachedRectTransform.anchoredPosition = new Vector2(0, btn_Book_1.CachedRectTransform.anchoredPosition.y);
        btn_Book_gray.CachedRectTransform.anchoredPosition = new Vector2(0, btn_Book_gray.CachedRectTransform.anchoredPosition.y);
        yuyueBtn.CachedRectTransform.anchoredPosition = new Vector2(0, yuyueBtn.CachedRectTransform.anchoredPosition.y);
    }

    public override int TypeZ()
    {
        return 9000;
    }

    public override void OnShow()
    {
        base.OnShow();
        // Runs after base.OnShow, so the mediator's data request goes out once the base show logic
        // has run.
        OnShowCall?.Invoke();

        StopEvent();
        // OnHide turns this object off again.
        EventStop.gameObject.SetActive(true);
    }

    public override void OnHide()
    {
        base.OnHide();
        if (sharePic != null)
        {
            // Drops the share module so no stale picture survives into the next show.
            GameObject.Destroy(sharePic.gameObject);
        }
        sharePic = null;

        EventStop.gameObject.SetActive(false);
    }
    protected override void InitDataAndSetComponentState()
    {

    }

    /// <summary>
    /// Builds one "M_Booking_Btn" row under VContent_1 per dictionary entry and binds each row's
    /// click to that entry's YuYueBasicData. Each row is stored in bookBtnDic under its config
    /// name, and Dictionary.Add throws on a repeated name, so this must run only once per set of
    /// names.
    /// </summary>
    public void InitUI(Dictionary<string, YuYueBasicData> yuYueConfigDatas)
    {
        foreach (var item in yuYueConfigDatas)
        {
            // This local shadows the parent field for the rest of the loop, so the Get calls below
            // search the new row, not the main module.
            LGuiRootMgr parent = LGuiGlobal.Mgr.CreateModule(VContent_1, "M_Booking_Btn", 0, SortingLayerName);
            LGuiBase btn_Booking = parent.Get("di_Booking_Btn");
            var Booking_name = parent.Get("MethodName") as LGuiImageNum;
            Booking_name.Text = item.Value.yuYueConfigData.name;
            var goBtn = parent.Get("btn_Booked");
            if (item.Value.isBook)
            {
                goBtn.gameObject.SetActive(true);
            }
            else
            {
                goBtn.gameObject.SetActive(false);
            }

            btn_Booking.AddOnClick(OnBookingBtnClick, item.Value, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);
            // The key is yuYueConfigData.name, not the outer dictionary key; Refresh looks rows up
            // by the same name.
            bookBtnDic.Add(item.Value.yuYueConfigData.name, new YueYueBookData() { lGuiRootMgr = parent, name = item.Value.yuYueConfigData.name });
        }
    }

    /// <summary>
    /// Updates only rows that InitUI created, matched by config name; names it never saw are
    /// skipped. A booked entry turns btn_Booked on, but nothing here turns it off. The count shown
    /// is num + basicNum, so num 12 with basicNum 100 shows "112".
    /// </summary>
    public void Refresh(Dictionary<string, YuYueBasicData> yuYueConfigDatas)
    {
        foreach (var item in yuYueConfigDatas)
        {
            if (bookBtnDic.ContainsKey(item.Value.yuYueConfigData.name))
            {
                if (item.Value.isBook)
                {
                    bookBtnDic[item.Value.yuYueConfigData.name].lGuiRootMgr.Get("btn_Booked").gameObject.SetActive(true);
                }
                (bookBtnDic[item.Value.yuYueConfigData.name].lGuiRootMgr.Get("Booked_Num") as LGuiText).Text
                    = (item.Value.num + item.Value.yuYueConfigData.basicNum).ToString();
            }
        }
    }
    /// <summary>
    /// 展开邀请
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void Onbtn_Invite_2Click(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Invite_more_2.gameObject.SetActive(true);
    }
    private void Onbtn_Invite_1Click(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Invite_more_1.gameObject.SetActive(true);
    }
    /// <summary>
    /// 分享为图片
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBtnShareClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the YuYueShareData built in OnBookingBtnClick; its scene value is "1" for
        // the Wechat buttons and "0" for the Share buttons.
        YuYueShareData yuYueShareData = (YuYueShareData)Arguments;
        if (sharePic == null)
        {
            // The share module is parented under the "Booking" node of the main module and kept
            // for reuse.
            sharePic = LGuiGlobal.Mgr.CreateModule((LGuiBase)parent.Get("Booking"), "M_Booking_Share", 0, SortingLayerName);
        }
        sharePic.gameObject.SetActive(true);
        var Booking_Name = sharePic.Get("Booking_Name") as LGuiText;
        var BookedNum_imageText = sharePic.Get("BookedNum_imageText") as LGuiImageNum;
        BookedNum_imageText.isLoadFirst = true;
        // Uses the same num + basicNum total as the rows and the details panel.
        BookedNum_imageText.Text = (yuYueShareData.yuYueBasicData.num + yuYueShareData.yuYueBasicData.yuYueConfigData.basicNum).ToString();
        Booking_Name.Text = yuYueShareData.yuYueBasicData.yuYueConfigData.name;

        var shareQRPic =( sharePic.Get("shareQRPic") as LGuiImage);
        // The texture may arrive after this method has returned and the module is hidden again;
        // the callback still writes into the captured image.
        Singleton<PicLoadManager>.instance.LoadTextureByUrl(GameConstDataMgr.sharePicUrl,(texture)=> {
            shareQRPic.Texture = texture;
        });

        // Sizes the camera to the share module, invokes the callback while the module is active,
        // then hides the module and resets the camera. The mediator's capture therefore runs
        // inside that window, and reordering these steps changes what it sees.
        UIRoot.RootObject.GetComponent<SelfAdaption>().SetCamerSize(sharePic.GetComponent<RectTransform>().sizeDelta.x, sharePic.GetComponent<RectTransform>().sizeDelta.y);
        OnInviteBtnClickCall?.Invoke(yuYueShareData);
        sharePic.gameObject.SetActive(false);
        UIRoot.RootObject.GetComponent<SelfAdaption>().ResetCamerSize();
        // Both invite submenus collapse once the share has been handed off.
        Invite_more_2.gameObject.SetActive(false);
        Invite_more_1.gameObject.SetActive(false);
    }
    /// <summary>
    /// 预约详情界面
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBookingBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Fills the details panel from the tapped row's entry and rebinds every panel button to
        // that entry.
        YuYueBasicData yuYueBasicData = (YuYueBasicData)Arguments;

        M_Booking_Details.gameObject.SetActive(true);
        (parent.Get("VContent_2") as LGuiText).Text = yuYueBasicData.yuYueConfigData.des;
        // Writes to the field found in OnCreate, not to the share module's own
        // BookedNum_imageText.
        BookedNum_imageText.Text = (yuYueBasicData.num + yuYueBasicData.yuYueConfigData.basicNum).ToString();
        (parent.Get("Tx_Name") as LGuiText).Text = yuYueBasicData.yuYueConfigData.name;

        Invite_more_2.gameObject.SetActive(false);
        Invite_more_1.gameObject.SetActive(false);

        // Registered with a null handler and shown only while the panel is open; the close and
        // book handlers turn it off.
        DetailsEventStop.AddOnClick(null, null, BtnAnimType.None, ClickType.Open);
        DetailsEventStop.gameObject.SetActive(true);

        // A booked entry shows the gray button instead of the active one, so it cannot be booked
        // again from here.
        if (yuYueBasicData.isBook)
        {
            yuyueBtn.gameObject.SetActive(false);
            btn_Book_gray.gameObject.SetActive(true);
        }
        else
        {
            yuyueBtn.gameObject.SetActive(true);
            btn_Book_gray.gameObject.SetActive(false);
            // Rebound on every opening, so the handler always carries the entry currently shown.
            yuyueBtn.AddOnClick(OnYuYueBtnClick, yuYueBasicData, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);
        }

        // The scene string goes unchanged into ShareObj.scene in the mediator's capture call.
        btn_Wechat_2.AddOnClick(OnBtnShareClick, new YuYueShareData()
        {
            yuYueBasicData = yuYueBasicData,
            scene = "1"
        }, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);
        btn_Share_2.AddOnClick(OnBtnShareClick, new YuYueShareData()
        {
            yuYueBasicData = yuYueBasicData,
            scene = "0"
        }, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);

        btn_Wechat_1.AddOnClick(OnBtnShareClick, new YuYueShareData()
        {
            yuYueBasicData = yuYueBasicData,
            scene = "1"
        }, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);
        btn_Share_1.AddOnClick(OnBtnShareClick, new YuYueShareData()
        {
            yuYueBasicData = yuYueBasicData,
            scene = "0"
        }, BtnAnimType.Zoom5, ClickType.Open, SoundName.clickInterface);


    }
    /// <summary>
    /// 关闭预约详情界面
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnCloseDetailBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Hides the panel, both submenus and the event stop. OnYuYueBtnClick repeats these steps
        // after booking.
        M_Booking_Details.gameObject.SetActive(false);
        Invite_more_2.gameObject.SetActive(false);
        Invite_more_1.gameObject.SetActive(false);
        DetailsEventStop.gameObject.SetActive(false);
    }

    /// <summary>
    /// 预约
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnYuYueBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        YuYueBasicData yuYueBasicData = (YuYueBasicData)Arguments;
        // The callback runs before the panel closes; the success tip appears later, only when the
        // BookSuccess notification arrives.
        OnYuYueBtnClickCall?.Invoke(yuYueBasicData);
        M_Booking_Details.gameObject.SetActive(false);
        Invite_more_2.gameObject.SetActive(false);
        Invite_more_1.gameObject.SetActive(false);
        DetailsEventStop.gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭预约界面
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnCloseYuYueBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnCloseYuYueBtnClickCallBack?.Invoke();
    }

    /// <summary>
    /// 关闭成功提示
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnCloseSucessBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        M_Tips_Book_Success.gameObject.SetActive(false);
        SuccessEventStop.gameObject.SetActive(false);
    }
    /// <summary>
    /// Links a row's module to its config name so Refresh can find the row's nodes again.
    /// </summary>
    class YueYueBookData
    {
        public LGuiRootMgr lGuiRootMgr;
        public string name;
    }
    Dictionary<string, YueYueBookData> bookBtnDic = new Dictionary<string, YueYueBookData>();
    /// <summary>
    /// 预约成功
    /// </summary>
    public void BookSuccess()
    {
        // Shows the tip and its event stop; OnCloseSucessBtnClick hides both again.
        M_Tips_Book_Success.gameObject.SetActive(true);
        SuccessEventStop.AddOnClick(null, null, BtnAnimType.None, ClickType.Open);
        SuccessEventStop.gameObject.SetActive(true);
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // Passes this view as the mediator's view component, which turns on the callback wiring in
        // its constructor.
        AddMediator(new UIYuYueMediator(UIYuYueMediator.NAME, this));
    }

    /// <summary>
    /// Click argument for the share buttons: the entry to share plus the scene string passed on to
    /// the capture.
    /// </summary>
    public class YuYueShareData
    {
        public YuYueBasicData yuYueBasicData;
        public string scene;
    }
}
#endregion

#region  MVC
public class UIYuYueMediator : Mediator
{
    public static string NAME = "UIYuYueMediator";
    private YuYueProxy yuYueProxy;
    private RoleProxy roleProxy;
    /// <summary>
    /// The callbacks are wired only when a view is given. The booking callback uses yuYueProxy,
    /// which is assigned in OnRegister, so registration must happen before any booking click.
    /// </summary>
    public UIYuYueMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIYuYue.OnCloseYuYueBtnClickCallBack += () =>
            {
                UIManager.DestroyUI(UIYuYue.Name, true);
            };

            GetUIYuYue.OnYuYueBtnClickCall += (data) =>
            {
                yuYueProxy.BookWanFa(data.yuYueConfigData.name);
            };

            GetUIYuYue.OnShowCall += () =>
             {
                 SendNotification("GetClientData");
             };

            GetUIYuYue.OnInviteBtnClickCall += (data) =>
            {
                // Sends "HideTipsLoading" before starting the capture of the share picture.
                SendNotification("HideTipsLoading");
                // Captures with isShare and a 720 by 1280 scale; the title is the Chinese for
                // booking share and the content is the entry's config name.
                GameUtility.CaptureCamera(new GameUtility.ShareObj()
                {
                    isShare = true,
                    scene = data.scene,
                    title = "预约分享",
                    content = data.yuYueBasicData.yuYueConfigData.name,
                    des = "分享",
                    isPicRevert = true,
                    isScale = true,
                    scaleW = 720,
                    scaleH = 1280
                });
            };
        }
    }

    protected UIYuYue GetUIYuYue { get { return ViewComponent as UIYuYue; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // Both proxies are fetched, and registered if needed, before InitUI reads the booking
        // data.
        yuYueProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<YuYueProxy>();
        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        // Builds the rows once per registration, using the dictionary that YuYueProxy holds.
        GetUIYuYue.InitUI(yuYueProxy.GetYuYueData.yuYueConfigDatas);
    }

    public override void OnRemove()
    {
        base.OnRemove();

    }

    /// <summary>
    /// Only these two notification names reach HandleNotification.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> lstNotification = new List<string>();
        lstNotification.Add(YuYueNotification.BookSuccess);
        lstNotification.Add(YuYueNotification.RefreshYuYueUI);
        return lstNotification.ToArray();
    }

    /// <summary>
    /// 处理MVC消息的接收
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case YuYueNotification.BookSuccess:
                // Reports roleProxy's isNewUser flag as a string under event "20300" before the
                // tip is shown.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("20300", new List<string>() { roleProxy.GetData.isNewUser.ToString() });
                GetUIYuYue.BookSuccess();
                break;

            case YuYueNotification.RefreshYuYueUI:
                // The notification body must be the same Dictionary type passed to InitUI, or the
                // cast throws.
                GetUIYuYue.Refresh((Dictionary<string, YuYueBasicData>)notification.Body);
                break;
        }
    }
}

public class YuYueNotification
{
    public const string BookSuccess = "BookSuccess";
    public const string RefreshYuYueUI = "RefreshYuYueUI";
}
#endregion

#region PB

/// <summary>
/// Relays protocol responses as facade notifications: mProtoToCmd lists the notification names for
/// each protocol, and mMsgList records which protocols already have a delegate.
/// </summary>
public class AppMsgMgr : Singleton<AppMsgMgr>
{
    public List<string> mMsgList = new List<string>();
    public Dictionary<string, List<string>> mProtoToCmd = new Dictionary<string, List<string>>();

    /// <summary>
    /// Registers three protocols, each forwarded under a notification of the same name.
    /// </summary>
    public void AddRspDelete()
    {
        RegistProtoToCmd("OnConnect", "OnConnect");
        RegistProtoToCmd("OnSocketCloseMsg", "OnSocketCloseMsg");
        RegistProtoToCmd("OnSocketFirstMsg", "OnSocketFirstMsg");
    }

    /// <summary>
    /// 注册Protobuf回调函数（响应必须注册）
    /// </summary>
    /// <param name="proto"></param>
    /// <param name="cmd"></param>
    private void RegistProtoToCmd(string proto, string cmd = null)
    {
        // Because of this early return, a second call for the same protocol adds no command and no
        // second delegate, even when cmd differs.
        if (mMsgList.Contains(proto)) return;
        mMsgList.Add(proto);

        // With a null cmd the protocol gets a delegate but no mapping, so Response sends it out as
        // "AppMsg".
        if (cmd != null)
        {
            List<string> list = null;
            if (mProtoToCmd.TryGetValue(proto, out list))
            {
                if (list.Contains(cmd)) return;
                list.Add(cmd);
            }
            else
            {
                list = new List<string>();
                list.Add(cmd);
                mProtoToCmd.Add(proto, list);
            }
        }
        // Reached at most once per protocol, thanks to the mMsgList check.
        ProtoManager.Instance.AddRespDelegate(proto, Response);
    }

    /// <summary>
    /// Sends the response to every mapped notification name in list order, or once as "AppMsg" when
    /// the protocol has no list.
    /// </summary>
    private void Response(Response r)
    {
        List<string> cmds = null;

        if (mProtoToCmd.TryGetValue(r.GetProtocol(), out cmds))
        {
            foreach (string cmd in cmds)
            {
                ApplicationFacade.Instance.SendNotification(cmd, r);
            }
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("AppMsg", r);
        }
    }
    public override void Dispose()
    {

    }
}
#endregion

#region 模型管理
/// <summary>
/// 设置装备点位置用
/// </summary>
public class AavatarBasicInfo
{
    /// <summary>
    /// The nullable value fields let a caller leave a setting unset, which stays distinct from a
    /// zero value.
    /// </summary>
    public Transform parent;
    public Vector3? localPosi;
    public Vector3? localEulerAngles;
    public Vector3? localScale;
    public int? itemId;
    public string shadowName;
    public float? shadowFxScale;
    public int? camereLayer;
}
/// <summary>
/// 获取等待动画必要信息
/// </summary>
public class ShowAavatarInfo
{
    /// <summary>
    /// 模型的父节点
    /// </summary>
    public Transform parentNode;
    /// <summary>
    /// 人物旋转父节点
    /// </summary>
    public GameObject rotateController;
    /// <summary>
    /// 动画类型AvatarAnimType
    /// </summary>
    public AvatarAnimType? avatarAnimType;
    /// <summary>
    /// 动画类型AnimState
    /// </summary>
    public AnimState? animState = AnimState.NULL;
    //宝箱阴影用的序列号 默认400
    public int? fxOder = 400;
    /// <summary>
    /// 阴影特效名称
    /// </summary>
    public string shadowName;
    /// <summary>
    /// 排序层级名字
    /// </summary>
    public string sortLayerName;
}
#endregion
