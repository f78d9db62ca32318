using System;

/// <summary>
/// 充值请求数据类型，用于处理充值过程中的跳转。
/// </summary>
public class ChargeRuestData
{
    /// <summary>
    /// 充值类型
    /// </summary>
    public ChargeRequestType chargeType;

    /// <summary>
    /// 购买的产品ID值
    /// </summary>
    public string productId;

    /// <summary>
    /// Price in the shop's currency units. It is sent as text to the SDK checkout.
    /// </summary>
    public float price = 0;

    public string displayName;

    /// <summary>
    /// 充值名字 isNull = 常用 everyDayCharge = 每日充值
    /// </summary>
	public string chargeName = "";

    /// <summary>
    /// Called with productId only when chargeName is "ChargeWithCallBack".
    /// </summary>
    public Action<string> successCallBack;

    /// <summary>
    /// Called with productId on failure under the same chargeName rule.
    /// </summary>
    public Action<string> failCallBack;
}
