/*
 * Holds the popup config: a cap on queued panels plus the normal and baoDi lists, where each entry
 * is a PopUpUIData.
 */
using System.Collections.Generic;
using UnityEngine;
using LGui;

public class PopupUIConfigData
{
    public readonly int maxNumner;
    public readonly List<PopUpUIData> normalPopList;
    public readonly List<PopUpUIData> baoDiPopList;

    public PopupUIConfigData(int maxNumner, List<PopUpUIData> normalPopList, List<PopUpUIData> baoDiPopList)
    {
        this.maxNumner = maxNumner;
        this.normalPopList = normalPopList;
        this.baoDiPopList = baoDiPopList;
    }
}

public class PopUpUIData
{
    public string name;
    /// <summary>
    /// Indexed by PupUpCheckResult: index 0 applies when Receive, index 1 when NoReceiveNoFinish.
    /// Lower values pop earlier.
    /// </summary>
    public List<int> weight = new List<int>();
    public bool isPopAfterTeach;
    /// <summary>
    /// PopupManager writes this each time it rates the entry.
    /// </summary>
    public PopupManager.PupUpCheckResult pupUpCheckResult;
    public PopupManager.PopListType popListType;
}
