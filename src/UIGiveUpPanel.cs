/*
 * Shows per-seat give-up and charge markers on the table. OnCreate finds the seat nodes named 1 to
 * 4, creates a GiveUp and a ChongZhi module under each at that seat's offset in vector2s, then
 * hides them all. Seats are 1-based: seat n uses index n-1 in both arrays. Showing a marker slides
 * it in from 50 units to the right over 0.2 seconds. A successful charge hides the charge marker,
 * a failed charge hides it and shows the give-up marker, and OnReset hides every marker.
 */
using LGui;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using DG.Tweening;
public class UIGiveUpPanel : ModuleUI
{
    #region 成员

    public const string UIGiveUpMediatorName = "UIGiveUpMediatorName";

    /// <summary>
    /// One local position per seat index from 0 to 3, matched to giveUpParentList by index;
    /// CreateCommon reads both arrays with the same index, so they must keep four entries in the
    /// same order.
    /// </summary>
    public Vector2[] vector2s = new Vector2[]
    {
        new Vector2(4,-246),
        new Vector2(394,90),
        new Vector2(-4,256),
        new Vector2(-394,86),
    };

    public LGuiBase[] giveUpParentList = new LGuiBase[4];

    private LGuiRootMgr gameUIPanelMgr;
    #endregion

    #region 创建销毁回调

    /// <summary>
    /// 这个模块创建时 你可以做一些初始化的动作
    /// </summary>
    /// <param name="arg"></param>
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        giveUpParentList[0] = gameUIPanelMgr.Get("1");
        giveUpParentList[1] = gameUIPanelMgr.Get("2");
        giveUpParentList[2] = gameUIPanelMgr.Get("3");
        giveUpParentList[3] = gameUIPanelMgr.Get("4");
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            CreateCommon(i);
        }
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            // Markers are found by module name under each seat node, and a seat without one is
            // skipped.
            Transform giveUp = giveUpParentList[i].transform.Find("GiveUp");
            Transform charge = giveUpParentList[i].transform.Find("ChongZhi");
            if (null != giveUp)
            {
                giveUp.gameObject.SetActive(false);
            }
            if (null != charge)
            {
                charge.gameObject.SetActive(false);
            }
        }
    }

    public void CreateCommon(int index)
    {
        var giveUp = LGuiGlobal.Mgr.CreateModule(giveUpParentList[index], "GiveUp", 0, gameUIPanelMgr.mSortingLayerName);
        giveUp.transform.localPosition = vector2s[index];
        var image = giveUp.transform.Find("Icon_GiveUp");
        // The give-up icon sprite is set only if the module contains a child named Icon_GiveUp.
        if (image)
        {
            image.GetComponent<LGuiImage>().ImageName = "PlayingGUI_21";
        }

        var charge = LGuiGlobal.Mgr.CreateModule(giveUpParentList[index], "ChongZhi", 0, gameUIPanelMgr.mSortingLayerName);
        charge.transform.localPosition = vector2s[index];
    }

    protected override void InitPanel()
    {

    }

    /// <summary>
    /// 点
    /// </summary>
    public void ShowPositionResult(int localSeatId)
    {
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            Transform giveUp = giveUpParentList[i].transform.Find("GiveUp");
            if (null != giveUp)
            {
                // Only the seat matching localSeatId changes. For example, localSeatId 3 affects
                // index 2, and values outside 1 to 4 show nothing.
                if (i == localSeatId - 1)
                {
                    giveUp.gameObject.SetActive(true);
                    Vector2 vector2 = giveUp.localPosition;
                    // The marker is moved 50 units to the right, then tweened back to its stored x
                    // over 0.2 seconds, so it ends where it started.
                    giveUp.localPosition = new Vector2(vector2.x + 50, vector2.y);
                    var a = giveUp.DOLocalMoveX(vector2.x, 0.2f);
                }
            }
        }
    }

    public void ShowCharge(ChargeData chargeData)
    {
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            Transform chargeObj = giveUpParentList[i].transform.Find("ChongZhi");
            if (null != chargeObj)
            {
                if (i == chargeData.localSeatId - 1)
                {
                    chargeObj.gameObject.SetActive(true);
                    Vector2 vector2 = chargeObj.localPosition;
                    // The charge marker uses the same 50-unit, 0.2-second slide-in as the give-up
                    // marker.
                    chargeObj.localPosition = new Vector2(vector2.x + 50, vector2.y);
                    var a = chargeObj.DOLocalMoveX(vector2.x, 0.2f);
                }
            }
        }
    }

    public void ChargeSuccess(ChargeData chargeData)
    {
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            Transform chargeObj = giveUpParentList[i].transform.Find("ChongZhi");
            if (null != chargeObj)
            {
                // Success only hides the charge marker; the give-up marker is left unchanged.
                if (i == chargeData.localSeatId - 1)
                {
                    chargeObj.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ChargeFail(ChargeData chargeData)
    {
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            Transform chargeObj = giveUpParentList[i].transform.Find("ChongZhi");
            if (null != chargeObj)
            {
                if (i == chargeData.localSeatId - 1)
                {
                    chargeObj.gameObject.SetActive(false);
                    // The loop stops at the matching seat. Afterwards the give-up marker for that
                    // seat is shown, so a failed charge turns into a give-up display.
                    break;
                }
            }
        }
        ShowPositionResult(chargeData.localSeatId);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        // Toggles this module's own object, not the per-seat markers.
        this.gameObject.SetActive(isShow);
    }

    protected override void RegisterComponent()
    {

    }

    //注册中介
    protected override void RegisterMediator()
    {
        AddMediator(new UIGiveUpMediator(UIGiveUpMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // Both markers on every seat are hidden. The created modules stay in place and are reused
        // by the next show call.
        for (int i = 0; i < giveUpParentList.Length; i++)
        {
            Transform giveUp = giveUpParentList[i].transform.Find("GiveUp");
            Transform charge = giveUpParentList[i].transform.Find("ChongZhi");

            if (null != giveUp)
            {
                giveUp.gameObject.SetActive(false);
            }
            if (null != charge)
            {
                charge.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
