/*
 * Holds per-view guide progress and the payload types that guide views receive. TeachGuideData
 * maps each view type to its current step id. That id starts at the first entry of the view's
 * configured step list and moves along the list through AddStep, with -1 marking a finished view.
 * The TeachData subclasses carry the extra fields that individual guide screens use.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameConstDataMgr;
using static GetData;

public class TeachGuideData
{
    bool isFinishFirst;
    public bool IsFinishFirstGame
    {
        get
        {
            return isFinishFirst;
        }
    }
    //记录视图teach的节点
    public Dictionary<TeachGuideViewType, int> viewTeachDic = new Dictionary<TeachGuideViewType, int>();

    /// <summary>
    /// Each view's configured step list must be non-empty, because element 0 is read.
    /// </summary>
    public TeachGuideData()
    {
        foreach (var item in GameConstDataMgr.teachGuideStepDic)
        {
            viewTeachDic[item.Key] = item.Value[0];
        }
    }

    public bool AddStep(TeachGuideViewType teachGuideViewType)
    {
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(teachGuideViewType, out var stepList))
        {
            if (viewTeachDic.TryGetValue(teachGuideViewType, out var teachGuideStep))
            {
                // With steps [10, 20, 30], a current step of 20 moves to 30, and 30 becomes -1; a
                // current step that is not in the list, such as -1, also becomes -1. Both cases
                // return true, while an unknown view logs an error and returns false.
                if (stepList.IndexOf(teachGuideStep) >= 0 && stepList.Count > stepList.IndexOf(teachGuideStep) + 1)
                {
                    viewTeachDic[teachGuideViewType] = stepList[stepList.IndexOf(teachGuideStep) + 1];
                    return true;
                }
                viewTeachDic[teachGuideViewType] = -1;
                return true;
            }
            else
            {
                Debug.LogError("viewTeachDic do not contain :" + teachGuideViewType);
                return false;
            }
        }
        else
        {
            Debug.LogError("do not contain :" + teachGuideViewType);
            return false;
        }
    }



    /// <summary>
    /// Views that are not in the configuration keep whatever step they already hold.
    /// </summary>
    public void Reset()
    {
        foreach (var item in GameConstDataMgr.teachGuideStepDic)
        {
            viewTeachDic[item.Key] = item.Value[0];
        }
    }
}

public class TeachGuideHoverData
{
    public HoverBtnManger.HoverBtnData hoverBtnData;
    public Transform toRootParent;
    public Transform fromRootParent;
}


public class CommonUITeachData : TeachData
{
    public string InfoText = "";
    public bool isNeedOpenEvent = true;

    public List<TeachGuideHoverData> teachGuideHoverDatas;

    public TeachStepType teachStepType;

    public Action nextDelegate;

    public int customType;
}

public class HallFirstUITeachData : TeachData
{
    public List<NewUserRewardData> newUserRewardDatas;
}

public class DoubleAvoidCardTeachData : TeachData
{
    public long score;
}


/// <summary>
/// Base payload giving the target view and its step id.
/// </summary>
public class TeachData
{
    public TeachGuideViewType viewType;
    public int step;
}

public class JuBaoPenUITeachData : CommonUITeachData
{
    public bool isInSettlement;
}
