/*
 * Manages the VIP red points. One notification rebuilds the tree's children as a single panel
 * node. The other two recompute one shared flag from the VIP award lists and apply it to the
 * top-right VIP button and, once the panel exists, to the panel tab node.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// VIP系统
/// </summary>
public class RedPointVIPSystem : RedPointSystemBase
{
    public const string Name = "RedPointVIPSystem";

    public RedPointVIPSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("VIPTestRedPoint");
        observeEventList.Add("VIPHasCreatedVIPPanel");
        observeEventList.Add("VIPUpdateRedPointSystem");
    }

    /// <summary>
    /// Set by the first VIPHasCreatedVIPPanel and never cleared here; until then only the top-right
    /// button is updated.
    /// </summary>
    private bool hasInitVIPPanel = false;
    public override void ReceiveSeverMsg(INotification data)
    {
        switch (data.Name)
        {
            case "VIPTestRedPoint":
                // 1.因为我把原有的红点树销毁掉了，需要在这里重新建立
                BuildRedPointTree();
                break;
            case "VIPHasCreatedVIPPanel":
                hasInitVIPPanel = true;

                // 2.VIP系统打开界面后更新
                UpdateRedPointState(data);
                break;
            case "VIPUpdateRedPointSystem":

                // 3.VIP系统打开界面后再次更新
                UpdateRedPointState(data);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 更新UI红点显示
    /// </summary>
    /// <param name="data"></param>
    private void UpdateRedPointState(INotification data)
    {
        VIPData resp = data.Body as VIPData;
        if (resp != null)
        {
            if (resp.canGetCoreAward != null && resp.canGetDailyAward != null)
            {
                bool flag = false;
                //（只要每日或者尊享礼包可以领取，就显示红点）
                for (int i = 0; i < resp.canGetCoreAward.Count; i++)
                {
                    if (resp.canGetCoreAward[i] || resp.canGetDailyAward[i])
                    {
                        flag = true;
                    }
                }
                if (hasInitVIPPanel)
                    SetNodeState("M_VIPbiaoqian_btn/Content", flag);
                SetNodeState("FixTopRightUI/btn_VIP", flag);
            }
        }
    }
    /// <summary>
    /// 构建红点树
    /// </summary>
    private void BuildRedPointTree()
    {
        // Removes all root children, then leaves leafNodeName holding only the new panel node key,
        // which is added under the root next.
        ClearSpecificChilds(root.redPointKeyName);
        leafNodeName.Clear();
        // 添加1片初始红点
        leafNodeName.Add("M_VIPbiaoqian_btn/Content");
        CreateListUnderSpecificNode(root.redPointKeyName, new List<string>()
        {
            "M_VIPbiaoqian_btn/Content",
        });
    }
}
