/*
 * Lists the tiles a player is waiting on. Each TingTips becomes an "M_Win" module under
 * layoutParent that shows the tile image, its fan multiplier and its remaining count, and the
 * "Info_Win" background is resized to fit the grid. OnCreate records the background's original
 * width and height, and every resize is computed from those values, so repeated calls do not
 * stack. In "jipinghu" mode with more than 13 tips, a single summary entry with the total
 * remaining count replaces the grid.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITingInfoPanel : ModuleUI
{
    public const string UITingInfoMediatorName = "UITingInfoMediatorName";
    public LGuiRootMgr tingInfoMgr;
    public LGuiBase layoutParent;
    /// <summary>
    /// Width added for each extra column and height added for each extra row, on top of the
    /// original size.
    /// </summary>
    private float fixW=162f;
    private float fixH=96f;
    private float oldWidth;
    private float oldHeight;
    public int[] mjArray = new int[] { 2, 0, 1, 3 };
    public override void OnCreate(object arg)
    {
        tingInfoMgr = arg as LGuiRootMgr;
        myGameObj = tingInfoMgr.Get("Info_Win").CachedGameObject;
        layoutParent = tingInfoMgr.Get("Win2");
        // Read before any resize, so these values stay the base size for every later layout.
        oldWidth = myGameObj.transform.GetComponent<RectTransform>().rect.width;
        oldHeight = myGameObj.transform.GetComponent<RectTransform>().rect.height;
        Show(false);
    }
    protected override void InitPanel()
    {

    }
    protected override void InitDataAndSetComponentState()
    {

    }
    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
    }
    #region tingInfo

    /// <summary>
    /// The default playMode of "" always selects the per-tile grid.
    /// </summary>
    public void InitTingInfo(List<TingTips> tingTips,string playMode="")
    {
        if (tingTips == null)
        {
            return;
        }
        // Example: 14 tips with playMode "jipinghu" give the summary entry. 14 tips in any other
        // mode, or 13 in "jipinghu", give the full grid.
        if (tingTips.Count > 13&&playMode== "jipinghu")
        {
            InitTingAll(tingTips);
        }
        else
        {
            InitExplicitlyTingInfo(tingTips);
        }
    }

    private void InitTingAll(List<TingTips> tingTips)
    {
        // Example: three tips with remainCount 2, 0 and 3 give a summary count of 5.
        int count = 0;
        for (int i = 0; i < tingTips.Count; i++)
        {
            count += tingTips[i].remainCount;
        }
        // A single entry needs only the original size, which undoes any grid enlargement from
        // earlier calls.
        myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth, oldHeight);
        layoutParent.DestroyChildren();
        LGuiRootMgr location = LGuiGlobal.Mgr.CreateModule(layoutParent, "M_Win", 0, tingInfoMgr.mSortingLayerName);
        // The count text moves right because the fan text and the sold-out marker are hidden in
        // the summary.
        location.Get("Tx_Win2").CachedRectTransform.anchoredPosition = new Vector2(30f, 0);

        location.Get("Tx_Win2").GetComponent<LGuiText>().Text = count.ToString();
        location.Get("Mahjong").GetComponent<LGuiImage>().ImageName = "PlayingGUI_42";
        location.Get("Tx_Win1").gameObject.SetActive(false);
        location.Get("Mahjong_1").gameObject.SetActive(false);
    }
    private void InitExplicitlyTingInfo(List<TingTips> tingTips)
    {
        // Grid of up to four columns. Example: 3 tips give oldWidth + 2 * 162 = oldWidth + 324 in
        // one row. 5–6 tips use 3 columns and 2 rows, 7–8 use 4x2, 9 uses 3x3, and 10–12 use 4x3.
        if (tingTips.Count >= 1 && tingTips.Count <= 4)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + (tingTips.Count - 1) * fixW, oldHeight);
        }
        else if (tingTips.Count <= 6 && tingTips.Count >= 5)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + 2 * fixW, oldHeight + 1 * fixH);
        }
        else if (tingTips.Count <= 8 && tingTips.Count >= 7)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + 3 * fixW, oldHeight + 1 * fixH);
        }
        else if (tingTips.Count == 9)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + 2 * fixW, oldHeight + 2 * fixH);
        }
        else if (tingTips.Count <= 12 && tingTips.Count >= 10)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + 3 * fixW, oldHeight + 2 * fixH);
        }
        else if(tingTips.Count>=13)
        {
            myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(oldWidth + 3 * fixW, oldHeight+(Mathf.Ceil(tingTips.Count/4f)-1)*fixH);
        }
        // Old entries are removed first so that a shorter list does not leave stale tiles.
        layoutParent.DestroyChildren();
        for (int i = 0; i < tingTips.Count; i++)
        {
            LGuiRootMgr location = LGuiGlobal.Mgr.CreateModule(layoutParent, "M_Win", 0, tingInfoMgr.mSortingLayerName);
            // The image name is built from the tile value, so each tile value needs a matching
            // "Rule"-prefixed sprite.
            string res = "Rule" + tingTips[i].tile;
            location.Get("Mahjong").GetComponent<LGuiImage>().ImageName = res;
            location.Get("Tx_Win1").GetComponent<LGuiText>().Text = tingTips[i].fan.ToString();
            location.Get("Tx_Win3").GetComponent<LGuiText>().Text = "倍";
            location.Get("Tx_Win2").GetComponent<LGuiText>().Text = tingTips[i].remainCount.ToString();
            location.Get("Tx_Win4").GetComponent<LGuiText>().Text = "张";
            location.Get("Mahjong_1").GetComponent<LGuiImage>().ImageName = "RuleUi_0";
            // The "RuleUi_0" marker is shown only when no copies of that tile remain.
            location.Get("Mahjong_1").gameObject.SetActive(tingTips[i].remainCount==0);
        }
    }
    #endregion

    protected override void RegisterComponent()
    {
        
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UITingInfoMediator(UITingInfoMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }
}
