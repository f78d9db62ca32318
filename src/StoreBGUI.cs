/*
 * Shows a browsable backdrop scene with close, left-page and right-page buttons. OnCreate builds
 * the PLaying_Common module and routes each button to a public Action that the mediator sets.
 * LoadTable spins a loading icon in Update while an asset under TalnotiaTable loads, then replaces
 * the previous table with a new instance. loadVersion ties each load callback to its request, so a
 * close, a dispose or a newer load makes older callbacks do nothing.
 */
using LGui;
using System;
using UnityEngine;

public class StoreBGUI : BaseUI
{
    public const string Name = "StoreBGUI";

    public LGuiRootMgr parent;

    public LGuiBase btn_out;

    public Action OnBtnOutClickCall;
    public Action OnBtnLeftPageClickCall;
    public Action OnBtnRightPageClickCall;

    /// <summary>
    /// True only while a LoadTable request is pending; Update rotates the icon only while it is
    /// set.
    /// </summary>
    private bool isIconLoading = false;
    private LGuiBase iconLoading;

    private LGuiBase leftPage;
    private LGuiBase rightPage;
    /// <summary>
    /// Degrees per second around the z axis. At 60 fps the icon turns 1 degree per frame.
    /// </summary>
    private float rotateSpeed = 60f;

    /// <summary>
    /// The single instantiated table. It is replaced on each completed load and destroyed on close
    /// or dispose.
    /// </summary>
    private GameObject table;

    /// <summary>
    /// Bumped on every load, close and dispose; a load callback only applies if it still matches.
    /// </summary>
    private int loadVersion = 0;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        parent = LGuiGlobal.Mgr.CreateModule(Root, "PLaying_Common", 0, SortingLayerName);

        btn_out = parent.Get("btn_out");
        leftPage = parent.Get("btn_task");
        rightPage = parent.Get("btn_more_off");
        iconLoading = parent.Get("icon_Loding");

        leftPage.AddOnClick(OnBtnLeftPageClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        rightPage.AddOnClick(OnBtnRightPageClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        btn_out.AddOnClick(OnBtnOutClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    public override int TypeZ()
    {
        return 11000;
    }

    public void Update()
    {
        if (isIconLoading)
        {
            if (iconLoading != null)
            {
                iconLoading.transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
            }
        }
    }

    public void LoadTable(string assetName)
    {
        isIconLoading = true;
        iconLoading.gameObject.SetActive(true);
        // Example: this load takes version 3. If the user pages again (version 4) or closes before
        // it finishes, the callback sees 3 != 4 and drops the asset.
        int version = ++loadVersion;
        LGuiGlobal.Tool.Load(assetName, "TalnotiaTable/" + assetName, (name, obj) =>
        {
            if (version != loadVersion)
            {
                return;
            }
            if (iconLoading != null)
            {
                iconLoading.gameObject.SetActive(false);
            }
            isIconLoading = false;
            if (table != null)
            {
                // The old table is removed at once, before the new instance is created, so at most
                // one table exists.
                GameObject.DestroyImmediate(table);
            }

            GameObject asset = obj as GameObject;
            table = GameObject.Instantiate(asset);
        });
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void OnBtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Bumping the version discards any pending load, so no table appears after closing.
        loadVersion++;
        isIconLoading = false;
        if (table != null)
        {
            GameObject.DestroyImmediate(table);
        }
        OnBtnOutClickCall?.Invoke();
    }
    /// <summary>
    /// 左翻页
    /// </summary>
    private void OnBtnLeftPageClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnLeftPageClickCall?.Invoke();
    }
    /// <summary>
    /// 右翻页
    /// </summary>
    private void OnBtnRightPageClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnRightPageClickCall?.Invoke();
    }

    public override void BeforeDispose()
    {
        // This does the same cleanup as close, so a load that finishes after dispose is ignored.
        loadVersion++;
        isIconLoading = false;
        if (table != null)
        {
            GameObject.DestroyImmediate(table);
        }
        base.BeforeDispose();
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
        AddMediator(new StoreBGUIMediator(StoreBGUIMediator.NAME, this));
    }
}
