using LitJson;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 道具配置
/// </summary>
public class ItemConfig
{
    /// <summary>
    /// count is the reward amount, while ShowCount is what is displayed.
    /// </summary>
    public int count;

    public string type;

    public string desc;

    public string itemId;

    public string itemName;

    public string picUrl;

    public int ShowCount;

    public string unit;

    public string prizeMsg;

    public string objUrl;

    public string blurUrl;

    /// <summary>
    /// Display size used when the item image is drawn.
    /// </summary>
    public Vector2 size;
}

/// <summary>
/// 头像配置
/// </summary>
public class AvatarConfig
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public string type;

    /// <summary>
    /// 道具描述
    /// </summary>
    public string desc;

    /// <summary>
    /// 道具Id
    /// </summary>
    public string itemId;

    /// <summary>
    /// 道具名称
    /// </summary>
    public string itemName;

    /// <summary>
	/// 头像小图标
	/// </summary>
	public string picUrl;

    /// <summary>
	/// 头像奖励图标
	/// </summary>
	public string rewardPicUrl;

	/// <summary>
	/// 头像全身图url
	/// </summary>
	public string roleUrl;

	/// <summary>
	/// 头像是否5头身的
	/// </summary>
	public bool fiveHeads;

	/// <summary>
	/// 性别
	/// </summary>
	public int sex;

	/// <summary>
	/// 头像的手部
	/// </summary>
	public string handName;

	/// <summary>
	/// 头像的路径
	/// </summary>
	public string path;

	/// <summary>
	/// 初始大小
	/// </summary>
	public Vector3 initLocalScale = Vector3.zero;

	/// <summary>
	/// 头像切换的特效
	/// </summary>
	public List<AvatarChangeFx> avatarChangeFxes;

	/// <summary>
	/// 切换头像音效
	/// </summary>
	public List<string> soundList;
}

/// <summary>
/// 头像切换特效
/// </summary>
public class AvatarChangeFx
{
    /// <summary>
    /// 切换头像特效路径
    /// </summary>
    public string changeAvatarFxParent;

    /// <summary>
    /// 切换头像特效
    /// </summary>
    public string changeAvatarFx;

}

/// <summary>
/// 头像手部Data
/// </summary>
public class AvatarHandConfig
{
	/// <summary>
	/// 道具类型
	/// </summary>
	public string type;

	/// <summary>
	/// 头像的手部名字
	/// </summary>
	public string prefabName;

	/// <summary>
	/// 手部资源路径
	/// </summary>
	public string path;
}

/// <summary>
/// 商店桌布配置
/// </summary>
public class TableConfig
{
	/// <summary>
	/// 道具类型
	/// </summary>
	public string type;

	/// <summary>
	/// 道具描述
	/// </summary>
	public string desc;

	/// <summary>
	/// 道具Id
	/// </summary>
	public string itemId;

	/// <summary>
	/// 道具名称
	/// </summary>
	public string itemName;

	/// <summary>
	/// 桌布小图标
	/// </summary>
    public string picUrl;

	/// <summary>
	/// 桌布奖励图标
	/// </summary>
	public string rewardPicUrl;

	/// <summary>
	/// 桌布路径
	/// </summary>
	public string objUrl;
}

/// <summary>
/// 商店牌背景
/// </summary>
public class BGConfig
{
	/// <summary>
	/// 道具类型
	/// </summary>
	public string type;

	/// <summary>
	/// 道具描述
	/// </summary>
	public string desc;

	/// <summary>
	/// 道具Id
	/// </summary>
	public string itemId;

	/// <summary>
	/// 道具名称
	/// </summary>
	public string itemName;

	/// <summary>
	/// 牌背景小图标
	/// </summary>
	public string picUrl;

	/// <summary>
	/// 牌背景奖励图标
	/// </summary>
	public string rewardPicUrl;

	/// <summary>
	/// 牌背景路径
	/// </summary>
	public string objUrl;
}
