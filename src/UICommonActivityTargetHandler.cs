/*
 * Builds the common target activity panel. After the base initialization it creates sub-task rows
 * under the VContent container from the "M_Activity_Achieve" template, with "Achieve_Icon" reward
 * icons and red points in "RedPointActivitySystem". The static refresh fills in the activity name,
 * date range and description.
 */
using UnityEngine;
using LGui;
using System;

public class UICommonActivityTargetHandler: UIActivityTargetHandler
{
    #region INIT
    private LGuiText nameTarget;
    private LGuiText time;
    private LGuiText text;
    private LGuiBase achieveParent;

    private void OnDestroy()
    {
        achieveHandler.Clear();
    }

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        // Rows use the achieveParent cached in InitComponent as their parent, so that lookup must
        // already have run.
        CreateSubTaskItem(achieveParent, "M_Activity_Achieve", "VContent", "GridVScrollView", "Achieve_Icon", "RedPointActivitySystem");
    }

    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);
        // The object name is the module's name plus the suffix.
        this.gameObject.name = mgr.name + nameSufix;
        nameTarget = mgr.Get("name_Target") as LGuiText;
        time = mgr.Get("Time") as LGuiText;
        text = mgr.Get("Text_1") as LGuiText;
        achieveParent = mgr.Get("VContent");
    }

    /// <summary>
    /// 刷新界面(静态文本)
    /// </summary>
    protected override void RefreshPanelAboutStatic()
    {
        nameTarget.Text = activityData.activityName;
        // Same date trimming as the redress panel: the part before the space, with dots instead of
        // hyphens.
        time.Text = activityData.startTime.Split(' ')[0].Replace('-', '.') + "-" + activityData.endTime.Split(' ')[0].Replace('-', '.');
        text.Text = activityData.desc;
    }

    #endregion INIT
}
