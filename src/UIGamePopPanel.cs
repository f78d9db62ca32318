/*
 * Keeps a full-screen click-blocking mask and an ordered list of the pop-up names currently shown
 * above the table. ShowPop records a name and turns the mask on. ClosePop maps a Hide name to its
 * Show name through mNewsOneToOne, removes that name, and turns the mask off only when the list is
 * empty. openType tracks the last whitelisted pop-up, so the mediator knows what a mask click
 * should close. InitModule runs from the mediator's OnRegister, after OnCreate has built mgr, and
 * creates the child pop-up modules under that root.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;

/// <summary>
/// Description:  方便界面做排序
/// </summary>
public class UIGamePopPanel : BaseUI
{
    /// <summary>
    /// The last name passed to ShowPop that is in WhiteList. Names outside the whitelist never
    /// change it.
    /// </summary>
    public string openType = "";
    /// <summary>
    /// Holds no duplicates, because ShowPop returns before adding a name that is already present.
    /// </summary>
    public List<string> openTypeList = new List<string>();
    public List<string> WhiteList = new List<string>();
    /// <summary>
    /// Maps each Hide notification to the Show name it undoes. ClosePop looks names up by key, and
    /// HideAllPop broadcasts every key.
    /// </summary>
    Dictionary<string, string> mNewsOneToOne = new Dictionary<string, string>();

    public const string UIGamePopMediatorName = "UIGamePopMediatorName";

    // 必须要写
    public const string Name = "UIGamePopPanel";
    public LGuiRootMgr mgr;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // mgr must exist before InitModule, which attaches every child module to it.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "M_Game_PopUp", 0, SortingLayerName);
        EventStop.AddOnClick(OnBtnMaskClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);


        mNewsOneToOne["CannelTuoGuan"] = "ShowTuoGuan";
        mNewsOneToOne["HideLiuShui"] = "ShowLiuShui";
        mNewsOneToOne["HideGangChoose"] = "ShowGangChoose";
        mNewsOneToOne["HideChiChoose"] = "ShowChiChoose";
        mNewsOneToOne["HideHuInfo"] = "ShowHuInfo";

        mNewsOneToOne["HideTableChat"] = "ShowTableChat";
        mNewsOneToOne["HideMenu"] = "ShowMenu";
        mNewsOneToOne["HideGameTaskPop"] = "ShowGameTaskPop";

        WhiteList.Add("ShowHuInfo");
        WhiteList.Add("ShowLiuShui");
        WhiteList.Add("ShowTableChat");
        WhiteList.Add("ShowMenu");
        WhiteList.Add("ShowGameTaskPop");
        // 遮罩禁用

        Disable();
    }

    public void InitModule(RoomProxy roomProxy)
    {
        ApplicationFacade.Instance.CreateUIModule("UILiuShuiMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIGangChooseMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UITuoGuanMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIHuInfoMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIGameTaskPopMediatorName", mgr.gameObject, mgr, Name);
        // 2v2 rooms get the friend chat module and all other rooms get the plain chat module.
        // Exactly one of the two is created.
        if (roomProxy.GetData.Is2v2RoomType())
        {
            ApplicationFacade.Instance.CreateUIModule("UITableChatWithFriendMediatorName", mgr.gameObject, mgr, Name);
        }
        else
        {
            ApplicationFacade.Instance.CreateUIModule("UITableChatMediatorName", mgr.gameObject, mgr, Name);
        }
        
        ApplicationFacade.Instance.CreateUIModule("UIMenuMediatorName", mgr.gameObject, mgr, Name);
        ApplicationFacade.Instance.CreateUIModule("UIZhuoJiAnimMediatorName", mgr.gameObject, mgr, Name);
    }

    public override int TypeZ()
    {
        return 10000;
    }

    protected override void InitPanel()
    {
        
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public Action<Vector2> OnBtnMaskClickCall;

    public void OnBtnMaskClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // backArg must be a boxed Vector2; any other type throws InvalidCastException on the
        // unboxing cast.
        this.OnBtnMaskClickCall?.Invoke((Vector2)backArg);
    }

    public void ShowPop(string notifyName)
    {
        // ShowTuoGuan is neither tracked nor masked, so its CannelTuoGuan later finds nothing to
        // remove.
        if (notifyName == "ShowTuoGuan")
        {
            return;
        }
        // 开启遮罩
        EventStop.gameObject.SetActive(true);

        bool isExit = false;
        for (int i = 0; i < openTypeList.Count; i++)
        {
            if (openTypeList[i] == notifyName)
            {
                isExit = true;
                break;
            }
        }

        if (isExit)
        {
            return;
        }

        // For example, ShowGangChoose is listed but leaves openType unchanged, while ShowMenu is
        // listed and also becomes openType.
        openTypeList.Add(notifyName);
        for (int i = 0; i < WhiteList.Count; i++)
        {
            if (notifyName == WhiteList[i])
            {
                this.openType = notifyName;
                return;
            }
        }
    }

    public void ClosePop(string notifyName)
    {
        // The dictionary indexer throws KeyNotFoundException for names that are not keys. The
        // mediator routes only mapped Hide names here.
        var targetName = mNewsOneToOne[notifyName];
        HandleList(targetName);
        Disable();
    }

    public void HandleList(string removeName)
    {
        for (int i = 0; i < openTypeList.Count; i++)
        {
            if (removeName == openTypeList[i])
            {
                // Remove drops the first equal element. With no duplicates, that is the element at
                // index i, and the loop stops there.
                openTypeList.Remove(openTypeList[i]);
                return;
            }
        }
    }

    /// <summary>
    /// 遮罩禁用
    /// </summary>
    public void Disable()
    {
        // The mask stays on while any pop-up is still listed.
        if (openTypeList.Count > 0)
        {
            return;
        }
        EventStop.gameObject.SetActive(false);
    }



    public void ClearPopList()
    {
        bool isNeedDisable = false;
        // The loop runs backwards because entries can disappear mid-loop. Whitelisted names send
        // Hide notifications that come back through the mediator to ClosePop, which removes the
        // current entry. Other names are removed directly.
        for (int i = openTypeList.Count - 1; i >= 0; i--)
        {
            if (openTypeList[i] == "ShowHuInfo")
            {
                isNeedDisable = true;
                ApplicationFacade.Instance.SendNotification("HideHuInfo");
            }
            else if (openTypeList[i] == "ShowLiuShui")
            {
                isNeedDisable = true;
                ApplicationFacade.Instance.SendNotification("HideLiuShui");
            }
            else if (openTypeList[i] == "ShowTableChat")
            {
                isNeedDisable = true;
                ApplicationFacade.Instance.SendNotification("HideTableChat");
            }
            else if (openTypeList[i] == "ShowMenu")
            {
                isNeedDisable = true;
                ApplicationFacade.Instance.SendNotification("HideMenu");
            }
            else if (openTypeList[i] == "ShowGameTaskPop")
            {
                isNeedDisable = true;
                ApplicationFacade.Instance.SendNotification("HideGameTaskPop");
            }
            else
            {
                openTypeList.Remove(openTypeList[i]);
            }
        }
        // When any Hide was sent, ClosePop has already run Disable, so it is only called here when
        // nothing was sent.
        if (!isNeedDisable)
        {
            Disable();
        }

    }

    /// <summary>
    /// 牌局结束时收到的广播
    /// </summary>
    public void HideAllPop()
    {
        ClearPopList();
        // Broadcasts every Hide key, including CannelTuoGuan, HideGangChoose and HideChiChoose, so
        // non-whitelisted pop-ups also get their hide. Each one reaches ClosePop, where HandleList
        // finds nothing to remove.
        foreach (var item in mNewsOneToOne)
        {
            if (!string.IsNullOrEmpty(item.Key))
            {
                ApplicationFacade.Instance.SendNotification(item.Key);
            }
        }

    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        // The mediator's constructor receives this panel and subscribes to OnBtnMaskClickCall.
        AddMediator(new UIGamePopMediator(UIGamePopMediatorName, this));
    }
}
