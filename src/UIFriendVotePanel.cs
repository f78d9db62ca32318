/*
 * Shows a table-dissolution vote with agree and refuse buttons, a countdown and one row per voter,
 * all built from FriendRoomVoteData. RefreshVoteResult sets the countdown value and rebuilds the
 * rows, and Update then counts it down once per second. VoteEnd destroys the UI, either at once or
 * after a registered timer. Each button click carries a bool that is passed out through
 * OnBtnVoteClickCalll, which the mediator subscribes to.
 */
using DG.Tweening;
using LGui;
using System;
using UnityEngine;

public class UIFriendVotePanel : BaseUI
{
	public const string UIFriendVoteMediatorName = "UIFriendVoteMediatorName";
	public const string Name = "UIFriendVotePanel";
	private LGuiRootMgr mgr;

	private LGuiBase yes;
	private LGuiBase no;
	private LGuiBase contentParent;

	private LGuiText topTips;
	private LGuiText bottomTips;
	private LGuiText btnDaojishiText;

	private float voetCd;
	private float timer;

	public Action<bool> OnBtnVoteClickCalll;

	public override void OnCreate(ShowUIArg createUIMsg)
	{
		mgr = LGuiGlobal.Mgr.CreateModule(Root, "Haoyoufang_jsfj", 0, SortingLayerName);
		yes = mgr.Get("btn_tongyi");
		// The bool given here comes back as Arguments in OnBtnVoteClick.
		yes.AddOnClick(OnBtnVoteClick, true);
		no = mgr.Get("btn_get");
		no.AddOnClick(OnBtnVoteClick, false);

		topTips = mgr.Get("tx_wenzi") as LGuiText;
		bottomTips = mgr.Get("tx_wenzi2") as LGuiText;
		btnDaojishiText = mgr.Get("Tx_daojishi") as LGuiText;

		contentParent = mgr.Get("Prize");
	}

	public override void OnShow()
	{
		base.OnShow();
		EventStop.gameObject.SetActive(true);
		StopEvent();
	}

	/// <summary>
	/// Frame time is summed, and each time it reaches one second voetCd drops by one, stopping at
	/// 0. Any time past the second is discarded. Example: voteCd 3.5 shows 2 after the first tick.
	/// </summary>
	private void Update()
	{
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			voetCd--;
			if (voetCd <= 0)
			{
				voetCd = 0;
			}
			timer = 0;
			bottomTips.Text = "您已经投票，请等待其他玩家投票（" + ((int)voetCd) + "s）";
			btnDaojishiText.Text = "(" + ((int)voetCd) + ")";
		}
	}

	public void RefreshVoteResult(FriendRoomVoteData data)
	{
		topTips.Text = data.voteName + "发起牌桌解散";
		voetCd = data.voteCd;
		// After this player has voted, the buttons hide and the waiting tip shows in their place.
		yes.gameObject.SetActive(!data.selfHasVote);
		no.gameObject.SetActive(!data.selfHasVote);
		bottomTips.gameObject.SetActive(data.selfHasVote);
		// Rows are rebuilt from scratch on every refresh.
		contentParent.DestroyChildren();
		for (int i = 0; i < data.voteDetail.Count; i++)
		{
			LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(contentParent, "M_Hyf_jsfjwj", 0, SortingLayerName);
			string name = GameUtility.FilterChar(data.voteDetail[i].name);
			// Filtered names longer than 10 characters are cut to their first 10.
			if (name.Length > 10)
			{
				(mgr.Get("Tx_name") as LGuiText).Text = name.Substring(0, 10);
			}
			else
			{
				(mgr.Get("Tx_name") as LGuiText).Text = name;
			}
			// Any vote value other than 1 shows the cross.
			mgr.Get("icon_gou").gameObject.SetActive(data.voteDetail[i].vote == 1);
			mgr.Get("icon_cha").gameObject.SetActive(data.voteDetail[i].vote != 1);

			LGuiImage icon_HeadIcon = mgr.Get("icon_HeadIcon") as LGuiImage;
			string pic = data.voteDetail[i].purl;
			// The icon loads asynchronously. The callback checks that the image still exists, and
			// it notifies the parent's LGuiImageEx, if there is one.
			Singleton<GameTableMgr>.instance.LoadIcon(pic, texture =>
			{
				if (texture != null && icon_HeadIcon != null)
				{
					icon_HeadIcon.Texture = texture;
					LGuiImageEx photoFrame = icon_HeadIcon.transform.parent.GetComponent<LGuiImageEx>();
					if (photoFrame != null) photoFrame.OnImageChange();
				}
				else
				{
					Debug.LogWarning("load pic fail:" + pic);
				}
			});
		}
	}

	public void VoteEnd(float delay)
	{
		// Only a delay of exactly zero destroys the UI at once.
		if (delay == 0f)
		{
			UIManager.DestroyUI(Name, true);
		}
		else
		{
			AddTimer(Timer.Register(delay, () =>
			{
				UIManager.DestroyUI(Name, true);
			}, null, false, false, null, false));
		}
	}

	public override void BeforeDispose()
	{
		// VoteEnd completion is also reported when the panel is disposed.
		TransMgr.Instance.TransCompleted("VoteEnd");
		base.BeforeDispose();
	}

	public override int TypeZ()
	{
		return 9000;
	}

	private void OnBtnVoteClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		OnBtnVoteClickCalll?.Invoke((bool)Arguments);
	}

	protected override void InitDataAndSetComponentState()
	{

	}

	protected override void InitPanel()
	{

	}

	protected override void RegisterComponent()
	{

	}

	protected override void RegisterMediator()
	{
		AddMediator(new UIFriendVoteMediator(UIFriendVoteMediatorName, this));
	}
}
