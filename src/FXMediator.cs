using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;



/// <summary>
/// Routes effect notifications to the FXPanel passed as the view component; every handler assumes
/// that panel is set.
/// </summary>
public class FXMediator : PureMVC.Patterns.Mediator.Mediator
{
	// Cannonical name of the Mediator
	public new static string NAME = "FXPanelMediatorName";


	// Constructor
	public FXMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{

	}

	//效果面板的实体
	protected FXPanel GetFXPanel
	{
		get
		{
			// Yields null when the view component is not an FXPanel, so every handler below would
			// then throw.
			return ViewComponent as FXPanel;
		}
	}
	// Called by the View when the Mediator is registered
	public override void OnRegister()
	{
		base.OnRegister();
	}

	// Called by the View when the Mediator is removed
	public override void OnRemove()
	{
		base.OnRemove();
	}

	// Called by the View to get the Mediators interests, it then observers these.
	public override string[] ListNotificationInterests()
	{
		List<string> notes = new List<string>();

		notes.Add(FXNotification.MingGanWindFX);
		notes.Add(FXNotification.AngGanRainFX);
		notes.Add(FXNotification.SmokeFX);
		notes.Add(FXNotification.HuFX);
		notes.Add(FXNotification.HuPosiFX);
		// RefreshHuMJ and RefreshLastMJ come from Notice rather than FXNotification; they only
		// record tiles for later effects.
		notes.Add(Notice.RefreshHuMJ);
		notes.Add(Notice.RefreshLastMJ);
		notes.Add(FXNotification.HaiDiLaoYueFX);
		notes.Add(FXNotification.GangKaiHaiDiLaoYueFX);

		return notes.ToArray();
	}
	// Handle all notifications this Mediator expressed interest in in ListNotificationInterests
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name)
		{
			//海底拉月亮
			case FXNotification.HaiDiLaoYueFX:
				{
					GetFXPanel.CreateHaiDiLadoYue();
					break;
				}
			//杠开海底拉月亮
			case FXNotification.GangKaiHaiDiLaoYueFX:
				{
					GetFXPanel.GangKaiHaiDiCreateHaiDiLadoYue();
					break;
				}
			//胡的位置点光特效
			case FXNotification.HuPosiFX:
				{
					GetFXPanel.CreateHuPosiFX();
					break;
				}
			//刷新胡的麻将
			case Notice.RefreshHuMJ:
				{
					// A body that is not a Transform arrives as null and is still added to the
					// list of winning tiles.
					GetFXPanel.RefreshHuMJ(notification.Body as Transform);
					break;
				}
			//刷新最后一张打牌
			case Notice.RefreshLastMJ:
				{
					GetFXPanel.RefreshLastMJ(notification.Body as Transform);
					break;
				}
			//玩家胡牌
			case FXNotification.HuFX:
				{
					GetFXPanel.CreateHuLightFX();
					break;
				}

			//播放明杠,弯杠特效
			case FXNotification.MingGanWindFX:
				{
					// The body must be a boxed int view seat from 1 to 4; the cast throws on null
					// or any other type.
					GetFXPanel.CreateMingGangWindFX((int)notification.Body);
					break;
				}
			//播放暗杠、直杠特效
			case FXNotification.AngGanRainFX:
				{
					GetFXPanel.CreateAngGangRainFX((int)notification.Body);
					break;
				}
			//碰杠胡烟雾
			case FXNotification.SmokeFX:
				{
					GetFXPanel.CreateSmokeFX(notification.Body as SmokeData);
					break;
				}
		}
	}
}
