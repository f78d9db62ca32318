/*
 * Handles a hall_activity response by reading its result object and acting on its action field.
 * Piece exchange errors and piece grant errors end processing early. Chip and ad rewards open a
 * prize panel, and win/lose query counts are stored in GameDataProxy. consume_piece and
 * query_piece results update the new-item list, the reward panel and the task data, and a piece
 * grant is stored on GameTableProxy for the table. The checks run in sequence, so one response can
 * both show a reward panel and update the query counts. The consume_piece and query_piece branches
 * return when done.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using LGame.Structures;
using DG.Tweening;
using System;

public class hall_activitySvrCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// A missing result ends handling below. roleProxy is fetched first but used only in the
		// consume_piece branch.
		JsonData resultJd = ((JsonResponse)notification.Body).data["result"];
		var roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
		if (resultJd == null)
		{
			return;
		}

		// errCode is cast to PieceChangeError, and the member name becomes the tip text. A code
		// with no enum member turns into its number, as C# enum ToString does.
		if(resultJd["action"] != null && resultJd["action"].ToString() == "consume_piece" && resultJd["errCode"].ToInt32() != 0)
        {
			PieceChangeError errorCode = (PieceChangeError)resultJd["errCode"].ToInt32();
			ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData(){text = errorCode.ToString()}, UIManager.UIOpenAction.DestorySameLayer);
			return;
		}

		// Grant errors sit under itemPiece.err rather than errCode, and they are only logged.
		if (resultJd["action"] != null && resultJd["action"].ToString() == "get_item_piece"
			&& resultJd["itemPiece"]["err"].ToInt32() != 0)
        {
			PieceGetError errorCode = (PieceGetError)resultJd["itemPiece"]["err"].ToInt32();
			Debug.Log(errorCode);
			return;
        }		

		//增加筹码特效
		if(resultJd["deltaChip"] != null)
		{
			ShowRewardData showRewardData = new ShowRewardData();
			showRewardData.rewardList = new List<RewardDetail>();
			showRewardData.rewardList.Add(new RewardDetail() { isLguiImage = true,
				picUrl = "Commond_jinbi_2",
				count = resultJd["deltaChip"].ToInt32(),
				unit = "金币" });

            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",
            new PrizeTipsData() { prizeTipsType = PrizeTipsType.NewBtnNeed, showRewardData = showRewardData, HeadImg = "Commond_UI1_57", yesCallBack = delegate
            {
                SendNotification("ShowJieSuanPanel");
            } }, UIManager.UIOpenAction.DestorySameLayer);
            SendNotification("DestroyDoublePanel");
		}
		else if (resultJd["watchAdsRewards"] != null)
		{
			LotteryRequestData lotteryRequestData = new LotteryRequestData();
			lotteryRequestData.action = "query";
			SendNotification("lotteryCheckin", lotteryRequestData);
			
			ShowRewardData showRewardData = new ShowRewardData();
			showRewardData.rewardList = new List<RewardDetail>();
			for (int i = 0; i < resultJd["watchAdsRewards"].Count; i++)
            {
				JsonData jdata = resultJd["watchAdsRewards"][i];
				string unit = "金币";
				string picUrl = "Commond_jinbi_2";
                // Rewards with itemId user:diamond use the diamond unit and icon; every other id
                // is shown as coins.
                if (jdata["itemId"].ToString() == "user:diamond")
                {
					unit = "钻石";
					picUrl = "Commond_zuanshi_1";
				}
				showRewardData.rewardList.Add(new RewardDetail()
				{
					isLguiImage = true,
					picUrl = picUrl,
					count = jdata["count"].ToInt32(),
					unit = unit
				});
			}

			ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",
				new PrizeTipsData() { prizeTipsType = PrizeTipsType.NormalBtnNeedClick, showRewardData = showRewardData, HeadImg = "Commond_UI1_57", prizeMsgText = "" }, UIManager.UIOpenAction.DestorySameLayer);
		}

		//双倍和免赔数据查询
		if (resultJd["action"] != null && resultJd["action"].ToString() == "query_win_lose_use" && resultJd["result"] != null)
		{
			JsonData jsonData = resultJd["result"];

			int doubleRemain = 0;
			int mianpeiRemain = 0;
			bool payToday = true;

			// Each remaining count is the configured count minus the used count. For example,
			// win_double_count_cfg 3 and win_double_count 1 leave 2.
			doubleRemain = jsonData["win_double_count_cfg"].ToInt32() - jsonData["win_double_count"].ToInt32();
			mianpeiRemain = jsonData["lose_returnBack_count_cfg"].ToInt32() - jsonData["lose_returnBack_count"].ToInt32();
			payToday = jsonData["payToday"].ToBool();

			VideoRemainCount videoInfo = new VideoRemainCount();
			videoInfo.doubleRemain = doubleRemain;
			videoInfo.mianpeiRemain = mianpeiRemain;
			videoInfo.payToday = payToday;

			var gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
			if (gameDataProxy == null)
			{
				Debug.LogError(SceneMgr.Instance.CurrentSceneName);
				throw new System.Exception(GameDataProxy.NAME + "is null.");
			}
			// The same VideoRemainCount object is both cached here and sent with
			// RefreshDoublePanel.
			gameDataProxy.GetData.videoRemainCount = videoInfo;

			SendNotification("RefreshDoublePanel", videoInfo);
		}

		if (resultJd["action"] != null && resultJd["action"].ToString() == "consume_piece")
        {

			// A successful exchange sends a query_piece request notification before the rewards
			// are shown.
			SendNotification("HallActivityCliCmd", new HallActivityRequestArg() { action = "query_piece" });

			ShowRewardData showRewardData = new ShowRewardData();
			showRewardData.rewardList = new List<RewardDetail>();
            for (int i = 0; i < resultJd["consumedResult"].Count; i++)
			{
				var resultItemId = resultJd["consumedResult"][i]["itemId"].ToString();
				var resultNum = resultJd["consumedResult"][i]["count"].ToLong();

				//设置物品数量缓存
				if (resultItemId.StartsWith("item:"))
                {
					int itemId = -1;
					if (int.TryParse(resultItemId.Split(':')[1], out itemId))
					{
						bool isExistReward = false;
						if (roleProxy.GetData.bagData != null && roleProxy.GetData.bagData.details != null)
						{
							for (int j = 0; j < roleProxy.GetData.bagData.details.Count; j++)
							{
								if (roleProxy.GetData.bagData.details[j].itemKindId == itemId)
								{
									isExistReward = true;
								}
							}
						}
						if (!GameConstDataMgr.newItemListConfig.Contains(itemId) && !isExistReward)
						{
							GameConstDataMgr.newItemListConfig.Add(itemId);
						}
					}
					
				}

				// An id found in neither itemConfig nor avatarConfig adds no entry. An id found in
				// both yields two entries.
				if (GameConstDataMgr.itemConfig.ContainsKey(resultItemId))
				{
					showRewardData.rewardList.Add(new RewardDetail()
					{
						isLguiImage = true,
						picUrl = GameConstDataMgr.itemConfig[resultItemId].picUrl,
						count = resultNum,
						unit = GameConstDataMgr.itemConfig[resultItemId].unit
					});
				}

				//时装合成特殊处理
				foreach (var k in GameConstDataMgr.avatarConfig.Keys)
				{
					// A matching avatar key adds an entry counted in 天, with the item name as a
					// prefix. The loop stops at the first match.
					if (resultItemId == k)
					{
						BagDetail bagItem = new BagDetail();
						bagItem.itemKindId = int.Parse(k.Split(':')[1]);
						bagItem.itemNum = (int)resultNum;
						showRewardData.rewardList.Add(new RewardDetail()
						{
							isLguiImage = true,
							picUrl = GameConstDataMgr.avatarConfig[k].rewardPicUrl,
							count = resultNum,
							preDes = GameConstDataMgr.avatarConfig[k].itemName + "时装",
							unit = "天"
						});
						break;
					}
				}
			}
			ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",
				new PrizeTipsData() { prizeTipsType = PrizeTipsType.NewBtnNeed, showRewardData = showRewardData, HeadImg = "Commond_UI1_57" }, UIManager.UIOpenAction.DestorySameLayer);
			return;
		}

		if (resultJd["action"] != null && resultJd["action"].ToString() == "query_piece")
		{
			List<ShuiPianData> data = new List<ShuiPianData>();
			for (int i = 0; i < resultJd["consumeList"].Count; i++)
			{
				JsonData jdata = resultJd["consumeList"][i];
				ShuiPianData shuiPianData = new ShuiPianData();
				// pieceCnt is read from the top level of the result and copied into every list
				// entry.
				shuiPianData.pieceCnt = resultJd["pieceCnt"].ToInt32();
				shuiPianData.id = jdata["Id"].ToInt32();
				shuiPianData.costShuiPianNum = jdata["piece_count"].ToInt32();
				// exchangeStatus is optional and keeps its default when absent.
				if (jdata["exchangeStatus"] != null)
					shuiPianData.exchangeStatus = (PieceQueryError)jdata["exchangeStatus"].ToInt32();

				shuiPianData.shuiPianItemConstDatas = new List<ShuiPianItemData>();
				for (int j = 0; j < jdata["items"].Count; j++)
				{
					JsonData subItem = jdata["items"][j];
					ShuiPianItemData item = new ShuiPianItemData();
					item.count = subItem["count"].ToInt32();
					item.itemId = subItem["itemId"].ToString();
					shuiPianData.shuiPianItemConstDatas.Add(item);
				}
				data.Add(shuiPianData);
			}
            var taskProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
            taskProxy.UpdateShuiPianSubTask(data);
			return;
		}

		if (resultJd["action"] != null && resultJd["action"].ToString() == "get_item_piece")
		{
			var roleProxy2 = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
			if (roleProxy2 != null)
            {
				ShowRewardData showRewardData = new ShowRewardData();
				// The reward object is stored before its list is filled, so the stored reference
				// sees the entries added below.
				roleProxy2.GetGameTableData.ShuiPianReward = showRewardData;
				showRewardData.rewardList = new List<RewardDetail>();
				string itemId = resultJd["itemPiece"]["item"]["itemId"].ToString();
				if (GameConstDataMgr.itemConfig.ContainsKey(itemId))
				{
					showRewardData.rewardList.Add(new RewardDetail()
					{
						isLguiImage = true,
						picUrl = GameConstDataMgr.itemConfig[itemId].picUrl,
						count = resultJd["itemPiece"]["item"]["count"].ToLong(),
						unit = GameConstDataMgr.itemConfig[itemId].unit + "碎片"
					});
				}

				// In xuezhan mode with no round result showing, the grant is reported,
				// RefreshTableShuiPian is sent and the stored reward is cleared. In every other
				// case the reward stays on the table data.
				if (roleProxy2.GetGameTableData.playMode == "xuezhan")
				{
					var roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
                    if (roundResultProxy == null || roundResultProxy.GetResultData == null || !roundResultProxy.GetResultData.isRoundResultShow)
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)TalnotiaSDKBiReportKey.MJGetShuiPian).ToString());
                        SendNotification("RefreshTableShuiPian");
                        roleProxy2.GetGameTableData.ShuiPianReward = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// The values match the itemPiece.err codes; only the member name reaches the debug log.
	/// </summary>
	private enum PieceGetError//碎片获取接口 错误标志
	{
		Success = 0,//成功
		NoConfig = -1,//无此配置信息
		MaxCntPerDay = -2,//当天碎片已经获得最大数量
		NotGetPiece = -3,//未能获得碎片
		InvalidTime = -4,//发放碎片时间点异常（触发某事件后 延迟发放时已经不属于该时间段）
	}

    /// <summary>
    /// Cast from the exchangeStatus of each consumeList entry in the query_piece branch.
    /// </summary>
    public enum PieceQueryError//碎片兑换列表 错误标志
    {
		CanExchange = 0,//可兑换
		NotEnough = -1,//数量不足
		NoTime = -2,//时间不合适
		NULL = -3,//无数据
    }

	/// <summary>
	/// Member names are shown directly as the tip text for failed consume_piece responses, so
	/// renaming a member changes what players read.
	/// </summary>
	private enum PieceChangeError//碎片兑换接口 错误标志
    {
		Success = 0,//碎片兑换成功
		MsgError = -1,//msg 报文错误
		NoTimeLeft = -2,//时间不对
		TargetIdError = -3,//targetId不对
		PieceNotEnough = -4,//碎片不够
		ChangeFail = -5,//兑换失败
		HaveChangeToday = -6,//碎片兑换已达次数上限
	}

}
