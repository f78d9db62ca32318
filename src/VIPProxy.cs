/*
 * Holds the per-level VIP state and the product ids that count as VIP purchases. The constructor
 * fills every state list with one neutral entry per tab0Items level from the VIP config. The
 * response command later overwrites these entries in place. ChargeSuccess triggers a fresh state
 * request when a completed purchase matches a VIP product.
 */
using System;
using LitJson;
using System.Collections.Generic;

public class VIPProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public new static string NAME = typeof(VIPProxy).Name;

    public VIPProxy() : base()
    {
        ProxyName = typeof(VIPProxy).Name;
        this.Data = new VIPData();
        InitVIPData();
    }

    public VIPData GetData
    {
        get
        {
            return this.Data as VIPData;
        }
    }

    private void InitVIPData()
    {
        this.GetData.vipLvDeadlineInSec = new List<long>();
        this.GetData.canGetCoreAward = new List<bool>();
        this.GetData.canGetDailyAward = new List<bool>();
        this.GetData.privilegeDeadlineInSec = new List<long>();
        this.GetData.canBuyDailyGift = new List<bool>();
        this.GetData.vipProductIds = new List<string>();

        VIPConfigData config = GameConstDataMgr.GetVIPItemData;
        // tab1Items and tab2Items are read at the same index, so each needs at least as many
        // entries as tab0Items. vipProductIds ends up twice as long, alternating tab1 and tab2
        // ids.
        for (int i = 0; i < config.tab0Items.Count; i++)
        {
            this.GetData.vipLvDeadlineInSec.Add(0);
            this.GetData.canGetCoreAward.Add(false);
            this.GetData.canGetDailyAward.Add(false);
            this.GetData.privilegeDeadlineInSec.Add(0);
            this.GetData.canBuyDailyGift.Add(false);
            this.GetData.vipProductIds.Add(config.tab1Items[i].productId);
            this.GetData.vipProductIds.Add(config.tab2Items[i].productId);
        }
    }

    public void ChargeSuccess(string productId)
    {
        if (this.GetData.vipProductIds.Contains(productId))
        {
            this.Facade.SendNotification(VIPNotification.RequestState);
        }
    }

    //构造发送事件的参数

    public static VIPClickEventArgument BuildVIPClickEventArgument(string productId, int index)
    {
        VIPClickEventArgument clickEventArgument = new VIPClickEventArgument();
        clickEventArgument.productId = productId;
        clickEventArgument.index = index;

        return clickEventArgument;
    }
}
