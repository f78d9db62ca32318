/*
 * Queues a 0.1-second CommonDelayNotify and then a ShowShaoJiAnim request whose chicken type is
 * JI_SHAOJI, so both run ahead of the base game-over steps.
 */
using UnityEngine;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_GameOverSvrCmd : game_overSvrCmd
{
	protected override void ExecuteStep()
	{
		ShowShaoJiAnim ();

		base.ExecuteStep ();
	}

	protected void ShowShaoJiAnim(){
		CommonDelayData delayData = new CommonDelayData();
		delayData.delayTime = 0.1f;
		AddTransNotify ("CommonDelayNotify", delayData);

		ChickenAnimData data = new ChickenAnimData();
		data.chickType = GyChickenType.JI_SHAOJI;
		AddTransNotify ("ShowShaoJiAnim",data);
	}
}
