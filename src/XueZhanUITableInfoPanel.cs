/*
 * Displays XueZhan win markers and the change-opponent button. RefreshWinInfo waits one second,
 * then for each winning seat id (1–4) shows the cached "M_Tx_Hu" marker or creates one under that
 * seat's parent at a fixed offset. When the winner is the player's own seat outside a friend room
 * and the game is not over, it shows btn_Change, which moves the player to a new table. OnReset
 * hides every marker and the button and cancels the pending timer. OnGameOver hides only the
 * button.
 */
using LGui;
using System.Collections.Generic;
using UnityEngine;
using System;
public class XueZhanUITableInfoPanel : ModuleUI
{
    public const string XueZhanUITableInfoMediatorName = "XueZhanUITableInfoMediatorName";
    LGuiRootMgr gameUIPanelMgr;
    LGuiBase btn_out;
    LGuiBase btn_Change;
    /// <summary>
    /// Indexed by seat id minus one, so a seat id outside 1–4 throws IndexOutOfRangeException when
    /// the timer fires.
    /// </summary>
    public string[] parentNames = new string[] { "1", "2", "3", "4" };
    /// <summary>
    /// Cache of markers keyed by 0-based seat index. Markers are reused after their first creation
    /// and never destroyed here.
    /// </summary>
    public Dictionary<int, GameObject> huTx = new Dictionary<int, GameObject>();
    /// <summary>
    /// Marker offset for each seat, using the same index as parentNames.
    /// </summary>
    public Vector2[] vector2s = new Vector2[] { new Vector2(0,-120), new Vector2(402,86),
        new Vector2(0,251) ,new Vector2(-402,90)};
    /// <summary>
    /// Holds only the latest RefreshWinInfo timer, and that is the one OnReset and OnGameOver
    /// cancel.
    /// </summary>
    private Timer timer;
    public bool isFriendRoom;
    public Action OnBtnOutClickCall;
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        btn_out = gameUIPanelMgr.Get("btn_out");
        btn_out.AddOnClick(OnBtnOutClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        btn_Change = gameUIPanelMgr.Get("btn_Change");
        // The change button starts hidden and appears only through RefreshWinInfo.
        btn_Change.gameObject.SetActive(false);
    }

    void OnBtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOutClickCall?.Invoke();
    }

    public void OnOutYesPlayingClick()
    {
    }
    public void RefreshWinInfo(List<int> localSeatIds)
    {
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        timer = Timer.Register(1f, () =>
        {
            foreach (var item in localSeatIds)
            {
                // Example: seat 3 gives i = 2, so parent "3" and offset (0, 251).
                var i = item - 1;
                var gui = gameUIPanelMgr.Get(parentNames[i]);
                if (huTx.TryGetValue(i, out GameObject value))
                {
                    value.SetActive(true);
                }
                else
                {
                    huTx[i] = LGuiGlobal.Mgr.CreateModule(gui, "M_Tx_Hu", 0, "").gameObject;
                    huTx[i].transform.GetComponent<RectTransform>().anchoredPosition = vector2s[i];
                }
                // The check compares the 1-based id itself, not i, with SelfViewPos.
                if (item == gameTableProxy.SelfViewPos && !isFriendRoom)
                {
                    // Set every time the own seat wins while this panel is live; each call replaces
                    // the button's handler.
                    btn_Change.AddOnClick((a, b, c) =>
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21030.ToString(), null);
                        // The clicked button hides itself and sends RefreshHuInfoHeight false to
                        // undo the true sent when it was shown.
                        ApplicationFacade.Instance.SendNotification("NextGame");
                        ApplicationFacade.Instance.SendNotification("EndTableGame");
                        ApplicationFacade.Instance.SendNotification("QuickStartCliSend");
                        btn_Change.gameObject.SetActive(false);
                        ApplicationFacade.Instance.SendNotification(NotificationName.RefreshHuInfoHeight, false);
                    }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                    // Table state is read when the timer fires. If the game ended during the
                    // delay, the button stays hidden, but its label is still set.
                    if ((ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME).Data as GameTableData).tableState != TableState.GameOver)
                    {
                        btn_Change.gameObject.SetActive(true);
                        ApplicationFacade.Instance.SendNotification(NotificationName.RefreshHuInfoHeight, true);
                    }
                    (gameUIPanelMgr.Get("Tx_Auto_off_1_2") as LGuiText).Text = "换对手";
                }
            }
        });
        // Completion is reported right away, before the one-second delay, so the markers appear
        // after the transition has finished.
        Singleton<TransMgr>.instance.TransCompleted(NotificationName.XueZhanWin);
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
        AddMediator(new XueZhanUITableInfoMediator(XueZhanUITableInfoMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // Markers are hidden and not removed, so the next win reuses them.
        foreach (var item in huTx)
        {
            item.Value.SetActive(false);
        }
        btn_Change.gameObject.SetActive(false);
        Timer.Cancel(timer);
    }

    public void OnGameOver()
    {
        // The win markers stay visible on game over. Only the button and the pending timer are
        // cleared.
        btn_Change.gameObject.SetActive(false);
        Timer.Cancel(timer);
    }
}
