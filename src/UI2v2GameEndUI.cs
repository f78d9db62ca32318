/*
 * Builds and drives the two-versus-two result panel. InitCustomUI looks up fixed children, hides
 * "btn_brb", makes a background click close the detail box, sets effect sorting and starts the
 * show animation. The mediator then calls RefreshTopInfo for the team title, score and coin text.
 * It also calls RefreshEndGameDetail, which sorts the result infos by local seat and creates one
 * card per seat. Cards are kept in childCardList so that OnDispose can destroy them before the
 * base dispose runs.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LGui;
using UnityEngine.UI;

/// <summary>
/// 二人局结算界面
/// </summary>
public class UI2v2GameEndUI : UIBaseGameEndUI {
    public const string Name = "UI2v2GameEndUI";

	LGuiBase btn_brb;
	LGuiBase moreDetailBox;
    protected override void InitUIModuleName() {
		uiModuleName = "EndNew_2v2";
	}

	protected override void InitCustomUI() {
		btn_brb = mgr.Get("btn_brb");
		btn_brb.gameObject.SetActive(false);
		mgr.Get("BG").AddOnClick(OnBackGroundClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
		moreDetailBox = mgr.Get("More");
		//二人局网狗的分数进度条特效层级比较高 先修正层级为否则会盖住背景边框
		UIManager.instance.SetFxOrder(FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_UI_EndNew_2v2", mgr.transform), 802, SortingLayerName);
		AddShowAnim(mgr.GetComponent<Animation>(), GameConstDataMgr.PlatFormAnimMap("End_In_new"));
		PlayShowAnim();
	}

	/// <summary>
	/// Toggles the "More" box. Each time the box opens, the list is redrawn from Arguments, which
	/// is the detailDesList bound to the seat-1 card's button.
	/// </summary>
	void OnShowMoreInfoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (moreDetailBox.gameObject.activeSelf)
		{
			moreDetailBox.gameObject.SetActive(false);
		}
		else
		{
			moreDetailBox.gameObject.SetActive(true);
			DrawDetail(Arguments as List<DetailDes>, moreDetailBox, "M_jiesuan_xiangqing", "M_Score_xiangqing_shibai_short", "M_Score_xiangqing_sl_short");
		}
	}

	/// <summary>
	/// Any background click closes the box, whether or not it was open.
	/// </summary>
	void OnBackGroundClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		moreDetailBox.gameObject.SetActive(false);
	}

	public void RefreshTopInfo(RoundResultData roundResultData, int maxScore)
	{
		// Plays sound id 91 for LOSE and 90 for any other settle type.
		int soundId = settleType == SettleType.LOSE ? 91 : 90;
		MonoSingleton<SoundManager>.Instance.PlaySound((SoundName)soundId);
		LGuiBase pingju = mgr.Get("Title_pingju");
		LGuiBase shengli = mgr.Get("Title_shengli");
		LGuiBase shibai = mgr.Get("Title_shibai");
		UIManager.instance.SetFxOrder(FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_UI_EndNew_2v2_shengli", shengli.transform), 802, SortingLayerName);
		LGuiText Tx_zongfen = mgr.Get("Tx_zongfen") as LGuiText;
		LGuiText Tx_fen = mgr.Get("Tx_fen") as LGuiText;
		LGuiBase icon_fengding = mgr.Get("icon_fengding");


		ResultInfo resultInfo = null;
		ResultInfo resultInfo1 = null;
		// Only seats 1 and 3 are read here and summed as one team. If a seat appears twice, the
		// later info overwrites the earlier one.
		for (int i = 0; i < roundResultData.infos.Count; i++)
		{
			int seatId = roundResultData.infos[i].localSeatId;
			if (seatId == 1)
            {
				resultInfo = roundResultData.infos[i];
			}
			else if (seatId == 3)
            {
				resultInfo1 = roundResultData.infos[i];
			}
		}

		// If either seat is missing, the title, score and icon are left as the prefab has them.
		if (resultInfo1 != null && resultInfo != null)
         {
			int combinedFan = resultInfo1.totalFan + resultInfo.totalFan;
			long combined2v2CoinNum = resultInfo1.total2v2DeltaCoin + resultInfo.total2v2DeltaCoin;

			// A "+" is added only for positive values. Negatives keep their own minus sign and
			// zero shows as 0. For example, fans 5 and 3 give "+8".
			string addFanText = combinedFan > 0 ? StringUtils.GetPathString("+", combinedFan.ToString()) : combinedFan.ToString();
			Tx_zongfen.Text = StringUtils.GetPathString("队伍总分", addFanText);
			string addCoinText = combined2v2CoinNum > 0 ? StringUtils.GetPathString("+", combined2v2CoinNum.ToString()) : combined2v2CoinNum.ToString();
			Tx_fen.Text = addCoinText;
			// Exactly one of the three titles is shown, chosen by the sign of the team fan total.
			shengli.gameObject.SetActive(combinedFan > 0);
			pingju.gameObject.SetActive(combinedFan == 0);
			shibai.gameObject.SetActive(combinedFan < 0);
			// icon_fengding appears when the team total exceeds twice the per-player cap. For
			// example, with maxScore 8 the total must be more than 16.
			icon_fengding.gameObject.SetActive(combinedFan > maxScore * 2);
		}
	}

	public void RefreshEndGameDetail(RoundResultData roundResultData, List<PlayerData> playerDatas, List<DetailDes> detailDesList, long maxCoin)
	{
		ResultInfo resultInfo = null;
		ResultInfo resultInfo1 = null;
		ResultInfo resultInfo2 = null;
		ResultInfo resultInfo3 = null;
		for (int i = 0; i < roundResultData.infos.Count; i++)
		{
			int seatId = roundResultData.infos[i].localSeatId;
			if (seatId == 1)
			{
				resultInfo = roundResultData.infos[i];
			}
			else if (seatId == 2)
			{
				resultInfo2 = roundResultData.infos[i];
			}
			else if (seatId == 3)
			{
				resultInfo1 = roundResultData.infos[i];
			}
			else if (seatId == 4)
			{
				resultInfo3 = roundResultData.infos[i];
			}
		}

		// Unlike RefreshTopInfo, this uses all four infos without null checks, so each of seats 1
		// to 4 must appear in infos.
		float combinedFan1 = resultInfo.totalFan + resultInfo1.totalFan;
		float combinedFan2 = resultInfo3.totalFan + resultInfo2.totalFan;
		// Cards 1 and 2 show seats 1 and 3 with their team total, and cards 3 and 4 show seats 4
		// and 2 with theirs, so each team's cards sit side by side.
		CreateCardUserInfo(resultInfo, playerDatas, detailDesList, maxCoin, combinedFan1, 1);
		CreateCardUserInfo(resultInfo1, playerDatas, detailDesList, maxCoin, combinedFan1, 2);
		CreateCardUserInfo(resultInfo3, playerDatas, detailDesList, maxCoin, combinedFan2, 3);
		CreateCardUserInfo(resultInfo2, playerDatas, detailDesList, maxCoin, combinedFan2, 4);

	}

	void CreateCardUserInfo(ResultInfo resultInfo, List<PlayerData> playerDatas, List<DetailDes> detailDesList, long maxCoin, float totalFan, int index)
	{
		bool isTeamWin;
		// A zero team total counts as a win for the seat 1 and 3 team and as a loss for the other
		// team.
		if (totalFan == 0)
        {
			isTeamWin = (resultInfo.localSeatId == 1 || resultInfo.localSeatId == 3);
		}
        else
        {
			isTeamWin = totalFan > 0;
		}
		string moduleName = isTeamWin ? "M_2v2_Card_shengliNew" : "M_2v2_Card_shibaiNew" ;
		LGuiBase content = mgr.Get("Player0" + index.ToString());
		// Places slot "Player0N" on one row from left to right. An index outside 1 to 4 keeps its
		// prefab position.
		switch (index)
        {
			case 1:
				content.transform.localPosition = new Vector3(-435f,0f, 0f);
				break;
			case 2:
				content.transform.localPosition = new Vector3(-145f, 0f, 0f);
				break;
			case 3:
				content.transform.localPosition = new Vector3(145f, 0f, 0f);
				break;
			case 4:
				content.transform.localPosition = new Vector3(435f, 0f, 0f);
				break;
		}
		LGuiRootMgr rootMgr = LGuiGlobal.Mgr.CreateModule(content, moduleName, 0, SortingLayerName);
		rootMgr.gameObject.transform.localPosition = Vector3.zero;
		// Each card is drawn at 0.9 scale, centred in its slot.
		rootMgr.gameObject.transform.localScale = Vector3.one * 0.9f;
		if (rootMgr != null)
		{
			LGuiImage di_role_Me = rootMgr.Get("di_role_Me") as LGuiImage;
			LGuiText name_Me = rootMgr.Get("name_Me") as LGuiText;
			LGuiImageNum Svore_other_Tx = rootMgr.Get("Svore_other_Tx") as LGuiImageNum;
			LGuiText Tx_fenshu = rootMgr.Get("Tx_fenshu") as LGuiText;
			LGuiText Tx_name = rootMgr.Get("Tx_name") as LGuiText;
			LGuiImage head = rootMgr.Get("icon_HeadIcon_2") as LGuiImage;
			LGuiBase Image_bankrupt = rootMgr.Get("Image_bankrupt") as LGuiImage;
			LGuiBase icon_shangxian = rootMgr.Get("icon_shangxian");
			
			List<BagDetail> equipAvatar = null;
			// Matches the player by userId to fill the name, head and avatar list. The texture
			// arrives later through the LoadIcon callback, which assigns it only when both head
			// and texture are present.
			for (int i = 0; i < playerDatas.Count; i++)
			{
				if (playerDatas[i].userId == resultInfo.userId)
				{
					name_Me.Text = GameUtility.FilterChar(playerDatas[i].name);
					Singleton<GameTableMgr>.instance.LoadIcon(playerDatas[i].pic, (Texture texture) =>
					{
						if (head != null && texture != null)
						{
							head.Texture = texture;
						}
						else
						{
							Debug.LogWarning("load pic fail:" + playerDatas[i].pic);
						}
					});


					//在这里获取到playerData的avatar
					equipAvatar = playerDatas[i].avatar;
					break;
				}
			}


			//显示鸡角色
			if (equipAvatar != null && equipAvatar.Count > 0)
			{
				// Only the first avatar item is used: "item:" plus its kind id selects the config.
				// If no config is found, the role image stays unchanged.
				string itemId = "item:" + equipAvatar[0].itemKindId;
				AvatarConfig avatarConfig = null;
				if (GameConstDataMgr.avatarConfig.ContainsKey(itemId))
				{
					avatarConfig = GameConstDataMgr.avatarConfig[itemId];
				}

				if (avatarConfig != null)
				{
					// A negative team total switches to the "_shibai" variant of the role image.
					if (totalFan < 0)
                    {
						di_role_Me.ImageName = avatarConfig.roleUrl + "_shibai";
					}
                    else
                    {
						di_role_Me.ImageName = avatarConfig.roleUrl;
					}
				}
			}


			string addCoinText = resultInfo.total2v2DeltaCoin > 0 ? StringUtils.GetPathString("+", resultInfo.total2v2DeltaCoin.ToString()) : resultInfo.total2v2DeltaCoin.ToString();
			Svore_other_Tx.Text = addCoinText;
			// The average is the team total divided by two as a float. For example, a total of 7
			// gives 3.5.
			string addFanText = totalFan > 0 ? StringUtils.GetPathString("+", (totalFan/2).ToString()) : (totalFan / 2).ToString();
			Tx_fenshu.Text = StringUtils.GetPathString("平均分", addFanText);

			// The four labels are passed as a list, and GetSeatName decides how the seat id maps
			// to them.
			Tx_name.Text = GetSeatName(resultInfo.localSeatId, new List<string>() { "本家","下家", "队友", "上家" } );

			Image_bankrupt.gameObject.SetActive(resultInfo.bankrupt);
			if (isTeamWin)
			{
				LGuiBase icon_benchouzuijia = rootMgr.Get("icon_benchouzuijia") as LGuiImage;
				if (icon_benchouzuijia != null)
                {
					icon_benchouzuijia.gameObject.SetActive(resultInfo.isMaxScoreWinner);
				}
			}

			if (totalFan >= 0)
			{
				icon_shangxian.gameObject.SetActive(false);
			}
			else
			{
				icon_shangxian.gameObject.SetActive(false);
			}

			LGuiBase xiangqing = rootMgr.Get("xiangqing") as LGuiImage;
			if (xiangqing != null)
			{
				// Only the seat-1 card gets an active details button, bound to detailDesList.
				if (resultInfo.localSeatId == 1)
				{
					xiangqing.gameObject.SetActive(true);
					xiangqing.AddOnClick(OnShowMoreInfoClick, detailDesList, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
				}
				else
				{
					xiangqing.gameObject.SetActive(false);
				}
			}
		}

		// Recorded so that OnDispose destroys the card together with the panel.
		childCardList.Add(rootMgr);
	}
	
	public List<LGuiRootMgr> childCardList = new List<LGuiRootMgr>();

    /// <summary>
    /// Fills one scroll row with the description and score text, then adds it with its own size, so
    /// rows can differ in height.
    /// </summary>
    protected override void CreateLiushuiDetailModule(DetailDes detailDes, LGuiScrollView scrollView, LGuiBase content, string scoreModuleName) {
		LGuiRootMgr scoreRootMgr = LGuiGlobal.Mgr.CreateModule(content, scoreModuleName, 0, SortingLayerName);
		(scoreRootMgr.Get("Tx_Score1") as LGuiText).Text = detailDes.des;
		(scoreRootMgr.Get("Tx_Score2") as LGuiText).Text = detailDes.score.ToString();

		LGuiBase go = scoreRootMgr.Get(scoreModuleName);
		scrollView.AddVarItem(go, go.SizeDelta);
	}

    /// <summary>
    /// Left empty. This panel's setup happens in InitCustomUI and through the mediator.
    /// </summary>
    protected override void InitPanel() {
        
    }

    protected override void InitDataAndSetComponentState() {
        
    }

    protected override void RegisterComponent() {
        
    }

    protected override void RegisterMediator() {
		AddMediator(new UI2v2GameEndMediator(UI2v2GameEndMediator.NAME, this));
	}

	/// <summary>
	/// Destroys each card immediately and clears the list before the base dispose, so a later
	/// refresh starts from an empty list.
	/// </summary>
	protected override void OnDispose()
	{
		if (childCardList != null)
		{
			for (int i = 0; i < childCardList.Count; i++)
			{
				if (childCardList[i] != null)
				{
					UnityEngine.GameObject.DestroyImmediate(childCardList[i].gameObject);
					childCardList[i] = null;
				}
			}
			childCardList.Clear();
		}

		base.OnDispose();
	}

    /// <summary>
    /// 添加子界面生成
    /// </summary>
    public void RegisterChildModule()
    {
		// Called by the mediator's OnRegister after the limited-time bag state is set.
		ApplicationFacade.Instance.CreateUIModule("UIJubaopenEndMediatorName", mgr.gameObject, mgr, Name);
	}
}
