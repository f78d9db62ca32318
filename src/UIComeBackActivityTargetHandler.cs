/*
 * Task-tab content for the come-back window, reusing the activity target handler. InitHandler runs
 * the base setup, then builds sub-task items under VContent_1 using come-back prefab, icon and red
 * point names. OnDestroy clears achieveHandler, and the static panel refresh does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LGui;

public class UIComeBackActivityTargetHandler : UIActivityTargetHandler
{
    private LGuiText text_shijian;
    private LGuiText text_neirong;

    private void OnDestroy()
    {
        achieveHandler.Clear();
    }
    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        taskParent = lGuiRootMgr.Get("VContent_1").transform;
        CreateSubTaskItem(taskParent.GetComponent<LGuiBase>(),"M_huiguirenwu","VContent_1","GridVScrollView","Achieve_huigui_Icon","RedPointComeBackSystem");
    }

    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);
    }

    protected override void RefreshPanelAboutStatic()
    {}
}
