/*
 * Shows a help screen with one left tab per entry of GameConstDataMgr.helpConfig and four top tabs
 * that pick which text of the selected entry fills the scrolling content. OnCreate finds the fixed
 * widgets, and InitPanel builds the left tab buttons and draws the first page. After that, every
 * tab click goes through OnBtnSwitch into Refresh with a [left, top] index pair, where -1 keeps
 * the current value. UIHelpPanelMediator makes the close button destroy the panel, picks the left
 * tab whose type appears in the current room's game name, and destroys the panel when the table
 * game ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

/// <summary>
/// 帮助界面
/// </summary>
public class UIHelpPanel : BaseUI
{
    public const string UIHelpMediatorName = "UIHelpMediatorName";
    public LGui.LGuiRootMgr helpMgr;
    public const string Name = "UIHelpPanel";

    /// <summary>
    /// Parallel lists filled by InitPanel: position i holds the selected and unselected button of
    /// left tab i, matching helpConfig[i], and Refresh indexes both lists by config position.
    /// </summary>
    List<LGui.LGuiBase> leftOnButton = new List<LGui.LGuiBase>();
    List<LGui.LGuiBase> leftOffButton = new List<LGui.LGuiBase>();
    LGui.LGuiBase leftArrow;
    LGui.LGuiBase chosen;
    LGui.LGuiBase title_1;
    LGui.LGuiBase title_2;
    LGui.LGuiBase title_3;
    LGui.LGuiBase title_4;
    LGui.LGuiBase leftTabParent;

    public Action OnShowCall;
    public Action OnHideCall;
    public Action OnBtnCloseCallBack;

    private LGui.LGuiText TextContent;

    /// <summary>
    /// The current left and top tab, stored so that a click passing -1 for one of them leaves that
    /// tab unchanged.
    /// </summary>
    private int leftIndex;
    private int topIndex;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        helpMgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "Help", 0, SortingLayerName);

        helpMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack);
        leftArrow = helpMgr.Get("arrow_2");
        helpMgr.Get("VViewport_2").AddOnClick(null, null, BtnAnimType.None);
        chosen = helpMgr.Get("Chosen");
        title_1 = helpMgr.Get("title_name_1");
        title_2 = helpMgr.Get("title_name_2");
        title_3 = helpMgr.Get("title_name_3");
        title_4 = helpMgr.Get("title_name_4");
        // Top tabs pass -1 as the left index, so switching the text category keeps the current
        // left tab; the second value picks category 0 to 3 in Refresh.
        title_1.AddOnClick(OnBtnSwitch, new int[] { -1, 0 }, BtnAnimType.None);
        title_2.AddOnClick(OnBtnSwitch, new int[] { -1, 1 }, BtnAnimType.None);
        title_3.AddOnClick(OnBtnSwitch, new int[] { -1, 2 }, BtnAnimType.None);
        title_4.AddOnClick(OnBtnSwitch, new int[] { -1, 3 }, BtnAnimType.None);
        leftTabParent = helpMgr.Get("VContent_1");
        TextContent = helpMgr.Get("VContent_2") as LGui.LGuiText;
    }

    /// <summary>
    /// Applies a [left, top] pair where -1 means keep the stored index. It shows only the on button
    /// of the chosen left tab, moves the Chosen marker under the chosen title and loads the
    /// matching text. For example, with left tab 2 selected, clicking title_name_3 calls
    /// Refresh(-1, 2): leftIndex stays 2, topIndex becomes 2, and the content shows
    /// helpConfig[2].specialRule. It relies on InitPanel having added one on/off button pair per
    /// config entry.
    /// </summary>
    public void Refresh(int aLeftIndex, int aTopIndex)
    {
        // With no help entries there is nothing to index, so the panel is left as it is.
        if (GameConstDataMgr.helpConfig.Count == 0)
        {
            return;
        }

        leftIndex = aLeftIndex != -1 ? aLeftIndex : leftIndex;
        topIndex = aTopIndex != -1 ? aTopIndex : topIndex;
        var data = GameConstDataMgr.helpConfig[leftIndex];
        //left tab

        {
            for (int i = 0; i < GameConstDataMgr.helpConfig.Count; i++)
            {
                if (i == leftIndex)
                {
                    leftOnButton[i].gameObject.SetActive(true);
                    leftOffButton[i].gameObject.SetActive(false);
                }
                else
                {
                    leftOnButton[i].gameObject.SetActive(false);
                    leftOffButton[i].gameObject.SetActive(true);
                }
            }
        }

        //top tab
        {
            string text = "";
            switch (topIndex)
            {
                // Each case copies its title's x so the marker sits under that tab, at a fixed y
                // of -4.
                case 0:
                    text = data.basicRule;
                    chosen.CachedRectTransform.anchoredPosition = new Vector2(
                        title_1.CachedRectTransform.anchoredPosition.x,
                        -4
                        );
                    break;
                case 1:
                    text = data.basicFanXing;
                    chosen.CachedRectTransform.anchoredPosition = new Vector2(
                        title_2.CachedRectTransform.anchoredPosition.x,
                        -4
                        );
                    break;
                case 2:
                    text = data.specialRule;
                    chosen.CachedRectTransform.anchoredPosition = new Vector2(
                        title_3.CachedRectTransform.anchoredPosition.x,
                        -4
                        );
                    break;
                case 3:
                    text = data.jieSuan;
                    chosen.CachedRectTransform.anchoredPosition = new Vector2(
                        title_4.CachedRectTransform.anchoredPosition.x,
                        -4
                        );
                    break;
                // Any other top index leaves text empty, so the content area is cleared.
                default:
                    Debug.Log("topTab is out of length");
                    break;
            }

            //刷新content
            TextContent.Text = text;
            // Moves the scrolled content back to its start so a new page does not open at the
            // previous scroll offset.
            TextContent.CachedRectTransform.anchoredPosition = Vector2.zero;
        }
    }

    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        OnHideCall?.Invoke();
    }


    public void OnBtnClose(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCallBack?.Invoke();
    }

    /// <summary>
    /// Shared click handler for left and top tabs; the argument must be an int[] of exactly two
    /// values, otherwise only an error is logged and nothing changes.
    /// </summary>
    public void OnBtnSwitch(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (Arguments is int[] Index && Index.Length == 2)
        {
            Refresh(Index[0], Index[1]);
            return;
        }
        else
        {
            Debug.LogError("UIHelpPanel Arguments Error");
        }
    }

    protected override void InitDataAndSetComponentState()
    {
        
    }

    /// <summary>
    /// Creates one left tab module per help entry, labels both its on and off states with the
    /// entry's type, and makes the off button open that entry at text category 0.
    /// </summary>
    protected override void InitPanel()
    {
        for (int i = 0; i < GameConstDataMgr.helpConfig.Count; i++)
        {
            var index = i;
            var data = GameConstDataMgr.helpConfig[i];
            var button = LGui.LGuiGlobal.Mgr.CreateModule(leftTabParent, "Help_name_button_01", 0, helpMgr.mSortingLayerName);
            var onname = button.Get("On_name") as LGui.LGuiText;
            var offname = button.Get("Off_name") as LGui.LGuiText;
            var on = button.Get("buttom_help_on");
            leftOnButton.Add(on);
            var off = button.Get("buttom_help_off");
            leftOffButton.Add(off);
            onname.Text = data.type;
            offname.Text = data.type;
            off.AddOnClick(OnBtnSwitch, new int[] { index, 0 }, BtnAnimType.None);
        }


        // Each left tab is counted as 90 units tall, so the container is sized to fit all of them;
        // four entries give a height of 360.
        int buttonHight = 90;
        //最后由于高度关系cell 也需要设置
        ((Component)leftTabParent.transform).GetComponent<RectTransform>().sizeDelta = new Vector2(
            leftTabParent.CachedRectTransform.sizeDelta.x,
            GameConstDataMgr.helpConfig.Count * buttonHight);
        // Opens on the first entry's basic rule page.
        Refresh(0, 0);
    }

    protected override void RegisterComponent()
    {
       
    }

    protected override void RegisterMediator()
    {
        base.AddMediator(new UIHelpPanelMediator(UIHelpMediatorName, this));
    }

    /// <summary>
    /// Empties both button lists so the disposed panel keeps no references to its tab widgets.
    /// </summary>
    public override void BeforeDispose()
    {
        leftOffButton.Clear();
        leftOnButton.Clear();
        base.BeforeDispose();
    }

    public override int TypeZ()
    {
        return 9000;
    }
}

public class UIHelpPanelMediator : Mediator
{
    public static string UIHelpMediatorName = "UIHelpMediatorName";
    protected UIHelpPanel GetUIHelpPanel => ViewComponent as UIHelpPanel;
    private RoomProxy roomProxy;

    public UIHelpPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        GetUIHelpPanel.OnShowCall += () =>
        {
        };

        // The close button destroys the panel through the UI manager rather than only hiding it.
        GetUIHelpPanel.OnBtnCloseCallBack += () =>
        {
            UIManager.DestroyUI(UIHelpPanel.Name, true);
        };

    }

    /// <summary>
    /// Registration throws unless a RoomProxy is registered; once it is found, the room's game
    /// selects the starting left tab.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
        RefreshByRoom(roomProxy);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    #region 游戏通讯

    /// <summary>
    /// Starts on left tab 0. If the room has game type data, it moves to the first help entry whose
    /// type is contained in the game's Chinese name. Passing -1 as the top index keeps the current
    /// text category. With no match the panel stays on entry 0.
    /// </summary>
    public void RefreshByRoom(RoomProxy roomProxy)
    {
        //赋初始值
        GetUIHelpPanel.Refresh(0, -1);

        if (roomProxy == null || roomProxy.GetData.gameTypeData == null)
        {
            return;
        }
        string gameName = roomProxy.GetData.gameTypeData.chinaName;
        for (int i = 0; i < GameConstDataMgr.helpConfig.Count; i++)
        {
            string conName = GameConstDataMgr.helpConfig[i].type;
            if (gameName.Contains(conName))
            {
                GetUIHelpPanel.Refresh(i, -1);
                break;
            }
        }
    }
    #endregion

    #region 通知
    /// <summary>
    /// Only the end of a table game is of interest; HandleNotification destroys the help panel when
    /// it arrives.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> notices = new List<string>();
        notices.Add("EndTableGame");
        return notices.ToArray();
    }

    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "EndTableGame":
                {
                    UIManager.DestroyUI(UIHelpPanel.Name, true);
                    break;
                }
        }
    }
    #endregion
}
