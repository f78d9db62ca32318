/*
 * Lifts named buttons above an overlay by moving them to a popup or target root layer, records
 * where each came from, and later puts them back. Each HoverBtn overload registers a button by
 * name in hoverBtnParentDic, ignoring names already present. It can push a linked avatar to a new
 * Z and sort order, then creates a temporary parent with GameUtility.CopyRect and raises the
 * button's effect order. It can also send the guide hand to the button. ResetHoverBtn reverses all
 * of this for one name or for every name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using LGui;
using System.Linq;

/// <summary>
/// 打开弹出方法管理器
/// </summary>
public class HoverBtnManger : MonoSingleton<HoverBtnManger>
{
    /// <summary>
    /// A name is present from the time it is hovered until it is reset, which is what blocks a
    /// second hover of the same button.
    /// </summary>
    Dictionary<string, HoverBtnData> hoverBtnParentDic = new Dictionary<string, HoverBtnData>();
    /// <summary>
    /// SetUIPopUpRoot must be called first; without it, the short HoverBtn overload does nothing.
    /// </summary>
    private BaseUI UIPopUpPanel;

    public class HoverBtnData
    {
        public string btnName;
        public LGuiRootMgr mgr;
        public LGuiBase btn;
        public Transform btnParent;
        public Transform rootTempParent;
        public HoverAvatarData hoverAvatarData;

        public bool hasHand;
        public string handTargetName;

        public string toLayer;
        public int toOrder;
        public string fromLayer = "Main";
        public int fromOrder = 801;
    }

    public class HoverAvatarData
    {
        public Transform avatar;
        public string originLayerName;
        public int originFxOder;
        public float originZ;
        public float toZ;
    }

    public void SetUIPopUpRoot(BaseUI aUIPopUpPanel)
    {
        UIPopUpPanel = aUIPopUpPanel;
    }

    public void HoverBtn(string btn, LGuiRootMgr mgr, Transform fromRoot, bool hasHand = false, int FxOrder = 802, HoverAvatarData hoverAvatarData = null)
    {
        if (UIPopUpPanel != null)
        {
            // Targets the popup panel's root transform and uses its sorting layer.
            HoverBtn(btn, UIPopUpPanel.Root.transform, mgr, fromRoot, UIPopUpPanel.SortingLayerName, false, FxOrder, hoverAvatarData);
        }
    }   

    public void HoverBtn(string btn, Transform parent, LGuiRootMgr mgr, Transform fromRoot, string sortLayerName, bool hasHand = true, int FxOrder = 802, HoverAvatarData hoverAvatarData = null)
    {
        if (hoverBtnParentDic.ContainsKey(btn))
        {
            return;
        }
        LGuiBase btnLgui = mgr.Get(btn);
        // This data keeps the defaults fromLayer "Main" and fromOrder 801, so a reset restores the
        // button to that layer and order.
        hoverBtnParentDic[btn] = new HoverBtnData() { mgr = mgr,btn = btnLgui, btnParent = btnLgui.transform.parent, hoverAvatarData = hoverAvatarData, hasHand = hasHand };
        float hoverHandZ = 0;
        if (hoverAvatarData != null)
        {
            hoverAvatarData.avatar.localPosition = new Vector3(hoverAvatarData.avatar.localPosition.x, hoverAvatarData.avatar.localPosition.y, hoverAvatarData.toZ);
            Singleton<UIManager>.instance.SetFxOrder(hoverAvatarData.avatar.gameObject,FxOrder,sortLayerName);
            // When an avatar is pushed forward, the hand is offset to z -150.
            hoverHandZ = -150;
        }
        Transform tempParent = GameUtility.CopyRect(mgr.Get(btn).CachedRectTransform, parent.GetComponent<RectTransform>(), fromRoot);
        hoverBtnParentDic[btn].rootTempParent = tempParent;
        Singleton<UIManager>.instance.SetFxOrder(btnLgui.gameObject, FxOrder, sortLayerName);

        if (hasHand)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnLgui, sortLayerName, UIHandManager.HandPriority.Top, 804, new Vector3(0, 0, hoverHandZ));
        }        
    }

    public void HoverBtn(Transform toRootParent,Transform fromRootParent,HoverBtnData hoverBtnData)
    {
        // btnName must be set, since it is both the lookup name and the key.
        if (hoverBtnParentDic.ContainsKey(hoverBtnData.btnName))
        {
            return;
        }
        LGuiBase btnLgui = hoverBtnData.mgr.Get(hoverBtnData.btnName);
        hoverBtnData.btn = btnLgui;
        hoverBtnData.btnParent = btnLgui.transform.parent;
        hoverBtnParentDic[hoverBtnData.btnName] = hoverBtnData;
        float hoverHandZ = 0;
        if (hoverBtnData.hoverAvatarData != null)
        {
            hoverBtnData.hoverAvatarData.avatar.localPosition = new Vector3(hoverBtnData.hoverAvatarData.avatar.localPosition.x, hoverBtnData.hoverAvatarData.avatar.localPosition.y, hoverBtnData.hoverAvatarData.toZ);
            Singleton<UIManager>.instance.SetFxOrder(hoverBtnData.hoverAvatarData.avatar.gameObject, hoverBtnData.toOrder, hoverBtnData.toLayer);
            hoverHandZ = -150;
        }
        Transform tempParent = GameUtility.CopyRect(btnLgui.CachedRectTransform, toRootParent.GetComponent<RectTransform>(), fromRootParent);
        hoverBtnParentDic[hoverBtnData.btnName].rootTempParent = tempParent;
        Singleton<UIManager>.instance.SetFxOrder(btnLgui.gameObject, hoverBtnData.toOrder, hoverBtnData.toLayer);

        if (hoverBtnData.hasHand)
        {
            LGuiBase handHoverBtn = btnLgui;
            // handTargetName lets the hand point at a different element from the hovered button.
            if (!string.IsNullOrEmpty(hoverBtnData.handTargetName))
            {
                handHoverBtn = hoverBtnData.mgr.Get(hoverBtnData.handTargetName);
            }
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(handHoverBtn, hoverBtnData.toLayer, UIHandManager.HandPriority.Top, 804, new Vector3(0, 0, hoverHandZ));
        }
    }

    public void HoverBtn(Transform parent, Transform fromRoot, List<HoverBtnData> hoverBtnDatas)
    {
        foreach (HoverBtnData btnData in hoverBtnDatas)
        {
           HoverBtn(parent,fromRoot, btnData);
        }
    }

    public void ResetHoverBtn()
    {
        // Iterates over a copy of the keys because each ResetHoverBtn(key) call removes its entry
        // from the dictionary.
        foreach (string key in hoverBtnParentDic.Keys.ToList())
        {
            ResetHoverBtn(key);
        }
        hoverBtnParentDic.Clear();
    }

    public void ResetHoverBtn(string nameKey)
    {
        if (hoverBtnParentDic.ContainsKey(nameKey))
        {
            string key = nameKey;
            HoverBtnData hoverBtnData = hoverBtnParentDic[nameKey];
            if (hoverBtnData.hoverAvatarData != null && hoverBtnData.hoverAvatarData.avatar != null)
            {
                HoverAvatarData hoverAvatarData = hoverBtnData.hoverAvatarData;
                // Puts the avatar back at its recorded Z, sort order and layer, keeping its x and
                // y.
                hoverAvatarData.avatar.localPosition = new Vector3(hoverAvatarData.avatar.localPosition.x, hoverAvatarData.avatar.localPosition.y, hoverAvatarData.originZ);
                Singleton<UIManager>.instance.SetFxOrder(hoverAvatarData.avatar.gameObject, hoverAvatarData.originFxOder, hoverAvatarData.originLayerName);
            }
            if (hoverBtnData.btn != null)
            {
                // Passing false keeps the button's local position, rotation and scale under the
                // restored parent.
                hoverBtnData.btn.transform.SetParent(hoverBtnData.btnParent, false);
            }      
            if (hoverBtnData.hasHand)
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
            }

            if (hoverBtnData.btn != null)
            {
                Singleton<UIManager>.instance.SetFxOrder(hoverBtnData.btn.gameObject, hoverBtnData.fromOrder, hoverBtnData.fromLayer);
            }

            if (hoverBtnData.rootTempParent != null)
            {
                // Destroyed at once rather than at the end of the frame, after the button has been
                // moved back out of it.
                DestroyImmediate(hoverBtnData.rootTempParent.gameObject);
            }
            hoverBtnParentDic.Remove(key);
            hoverBtnData = null;
        }
       
    }
}
