/*
 * Spawns pooled mahjong table effects under seat-specific or panel parents, tracks each live one
 * in needResetFX, and despawns it through a timer or in OnReset. InitPanel has to run before the
 * seat-indexed methods, because it fills the parent arrays with GameObject.Find. RefreshHuMJ
 * collects tile transforms that CreateHuPosiFX later lights and then clears. RefreshLastMJ stores
 * the last played tile that CreateHuLightFX marks. Each effect method reports completion to
 * TransMgr through TransCompleted: some report at once, others after a delay or when the effect
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// Input for CreateSmokeFX: localSeatId is 1-based and picks a smokeFXParent slot, and xOffset
/// becomes the effect's local x position.
/// </summary>
public class SmokeData
{
	public int localSeatId;
	public float xOffset;
}


/// <summary>
/// User effect panel.
/// </summary>
public class FXPanel : Panel
{
	/// 特效面板的命令名字
	public const string FXPanelMediatorName = "FXPanelMediatorName";

	/// <summary>
	/// Four per-seat parents indexed by seat id minus one, so seat 3 uses index 2; a seat id
	/// outside 1 to 4 throws IndexOutOfRangeException.
	/// </summary>
	Transform[] mingGangFXParent = new Transform[4];
	Transform[] smokeFXParent = new Transform[4];
	/// <summary>
	/// Holds every spawned effect still alive; each despawn timer removes its entry first, so
	/// OnReset only despawns what remains.
	/// </summary>
	public List<Transform> needResetFX = new List<Transform>();

	/// <summary>
	/// Set to the panel's own transform in InitPanel; both moon effects attach here.
	/// </summary>
	Transform angGangParent;
	/// <summary>
	/// Null until RefreshLastMJ supplies a tile; while null, CreateHuLightFX spawns nothing.
	/// </summary>
	Transform openlyLastMJ;

	//胡的麻将位置
	public List<Transform> huMJPos = new List<Transform>();

	/// <summary>
	/// Created once with Resources.Load and Instantiate, not taken from FXManager, so it is only
	/// hidden, never despawned.
	/// </summary>
	GameObject arrow;
	float arrowOffset = 0.0445f;
	bool repeatHu = false;

	protected override void InitDataAndSetComponentState()
	{
	}

	protected override void InitPanel()
	{
		for (int i = 0; i < mingGangFXParent.Length; i++)
		{
			// If a path is missing, Find returns null and reading .transform throws during init.
			mingGangFXParent[i] = GameObject.Find("OpenlyMahjongChild_" + (i + 1) + "/FXParent").transform;
		}
		for (int i = 0; i < smokeFXParent.Length; i++)
		{
			smokeFXParent[i] = GameObject.Find("OwnMahjongChild_" + (i + 1) + "/TouchEatParent").transform;
		}
		angGangParent = transform;
	}
		
	/// <summary>
	/// 刷新打牌后的牌
	/// </summary>
	public void RefreshLastMJ(Transform lastMJ = null)
	{
		openlyLastMJ = lastMJ;
		// Before the first CreateHuPosiFX there is no arrow to hide, but the last tile is still
		// stored above.
		if (arrow == null)
		{
			return;
		}
		arrow.SetActive(false);
	}

	/// <summary>
	/// 刷新能胡啦啦的那些牌
	/// </summary>
	public void RefreshHuMJ(Transform huPosiMJ)
	{
		huMJPos.Add(huPosiMJ);
	}

	/// <summary>
	/// 播放明杠,弯杠特效
	/// </summary>
	public void CreateMingGangWindFX(int viewSeatId)
	{
		var parent = mingGangFXParent[viewSeatId - 1];

		var mingFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Wind");
		mingFx.transform.SetParent(parent);
		mingFx.transform.localPosition = Vector3.zero;
		mingFx.transform.localEulerAngles = Vector3.zero;
		mingFx.transform.localScale = Vector3.one;

		needResetFX.Add(mingFx.transform);

		// The wind lives 4 seconds, yet completion is reported right away below, so the next step
		// does not wait for it.
		AddTimer(Timer.Register(4, () =>
			{
				needResetFX.Remove(mingFx.transform);
				FXManager.instance.DespawnFX(mingFx.transform);
			}));

		MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.windFX,SoundType.Fx);

		TransMgr.Instance.TransCompleted(FXNotification.MingGanWindFX);
	}

	/// <summary>
	/// 播放暗杠、直杠特效
	/// </summary>
	public void CreateAngGangRainFX(int viewSeatId)
	{
		var parent = mingGangFXParent[viewSeatId - 1];

		var angFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Rain");
		angFx.transform.SetParent(parent);
		angFx.transform.localPosition = Vector3.zero;
		angFx.transform.localEulerAngles = Vector3.zero;
		angFx.transform.localScale = Vector3.one;

		needResetFX.Add(angFx.transform);

		AddTimer(Timer.Register(4.0f, () =>
			{
				needResetFX.Remove(angFx.transform);
				FXManager.instance.DespawnFX(angFx.transform);
			}));

		MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.anGangFX,SoundType.Fx);

		TransMgr.Instance.TransCompleted(FXNotification.AngGanRainFX);
	}

	/// <summary>
	/// 海底捞月亮动画
	/// </summary>
	public void CreateHaiDiLadoYue()
	{
		var laodYueFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Moon");
		laodYueFx.transform.SetParent(angGangParent);
		laodYueFx.transform.localPosition = Vector3.zero;
		laodYueFx.transform.localEulerAngles = Vector3.zero;
		laodYueFx.transform.localScale = Vector3.one;

		needResetFX.Add(laodYueFx.transform);

		AddTimer(Timer.Register(2.75f, () =>
			{
				needResetFX.Remove(laodYueFx.transform);
				FXManager.instance.DespawnFX(laodYueFx.transform);
			}));	

		// The moon lives 2.75 s, but the step completes at 0.3 s, so later effects overlap it.
		AddTimer(Timer.Register(0.3f,
			() => TransMgr.Instance.TransCompleted(FXNotification.HaiDiLaoYueFX)));
	}

	/// <summary>
	/// 海底捞月亮动画
	/// </summary>
	public void GangKaiHaiDiCreateHaiDiLadoYue()
	{
		var laodYueFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Moon");
		laodYueFx.transform.SetParent(angGangParent);
		laodYueFx.transform.localPosition = Vector3.zero;
		laodYueFx.transform.localEulerAngles = Vector3.zero;
		laodYueFx.transform.localScale = Vector3.one;

		needResetFX.Add(laodYueFx.transform);

		AddTimer(Timer.Register(2.75f, () =>
			{
				needResetFX.Remove(laodYueFx.transform);
				FXManager.instance.DespawnFX(laodYueFx.transform);
			}));

		// Same effect as above, but completion waits 0.9 s instead of 0.3 s.
		AddTimer( Timer.Register(0.9f,
			() => TransMgr.Instance.TransCompleted(FXNotification.GangKaiHaiDiLaoYueFX)));
	}

	/// <summary>
	///被碰杠，胡后烟雾特效
	/// </summary>
	public void CreateSmokeFX(SmokeData smokeData)
	{
		var smokeFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Smoke");
		var parent = smokeFXParent[smokeData.localSeatId - 1];
		smokeFx.transform.SetParent(parent);
		smokeFx.transform.localPosition = new Vector3(smokeData.xOffset, 0,0);
		smokeFx.transform.localEulerAngles = Vector3.zero;
		smokeFx.transform.localScale = Vector3.one;
		needResetFX.Add(smokeFx.transform);

		AddTimer(Timer.Register(1.5f, () =>
			{
				needResetFX.Remove(smokeFx.transform);
				// Smoke completion is reported under the HuFX name, not SmokeFX, and only after
				// the 1.5 s lifetime ends.
				TransMgr.Instance.TransCompleted(FXNotification.HuFX);
				FXManager.instance.DespawnFX(smokeFx.transform);
			}));
	}

	/// <summary>
	/// Creates the hu light FX.
	/// </summary>
	public void CreateHuLightFX()
	{
		// Reported before the null check, so the flow continues even when no last tile was stored.
		TransMgr.Instance.TransCompleted(FXNotification.HuFX);

		if (openlyLastMJ == null)
			return;
		var huFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Hupai");
		var parent = openlyLastMJ.parent;
		huFx.transform.SetParent(parent);
		// Shares the tile's parent and local position, so the light sits exactly on that tile.
		huFx.transform.localPosition = openlyLastMJ.localPosition;
		huFx.transform.localEulerAngles = Vector3.zero;
		huFx.transform.localScale = Vector3.one;

		needResetFX.Add(huFx.transform);

		AddTimer(Timer.Register(1.0f, () =>
			{
				needResetFX.Remove(huFx.transform);
				FXManager.instance.DespawnFX(huFx.transform);
			}));
	}

	public void CreateHuPosiFX()
	{
		if (huMJPos.Count == 0)
		{
			Debug.LogError("CreateHuPosiFX -- mj ==null");
			return;
		}


		var allHuFx = new List<GameObject>();

		for (var i = 0; i < huMJPos.Count; i++)
		{
			// Only the first collected tile gets the arrow, raised arrowOffset above it; the one
			// arrow is reparented on each call.
			if (i == 0)
			{
				if (arrow == null)
				{
					var arrowPrefab = Resources.Load("Avatar/Effects/Fx_Arrow") as GameObject;
					arrow = Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity);
				}
				arrow.transform.SetParent(huMJPos[i].parent);
				arrow.transform.localPosition = huMJPos[i].localPosition + new Vector3(0, arrowOffset, 0);
				arrow.transform.localEulerAngles = Vector3.zero;
				arrow.transform.localScale = Vector3.one;
				arrow.SetActive(true);
			}

			var huFx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Hupai_Light");

			var parent = huMJPos[i].parent;

			huFx.transform.SetParent(parent);
			huFx.transform.localPosition = huMJPos[i].localPosition;
			huFx.transform.localEulerAngles = Vector3.zero;
			huFx.transform.localScale = Vector3.one;

			allHuFx.Add(huFx);

			needResetFX.Add(huFx.transform);
		}
		// Completion fires at 0.6 s; cleanup at 1.5 s despawns this call's lights from its local
		// list, then clears huMJPos, dropping any tiles added in between.
		AddTimer(Timer.Register(0.6f,() => TransMgr.Instance.TransCompleted(FXNotification.HuPosiFX)));

		AddTimer(Timer.Register(1.5f, () =>
			{
				for (var i = 0; i < allHuFx.Count; i++)
				{
					needResetFX.Remove(allHuFx[i].transform);
					FXManager.instance.DespawnFX(allHuFx[i].transform);
				}
				huMJPos.Clear();
			}));
	}

	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		// The mediator gets this panel as its view component, so its notifications call the
		// methods above.
		AddMediator(new FXMediator(FXPanelMediatorName, this));
	}

	/// <summary>
	/// Hides the arrow and despawns every effect still alive, then empties both lists.
	/// </summary>
	public override void OnReset()
	{
		base.OnReset();
		if (arrow != null)
			arrow.SetActive(false);
		
		foreach (var item in needResetFX)
		{
			FXManager.instance.DespawnFX(item);
		}
		needResetFX.Clear();
		repeatHu = false;
		huMJPos.Clear();
	}
}
