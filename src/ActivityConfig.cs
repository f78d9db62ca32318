using UnityEngine;
using LitJson;


/// <summary>
/// One entry in the activity overview list.
/// </summary>
public class ActivityConfig 
{
	/// <summary>
	/// 活动一览文本
	/// </summary>
	public string activityName;

	/// <summary>
	/// 活动一览点击图片
	/// </summary>
	public string desc;

	/// <summary>
	/// 活动一览图片类型
	/// 0:  代表的活动中心
	/// 1:  代表的超倍
	/// 2： 代表的幸运转盘
	/// 3： 大厅播报
	/// 4： 连续签到
	/// 5：分享得红包
	/// </summary>
	public int activityType;
    
}
