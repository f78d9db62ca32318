/*
 * Places status effects beside the other seats during table phases and removes them again.
 * OnCreate fills playStyleList with a null slot at index 0 followed by three seat widgets. Each
 * Show method walks that list, skips the null slot and instantiates an effect prefab under each
 * seat, positioned from playingStylePos[i - 1]. The created effects are kept in one list per phase
 * so the matching Hide method can destroy them. HideDingQue also sends a notification that plays
 * the dingque fly animation.
 */
using DG.Tweening;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using UnityEngine.UI;
using LGui;
using UnityEngine;

public class UIPlayingStylePanel : ModuleUI
{
    public const string UIPlayingStyleMediatorName = "UIPlayingStyleMediatorName";

    /// <summary>
    /// Index 0 is null and indices 1 to 3 are seat widgets, matching playingStylePos entries 0 to
    /// 2.
    /// </summary>
    public List<LGuiBase> playStyleList;
    public List<GameObject> xuanPaiList = new List<GameObject>();//选牌粒子list
    public List<GameObject> dingQueList = new List<GameObject>();//定缺粒子list
    public List<GameObject> choiceBeiList = new List<GameObject>();//选择倍数UI粒子
    public List<GameObject> dapiaozhongList = new List<GameObject>();//打漂中UI粒子
    /// <summary>
    /// Every Show method indexes this as seat minus one, so its three entries must cover every
    /// non-null seat in playStyleList.
    /// </summary>
    public Vector2[] playingStylePos = new Vector2[] { new Vector2(349, 80), new Vector2(0, 200), new Vector2(-349, 80) };//1,2,3号座位的 “选牌中定缺中selectTile_Item”位置

    public override void OnCreate(object arg)
    {
        LGuiRootMgr gameUIPanelMgr = arg as LGuiRootMgr;
        // The null first entry keeps list indices equal to seat numbers 1 to 3.
        playStyleList = new List<LGuiBase>() { null, gameUIPanelMgr.Get("2"), gameUIPanelMgr.Get("3"), gameUIPanelMgr.Get("4") };
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    //显示选牌中
    public void ShowHuanPai()
    {
        for (int i = 0; i < playStyleList.Count; i++)
        {
            // Unity's object truth test skips the null slot at index 0 and any seat widget that is
            // missing or destroyed.
            if (playStyleList[i])
            {
                // The prefab is loaded with Resources.Load on every call and instantiated under
                // the seat widget.
                GameObject xpGo = GameObject.Instantiate(Resources.Load("Avatar/Effects/Fx_UI_Xuanpaizhong") as GameObject, Vector3.zero, Quaternion.identity, playStyleList[i].transform) as GameObject;
                // i is at least 1 here, so i = 1 uses playingStylePos[0], which is (349, 80).
                xpGo.transform.localPosition = playingStylePos[i - 1];
                xuanPaiList.Add(xpGo);
            }
        }
    }
    //隐藏选牌中
    public void HideHuanPai()
    {
        // Destroys every effect created by ShowHuanPai calls.
        if (xuanPaiList.Count > 0)
        {
            for (int i = 0; i < xuanPaiList.Count; i++)
            {
                GameObject.Destroy(xuanPaiList[i]);
            }
        }
    }

    //显示定缺中
    public void ShowDingQue()
    {
        for (int i = 0; i < playStyleList.Count; i++)
        {
            if (playStyleList[i])
            {
                GameObject dqGo = GameObject.Instantiate(Resources.Load("Avatar/Effects/Fx_UI_Dingquezhong") as GameObject, Vector3.zero, Quaternion.identity, playStyleList[i].transform) as GameObject;
                dqGo.transform.localPosition = playingStylePos[i - 1];
                dingQueList.Add(dqGo);
            }
        }
    }

    //隐藏定缺中，//播放定缺飞入盘中动画
    public void HideDingQue(DingQueData dingQueData)
    {
        // Removes the dingque effects, then requests the fly animation with the chosen color;
        // dingQueData must not be null.
        if (dingQueList.Count > 0)
        {
            for (int i = 0; i < dingQueList.Count; i++)
            {
                GameObject.Destroy(dingQueList[i]);
            }
        }
        ApplicationFacade.Instance.SendNotification("ShowDingQueFlyAction", dingQueData.color);
    }

    public void ShowChoiceBei()
    {
        for (int i = 0; i < playStyleList.Count; i++)
        {
            if (playStyleList[i])
            {
                // Uses the same per-seat placement as ShowHuanPai with the bei effect prefab.
                GameObject gameObject = GameObject.Instantiate(Resources.Load("Avatar/Effects/Fx_UI_Xuanzebeishu") as GameObject, Vector3.zero, Quaternion.identity, playStyleList[i].transform) as GameObject;
                gameObject.transform.localPosition = playingStylePos[i - 1];
                choiceBeiList.Add(gameObject);
            }
        }
    }
    /// <summary>
    /// 隐藏选择倍数
    /// </summary>
    public void HideChoiceBei()
    {
        if (choiceBeiList.Count > 0)
        {
            for (int i = 0; i < choiceBeiList.Count; i++)
            {
                GameObject.Destroy(choiceBeiList[i]);
            }
        }
    }

    /// <summary>
    ///  //显示打漂中
    /// </summary>
    public void ShowDaPiaoZhong()
    {
        for (int i = 0; i < playStyleList.Count; i++)
        {
            if (playStyleList[i])
            {
                GameObject gameObject = GameObject.Instantiate(Resources.Load("Avatar/Effects/Fx_UI_Dapiaozhong") as GameObject, Vector3.zero, Quaternion.identity, playStyleList[i].transform) as GameObject;
                gameObject.transform.localPosition = playingStylePos[i - 1];
                dapiaozhongList.Add(gameObject);
            }
        }
    }

    /// <summary>
    ///  //隐藏打漂中
    /// </summary>
    public void HideDaPiaoZhong()
    {
        if (dapiaozhongList.Count > 0)
        {
            for (int i = 0; i < dapiaozhongList.Count; i++)
            {
                GameObject.Destroy(dapiaozhongList[i]);
            }
        }
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // The mediator routes phase notifications to this panel's Show, Hide and OnReset methods.
        AddMediator(new UIPlayingStyleMediator(UIPlayingStyleMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // Clears the huanpai, dingque and bei effects. The dingque effects are destroyed directly,
        // so no fly-animation notification is sent.
        HideHuanPai();
        if (dingQueList.Count > 0)
        {
            for (int i = 0; i < dingQueList.Count; i++)
            {
                GameObject.Destroy(dingQueList[i]);
            }
        }
        HideChoiceBei();
    }
}
