/*
 * Drives the DingQue suit panel inside the game UI root. Three buttons pass the suit indices 0, 2
 * and 1 to BtnDingQueClickCall, a tip text shows hints, an effect is cached per button, and the
 * jinzhi markers show which suit is blocked. Show reports ShowDingQue or DingQueComplete to
 * TransMgr, while DingQueHide hides the panel without that report. OnCreate must run first,
 * because every other member uses the objects it looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using LGui;
using LGame.Structures;
using System;
using DG.Tweening;

public class UIDingQuePanel : ModuleUI
{
    public const string UIDingQueMediatorName = "UIDingQueMediatorName";
    /// <summary>
    /// Set back to -1 whenever the panel is hidden through Show(false) or reset. CheckColorType
    /// does nothing while it is -1.
    /// </summary>
    public int colorType = -1;
    public System.Action<ColorType> BtnDingQueClickCall;

    public LGuiText txLackingSuit;

    public LGuiRootMgr gameUIPanelMgr;

    public LGuiBase di_Playing;
    /// <summary>
    /// Effect instances keyed by effect name; InitDingQue creates each one once and reuses it.
    /// </summary>
    public Dictionary<string, GameObject> dingQueFX = new Dictionary<string, GameObject>();
    /// <summary>
    /// The suit index the player may not choose, or -1 when none is blocked. ShowUnSelectColor
    /// writes it and the mediator's click handler reads it.
    /// </summary>
    public int unSelectColorType = -1;

    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_LackingASuit").gameObject;
        gameUIPanelMgr.Get("btn_Wang").AddOnClick(OnBtnClick, 0, BtnAnimType.None,ClickType.Open,SoundName.clickInterface);
        gameUIPanelMgr.Get("btn_Tiao").AddOnClick(OnBtnClick, 2, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        gameUIPanelMgr.Get("btn_Tong").AddOnClick(OnBtnClick, 1, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        di_Playing = gameUIPanelMgr.Get("di_Playing");
        // Show and DingQueHide fetch the Canvas added here again, so OnCreate must run before
        // either of them.
        di_Playing.gameObject.AddComponent<Canvas>();

        txLackingSuit = gameUIPanelMgr.Get("Tx_LackingASuit").GetComponent<LGuiText>();

        txLackingSuit.Text = "请选择一门手牌定缺";

        Show(false);
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void UpdateTipsTxt(string txt)
    {
        txLackingSuit.Text = txt;
    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
        // The canvas is enabled on every call, hide included, which undoes DingQueHide disabling
        // it. Sorting order 803 on layer Main is also set each time.
        di_Playing.gameObject.GetComponent<Canvas>().enabled = true;
        di_Playing.gameObject.GetComponent<Canvas>().sortingLayerName = "Main";
        di_Playing.gameObject.GetComponent<Canvas>().overrideSorting = true;
        di_Playing.gameObject.GetComponent<Canvas>().sortingOrder = 803;

        if (isShow)
        {
            TransMgr.Instance.TransCompleted("ShowDingQue");
            return;
        }
        // Only the hide path clears the chosen colour, hides all cached effects and reports
        // DingQueComplete.
        colorType = -1;
        foreach (var v in dingQueFX)
        {
            v.Value.SetActive(false);
        }
        TransMgr.Instance.TransCompleted("DingQueComplete");
    }

    public void DingQueHide()
    {
        foreach (var v in dingQueFX)
        {
            v.Value.SetActive(false);
        }
        di_Playing.gameObject.GetComponent<Canvas>().enabled = false;
        myGameObj.SetActive(false);
    }

    public void InitDingQue(int color)
    {
        Show(true);

        Transform _tran = null;
        string _fxName = "";

        switch (color)
        {
            case 0:
                _tran = gameUIPanelMgr.Get("btn_Wang").transform;
                _fxName = "Fx_UI_Dingque_Wan";
                break;
            case 2:
                _tran = gameUIPanelMgr.Get("btn_Tiao").transform;
                _fxName = "Fx_UI_Dingque_Tiao";
                break;
            case 1:
                _tran = gameUIPanelMgr.Get("btn_Tong").transform;
                _fxName = "Fx_UI_Dingque_Tong";
                break;
            default:
                Debug.Log("InitDingQue error.....");
                break;
        }

        // The first call for a suit loads the effect from Resources under Avatar/Effects, parents
        // it to that button at its local origin and sets its order to 801. Later calls only
        // reactivate the cached instance.
        if (!dingQueFX.ContainsKey(_fxName))
        {
            GameObject ObjFormat = Instantiate(Resources.Load("Avatar/Effects/" + _fxName) as GameObject, Vector3.zero, Quaternion.identity, _tran);
            Singleton<UIManager>.instance.SetFxOrder(ObjFormat, 801, gameUIPanelMgr.mSortingLayerName);
            ObjFormat.transform.localPosition = Vector3.zero;
            dingQueFX[_fxName] = ObjFormat;
        }
        else
        {
            dingQueFX[_fxName].SetActive(true);
        }
    }

    void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        BtnDingQueClickCall?.Invoke((ColorType)Arguments);
    }

    public void CheckColorType(int color)
    {
        if (colorType == -1)
            return;

        int colorIndex = color;
        int lastColorIndex = colorType;
    }

    public void ShowUnSelectColor(int color)
    {
        unSelectColorType = color;
        // The marker mapping follows the button indices: 0 shows jinzhi_1, 2 shows jinzhi_2 and 1
        // shows jinzhi_3. -1 hides all three.
        gameUIPanelMgr.Get("jinzhi_1").gameObject.SetActive(color == 0);
        gameUIPanelMgr.Get("jinzhi_2").gameObject.SetActive(color == 2);
        gameUIPanelMgr.Get("jinzhi_3").gameObject.SetActive(color == 1);
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIDingQueMediator(UIDingQueMediatorName, this));
    }

    public override void OnReset()
    {
        // Unlike Show(false), reset does not report to TransMgr. It also clears the blocked suit,
        // the hand pointer and the tip text.
        base.OnReset();
        MonoSingleton<UIHandManager>.Instance.HandReset();
        colorType = -1;
        unSelectColorType = -1;
        myGameObj.SetActive(false);
        foreach (var v in dingQueFX)
        {
            v.Value.SetActive(false);
        }
        txLackingSuit.Text = "请选择一门手牌定缺";
    }
}
