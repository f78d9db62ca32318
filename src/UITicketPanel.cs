/*
 * Main ticket shop panel. OnCreate builds the layout, registers the charge, record and task child
 * panels, wires buttons to public Action callbacks set by UITicketMediator, and requests the item
 * list via TicketCliCmd "ui_items". Show fires OnShowCall, plays the pop-up tween and requests LED
 * data. CreateItems turns item ids into price-sorted rows from ticketShopConfig. RefreshLed feeds
 * a marquee that keeps scrolling a random entry across the bar, and Hide kills the running marquee
 * tween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITicketPanel : BaseUI
{
    public const string Name = "UITicketPanel";
    public const string UITicketPanelMediatorName = "UITicketPanelMediatorName";
    /// <summary>
    /// These callbacks are filled in by UITicketMediator; each button handler checks for null
    /// before invoking one.
    /// </summary>
    public Action OnAddCall;
    public Action OnShowCall;
    public Action BtnCloseCall;
    public Action OnHistoryCall;
    public Action<TicketShopItem> OnChargeCall;

    //UI
    private LGuiRootMgr mgr;
    private LGuiBase box;

    private LGuiRootMgr mNoDataView;

    private LGuiBase btnClose;
    private LGuiBase btnHistory;
    private LGuiBase btnAdd;
    private LGuiText jiangQuanNum;
    private LGuiBase paomadeng;
    private LGuiText paomadengTxt;
    private LGuiBase content;

    public override void OnCreate(ShowUIArg createUIMsg) //加载 UI
    {

        mgr = CreateBaseUIModule(Root, "Jiangquan", 0, SortingLayerName);
        box = mgr.Get("Box_Jiangquan").SetTweenType(TweenType.PopUp);
        // The empty-state view is a child module of box and starts hidden; CreateItems turns it on
        // and off.
        mNoDataView = LGuiGlobal.Mgr.CreateModule(box, "M_Nothing", 0, mgr.mSortingLayerName);
        if (mNoDataView != null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无奖品兑换~";
            mNoDataView.gameObject.SetActive(false);
        }
        btnClose = mgr.Get("btn_Close");
        btnHistory = mgr.Get("icon_jilu");
        LGuiBase txt_jilu = mgr.Get("Tx_jilu");
        btnAdd = mgr.Get("btn_jiangquan");

        Singleton<RedPointManager>.instance.SetNodeUI("RedPointTicketTaskSystem", Name, btnAdd, RedPointType.redPoint, null);

        jiangQuanNum = mgr.Get("Tx_jiangquan") as LGuiText;
        paomadeng = mgr.Get("paomadeng");
        paomadengTxt = mgr.Get("Tx_paimadeng") as LGuiText;
        content = mgr.Get("HContent");
        mgr.Get("HViewport").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        jiangQuanNum.Text = "0";
        paomadengTxt.Text = "";


        RegisterChildPanel();
        btnClose.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            if (BtnCloseCall != null)
            {
                BtnCloseCall();
            }
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        btnAdd.gameObject.SetActive(true);
        // Hides the marquee bar before opening the task view; the task panel's OnHideCall turns it
        // back on.
        btnAdd.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            //跳转时关闭跑马灯
            paomadeng.gameObject.SetActive(false);
            if (OnAddCall != null)
            {
                OnAddCall();
            }
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        btnHistory.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            if (OnHistoryCall != null)
            {
                OnHistoryCall();
            }
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        txt_jilu.AddOnClick((LGuiBase ReceiveObj, object Arguments, object backArg) =>
        {
            if (OnHistoryCall != null)
            {
                OnHistoryCall();
            }
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        // Requests the item list; rows are built when a RefreshItems notification reaches
        // CreateItems.
        ApplicationFacade.Instance.SendNotification("TicketCliCmd", "ui_items");
    }

    public override BaseUI.CanvasType GetCanvasType()
    {
        return CanvasType.NormalOrder;
    }

    private void RegisterChildPanel()
    {
        // Creates the charge, record and task modules as children of Root, each registered under
        // this panel's Name.
        LGuiRootMgr mgr_exchange = LGuiGlobal.Mgr.CreateModule(Root, "Jiangquan_Info", 0, SortingLayerName);
        ApplicationFacade.Instance.CreateUIModule(UITicketChargePanel.UITicketChargeMediatorName, mgr_exchange.gameObject, mgr_exchange, Name);
        LGuiRootMgr mgr_Record = LGuiGlobal.Mgr.CreateModule(Root, "Jiangquan_Record", 0, SortingLayerName);
        ApplicationFacade.Instance.CreateUIModule(UITicketRecordPanel.UITicketRecordPanelMediatorName, mgr_Record.gameObject, mgr_Record, Name);

        //任务界面
        LGuiRootMgr mgr_Task = LGuiGlobal.Mgr.CreateModule(Root, "Jiangquanhuode", 0, SortingLayerName);
        ApplicationFacade.Instance.CreateUIModule("UITicketTaskMediatorName", mgr_Task.gameObject, mgr_Task, Name);
        //返回后显示这个
        mgr_Task.GetComponent<UITicketTaskPanel>().OnHideCall = () =>
        {
            paomadeng.gameObject.SetActive(true);
        };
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
        AddMediator(new UITicketMediator(UITicketPanelMediatorName, this));
    }

    public override void Show()
    {
        base.Show();
        if (OnShowCall != null)
        {
            OnShowCall();
        }
        EventStop.gameObject.SetActive(true);
        StopEvent();
        box.PlayTween();
        // Each show requests fresh LED entries, which are applied when RefreshLed is called.
        ApplicationFacade.Instance.SendNotification("TicketCliCmd", "led");
    }

    public override void Hide()
    {
        base.Hide();
        // Only a running marquee is reset. The text is cleared and the tween is killed without
        // completing, so OnComplete does not restart UpdateLed. isLeding is also freed so the next
        // RefreshLed starts a new run.
        if (tweener != null)
        {
            paomadengTxt.Text = "";
            tweener.Kill(false);
            tweener = null;
            isLeding = false;
        }
    }

    public override int TypeZ()
    {
        return 9000;
    }


    #region function

    public void CreateItems(List<string> itemsId)
    {
        // Old rows are always destroyed first, so a null or all-unknown list leaves only the empty
        // view.
        content.DestroyChildren();
        if (itemsId == null)
        {
            mNoDataView.gameObject.SetActive(true);
            return;
        }
        List<TicketShopItem> _items = new List<TicketShopItem>();
        for (int i = 0; i < itemsId.Count; i++)
        {
            // Ids missing from ticketShopConfig are silently dropped.
            if (GameConstDataMgr.ticketShopConfig.ContainsKey(itemsId[i]))
            {
                _items.Add(GameConstDataMgr.ticketShopConfig[itemsId[i]]);
            }
        }
        if (_items.Count == 0)
        {
            mNoDataView.gameObject.SetActive(true);
        }
        else
        {
            mNoDataView.gameObject.SetActive(false);

            //默认排列
            _items.Sort();
        }
        for (int i = 0; i < _items.Count; i++)
        {
            LGuiRootMgr _module = LGuiGlobal.Mgr.CreateModule(content, "Jiangquan_Common", 0, SortingLayerName);
            (_module.Get("Tx_Get_2") as LGuiText).Text = _items[i].displayName;
            (_module.Get("Icon_Prize") as LGuiImage).ImageName = _items[i].pic;
            (_module.Get("Num_Prize") as LGuiImageNum).Text = _items[i].price.ToString();
            TicketShopItem _item = _items[i];
            // Each row passes its own item as Arguments, which OnBtnCharge casts back.
            _module.Get("btn_Get").AddOnClick(OnBtnCharge, _item, BtnAnimType.ColorBlueWhite, ClickType.Open, SoundName.clickInterface);
        }
    }

    private void OnBtnCharge(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        TicketShopItem _ticketItem = Arguments as TicketShopItem;
        if (OnChargeCall != null)
        {
            OnChargeCall(_ticketItem);
        }
    }

    #endregion

    #region LED

    /// <summary>
    /// isLeding is true while a marquee scroll is running. RefreshLed only starts one when it is
    /// false; otherwise the new list is picked up on the next cycle.
    /// </summary>
    private bool isLeding = false;
    private List<UITicketLed> ledList;
    private Tweener tweener;
    public void RefreshLed(List<UITicketLed> leds)
    {
        ledList = leds;
        if (!isLeding)
        {
            UpdateLed();
        }
    }

    private void UpdateLed()
    {
        // The loop stops when the list is empty or the panel is inactive. No tween is created
        // then, so isLeding stays false and the next RefreshLed restarts it.
        if (ledList == null || ledList.Count == 0 || !this.gameObject.activeSelf)
        {
            return;
        }
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 can be
        // picked, and the same entry can repeat.
        int t_random = UnityEngine.Random.Range(0, ledList.Count);
        string _result = ledList[t_random].GetString();
        paomadengTxt.Text = _result;
        float paomadengTxt_sizeDelta = paomadeng.CachedRectTransform.sizeDelta.x;
        // The text starts at half the bar width and ends at minus half the bar width minus the
        // text width. For example, a bar 600 wide and text 400 wide scroll from 300 to -700 over 7
        // seconds at constant speed.
        float firstPos = paomadengTxt_sizeDelta * 0.5f;
        float lastPos = -(paomadengTxt_sizeDelta * 0.5f + paomadengTxt.TextWidth());
        isLeding = true;
        paomadengTxt.CachedRectTransform.anchoredPosition = new Vector2(firstPos, 0);

        tweener = paomadengTxt.transform.DOLocalMoveX(lastPos, 7).SetEase(Ease.Linear).OnComplete(() =>
        {
            isLeding = false;
            UpdateLed();
        });
    }

    public void UpdateCoupon(string couponTxt)
    {
        jiangQuanNum.Text = couponTxt;
    }
    #endregion
}
