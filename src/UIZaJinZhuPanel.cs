/*
 * Runs a one-shot tap animation on a "Jinzhu_Open" LGui module mounted under the BaseUI passed to
 * OnCreate. The module starts hidden until the mediator sets the coin number and shows it. The
 * first tap on jinzhu plays the hit animations, moves the hammer to the pointer and spawns an
 * effect. After 0.2 s it hides the group, spawns the open effect and fires OnClickEndCall; 3.5 s
 * after that it despawns the open effect and hides the module. BeforeDispose despawns any of the
 * three effect fields that are not null.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using MiniPool;
using UnityEngine.Networking;

public class UIZaJinZhuPanel : ModuleUI
{
    public const string Name = "UIZaJinZhuPanel";
    BaseUI parentBaseUi;

    LGui.LGuiRootMgr mgr;
    LGui.LGuiBase bg;
    LGui.LGuiBase jinzhuGroup;
    LGui.LGuiBase jinzhu;
    LGui.LGuiBase Hammer_move;
    LGui.LGuiBase Hammer_anim;
    Transform Hammer_pig;
    public LGuiImageNum centerBigGetTextText;

    /// <summary>
    /// isClick is set on the first tap and never cleared here, so the hit sequence runs once per
    /// panel instance.
    /// </summary>
    bool isClick = false;

    public Action OnClickEndCall;
    GameObject fxJinhuIdle;

    GameObject fxJinzhuOpen;
    GameObject fxJinzhuZa;

    int coinNumber = 0;

    public override void OnCreate(object arg)
    {
        parentBaseUi = arg as BaseUI;

        // arg must be a BaseUI: its Root and sorting layer host the module, and its CanvasTop is
        // used later for pointer mapping and depth.
        mgr = LGui.LGuiGlobal.Mgr.CreateModule(parentBaseUi.Root, "Jinzhu_Open", 0, parentBaseUi.SortingLayerName);

        bg = mgr.Get("bg_1");
        bg.AddOnClick(null, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);

        centerBigGetTextText = mgr.Get("Score_huangse") as LGuiImageNum;
        jinzhuGroup = mgr.Get("jinzhu_group");
        jinzhu = mgr.Get("jinzhu");
        Hammer_move = mgr.Get("Hammer_move");
        Hammer_anim = mgr.Get("Hammer_anim");
        // Hammer_hit is played on this first child of Hammer_anim, not on Hammer_anim itself.
        Hammer_pig = Hammer_anim.transform.GetChild(0);
        jinzhu.AddOnClick(OnBtnClickJinzhu, null, BtnAnimType.None, LGui.ClickType.None, SoundName.clickInterface);

        fxJinhuIdle = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Jinzhu_Idle", jinzhu.transform);
        UIManager.instance.SetFxOrder(fxJinhuIdle, 800, "UI");
        // The module starts hidden; ShowZaJinZhuPanel, through the mediator, makes it visible.
        Show(false);
    }

    public void Show(bool isShow)
    {
        mgr.gameObject.SetActive(isShow);
    }

    public void UpdateCoin(string number)
    {
        int coinValue = 0;
        if (int.TryParse(number, out coinValue))
        {
            this.coinNumber = coinValue;
            centerBigGetTextText.Text = coinValue.ToString();
        }
        else
        {
            Debug.LogError(number + ":is not number");
        }
    }

    private void OnBtnClickJinzhu(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (!isClick)
        {
            //播放扎的动画
            this.jinzhuGroup.GetComponent<Animation>().Play("Gold_Pig_Hit");
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_zajinzhu);
            this.Hammer_pig.GetComponent<Animation>().Play("Hammer_hit");
            // The pointer is mapped to world space through the canvas camera; only x and y are
            // used, so the hammer keeps its own z and depth.
            var pos = parentBaseUi.CanvasTop.worldCamera.ScreenToWorldPoint(Input.mousePosition);
            this.Hammer_move.transform.position = new Vector3(pos.x, pos.y, this.Hammer_move.transform.position.z);
            // Any earlier hammer effect is despawned before a new one is created.
            DespawnFx(fxJinzhuZa);
            fxJinzhuZa = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Jinzhu_Hammer_anim", Hammer_anim.transform);
            UIManager.instance.SetFxOrder(fxJinzhuZa, 802, "UI");

            // isClick is set before the timers are registered, so taps during the 0.2 s and 3.5 s
            // waits are ignored.
            isClick = true;
            AddTimer(Timer.Register(0.2f, () =>
            {
                this.jinzhuGroup.gameObject.SetActive(false);
                this.Hammer_move.gameObject.SetActive(false);

                fxJinzhuOpen = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Jinzhu_Open", mgr.transform);
                UIManager.instance.SetFxOrder(fxJinzhuOpen, 802, "PopUp");
                var fxSandglassPos = fxJinzhuOpen.GetComponent<RectTransform>().anchoredPosition3D;
                fxJinzhuOpen.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(fxSandglassPos.x, fxSandglassPos.y, -parentBaseUi.CanvasTop.Z + 2000);

                if (OnClickEndCall != null)
                {
                    // OnClickEndCall is the mediator's hook that sends ZaJinZhuEnd, fired 0.2 s
                    // after the tap.
                    OnClickEndCall();
                };

                AddTimer(Timer.Register(3.5f, () =>
                {
                    // Clearing the field after despawning keeps BeforeDispose from despawning the
                    // same effect again.
                    DespawnFx(fxJinzhuOpen);
                    fxJinzhuOpen = null;
                    Show(false);
                }));

            }));
        }
    }

    private void DespawnFx(GameObject fx)
    {
        if (fx != null)
        {
            FXManager.instance.DespawnFX(fx.transform);
            fx = null;
        }
    }

    /// <summary>
    /// DespawnFx skips null fields, so effects already cleared are not touched before base
    /// disposal.
    /// </summary>
    public override void BeforeDispose()
    {
        DespawnFx(fxJinzhuZa);
        DespawnFx(fxJinzhuOpen);

        DespawnFx(fxJinhuIdle);
        base.BeforeDispose();
    }

    #region override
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
        AddMediator(new UIZaJinZhuMediator(UIUIZaJinZhuPanelMediatorName, this));
    }

    public const string UIUIZaJinZhuPanelMediatorName = "UIUIZaJinZhuPanelMediatorName";
    #endregion
}
