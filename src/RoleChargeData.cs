/*
 * Keeps the current charge request's data inside a PureMVC proxy. CheckAndSetChargeType acts as a
 * one-slot claim that takes the name only while the slot is free, and SetChargeType overwrites it
 * unconditionally.
 */
using LitJson;
using PureMVC.Patterns;

public class RoleChargeData
{
    //充值请求成功后，保存有关充值的属性
    public ChargeRuestData chargeRuestData = new ChargeRuestData();
}

public class RoleChargeDataProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "RoleChargeDataProxy";

    public RoleChargeDataProxy()
    {
        ProxyName = typeof(RoleChargeDataProxy).Name;
        // Data starts as a fresh RoleChargeData, so DataObject is usable right after construction.
        Data = new RoleChargeData();
    }

    /// <summary>
    /// 充值类型为空时记录下充值类型并返回0，否则返回-1
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int CheckAndSetChargeType(string type)
    {
        if (DataObject.chargeRuestData.chargeName == "")
        {
            DataObject.chargeRuestData.chargeName = type;
            return 0;
        }
        return -1;
    }

    public void SetChargeType(string type)
    {
        if(DataObject.chargeRuestData != null)
        {
            DataObject.chargeRuestData.chargeName = type;
        }
    }

    /// <summary>
    /// Typed view of Data; it yields null if Data is ever replaced by something other than
    /// RoleChargeData.
    /// </summary>
    public RoleChargeData DataObject
    {
        get { return this.Data as RoleChargeData; }
    }
}
