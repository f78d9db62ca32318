/*
 * Keeps the comeback screen's red points in step with server data. The daily login node follows
 * isTodayReward, while the task list and gift bag list rebuild their child nodes on every refresh
 * and mark each entry. After rebuilding, the task activity and the matched gift bag data are
 * forwarded as RefreshComeBackTaskUI and RefreshComeBackGiftBagUI, so the red points are already
 * set when the UI is notified.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class RedPointComeBackSystem : RedPointSystemBase
{
    public const string Name = "RedPointComeBackSystem";

    public class RedPointComeBackNotification
    { 
        public const string RedPointComeBackRefreshTask = "RedPointComeBackRefreshTask";
    }
    public class RefreshComeBackRPNotification //回归界面更新红点
    {
        public const string RefreshCBGiftBagRP = "RefreshCBGiftBagRP";
    }
    /// <summary>
    /// Last task activity built from a RedPointComeBackRefreshTask notification.
    /// </summary>
    private ActivityData taskActivity;
    public RedPointComeBackSystem(string name, JsonData jsonData) : base(name, jsonData)
    {
        observeEventList.Add("RefreshComeBackLoginUI");
        observeEventList.Add(RefreshComeBackRPNotification.RefreshCBGiftBagRP);
        observeEventList.Add(RedPointComeBackNotification.RedPointComeBackRefreshTask);
    }

    public override void RequestServerMsg()
    {
        base.RequestServerMsg();
        // Two requests on the same notification: the login state query and the gift bag product
        // info.
        facade.SendNotification("CliComeBackDailyLogin", "query");
        facade.SendNotification("CliComeBackDailyLogin", "productInfo");//请求回归礼包礼品信息
    }

    /// <summary>
    /// Name and description come from the comeback config; every incoming task is kept in subTask
    /// in its original order.
    /// </summary>
    private ActivityData ComeBackActivityFilter(List<RefreshTaskData> taskCompleteData)//日常任务
    {
        ActivityData result = new ActivityData();
        result.activityName = GameConstDataMgr.ComeBackData.comeBackActivity.activityName;
        result.desc = GameConstDataMgr.ComeBackData.comeBackActivity.desc;
        result.subTask = new List<RefreshTaskData>();
        int i = 0;
        string searchNode = "M_huigui_btn_1/Content";
        // Old task nodes are removed first so a shorter list leaves no stale entries; each new
        // node must exist before SetNodeState, which logs an error for an unknown key.
        ClearSpecificChilds(searchNode);
        foreach (RefreshTaskData td in taskCompleteData)
        {
            // Index i keeps keys unique: two tasks create M_huiguirenwu_1_0/btn_get and
            // M_huiguirenwu_1_1/btn_get.
            string path = "M_huiguirenwu_1_" + i + "/btn_get";
            result.subTask.Add(td);
            CreateListUnderSpecificNode(searchNode, new List<string> { path });
            // Shows the point when the task's status equals 1.
            SetNodeState(path, td.taskCompleteDetail.status == 1);
            i++;
        }
        return result;
    }
    private List<UIComeBackGiftBagHandler.ComeBackGiftBagData> GetGiftBgData(List<UIComeBackGiftBagHandler.ComeBackGiftBagRefreshData> refreshDatas)//礼包信息
    {
        List<UIComeBackGiftBagHandler.ComeBackGiftBagData> backGiftBagDatas = new List<UIComeBackGiftBagHandler.ComeBackGiftBagData>();
        string searchNode = "M_huigui_btn_2/Content";
        ClearSpecificChilds(searchNode);
        int i = 0;
        foreach(UIComeBackGiftBagHandler.ComeBackGiftBagRefreshData data in refreshDatas){
            foreach (ComeBackGiftConfigData comeBackGift in GameConstDataMgr.ComeBackData.comeBackGiftConfigDatas)//找到礼包配置表对应的商品数据
            {
                // Only the first config entry with the same productId is used; items with no
                // config entry get no node and are left out of the result.
                if (comeBackGift.productId == data.prodId)//找到对应商品信息
                {
                    // i grows only on a match, so keys stay contiguous: prodIds A, X, B with X
                    // unconfigured give M_tehuilibao_0 and M_tehuilibao_1.
                    string path = "M_tehuilibao_" + i++ + "/btn_goumai";
                    CreateListUnderSpecificNode(searchNode, new List<string> { path });
                    SetNodeState(path, data.canBuy);
                    backGiftBagDatas.Add(new UIComeBackGiftBagHandler.ComeBackGiftBagData()
                    {
                        backGiftConfigData = comeBackGift,
                        canBuy = data.canBuy
                    });
                    break;
                }
            }
        }
        return backGiftBagDatas;
    }
    public override void ReceiveSeverMsg(INotification data)
    {
        string noteName = data.Name;
        switch (noteName)
        {
            case "RefreshComeBackLoginUI"://更新回归登录
                ComeBackDailyData comeBackDailyData = data.Body as ComeBackDailyData;
                SetNodeState("M_huigui_btn_0/Content", comeBackDailyData.isTodayReward);
                break;
            case RedPointComeBackNotification.RedPointComeBackRefreshTask:
                taskActivity = ComeBackActivityFilter(data.Body as List<RefreshTaskData>);
                facade.SendNotification("RefreshComeBackTaskUI", taskActivity);
                break;
            case RefreshComeBackRPNotification.RefreshCBGiftBagRP://更新礼包数据
                List<UIComeBackGiftBagHandler.ComeBackGiftBagData> giftBagDatas = GetGiftBgData(data.Body as List<UIComeBackGiftBagHandler.ComeBackGiftBagRefreshData>);
                facade.SendNotification("RefreshComeBackGiftBagUI",giftBagDatas);
                break;
        }
    }

}
