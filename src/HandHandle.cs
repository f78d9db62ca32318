/*
 * Drives one hand Animator. Play starts a state and stores its callback by state name. FixedUpdate
 * polls layer 0 until normalized time reaches 1, and OnEndPlay then hands the state name, this
 * handle and the stored callback to PlayerHands and to mCallback. IsEndCalled makes sure the end
 * is reported at most once per Play. A tile transform can be parented under "Dummy001" and is
 * released on Hide or OnReset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HandHandle : MonoBehaviour
{
	private Animator mAnim;

	private string mCurStateName;

	private Transform mMjTransform;

	private Transform mMj;

	private bool isCup;

	public PlayerHands mPlayerHands;

	public Action<string, HandHandle, Action> mCallback;

	private Dictionary<string, Action> animCallBack = new Dictionary<string, Action>();

	private Transform mMJTransform;

	public float NormalizedTime { get; private set; }

	public bool IsEndCalled { get; private set; }

	private void Awake()
	{
		// Starting as ended keeps FixedUpdate idle until Play is called.
		IsEndCalled = true;
		mAnim = GetComponent<Animator>();
		mMJTransform = base.transform.Find("Dummy001");
	}

	public void FixedUpdate()
	{
		if (!(mAnim == null) && !IsEndCalled && mAnim.enabled)
		{
			AnimatorStateInfo currentAnimatorStateInfo = mAnim.GetCurrentAnimatorStateInfo(0);
			// Progress counts only while the current state is the one that was started; during
			// transitions or other states nothing is reported.
			if (NormalizedTime != currentAnimatorStateInfo.normalizedTime && currentAnimatorStateInfo.IsName(mCurStateName))
			{
				NormalizedTime = currentAnimatorStateInfo.normalizedTime;
				// For example, moving from 0.98 to 1.02 crosses the threshold; the flag is set
				// before OnEndPlay so later ticks never report again.
				if (NormalizedTime >= 1f)
				{
					IsEndCalled = true;
					OnEndPlay(mCurStateName);
				}
			}
		}
	}

	public void OnPlayAnim(string key)
	{
		mPlayerHands.OnPlayAnim(key);
	}

	public void Stop()
	{
		if (!IsEndCalled)
		{
			// Stop reports the end at once without waiting for the clip, and disables the animator
			// so it freezes.
			mAnim.enabled = false;
			IsEndCalled = true;
			OnEndPlay(mCurStateName);
		}
	}

	public void Play(string stateName, Action onComplete = null)
	{
		// Playing the same state again replaces its earlier callback.
		animCallBack[stateName] = onComplete;
		IsEndCalled = false;
		mCurStateName = stateName;
		mAnim.enabled = true;
		mAnim.Play(stateName, -1, 0f);
	}

	public void UnRegisterAllAnimCallBack()
	{
		animCallBack.Clear();
	}

	public void OnReset()
	{
		UnRegisterAllAnimCallBack();
		IsEndCalled = true;
		NormalizedTime = 0f;
		mPlayerHands = null;
		mCallback = null;
		mCurStateName = null;
		HideMj();
		mMjTransform = null;
		mAnim = GetComponent<Animator>();
		mAnim.enabled = false;
		mMJTransform = base.transform.Find("Dummy001");
	}

	public void SetMJ(Transform mjTransform, bool isCup = false)
	{
		this.isCup = isCup;
		mMj = mjTransform;
		mjTransform.SetParent(mMJTransform, worldPositionStays: false);
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
	}

	public void Hide()
	{
		HideMj();
		base.gameObject.SetActive(value: false);
	}

	public void HideMj()
	{
		if (!(mMj == null))
		{
			// Non-cup tiles go back to MJResMgr through DespawnMJ, while cup objects are destroyed
			// outright.
			if ((bool)mMj && !isCup)
			{
				Singleton<MJResMgr>.instance.DespawnMJ(mMj);
				mMj = null;
			}
			else if ((bool)mMj)
			{
				UnityEngine.Object.DestroyImmediate(mMj.gameObject);
				mMj = null;
			}
		}
	}

	private void OnEndPlay(string stateName)
	{
		if (!string.IsNullOrEmpty(stateName))
		{
			// A state with no stored callback yields null, and both listeners are still notified.
			animCallBack.TryGetValue(stateName, out var value);
			if (mPlayerHands != null)
			{
				mPlayerHands.OnPlayEnd(stateName, this, value);
			}
			if (mCallback != null)
			{
				mCallback(stateName, this, value);
			}
		}
	}
}
