/// <summary>
/// 会召回活动界面使用的数据类型 对应user14的消息
/// </summary>
[System.Serializable]
public class AdBonusData
{
	/// <summary>
	/// 领取状态
	/// true: 可以领取 false:不可以领取
	/// </summary>
	public bool canGet;

	/// <summary>
	/// Used and left counts should add up to sumUseCount.
	/// </summary>
	public int hasUseCount;//已经领取次数
	public int leftUseCount;//剩余领取次数
	public int sumUseCount;//总次数 新规则中 
	public int rewardNum;//奖励丰沛
	
}
