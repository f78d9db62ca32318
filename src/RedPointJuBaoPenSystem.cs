/*
 * Mirrors the isgetReward flag of each RefreshJuBaoPen notification onto a single red point node;
 * no server request is sent when the system is created.
 */
using UnityEngine;
using LGui;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;
/// <summary>
/// 聚宝盆系统
/// </summary>
public class RedPointJuBaoPenSystem : RedPointSystemBase
{
    public const string Name = "RedPointJuBaoPenSystem ";
    class RedPointJuBaoPenLeafPath
    {
        public const string LeaveNode = "UIJubaopenEnterModule/reddot";

    }
    public RedPointJuBaoPenSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("RefreshJuBaoPen");
    }

    /// <summary>
    /// Sends nothing and does not call the base method.
    /// </summary>
    public override void RequestServerMsg()
    {
    }

    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case "RefreshJuBaoPen":
                JuBaoPenData jubaoPenData = data.Body as JuBaoPenData;
                // The body is expected to be JuBaoPenData, and the node's key must exist in the
                // configured tree.
                SetNodeState(RedPointJuBaoPenLeafPath.LeaveNode, jubaoPenData.isgetReward);
                break;
            default:
                break;
        }
    }
}
