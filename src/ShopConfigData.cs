using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// The payload held in ShopItemConstData.content. show drives the popup text and timing, and items
/// lists what is granted.
/// </summary>
public class ShopItemContent
{
	public ContentShow show;
	public List<Item> items;
	public string typeId;
}

// 用于商店弹窗控制显示文字、时间
public class ContentShow
{
    // 赠送钻石数
    public long diamond;
    // 赠送金币数
    public long chip;
    // 剩余弹窗次数
    public int left;
    // ==onExchangeBonus==中领取的类型
    public string exchangeId;
}

/// <summary>
/// One granted entry: which item and how many of it.
/// </summary>
public class Item
{
	// 物品数量，不是总量
    public long count;
    public string itemId;
}


// 由复杂的商店配置表中提取出来给商店控制器（rmode==H5==）使用
/// <summary>
/// 商店配置数据，开启了商店配置监听，会实时更新
/// </summary>
[Serializable]
public class ShopItemConstData
{
    // price是元
    public float price;
    /// <summary>
    /// 赠送金币数
    /// </summary>
	public long plusCoin = -1;
    /// <summary>
    /// 赠送钻石数
    /// </summary>
    public long priceDiamond = -1;
    /// <summary>
    /// 领取普通气泡上的文字
    /// </summary>
    public string bonus;
    /// <summary>
    /// 购买金币数
    /// </summary>
    public long buyCoin = -1;
    /// <summary>
    /// 用于判断气泡以何种颜色显示
    /// </summary>
    public int label = -1;
    // pay协议用
    public string buyType;
    /// <summary>
    /// The general description. aDesc and iphoneDesc below hold the Apple-channel variants.
    /// </summary>
    public string desc;
    // SHOP协议使用
    public string displayName;
    public string pic;
    //微信支付产品标示
    public string productId; //wxAppServiceId
    // H5支付包括含内嵌item对象
    public ShopItemContent content;
    /// <summary>
    /// 额外赠送钻石数
    /// </summary>
    public long extraDiamond = -1;

    /// <summary>
    /// 苹果渠道描述
    /// </summary>
    public string aDesc;
    /// <summary>
    /// 苹果渠道描述
    /// </summary>
    public string iphoneDesc;
    /// <summary>
    /// 额外赠送的钻石数量，端上检测如果不为空的话增加这张券的展示
    /// </summary>
    public int count;
}
