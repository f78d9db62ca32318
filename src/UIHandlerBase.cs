/*
 * Abstract base for MonoBehaviour UI handlers. InitHandler stores the root manager and owning
 * BaseUI, OnShow and OnHide toggle the handler's own GameObject, and subclasses must supply
 * RefreshHandler.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UIHandlerBase : MonoBehaviour
{
    protected BaseUI baseUI;
    protected LGui.LGuiRootMgr asz;

    public abstract void RefreshHandler(System.Object data);

    public virtual void InitHandler(LGui.LGuiRootMgr lGuiRootMgr, BaseUI baseUI)
    {
        asz = lGuiRootMgr;
        this.baseUI = baseUI;
    }
    /// <summary>
    /// This overload ignores arg and behaves like the two-argument InitHandler unless a subclass
    /// overrides it.
    /// </summary>
    public virtual void InitHandler(LGui.LGuiRootMgr lGuiRootMgr, BaseUI baseUI, System.Object arg)
    {
        asz = lGuiRootMgr;
        this.baseUI = baseUI;
    }

    /// <summary>
    /// 锁定为动态节点
    /// </summary>
    protected void SetDynamicNode()
    {
        // Needs InitHandler first; each dynamic UI is moved under baseUI.RootDynamic with true, so
        // its world position is kept.
        foreach (var item in asz.GetDynamicUIs)
        {
            item.transform.SetParent(baseUI.RootDynamic.transform, true);
        }
    }
    /// <summary>
    /// Tab roots hidden by HideTabs; subclasses fill this list.
    /// </summary>
    public List<LGui.LGuiRootMgr> tabIcon = new List<LGui.LGuiRootMgr>();
    public virtual void RefreshSelf()
    {

    }
    public virtual void OnShow()
    {
        this.gameObject.SetActive(true);
    }
    public virtual void OnHide()
    {
        this.gameObject.SetActive(false);
    }
    public virtual void HideTabs()
    {
        // Null slots are logged as errors and skipped, so the remaining tabs are still hidden.
        for (int i = 0; i < tabIcon.Count; i++)
        {
            if (tabIcon[i] != null)
                tabIcon[i].gameObject.SetActive(false);
            else
                Debug.LogError("tabIcon is null");
        }
    }
}
