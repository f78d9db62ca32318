/*
 * Base MonoBehaviour for activity sub-panels. InitPanel stores the root manager through
 * InitComponent, which subclasses extend to cache their widgets. RefreshPanel stores the activity
 * data, runs InitKindIdDatas, and then calls the static and the dynamic refresh hooks in that
 * order. If initKindIdDatasSuccs is false, every child of the root is hidden instead.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIDoubleEggActHandler : MonoBehaviour
{
    protected LGuiRootMgr rootMgr;
    public ActivityData activityData;
    protected List<KindIdData> kindIdDatas = new List<KindIdData>();

    /// <summary>
    /// Starts true; InitKindIdDatas as shown leaves both this flag and kindIdDatas unchanged.
    /// </summary>
    protected bool initKindIdDatasSuccs = true;

    
    public void InitPanel(LGuiRootMgr mgr)
    {
        InitComponent(mgr);
    }
    public void RefreshPanel(ActivityData data)
    {
        activityData = data;
        InitKindIdDatas();
        if (initKindIdDatasSuccs == true)
        {
            RefreshPanelAboutStatic();
            RefreshPanelAboutDynamic();
        }
        else
        {
            if (rootMgr.m_childs != null)
            {
                for (int i = 0; i < rootMgr.m_childs.Length; i++)
                {
                    rootMgr.m_childs[i].gameObject.SetActive(false);
                }
            }
        }
    }
    protected void InitKindIdDatas()
    {

    }
    protected virtual void InitComponent(LGuiRootMgr mgr)
    {
        rootMgr = mgr;
    }
    public virtual void RefreshPanelAboutStatic()
    {

    }
    public virtual void RefreshPanelAboutDynamic()
    {

    }
    private void OnDestroy()
    {
        kindIdDatas.Clear();
    }
}
