/*
 * Drives the local player's own hand of tiles. It turns finger-down, drag and finger-up gestures
 * into tile selection, drag-to-play and tile swap choices, and it positions the hand on screen.
 * Every gesture feeds a single Selected method, which branches on game state. After a win or a
 * confirmed ting it toggles covering the hand. During a tile swap it routes to HSZSelected, and
 * otherwise a second tap or a high enough release can send a play notification. Screen layout
 * rests on oneMjCountRatio, the width of one tile as a fraction of screen width; only
 * CountOneMjLenRatio sets it, so it must run before CenterMjParent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SelfOwnHandHandler : OwnHandHandlerBase
{
	public override bool IsSelf
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Hooks finger-down, finger-up and an exclusive drag recognizer onto the FingerGestures child.
	/// The camera cached here may still be null; later methods fetch it again when it is.
	/// </summary>
	private void Awake()
	{
		mSelfMjParent = base.gameObject.transform.Find("Special/FingerGestures").gameObject;
		this.mjParent = base.transform.Find("Special/MjParent");
		this.mCamera = CameraMgrPanel.ownCamera;
		this.mRaycaster = this.mSelfMjParent.GetComponent<ScreenRaycaster>();
		this.mRaycaster.UsePhysics2D = false;
		this.mFingerDown = this.mSelfMjParent.AddComponent<FingerDownDetector>();
		this.mFingerDown.OnFingerDown += this.OnFingerDown;
		this.mFingerUp = this.mSelfMjParent.AddComponent<FingerUpDetector>();
		this.mFingerUp.OnFingerUp += this.OnFingerUp;
		this.mDrag = this.mSelfMjParent.AddComponent<DragRecognizer>();
		this.mDrag.IsExclusive = true;
		this.mDrag.OnGesture += this.OnDrag;
	}

	/// <summary>
	/// Sequences are killed without completing, so their OnComplete callbacks (the timer and
	/// TransCompleted) do not run. The parent's x is restored to parentOriginX after base.Reset,
	/// which undoes any CenterMjParent shift and makes GetLeftEndOffset report zero.
	/// </summary>
	public override void Reset()
	{
		foreach (Sequence sequence in this.mFaPaiSequenceList)
		{
			sequence.Kill(false);
		}
		this.mFaPaiSequenceList.Clear();
		if (this.tempCountMj != null)
		{
			Singleton<MJResMgr>.instance.DespawnMJ(this.tempCountMj.transform);
		}
		base.Reset();
		this.mjParent.transform.localPosition = new Vector3(this.parentOriginX, this.mjParent.transform.localPosition.y, this.mjParent.transform.localPosition.z);
	}

	/// <summary>
	/// Returns the width used to normalise screen x values, read from AdjustCamera when present.
	/// Otherwise it keeps the last cached value, which starts at 1280.
	/// </summary>
	private float GetWidth()
	{
		if (CameraMgrPanel.ownCamera == null)
		{
			Debug.LogError("CameraMgrPanel.ownCamera  is null please init");
			Debug.LogError(this.cameraWidth );
			return this.cameraWidth;
		}
		this.mCamera = CameraMgrPanel.ownCamera;
		if (this.mCamera.GetComponent<AdjustCamera>() != null)
		{
			this.cameraWidth = (float)this.mCamera.GetComponent<AdjustCamera>().width;
		}
		else
		{
			Debug.LogError("mCamera.GetComponent<AdjustCamera>() = null");
		}
		return this.cameraWidth;
	}

	/// <summary>
	/// Shifts the hand right so its centre meets the centre of the free band between the two
	/// anchors, both fractions of screen width. Nothing happens when rightAnchor is exactly 1, when
	/// the hand is empty, or when the hand is wider than the band. Half a tile is trimmed from the
	/// right, plus a further tile when haveRecom is set.
	/// </summary>
	public void CenterMjParent(float leftAnchor, float rightAnchor, bool haveRecom)
	{
		if (this.mCamera == null)
		{
			this.mCamera = CameraMgrPanel.ownCamera;
			if (this.mCamera == null)
			{
				Debug.LogError("mCamera is null");
				return;
			}
		}
		if (rightAnchor == 1f)
		{
			return;
		}
		if (this.mjItemList.Count > 0)
		{
			float num = this.CountMjInHandLenRatio();
			rightAnchor -= this.oneMjCountRatio / 2f;
			if (haveRecom)
			{
				rightAnchor -= this.oneMjCountRatio;
			}
			if (rightAnchor - leftAnchor > num)
			{
				// Example: left 0.1, right 0.9 and a tile ratio of 0.05 give right 0.875 and a
				// band centre of 0.4875. A hand ratio of 0.5 whose leftmost centre sits at 0.2
				// starts at 0.175 and is centred at 0.425, so the shift is 0.0625, which is 1.25
				// tiles.
				float num2 = (rightAnchor - leftAnchor) / 2f + leftAnchor;
				int num3 = this.LeftEndIndex();
				if (this.LeftEndIndex() != -1)
				{
					float x = this.mCamera.WorldToScreenPoint(this.mjItemList[num3].transform.position).x / this.GetWidth() - this.oneMjCountRatio / 2f;
					float num4 = num / 2f + x;
					float num11 = num2 - num4;
					// The hand only ever moves rightwards; a hand already right of centre is left
					// where it is.
					if (num11 < 0f)
					{
						Debug.LogWarning("异常：手牌中心在区域中心的右边");
						return;
					}
					// Converts the screen fraction into a tile count, then into local units by
					// MJSize.x.
					this.mjParent.transform.localPosition += new Vector3(num11 / this.oneMjCountRatio * this.MJSize.x, 0f, 0f);
				}
				else
				{
					Debug.LogError("LeftEndIndex== -1");
				}
			}
		}
	}

	public float GetLeftEndOffset()
	{
		return this.mjParent.transform.localPosition.x - this.parentOriginX;
	}

	/// <summary>
	/// Returns the index of the tile with the smallest local x, or the first such tile on a tie.
	/// Returns -1 for an empty hand.
	/// </summary>
	public int LeftEndIndex()
	{
		if (this.mjItemList.Count > 0)
		{
			float num = this.mjItemList[0].transform.localPosition.x;
			int result = 0;
			for (int i = 0; i < this.mjItemList.Count; i++)
			{
				if (this.mjItemList[i].transform.localPosition.x < num)
				{
					num = this.mjItemList[i].transform.localPosition.x;
					result = i;
				}
			}
			return result;
		}
		return -1;
	}

	/// <summary>
	/// Measures the hand's width as a fraction of screen width. It takes the screen distance
	/// between the leftmost and rightmost tile centres and adds one tile, since each end centre
	/// lies half a tile inside the edge. Example: centres at 0.2 and 0.6 with a tile ratio of 0.05
	/// give 0.45. Expects a non-empty hand and returns -1 when no camera exists.
	/// </summary>
	private float CountMjInHandLenRatio()
	{
		if (this.mCamera == null)
		{
			this.mCamera = CameraMgrPanel.ownCamera;
			if (this.mCamera == null)
			{
				Debug.LogError("mCamera is null");
				return -1f;
			}
		}
		float num = this.mjItemList[0].transform.localPosition.x;
		int num2 = 0;
		for (int i = 0; i < this.mjItemList.Count; i++)
		{
			if (this.mjItemList[i].transform.localPosition.x < num)
			{
				num = this.mjItemList[i].transform.localPosition.x;
				num2 = i;
			}
		}
		float num3 = this.mjItemList[0].transform.localPosition.x;
		int num4 = 0;
		for (int j = 0; j < this.mjItemList.Count; j++)
		{
			if (this.mjItemList[j].transform.localPosition.x > num3)
			{
				num3 = this.mjItemList[j].transform.localPosition.x;
				num4 = j;
			}
		}
		Vector3 vector = this.mCamera.WorldToScreenPoint(this.mjItemList[num2].transform.position);
		Vector3 vector2 = this.mCamera.WorldToScreenPoint(this.mjItemList[num4].transform.position);
		if (this.oneMjCountRatio < 0f)
		{
			Debug.LogError("oneMjCountRatio is -1");
		}
		return (vector2 - vector).x / this.GetWidth() + this.oneMjCountRatio;
	}

	/// <summary>
	/// Computes oneMjCountRatio by placing a probe tile exactly one MJSize.x left of the first hand
	/// tile and measuring the screen distance between them. The probe is parented under MjParent so
	/// it shares the hand's scale and depth. It is deactivated after measuring and despawned in
	/// Reset.
	/// </summary>
	public void CountOneMjLenRatio()
	{
		if (this.mCamera == null)
		{
			this.mCamera = CameraMgrPanel.ownCamera;
			if (this.mCamera == null)
			{
				Debug.LogError("mCamera is null");
				return;
			}
		}
		if (this.mjItemList.Count > 0)
		{
			this.tempCountMj = Singleton<MJResMgr>.instance.GetMJRes(1, this.IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + OwnHandHandlerBase.mBoxY, GameConstDef.MjOldSize.y), this.SeatId);
			this.tempCountMj.transform.SetParent(base.transform.Find("Special/MjParent").transform);
			this.tempCountMj.transform.localScale = Vector3.one * this.MJScale;
			this.tempCountMj.transform.localPosition = new Vector3(this.mjItemList[0].transform.localPosition.x - this.MJSize.x, this.tempCountMj.transform.localPosition.y, 0f);
			Vector3 vector = this.mCamera.WorldToScreenPoint(this.mjItemList[0].transform.position);
			Vector3 vector2 = this.mCamera.WorldToScreenPoint(this.tempCountMj.transform.position);
			this.oneMjCountRatio = (vector - vector2).x / this.GetWidth();
			this.tempCountMj.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("mjItemList is null");
		}
	}

	/// <summary>
	/// Turns a finger position into a world point on the hand's plane, using the z distance between
	/// MjParent and the camera as depth. Returns the origin when no camera is available.
	/// </summary>
	private Vector3 GetWP(Vector2 screenPos)
	{
		if (this.mCamera == null)
		{
			this.mCamera = CameraMgrPanel.ownCamera;
			if (this.mCamera == null)
			{
				return Vector3.zero;
			}
		}
		return this.mCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(base.transform.Find("Special/MjParent").transform.position.z - CameraMgrPanel.ownCamera.transform.position.z)));
	}

	/// <summary>
	/// Ends a drag by removing the floating tile and forgetting the drag target, so callers that
	/// need lastDragItem must use it before calling this.
	/// </summary>
	private void destroyFakeGO()
	{
		if (this.fakeGO != null)
		{
			UnityEngine.Object.Destroy(this.fakeGO);
		}
		this.isDrag = false;
		this.lastDragItem = null;
	}

	/// <summary>
	/// Runs on every drag update. The first update creates fakeGO, a copy of the dragged tile that
	/// follows the finger, and later updates only move it. Drags are ignored on trustee or after a
	/// win. No copy is made while the finger is in the bottom 15% of the screen or over a tile
	/// marked isCanNotDrag.
	/// </summary>
	private void OnDrag(DragGesture e)
	{
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		if (gameTableProxy == null)
		{
			return;
		}
		if ((gameTableProxy != null && gameTableProxy.GetGameTableData.isTrustee) || gameTableProxy.GetSelfPlayerState == PlayerState.Win)
		{
			return;
		}
		this.isDrag = true;
		if (this.fakeGO == null)
		{
			// Lowers any raised tile before the drag target is chosen.
			this.Selected(null);
			GameObject selection = e.Selection;
			if (selection != null && e.Position.y > (float)Screen.height * 0.15f)
			{
				MJItem component = selection.GetComponent<MJItem>();
				if (component == null || component.isCanNotDrag)
				{
					return;
				}
				// The tile touched in OnFingerDown takes precedence over the gesture's current
				// selection, so the copy shows the tile the finger first landed on.
				if (this.lastDragItem != null && !this.lastDragItem.Equals(null))
				{
					this.fakeGO = Singleton<MJResMgr>.instance.GetMJRes(this.lastDragItem.mjV, true, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z, GameConstDef.MjOldSize.y), this.SeatId);
					if (this.fakeGO == null)
					{
						return;
					}
					this.fakeGO.transform.position = this.GetWP(e.Position);
					this.fakeGO.transform.SetParent(base.transform.Find("Special/MjParent").transform);
					this.fakeGO.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
					this.fakeGO.transform.localRotation = Quaternion.Euler(Vector3.zero);
					// The isDrag flag is set before Selected, so Selected's isDrag check keeps it
					// from raising this tile.
					this.lastDragItem.index = this.mjItemList.IndexOf(this.lastDragItem);
					this.lastDragItem.isDrag = true;
					this.Selected(this.lastDragItem);
				}
				else
				{
					int mjV = component.mjV;
					this.fakeGO = Singleton<MJResMgr>.instance.GetMJRes(mjV, true, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z, GameConstDef.MjOldSize.y), this.SeatId);
					if (this.fakeGO == null)
					{
						return;
					}
					this.fakeGO.transform.position = this.GetWP(e.Position);
					this.fakeGO.transform.SetParent(base.transform.Find("Special/MjParent").transform);
					this.fakeGO.transform.localScale = new Vector3(GameConstDef.MJScale, GameConstDef.MJScale, GameConstDef.MJScale);
					this.fakeGO.transform.localRotation = Quaternion.Euler(Vector3.zero);
					// With no finger-down target, the gesture's own selection becomes the drag
					// target.
					this.lastDragItem = selection.GetComponent<MJItem>();
					if (this.lastDragItem != null && !this.lastDragItem.Equals(null))
					{
						this.lastDragItem.index = this.mjItemList.IndexOf(this.lastDragItem);
						this.lastDragItem.isDrag = true;
						this.Selected(this.lastDragItem);
					}
				}
			}
		}
		else
		{
			this.fakeGO.transform.position = this.GetWP(e.Position);
		}
	}

	/// <summary>
	/// Remembers the touched tile as the drag target. Touches that hit no tile leave the previous
	/// target unchanged.
	/// </summary>
	private void OnFingerDown(FingerDownEvent e)
	{
		GameObject selection = e.Selection;
		if (selection != null)
		{
			MJItem component = selection.GetComponent<MJItem>();
			if (component == null)
			{
				return;
			}
			this.lastDragItem = component;
		}
	}

	/// <summary>
	/// A drag released above 23% of screen height plays the dragged tile directly, by sending it to
	/// Selected with isDirectGive set. A lower release only drops the floating copy. A release
	/// without a drag counts as a tap: the touched tile goes to Selected, or Selected(null) clears
	/// the selection when nothing is hit. On trustee, any drag is simply dropped.
	/// </summary>
	private void OnFingerUp(FingerUpEvent e)
	{
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		if (gameTableProxy != null && gameTableProxy.GetGameTableData.isTrustee)
		{
			this.destroyFakeGO();
			return;
		}
		if (this.isDrag && this.fakeGO != null)
		{
			if (this.isCanClickMJ && e.Position.y > (float)Screen.height * 0.23f && this.lastDragItem != null && !this.lastDragItem.Equals(null))
			{
				this.lastDragItem.index = this.mjItemList.IndexOf(this.lastDragItem);
				this.lastDragItem.isDirectGive = true;
				this.Selected(this.lastDragItem);
			}
			// Runs after the block above because it nulls lastDragItem, which that block reads.
			this.destroyFakeGO();
		}
		else
		{
			this.destroyFakeGO();
			GameObject selection = e.Selection;
			if (selection != null)
			{
				MJItem component = selection.GetComponent<MJItem>();
				if (component != null && !component.Equals(null))
				{
					component.index = this.mjItemList.IndexOf(component);
					component.isDrag = false;
					this.Selected(component);
					return;
				}
			}
			this.Selected(null);
		}
	}

	/// <summary>
	/// Flips every tile face-down and back over 0.25 s. At the midpoint of each flip it sends
	/// HideInfo and rearranges the hand, so both run once per tile. After each sequence a timer of
	/// 0.5 s (fast) or 0.75 s reports the PlayAinmAfterFaPaiOwn transition, again once per tile.
	/// </summary>
	public void PlayAfterFaiPaiAnim(bool isFast)
	{
		for (int i = this.mjItemList.Count - 1; i >= 0; i--)
		{
			float duration = 0.15f;
			float duration2 = 0.1f;
			float delayTime = (!isFast) ? 0.75f : 0.5f;
			GameObject go = this.mjItemList[i].gameObject;
			Sequence sequence = DOTween.Sequence();
			sequence.Append(go.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), duration, RotateMode.Fast).OnComplete(delegate
			{
				ApplicationFacade.Instance.SendNotification("HideInfo", null, null);
				this.ArrangeMJ(false);
			}));
			sequence.Append(go.transform.DOLocalRotate(Vector3.zero, duration2, RotateMode.Fast));
			sequence.OnComplete(delegate
			{
				this.timers.Add(Timer.Register(delayTime, delegate()
				{
					TransMgr.Instance.TransCompleted("PlayAinmAfterFaPaiOwn");
				}, null, false, false, null, false));
				// The sequence is declared inside the loop, so each closure removes its own
				// sequence from the tracked list.
				this.mFaPaiSequenceList.Remove(sequence);
			});
			this.mFaPaiSequenceList.Add(sequence);
			sequence.Play<Sequence>();
		}
	}

	/// <summary>
	/// Undoes CoverOwnCard for gray tiles by clearing the selection and turning them upright at y 0
	/// over 0.5 s. IsSelf is always true here, so the shadow mode is set to None.
	/// </summary>
	private void HuShowOwnCard()
	{
		this.ClearSelected(true);
		for (int i = this.mjItemList.Count - 1; i >= 0; i--)
		{
			GameObject gameObject = this.mjItemList[i].gameObject;
			MJItem component = gameObject.GetComponent<MJItem>();
			if (!this.IsSelf)
			{
				component.SetShadowMode(MJItem.MJItemShadow.Up);
			}
			else
			{
				component.SetShadowMode(MJItem.MJItemShadow.None);
			}
			if (component.isGray)
			{
				gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast);
				gameObject.transform.DOLocalMoveY(0f, 0.5f, false);
			}
		}
	}

	/// <summary>
	/// Lays every tile face-down and moves it to HideOwnWjY, both over 0.5 s.
	/// </summary>
	private void CoverOwnCard()
	{
		for (int i = this.mjItemList.Count - 1; i >= 0; i--)
		{
			GameObject gameObject = this.mjItemList[i].gameObject;
			MJItem component = gameObject.GetComponent<MJItem>();
			gameObject.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 0.5f, RotateMode.Fast);
			gameObject.transform.DOLocalMoveY(this.HideOwnWjY, 0.5f, false);
		}
	}

	/// <summary>
	/// Lowers every swap-selected tile to y 0 and empties the dictionary. A null dictionary is left
	/// alone.
	/// </summary>
	protected void ClearSelectedHSZ()
	{
		if (this.mSelectedHSZ == null)
		{
			return;
		}
		MJItem[] array = new MJItem[this.mSelectedHSZ.Keys.Count];
		this.mSelectedHSZ.Keys.CopyTo(array, 0);
		foreach (MJItem mjitem in array)
		{
			mjitem.isSelect = false;
			Transform transform = mjitem.gameObject.transform;
			transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
		}
		this.mSelectedHSZ.Clear();
	}

	private void CheckMySelectedHSZ()
	{
		// The button flag is true from three selected tiles upwards; the second notification
		// carries the whole selection.
		ApplicationFacade.Instance.SendNotification("RefreshBtnChooiceStatus", this.mSelectedHSZ.Count >= 3, null);
		ApplicationFacade.Instance.SendNotification("Refresh2v2SelfChooiceTiles", this.mSelectedHSZ, null);
	}

	/// <summary>
	/// Toggles a tile in the swap selection. A tile's colour is mjV / 10, so 23 gives colour 2.
	/// With isHuanPaiLimitColor, a colour qualifies only when the hand holds at least mHSZCount
	/// tiles of it, and a full selection refuses more tiles. Without it, only colours 0 to 2
	/// qualify and a full selection restarts from this tile.
	/// </summary>
	private void HSZSelected(MJItem data)
	{
		if (data == null || this.mSelectedHSZ == null)
		{
			return;
		}
		int num = data.mjV / 10;
		if (this.isHuanPaiLimitColor)
		{
			int num2 = 0;
			foreach (MJItem mjitem in this.mjItemList)
			{
				if (num == mjitem.mjV / 10)
				{
					num2++;
				}
			}
			if (num2 < this.mHSZCount)
			{
				return;
			}
		}
		else if (num != 0 && num != 1 && num != 2)
		{
			return;
		}
		if (this.mSelectedHSZ.ContainsKey(data))
		{
			data.isSelect = false;
			Transform transform = data.gameObject.transform;
			transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
			this.mSelectedHSZ.Remove(data);
			this.CheckMySelectedHSZ();
		}
		else
		{
			// Any key serves as the reference colour, because picking a different colour clears
			// the old picks and so all keys share one colour.
			MJItem mjitem2 = null;
			foreach (KeyValuePair<MJItem, int> keyValuePair in this.mSelectedHSZ)
			{
				mjitem2 = keyValuePair.Key;
				break;
			}
			if (this.isHuanPaiLimitColor)
			{
				if (mjitem2 != null && mjitem2.mjV / 10 != num)
				{
					// Restores the normal material on the old colour's tiles before the picks are
					// cleared.
					this.ChangeMjItemMat(Singleton<MJResMgr>.instance.GetMJOwnMat(), mjitem2.mjV / 10, null);
					this.ClearSelectedHSZ();
					this.CheckMySelectedHSZ();
				}
				if (this.mSelectedHSZ.Count >= this.mHSZCount)
				{
					return;
				}
			}
			else if (this.mSelectedHSZ.Count >= this.mHSZCount)
			{
				this.ClearSelectedHSZ();
			}
			data.isSelect = true;
			for (int i = 0; i < this.mjItemList.Count; i++)
			{
				if (data == this.mjItemList[i])
				{
					// The stored value is the tile's index in mjItemList.
					this.mSelectedHSZ.Add(data, i);
					this.CheckMySelectedHSZ();
					break;
				}
			}
			ApplicationFacade.Instance.SendNotification("RefreshMJSelect", null, null);
			Transform transform2 = data.gameObject.transform;
			transform2.localPosition = new Vector3(transform2.localPosition.x, OwnHandHandlerBase.mSelectedOffsetY, transform2.localPosition.z);
		}
		// Once the swap is confirmed (isDelHSZ), materials are no longer refreshed here.
		if (!this.isDelHSZ && this.isHuanPaiLimitColor)
		{
			this.CheckSelectCnt(num);
		}
	}

	/// <summary>
	/// Handles taps, drags and direct plays in one place. After a win, or once ting is confirmed,
	/// only gray tiles react: each tap toggles between covering and showing the hand, and mOwnMjY
	/// tracks the hand's height. Otherwise the tile goes to the swap selection when one exists, or
	/// to normal play selection.
	/// </summary>
	private void Selected(MJItem data)
	{
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		if (gameTableProxy != null && gameTableProxy.GetSelfPlayerState == PlayerState.Win)
		{
			if (data == null || !data.isGray)
			{
				return;
			}
			if (!this.isHideOwnMj)
			{
				this.CoverOwnCard();
				this.isHideOwnMj = true;
				this.mOwnMjY = this.HideOwnWjY;
			}
			else
			{
				this.HuShowOwnCard();
				this.isHideOwnMj = false;
				this.mOwnMjY = 0f;
			}
		}
		else if (gameTableProxy != null && gameTableProxy.GetGameTableData.tingStatusData.IsSureTing)
		{
			if (data == null || !data.isGray)
			{
				return;
			}
			if (!this.isHideOwnMj)
			{
				this.CoverOwnCard();
				this.isHideOwnMj = true;
				this.mOwnMjY = this.HideOwnWjY;
			}
			else
			{
				this.HuShowOwnCard();
				this.isHideOwnMj = false;
				this.mOwnMjY = 0f;
			}
		}
		else
		{
			if (data != null && this.mSelected != data && !data.isDirectGive)
			{
				MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Xuanpai, SoundType.Click, false, true, false);
			}
			if (this.mSelectedHSZ != null)
			{
				this.HSZSelected(data);
			}
			else if (data == null || !data.isNotClick)
			{
				if (data == null && this.mSelected == null)
				{
					return;
				}
				// Tapping the raised tile again, or a direct give from a drag, plays the tile if
				// isCanClickMJ allows it. data is non-null here, because a null data with no
				// selection has already returned.
				if (this.mSelected == data || (data != null && data.isDirectGive))
				{
					if (this.isCanClickMJ)
					{
						if (SvrFieldUtility.IsLaiziOrBaoPai(data.mjV))
						{
							ApplicationFacade.Instance.SendNotification("ShowClientTips", new GameTipsData
							{
								tips = "赖子是万能牌，不能碰杠，不能打出去!",
								isCenter = true
							}, null);
							return;
						}
						RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
						if (roomProxy != null)
						{
							// When the room sets firstPlayQue and IsReaminQue holds for the hand,
							// a tile that is not IsQue is refused with a tip. A missing RoomProxy
							// is only logged, and the play goes ahead.
							if (roomProxy.GetData.friendRoomData != null && roomProxy.GetData.friendRoomData.firstPlayQue && !SvrFieldUtility.IsQue(data.mjV) && SvrFieldUtility.IsReaminQue(this.mjItemList))
							{
								ApplicationFacade.Instance.SendNotification("ShowClientTips", new GameTipsData
								{
									tips = "缺牌必须先打出",
									isCenter = true
								}, null);
								return;
							}
						}
						else
						{
							Debug.LogError("roomProxy is null in SelfOwnHandHandler");
						}
						// is_ting is true only when IsTing holds and IsTingMJValue accepts this
						// tile's value.
						data.isDirectGive = false;
						PlayData body = new PlayData
						{
							tile = data.mjV,
							is_ting = (gameTableProxy.GetGameTableData.tingStatusData.IsTing() && gameTableProxy.GetGameTableData.tingStatusData.IsTingMJValue(data.mjV))
						};
						ApplicationFacade.Instance.SendNotification("SendPlay", body, null);
						this.ClearSelected(true);
						return;
					}
				}
				// Any other tap first lowers the previous selection.
				if (data == null || this.mSelected != null)
				{
					this.ClearSelected(true);
					ApplicationFacade.Instance.SendNotification("RefreshMJSelect", null, null);
				}
				// A tile in drag state is not raised. Otherwise it becomes mSelected and is lifted
				// by mSelectedOffsetY. Focus is cleared for all values (-1) and then set for its
				// value.
				if (data != null && !data.isDrag)
				{
					data.isSelect = true;
					this.mSelected = data;
					Transform transform = data.gameObject.transform;
					transform.localPosition = new Vector3(transform.localPosition.x, (!data.isDrag) ? OwnHandHandlerBase.mSelectedOffsetY : 0f, transform.localPosition.z);
					ApplicationFacade.Instance.SendNotification("RefreshMJSelect", null, null);
					ReFreshMJState body2 = new ReFreshMJState
					{
						mjV = -1,
						focus = false
					};
					ApplicationFacade.Instance.SendNotification("ReFreshFocusState", body2, null);
					body2 = new ReFreshMJState
					{
						mjV = data.mjV,
						focus = true
					};
					ApplicationFacade.Instance.SendNotification("ReFreshFocusState", body2, null);
				}
			}
		}
	}

	public override void DeleteMJ(int mjValue, bool isContainFist = false)
	{
		ApplicationFacade.Instance.SendNotification("DisableUIArrow", null, null);
		this.DeleteMJInOrdered(mjValue, isContainFist);
	}

	/// <summary>
	/// A swap removal first clears the swap selection, lowering those tiles before they are
	/// deleted.
	/// </summary>
	public override void DeleteMJs(List<int> mjValueList, bool isHSZ = false, bool isContainFist = false)
	{
		if (isHSZ)
		{
			this.ClearSelectedHSZ();
		}
		ApplicationFacade.Instance.SendNotification("DisableUIArrow", null, null);
		this.DeleteMJListInOrdered(mjValueList);
	}

	/// <summary>
	/// Runs the base step, grays the hand through HideOwnCard, and then reports the HuHideOwnCard
	/// transition.
	/// </summary>
	public override void HuHideOwnCard(HandMJData handMJData = null)
	{
		base.HuHideOwnCard(handMJData);
		this.HideOwnCard(handMJData);
		TransMgr.Instance.TransCompleted("HuHideOwnCard");
	}

	protected override void HideOwnCard(HandMJData handMJData = null)
	{
		this.HuGrayOwnCard();
	}

	/// <summary>
	/// Marks every tile gray and gives it the gray material. mOwnMjY is set to HideOwnWjY before
	/// AdpMJPos repositions the hand.
	/// </summary>
	private void HuGrayOwnCard()
	{
		this.mOwnMjY = this.HideOwnWjY;
		for (int i = this.mjItemList.Count - 1; i >= 0; i--)
		{
			GameObject gameObject = this.mjItemList[i].gameObject;
			this.mjItemList[i].isGray = true;
			Singleton<MJResMgr>.instance.SetToGrayMat(gameObject);
		}
		this.AdpMJPos(true, false);
	}

	/// <summary>
	/// Preselects the tiles proposed in hSZData and starts swap selection, with mHSZCount equal to
	/// the proposal size. Each value claims the first tile with that value that is not yet chosen,
	/// so two equal values pick two different tiles. An unmatched value is only logged.
	/// </summary>
	public void StartHSZ(HSZData hSZData)
	{
		this.isWin = false;
		this.isHideOwnMj = false;
		this.mHSZCount = hSZData.mjList.Count;
		this.ClearSelected(true);
		this.mSelectedHSZ = new Dictionary<MJItem, int>(hSZData.mjList.Count);
		int num = 0;
		for (int i = 0; i < hSZData.mjList.Count; i++)
		{
			for (int j = 0; j < this.mjItemList.Count; j++)
			{
				MJItem mjitem = this.mjItemList[j];
				if (mjitem.mjV == hSZData.mjList[i] && !this.mSelectedHSZ.ContainsKey(mjitem))
				{
					// num ends up as the colour of the last matched tile and is used below for
					// materials.
					num = mjitem.mjV / 10;
					this.mSelectedHSZ.Add(mjitem, j);
					GameObject gameObject = mjitem.gameObject;
					gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, OwnHandHandlerBase.mSelectedOffsetY, gameObject.transform.localPosition.z);
					break;
				}
			}
		}
		if (this.mSelectedHSZ.Count != hSZData.mjList.Count)
		{
			Debug.Log("StartHSZ no found!!");
		}
		if (this.isHuanPaiLimitColor)
		{
			// Grays colours that have fewer tiles than the number preselected.
			this.ValidColorCountInHSZ(this.mjItemList, this.mSelectedHSZ.Count);
		}
		if (this.mSelectedHSZ.Count > 0 && this.isHuanPaiLimitColor)
		{
			this.CheckSelectCnt(num);
		}
		TransMgr.Instance.TransCompleted("StartHSZ");
	}

	/// <summary>
	/// Confirms the swap only when exactly mHSZCount tiles are chosen. Materials are restored, the
	/// values are stored in the HuanSanZhangProxy data, and the tiles leave the hand. The request
	/// and hand notifications are then sent, and isDelHSZ stops later material refreshes.
	/// </summary>
	public void SureHSZ()
	{
		this.ChangeMjItemMat(Singleton<MJResMgr>.instance.GetMJOwnMat(), -1, null);
		if (this.mSelectedHSZ != null && this.mSelectedHSZ.Count == this.mHSZCount)
		{
			HSZData hSZData = new HSZData();
			hSZData.mjList = new List<int>();
			List<int> list = new List<int>();
			HuanSanZhangProxy huanSanZhangProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
			if (huanSanZhangProxy != null)
			{
				huanSanZhangProxy.GetData.HSZData.Clear();
			}
			else
			{
				Debug.LogError("huanSanZhangProxy is null");
			}
			foreach (MJItem mjitem in this.mSelectedHSZ.Keys)
			{
				list.Add(mjitem.mjV);
				hSZData.mjList.Add(mjitem.mjV);
				huanSanZhangProxy.GetData.HSZData.Add(mjitem.mjV);
			}
			this.DeleteMJs(list, true, false);
			this.AdpMJPos(true, false);
			this.isDelHSZ = true;
			ApplicationFacade.Instance.SendNotification("Send_ask_huanPai", list, null);
			HSZHandData body = new HSZHandData
			{
				isSelf = true,
				notifyArg = hSZData,
				notify = "OwnSureHSZHand"
			};
			ApplicationFacade.Instance.SendNotification("DisCardHSZHand", body, null);
		}
	}

	/// <summary>
	/// A full selection applies the gray material through ChangeMjItemMat with the selection passed
	/// along. Otherwise the normal material is restored for that colour.
	/// </summary>
	private void CheckSelectCnt(int color)
	{
		if (this.mSelectedHSZ.Count >= this.mHSZCount)
		{
			this.ChangeMjItemMat(Singleton<MJResMgr>.instance.GetGrayMat(), color, this.mSelectedHSZ);
		}
		else
		{
			this.ChangeMjItemMat(Singleton<MJResMgr>.instance.GetMJOwnMat(), color, null);
		}
	}

	/// <summary>
	/// Groups hand tiles by colour (mjV / 10) and grays every tile in any group smaller than
	/// validColorCnt. Example with 3: a hand holding two tiles of colour 1 has both grayed. Any
	/// exception is logged with its stack trace instead of being thrown.
	/// </summary>
	private void ValidColorCountInHSZ(List<MJItem> allMjItem, int validColorCnt)
	{
		try
		{
			Dictionary<int, ArrayList> dictionary = new Dictionary<int, ArrayList>();
			for (int i = allMjItem.Count - 1; i >= 0; i--)
			{
				int key = Mathf.FloorToInt((float)(allMjItem[i].mjV / 10));
				if (dictionary.ContainsKey(key))
				{
					dictionary[key].Add(allMjItem[i]);
				}
				else
				{
					dictionary[key] = new ArrayList
					{
						allMjItem[i]
					};
				}
			}
			foreach (int key2 in dictionary.Keys)
			{
				if (dictionary[key2].Count < validColorCnt)
				{
					for (int j = 0; j < dictionary[key2].Count; j++)
					{
						GameObject gameObject = (dictionary[key2][j] as MJItem).gameObject;
						Singleton<MJResMgr>.instance.SetToGrayMat(gameObject);
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("StartHSZ validColorCountInHSZ ERROR!! \n" + ex.StackTrace);
		}
	}

	public void ClearSelectedCard()
	{
		this.ClearSelected(true);
	}

	/// <summary>
	/// Lowers the raised tile to y 0, clears mSelected and tells listeners that no value has focus.
	/// Does nothing when no tile is selected.
	/// </summary>
	protected void ClearSelected(bool bNotify = true)
	{
		if (this.mSelected != null && this.IsSelf)
		{
			this.mSelected.transform.localPosition = new Vector3(this.mSelected.transform.localPosition.x, 0f, this.mSelected.transform.localPosition.z);
			this.mSelected.isSelect = false;
			this.mSelected = null;
			ReFreshMJState body = new ReFreshMJState
			{
				mjV = -1,
				focus = false
			};
			ApplicationFacade.Instance.SendNotification("ReFreshFocusState", body, null);
		}
	}

	/// <summary>
	/// With hasHand, the drawn tile is set apart from the hand at x = MjSize.x × (count − 1) +
	/// MPOffset. With 14 tiles counting it, that is 13 tile widths plus MPOffset from x 0. This
	/// path completes the DrawMJ transition itself and skips the base placement.
	/// </summary>
	protected override void DrawMJSetMJPosi(bool hasHand, bool isAnim, Vector3 targetRotation, MJItem mjOwn)
	{
		if (hasHand)
		{
			mjOwn.transform.localRotation = Quaternion.Euler(targetRotation);
			mjOwn.transform.localPosition = new Vector3(0f + GameConstDef.MjSize.x * (float)(this.mjItemList.Count - 1) + GameConstDef.MPOffset, 0f, 0f);
			mjOwn.isMPOffset = true;
			ApplicationFacade.Instance.SendNotification("RefreshMJSelect", null, null);
			this.ClearSelected(false);
			TransMgr.Instance.TransCompleted("DrawMJ");
			return;
		}
		base.DrawMJSetMJPosi(hasHand, isAnim, targetRotation, mjOwn);
	}

	protected override void DrawMJSetMaterial(MJItem item)
	{
		// Moves the collider centre down by half mBoxY, matching the mBoxY added to the tile size
		// in ChangeSelfMJs. While ting is on, the drawn tile is grayed.
		item.boxCollider.center = new Vector3(0f, -OwnHandHandlerBase.mBoxY / 2f, 0f);
		item.SetShadowMode(MJItem.MJItemShadow.None);
		if (this.isTing)
		{
			Singleton<MJResMgr>.instance.SetToGrayMat(item.gameObject);
			item.isGray = true;
		}
	}

	public override void DeleteHuaMJs(List<int> mjValueList)
	{
		ApplicationFacade.Instance.SendNotification("DisableUIArrow", null, null);
		this.DeleteMJListInOrdered(mjValueList);
	}

	/// <summary>
	/// Swaps each tile's model in place for the values sent at game end, keeping its transform. A
	/// count mismatch is only logged. The loop stops at the shorter of the two lists.
	/// </summary>
	public void ChangeSelfMJs(MJInHandData mJInHandData)
	{
		List<int> mjData = mJInHandData.mjData;
		if (this.mjItemList.Count < mjData.Count)
		{
			Debug.LogError("牌局结束，手牌删除错误：手牌不够");
		}
		else if (this.mjItemList.Count > mjData.Count)
		{
			Debug.LogError("牌局结束，手牌删除错误：手牌多了");
		}
		for (int i = 0; i < Math.Min(mjData.Count, this.mjItemList.Count); i++)
		{
			MJItem mjitem = this.mjItemList[i];
			// The replacement copies scale, rotation and position before the old tile is
			// despawned, and it takes the old tile's list slot, so order and layout are kept.
			GameObject mjres = Singleton<MJResMgr>.instance.GetMJRes(mjData[i], true, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + OwnHandHandlerBase.mBoxY, GameConstDef.MjOldSize.y), this.SeatId);
			mjres.transform.SetParent(base.transform.Find("Special/MjParent").transform);
			mjres.transform.localScale = mjitem.transform.localScale;
			mjres.transform.localEulerAngles = mjitem.transform.localEulerAngles;
			mjres.transform.localPosition = mjitem.transform.localPosition;
			Singleton<MJResMgr>.instance.DespawnMJ(mjitem.transform);
			MJItem component = mjres.GetComponent<MJItem>();
			component.boxCollider.center = new Vector3(0f, -OwnHandHandlerBase.mBoxY / 2f, 0f);
			component.SetShadowMode(MJItem.MJItemShadow.None);
			this.mjItemList[i] = component;
			if (SvrFieldUtility.IsLaiziOrBaoPai(component.mjV))
			{
				component.ShowLaiziTag(0, 1f);
			}
		}
		this.ArrangeMJ(false);
		Singleton<TransMgr>.instance.TransCompleted("ChangeSelfTiles");
	}

	/// <summary>
	/// Returns the live list itself, so any change the caller makes affects the hand.
	/// </summary>
	public List<MJItem> GeTMyMjList()
	{
		return this.mjItemList;
	}

	/// <summary>
	/// Always passes false to the base, whatever the caller asked for.
	/// </summary>
	public override void ArrangeInsertMJ(bool isContainDrawMJ = false)
	{
		base.ArrangeInsertMJ(false);
	}

	/// <summary>
	/// Puts MjParent and all its descendants on layer 9.
	/// </summary>
	public override void ResetOwnCamera()
	{
		foreach (Transform transform in base.gameObject.transform.Find("Special/MjParent").transform.GetComponentsInChildren<Transform>())
		{
			transform.gameObject.layer = 9;
		}
	}

	/// <summary>
	/// Moves the same objects as ResetOwnCamera to layer 0.
	/// </summary>
	public override void HuOwnCamera()
	{
		foreach (Transform transform in base.gameObject.transform.Find("Special/MjParent").transform.GetComponentsInChildren<Transform>())
		{
			transform.gameObject.layer = 0;
		}
	}

	/// <summary>
	/// Ends any drag in progress.
	/// </summary>
	public override void HideDragFingerOption()
	{
		this.destroyFakeGO();
	}

	private ScreenRaycaster mRaycaster;

	private FingerDownDetector mFingerDown;

	private FingerUpDetector mFingerUp;

	private DragRecognizer mDrag;

	/// <summary>
	/// Probe tile created by CountOneMjLenRatio, kept inactive and despawned in Reset.
	/// </summary>
	private GameObject tempCountMj;

	private GameObject mSelfMjParent;

	/// <summary>
	/// The MjParent transform that CenterMjParent moves and Reset restores.
	/// </summary>
	private Transform mjParent;

	private Camera mCamera;

	/// <summary>
	/// Set on the first drag update and cleared by destroyFakeGO; OnFingerUp uses it to tell a drag
	/// from a tap.
	/// </summary>
	private bool isDrag;

	/// <summary>
	/// Tile a drag acts on, set by OnFingerDown or OnDrag and cleared by destroyFakeGO.
	/// </summary>
	private MJItem lastDragItem;

	/// <summary>
	/// Floating copy of the dragged tile; non-null means a drag is being shown.
	/// </summary>
	private GameObject fakeGO;

	/// <summary>
	/// Fallback width used when the camera or AdjustCamera is missing.
	/// </summary>
	private float cameraWidth = 1280f;

	/// <summary>
	/// Width of one tile as a fraction of screen width; stays -1 until CountOneMjLenRatio runs.
	/// </summary>
	private float oneMjCountRatio = -1f;

	/// <summary>
	/// Local x the hand returns to in Reset; GetLeftEndOffset measures from it.
	/// </summary>
	public float parentOriginX = -0.3f;

	/// <summary>
	/// Flip sequences still running, kept so Reset can kill them.
	/// </summary>
	private List<Sequence> mFaPaiSequenceList = new List<Sequence>();

	/// <summary>
	/// When true, swap selection stays within one colour and per-colour tile counts are enforced;
	/// when false, only colours 0 to 2 qualify.
	/// </summary>
	public bool isHuanPaiLimitColor = true;
}
