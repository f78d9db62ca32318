/*
 * Plays an end-of-round result sequence in two stages, on two modules created under the host's
 * "Center" node. Unless the round is a liuju, the first module shows one tile from the seat-1
 * entry. Two seconds later (at once for liuju) the second module lists each seat's results,
 * enables background dismissal and starts a four-second countdown. A background click or a timer
 * four seconds after the results hides the panel, and hideVersion lets a click cancel the timed
 * hide. Spawned tiles and effects are kept in fields so clearRes can return them on reset or
 * disposal.
 */
using LGui;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UIZhuoJiAnimPanel : ModuleUI
{
    public const string UIZhuoJiAnimMediatorName = "UIZhuoJiAnimMediatorName";
    public const string Name = "UIZhuoJiAnimPanel";

    LGuiRootMgr gameUIPanelMgr;
    LGuiRootMgr rootMgr;
    public System.Action OnHideCall;

    LGuiRootMgr jiesuanMgr;

    GameObject myGameObj2;


    GameObject zhuoJiParent;
    GameObject zhuoJiMjContent;
    GameObject vzhuoJiMj;
    GameObject jiInfoParent;
    GameObject zhuojipaiFx;
    List<GameObject> txtFxList = new List<GameObject>();


    LGuiText countDownText;

    /// <summary>
    /// False until results appear; cleared by an accepted click and by OnReset.
    /// </summary>
    bool canClickBg = false;
    /// <summary>
    /// Bumped on each accepted background click; a pending auto-hide timer that captured an older
    /// value skips its Hide.
    /// </summary>
    int hideVersion = 0;
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        LGuiBase parent = gameUIPanelMgr.Get("Center");
        // Both modules use the host's sorting layer: rootMgr holds the tile stage and jiesuanMgr
        // the result stage.
        rootMgr = LGuiGlobal.Mgr.CreateModule(parent, "M_Guiyangzhuoji_zhuojipai", 0, gameUIPanelMgr.mSortingLayerName);
        myGameObj = rootMgr.Get("M_Guiyangzhuoji_zhuojipai").gameObject;
        jiesuanMgr = LGuiGlobal.Mgr.CreateModule(parent, "M_Guiyangzhuoji_jiesuan1", 0, gameUIPanelMgr.mSortingLayerName);
        myGameObj2 = jiesuanMgr.Get("M_Guiyangzhuoji_jiesuan1").gameObject;
        zhuoJiMjContent = rootMgr.Get("chickenMj").gameObject;
        countDownText = jiesuanMgr.Get("countdown") as LGuiText;
        jiesuanMgr.Get("BG").AddOnClick(OnBgClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        // Starts hidden without reporting completion to TransMgr, since nothing has been shown
        // yet.
        Hide(false);
    }


    void OnBgClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (canClickBg)
        {
            // Clearing canClickBg first makes a second click a no-op, and bumping hideVersion
            // cancels the pending auto-hide, so Hide and its TransMgr completion run once for this
            // show.
            canClickBg = false;
            hideVersion++;
            Hide();
        }
    }

 


    public void StartShowZhuoJi(ZhuoJiResultData data)
    {
        List<FanChickenData> dataList = data.fanJiDatas;
        // A null fanJiDatas logs and hides at once, which still reports completion.
        if (dataList != null)
        {

            float showFxDelay;
            if (!data.isLiuju)
            {
                rootMgr.gameObject.SetActive(true);
                jiesuanMgr.gameObject.SetActive(false);

                //再找一下自己的碰碰胡牌
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Only the first entry with localSeatId 1 is used, and ShowZhuoJiMjView shows
                    // only its first tile; no such entry means no tile, but results still follow.
                    if (dataList[i].localSeatId == 1)
                    {
                        ShowZhuoJiMjView(dataList[i].fanPaiJiTiles);
                        break;
                    }
                }
            }

            // Normal round: tile stage from 0 s, results at 2 s, auto-hide at 6 s. Liuju: results
            // at 0 s, auto-hide at 4 s.
            showFxDelay = data.isLiuju ? 0 : 2;

            AddTimer(Timer.Register(showFxDelay, () =>
            {

                //出结果了
                ShowJiInfoView(dataList, data.isLiuju);

                canClickBg = true;
                StartTimer(4);

            }));

            // Captured now; a click between now and the auto-hide bumps hideVersion, so this timer
            // then does nothing.
            int version = hideVersion;
            AddTimer(Timer.Register(showFxDelay + 4, () =>
            {

                if (version == hideVersion)
                {
                    Hide();
                }

            }));


        }
        else
        {

            Debug.LogError("StartShowZhuoJi data = null");
            Hide();
        }
    }





    void ShowZhuoJiMjView(List<int> mjs)
    {
        // Null or empty input logs and spawns nothing; the result stage still follows on
        // StartShowZhuoJi's timer.
        if (mjs == null)
        {
            Debug.LogError("ShowZhuoJiMjView mjs = null");
            return;
        }


        if (mjs.Count == 0)
        {
            Debug.LogError("ShowZhuoJiMjView mjs.count = 0");
            return;
        }

        // Only mjs[0] is spawned; further tiles in the list are ignored.
        GameObject targetTr = Singleton<MJResMgr>.instance.GetMJRes(mjs[0], false, GameConstDef.MjOldSize, -1);
        targetTr.transform.SetParent(zhuoJiMjContent.transform);
        targetTr.transform.localScale = Vector3.one;
        targetTr.transform.localEulerAngles = Vector3.zero;
        targetTr.transform.localPosition = Vector3.zero;
        // Layer 5 is Unity's built-in UI layer. It is set on the tile and its direct children
        // only, not on deeper descendants.
        targetTr.layer = 5;

        var childList = targetTr.transform;
        int childCount = childList.childCount;
        for (int indexj = 0; indexj < childCount; indexj++)
        {
            childList.GetChild(indexj).gameObject.layer = 5;
        }




        MJItem tempMjItem = targetTr.GetComponent<MJItem>();
        // Kept so the 2 s timer or clearRes can despawn it, whichever runs first; each nulls the
        // field so the other skips it.
        vzhuoJiMj = targetTr;
        

        tempMjItem.SetShadowMode(MJItem.MJItemShadow.Up);


        zhuoJiMjContent.GetComponent<Animation>().Play("Haidilaoyue_Kaipai");


        // At 0.5 s the effect is spawned into the same container with order 401 on the PopUp
        // layer; it stays until clearRes.
        AddTimer(Timer.Register(0.5f, () =>
        {
            zhuojipaiFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Zhuojipai");
            Singleton<UIManager>.instance.SetFxOrder(zhuojipaiFx, 401, "PopUp");
            zhuojipaiFx.transform.SetParent(zhuoJiMjContent.transform);
            zhuojipaiFx.transform.localPosition = Vector3.zero;
            zhuojipaiFx.transform.localEulerAngles = Vector3.zero;
            zhuojipaiFx.transform.localScale = Vector3.one;

        }));


        AddTimer(Timer.Register(2, () =>
        {
            if (vzhuoJiMj != null)
            {

                Singleton<MJResMgr>.instance.DespawnMJ(vzhuoJiMj.transform);
                vzhuoJiMj = null;
            }


        }));
    }




    /// <summary>
    /// Result-card positions indexed by localSeatId - 1, so seat ids must be 1 to 4; e.g. seat 2
    /// goes to (379, 94, 0), and any other id throws ArgumentOutOfRangeException.
    /// </summary>
    List<Vector3> chieckenPos = new List<Vector3>() { 
    new Vector3(0,-79,0),new Vector3(379,94,0),new Vector3(0,250,0),new Vector3(-392,94,0)
    };


    private void ShowJiInfoView(List<FanChickenData> dataList, bool isLiuJu)
    {
        rootMgr.gameObject.SetActive(false);
        jiesuanMgr.gameObject.SetActive(true);

        LGuiBase item = jiesuanMgr.Get("jiesuanzhuoji");
        // Old cards are destroyed first, so a repeat call replaces the list rather than appending
        // to it.
        item.DestroyChildren();

        for (int zhuoJiIndex = 0; zhuoJiIndex < dataList.Count; zhuoJiIndex++)
        {
            LGuiRootMgr itemRoot = LGuiGlobal.Mgr.CreateModule(item, "M_jiesuanzhuoji", 0, gameUIPanelMgr.mSortingLayerName);

            itemRoot.transform.localPosition = chieckenPos[dataList[zhuoJiIndex].localSeatId - 1];

            itemRoot.GetComponent<Animation>().Play("Zhuoji_Jiesuan");

            LGuiImage shuaxin1 = itemRoot.Get("tx1") as LGuiImage;
            string fxName = "";
            // A hu entry gets the hupai image and effect. Otherwise chickenJiaoZuiType 1 gets the
            // jiaozui image and effect, and any other value gets the weijiaozui image with an
            // empty fxName, so no effect is spawned.
            if (dataList[zhuoJiIndex].isHu)
            {
                shuaxin1.ImageName = "gyzj_tx_hupai";
                fxName = "Avatar/Effects/Fx_Zhuajijiesuan_Hupai";
            }
            else
            {
                shuaxin1.ImageName = dataList[zhuoJiIndex].chickenJiaoZuiType == 1 ? "gyzj_tx_jiaozui" : "gyzj_tx_weijiaozui";
                fxName = dataList[zhuoJiIndex].chickenJiaoZuiType == 1 ? "Avatar/Effects/Fx_Zhuajijiesuan_Jiaozui" : "";
            }

            if (!string.IsNullOrEmpty(fxName))
            {
                GameObject fx = Singleton<FXManager>.instance.GetFXPrefab(fxName);
                Singleton<UIManager>.instance.SetFxOrder(fx, 401, "PopUp");
                fx.transform.SetParent(shuaxin1.transform);
                fx.transform.localPosition = Vector3.zero;
                fx.transform.localEulerAngles = Vector3.zero;
                fx.transform.localScale = Vector3.one;
                // Tracked so clearRes can despawn it.
                txtFxList.Add(fx);
            }



            LGuiBase text_wujipai = itemRoot.Get("text_wujipai");
            if (!isLiuJu)
            {
                // Shown only in a normal round whose entry has no results.
                text_wujipai.gameObject.SetActive(dataList[zhuoJiIndex].fanChickenResultData.Count <= 0);
            }
            else
            {
                text_wujipai.gameObject.SetActive(false);
            }

            LGuiBase majiangpai = itemRoot.Get("majiangpai");
            majiangpai.DestroyChildren();

            // Normal round: one item per result. Liuju: a single item with null data, which
            // makeMajiangPaiItem does not dereference on that path.
            if (!isLiuJu)
            {
                for (int shuaXinIndex = 0; shuaXinIndex < dataList[zhuoJiIndex].fanChickenResultData.Count; shuaXinIndex++)
                {
                    makeMajiangPaiItem(majiangpai, dataList[zhuoJiIndex].fanChickenResultData[shuaXinIndex], isLiuJu);
                }
            }
            else
            {
                makeMajiangPaiItem(majiangpai, null, isLiuJu);
            }
        }
    }




    private void makeMajiangPaiItem(LGuiBase chickenItemParent, FanChickenResultData data, bool isLiuju)
    {

        LGuiRootMgr itemMgr = LGuiGlobal.Mgr.CreateModule(chickenItemParent, "M_Majiangpai", 0, gameUIPanelMgr.mSortingLayerName);

        LGuiImage mjpai = itemMgr.Get("Mjpai") as LGuiImage;
        LGuiText mjtext = itemMgr.Get("Mj_text") as LGuiText;
        LGuiText mjtext2 = itemMgr.Get("Mj_text_02") as LGuiText;


        if (!isLiuju)
        {
            mjpai.gameObject.SetActive(true);
            // Image name is "Rule" followed by the tile number.
            mjpai.ImageName = "Rule" + data.chickenTile;
            // The first part of the split name goes with "X" and the count into mjtext. A second,
            // bracketed part goes to mjtext2; without it mjtext2 is hidden.
            string[] reString = getFliterString(data.chickenName);
            if (reString != null && reString.Length >= 1)
            {
                mjtext.Text = StringUtils.GetPathString(reString[0], "X", data.count.ToString());
            }
            if (reString != null && reString.Length >= 2)
            {
                mjtext2.Text = reString[1];
                mjtext2.gameObject.SetActive(true);
            }
            else
            {
                mjtext2.gameObject.SetActive(false);
            }
        }
        else
        {
            mjpai.gameObject.SetActive(false);
            mjtext.Text = "该局流局不查鸡";
        }





    }

    /// <summary>
    /// Splits at the first '(' and the last ')'. For "AB(c)D": s1 = 2 and s2 = 4, so varstr is
    /// "AB", backVarstr "D" and inString "(c)" with its brackets. The result is {
    /// GetPathString("AB", "D"), "(c)" }. A name lacking either bracket comes back as a one-element
    /// array holding the whole string.
    /// </summary>
    string[] getFliterString(string param)
    {
        int s1 = param.IndexOf('(');
        int s2 = param.LastIndexOf(')');
        if (s1 == -1 || s2 == -1)
        {
            return new string[] { param };
        }
        string varstr = param.Substring(0, s1);
        string backVarstr = string.Empty;
        if (s2 + 1 <= param.Length)
        {
            backVarstr = param.Substring(s2 + 1);
        }
        string inString = param.Substring(s1, s2 - s1 + 1);
        return new string[] { StringUtils.GetPathString(varstr, backVarstr), inString };
    }


    /// <summary>
    /// Hides both stages. isSend true, the default, reports MSG_ShowZhuoJiAnim completed to
    /// TransMgr; OnCreate passes false.
    /// </summary>
    public void Hide(bool isSend = true)
    {
        rootMgr.gameObject.SetActive(false);
        jiesuanMgr.gameObject.SetActive(false);
        if (isSend)
        {
            TransMgr.Instance.TransCompleted(NotificationConst.MSG_ShowZhuoJiAnim);
        }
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
        AddMediator(new UIZhuoJiAnimMediator(UIZhuoJiAnimMediatorName, this));
    }


    /// <summary>
    /// OnShow and OnHide toggle only the result module's root; the tile module is toggled by
    /// StartShowZhuoJi, ShowJiInfoView and Hide.
    /// </summary>
    public override void OnShow()
    {
        if (myGameObj2 != null)
        {
            myGameObj2.SetActive(true);
        }
        base.OnShow();
    }

    public virtual void OnHide()
    {
        if (myGameObj2 != null)
        {
            myGameObj2.SetActive(false);
        }
        base.OnHide();
    }




    /// <summary>
    /// Both module roots are destroyed immediately on disposal.
    /// </summary>
    protected override void DestoryMethod()
    {
        if (myGameObj != null)
        {
            GameObject.DestroyImmediate(myGameObj);

        }
        if (myGameObj2 != null)
        {
            GameObject.DestroyImmediate(myGameObj2);
        }
    }


    /// <summary>
    /// Returns pooled objects to their managers. References are nulled and the list cleared, so a
    /// second call does nothing.
    /// </summary>
    void clearRes()
    {

        if (zhuojipaiFx != null)
        {
            Singleton<FXManager>.instance.DespawnFX(zhuojipaiFx.transform);
            zhuojipaiFx = null;
        }

        if (txtFxList.Count > 0)
        {
            for (int i = 0; i < txtFxList.Count; i++)
            {
                if (txtFxList[i] != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(txtFxList[i].transform);
                }
            }
            txtFxList.Clear();
        }
        if (vzhuoJiMj != null)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(vzhuoJiMj.transform);
            vzhuoJiMj = null;
        }
    }

    public override void OnReset()
    {
        // Puts the tile container back on its idle clip before resources are released.
        zhuoJiMjContent.GetComponent<Animation>().Play("Haidilaoyue_Idle");
        clearRes();
        canClickBg = false;

        resetTimer();

        base.OnReset();
    }


    public override void BeforeDispose()
    {
        clearRes();
        resetTimer();
        base.BeforeDispose();
    }



    #region 计时

    void StartTimer(float startTime) {
        StartCoroutine(startTextCountDown(startTime));
    }


    /// <summary>
    /// Hides the countdown label; called from OnReset and BeforeDispose.
    /// </summary>
    void resetTimer()
    {
        StopCoroutine("startTextCountDown");
        countDownText.gameObject.SetActive(false);
    }


    /// <summary>
    /// With startTime 4 the label reads 4, 3, 2, 1, 0 at one-second steps, then the loop breaks.
    /// The label stays visible until resetTimer hides it.
    /// </summary>
    IEnumerator startTextCountDown(float startTime)
    {
        countDownText.gameObject.SetActive(true);

        while (true)
        {
            
                countDownText.Text = StringUtils.GetPathString("点击继续：", startTime.ToString());
            
            if ((startTime -= 1) < 0)
            {
                break;
            }


            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }



    #endregion
}
