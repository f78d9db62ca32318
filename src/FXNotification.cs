/// <summary>
/// Notification names for the effects; each string is also the key passed to TransCompleted when
/// that effect finishes.
/// </summary>
public class FXNotification
{
	/// <summary>
	/// 明杠弯杠风
	/// </summary>
	public const string MingGanWindFX = "MingGanWindFX";

	/// <summary>
	/// 暗杠直杠雨
	/// </summary>
	public const string AngGanRainFX = "AngGanRainFX";

	/// <summary>
	/// 烟雾特效
	/// </summary>
	public const string SmokeFX = "SmokeFX";

	/// <summary>
	/// 胡牌特效
	/// </summary>
	public const string HuFX = "HuFX";

	/// <summary>
	/// 胡牌光点特效
	/// </summary>
	public const string HuPosiFX = "HuPosiFX";

	///海底拉月亮
	public const string HaiDiLaoYueFX = "HaiDiLaoYueFX";

	///杠开海底拉月亮
	public const string GangKaiHaiDiLaoYueFX = "GangKaiHaiDiLaoYueFX";
}
