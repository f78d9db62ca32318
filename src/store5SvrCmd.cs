/*
 * Processes a store response. An error shows a two-button tip that can send the player to the
 * diamond shop, and it sends ChargedQuit while a table is playing. Otherwise each tab in
 * result.tabs is matched by name, and its item ids are looked up in GameConstDataMgr config to
 * fill StoreProxy; ids missing from config are skipped. Notifications then tell listeners to
 * refresh. Separately, result.action "coinbuy" requests a store reload and "history" sets the
 * order flags in GameDataProxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
using System.Collections.Generic;
using System;
public class store5SvrCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{

		base.Execute(notification);

		JsonResponse resp = notification.Body as JsonResponse;

		// Any error ends the command before tabs or actions are read.
		JsonData respErrData = resp.data["error"];
		if (respErrData != null)
		{
            // The loading tip is hidden before the error tip opens.
            ApplicationFacade.Instance.SendNotification("HideTipsLoading");
            // The yes button closes the buy window, opens ShopUI and shows its diamond tab.
            // noCallBack gets an empty delegate, to which ShopUI.Show then adds Disable.
            ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData 
            { 
                text = respErrData["info"].ToString(),                
                sureBtnTxt = "前往购买",
                yesCallBack = delegate
                {
                    
                    SendNotification("HideStoreBuyUI");
                    ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                    SendNotification("ShowShop", new ShopTypeData { shopType = ShopType.ZuanShi, noCallBack = delegate { } });
                }
            }, UIManager.UIOpenAction.DestorySameLayer,false);
            // During a game in the Playing state, an error also sends ChargedQuit.
            GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameTableProxy != null && (gameTableProxy.Data as GameTableData).tableState == TableState.Playing)
            {
                ApplicationFacade.Instance.SendNotification("ChargedQuit");

            }
            return;
		}

		JsonData tabsData = resp.data["result"]["tabs"];
		if (tabsData != null)
		{
            StoreProxy storeProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreProxy>();
            StoreBuyWinProxy storeBuyWinProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<StoreBuyWinProxy>();
            // Coin and diamond lists are collected locally and written to the proxy only after
            // every tab has been read.
            List<ShopItemConstData> jinBiDatas = new List<ShopItemConstData>();
            List<ShopItemConstData> zuanShiDatas = new List<ShopItemConstData>();

			// limitTime and limitCount gifts are cleared in their own branches. normalGift entries
			// are only overwritten or added here, never removed.
			if (storeProxy.GetData.storeGiftProxyDicData != null)
			{
				storeProxy.GetData.storeGiftProxyDicData.procuctChainGift.Clear();
			}

			for (var i = 0; i < tabsData.Count; i++)
			{
				// Both the coin and diamond tabs look ids up in GameConstDataMgr.coinItem and keep
				// the server's order; unknown ids are skipped.
				if (tabsData[i]["name"].ToString() == "coin")
				{
					JsonData coinTabsData = tabsData[i]["items"];
					for (var j = 0; j < coinTabsData.Count; j++)
					{
						// ToString on each items element gives the id text used as the config key.
						var id = coinTabsData[j].ToString();
						if (GameConstDataMgr.coinItem.ContainsKey(id))
						{							
							jinBiDatas.Add(GameConstDataMgr.coinItem[id]);
						}
					}
				}
				else if (tabsData[i]["name"].ToString() == "diamond")
				{					
					JsonData diamondTabsData = tabsData[i]["items"];
					for (var j = 0; j < diamondTabsData.Count; j++)
					{
						var id = diamondTabsData[j].ToString();
						if (GameConstDataMgr.coinItem.ContainsKey(id))
						{
							zuanShiDatas.Add(GameConstDataMgr.coinItem[id]);
						}
					}
				}
				else if (tabsData[i]["name"].ToString() == "gift")
				{
					JsonData giftTabsData = tabsData[i]["items"];
					// Whichever gift-type tab comes first creates the gift dictionary holder.
					if (storeProxy.GetData.storeGiftProxyDicData == null)
					{
						storeProxy.GetData.storeGiftProxyDicData = new StoreGiftProxyDicData();
					}

					for (var j = 0; j < giftTabsData.Count; j++)
					{
						var id = giftTabsData[j].ToString();
						if (GameConstDataMgr.storeConfig.storeGiftDatas.normalGift.ContainsKey(id))
						{
							storeProxy.GetData.storeGiftProxyDicData.normalGift[id] = GameConstDataMgr.storeConfig.storeGiftDatas.normalGift[id];
						}
					}
				}

				else if (tabsData[i]["name"].ToString() == "suit")
				{
					JsonData suitTabsData = tabsData[i]["items"];
                    // Suit, item, table and background tabs each replace their dictionary with a
                    // new one, so entries from an earlier response do not survive.
                    storeProxy.GetData.storeSuitDatas = new Dictionary<string, StoreSuitData>();
					for (var j = 0; j < suitTabsData.Count; j++)
					{
						var id = suitTabsData[j].ToString();
						if (GameConstDataMgr.storeConfig.storeSuitDatas.ContainsKey(id))
						{
							storeProxy.GetData.storeSuitDatas[id] = GameConstDataMgr.storeConfig.storeSuitDatas[id];
						}
					}
				}
                else if (tabsData[i]["name"].ToString() == "item")
                {
                    JsonData itemTabsData = tabsData[i]["items"];
                    storeProxy.GetData.storeItemDatas = new Dictionary<string, StoreItemData>();
                    for (var j = 0; j < itemTabsData.Count; j++)
                    {
                        var id = itemTabsData[j].ToString();
                        if (GameConstDataMgr.storeConfig.storeItemDatas.ContainsKey(id))
                        {
                            storeProxy.GetData.storeItemDatas[id] = GameConstDataMgr.storeConfig.storeItemDatas[id];
                        }
                    }
                }
                else if (tabsData[i]["name"].ToString() == "playTable") 
                {
                    JsonData itemTabsData = tabsData[i]["items"];
                    storeProxy.GetData.storeTableDatas = new Dictionary<string, StoreTableConfigData>();
                    for (var j = 0; j < itemTabsData.Count; j++)
                    {
                        var id = itemTabsData[j].ToString();
                        // Table ids from the server are product ids. storeTableProIdDic maps each
                        // to a config key, and both the proxy dictionary and the lookup in
                        // storeTableDatas use that mapped key.
                        if (GameConstDataMgr.storeConfig.storeTableProIdDic.ContainsKey(id))
                        {
                            storeProxy.GetData.storeTableDatas[GameConstDataMgr.storeConfig.storeTableProIdDic[id]] = GameConstDataMgr.storeConfig.storeTableDatas[GameConstDataMgr.storeConfig.storeTableProIdDic[id]];
                        }
                    }
                }
                else if (tabsData[i]["name"].ToString() == "backGround") 
                {
                    JsonData backgroundTabsData = tabsData[i]["items"];
                    storeProxy.GetData.storeBGDatas = new Dictionary<string, StoreBGConfigData>();
                    for (var j = 0; j < backgroundTabsData.Count; j++)
                    {
                        var id = backgroundTabsData[j].ToString();
                        // Backgrounds follow the same product-id-to-key mapping through
                        // storeBGProIdDic.
                        if (GameConstDataMgr.storeConfig.storeBGProIdDic.ContainsKey(id))
                        {
                            storeProxy.GetData.storeBGDatas[GameConstDataMgr.storeConfig.storeBGProIdDic[id]] = GameConstDataMgr.storeConfig.storeBGDatas[GameConstDataMgr.storeConfig.storeBGProIdDic[id]];
                        }
                    }
                }
				else if (tabsData[i]["name"].ToString() == "limitTime")
				{
					JsonData giftTabsData = tabsData[i]["items"];
					if (storeProxy.GetData.storeGiftProxyDicData == null)
					{
						storeProxy.GetData.storeGiftProxyDicData = new StoreGiftProxyDicData();
					}
					storeProxy.GetData.storeGiftProxyDicData.limitTimeGift.Clear();

					for (var j = 0; j < giftTabsData.Count; j++)
					{
						var id = giftTabsData[j].ToString();
						if (GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeGift.ContainsKey(id))
						{
							storeProxy.GetData.storeGiftProxyDicData.limitTimeGift[id] = GameConstDataMgr.storeConfig.storeGiftDatas.limitTimeGift[id];
						}
					}					
				}
				else if (tabsData[i]["name"].ToString() == "limitCount")
				{
					JsonData giftTabsData = tabsData[i]["items"];
					if (storeProxy.GetData.storeGiftProxyDicData == null)
					{
						storeProxy.GetData.storeGiftProxyDicData = new StoreGiftProxyDicData();
					}
					storeProxy.GetData.storeGiftProxyDicData.limitCountGift.Clear();

					for (var j = 0; j < giftTabsData.Count; j++)
					{
						var id = giftTabsData[j].ToString();
                        int buyNum = 0;
                        int totalNum = 0;
						// soldInfo[id] is a [bought, total] pair: [2, 5] gives buyNum 2 and
						// totalNum 5. Without an entry, both stay 0.
						if (GameConstDataMgr.storeConfig.storeGiftDatas.limitCountGift.ContainsKey(id))
						{
                            if (tabsData[i]["soldInfo"][id] != null)
                            {
                                buyNum = tabsData[i]["soldInfo"][id][0].ToInt32();
                                totalNum = tabsData[i]["soldInfo"][id][1].ToInt32();
                            }
                            
                            // Each limit-count entry wraps the config gift with the live counts
                            // and copies its dataType.
                            storeProxy.GetData.storeGiftProxyDicData.limitCountGift[id] = new StoreGiftProxyLimitCountGiftData()
							{
								constData = GameConstDataMgr.storeConfig.storeGiftDatas.limitCountGift[id],
								buyNum = buyNum,
								totalNum = totalNum,
								dataType = GameConstDataMgr.storeConfig.storeGiftDatas.limitCountGift[id].dataType
							};
						}
					}
				}
				else if (tabsData[i]["name"].ToString() == "procuctChain")
				{
				
					if (storeProxy.GetData.storeGiftProxyDicData == null)
					{
						storeProxy.GetData.storeGiftProxyDicData = new StoreGiftProxyDicData();
					}
                    // A chain tab carries one product id in chainInfo. The gift is stored under
                    // the server's displayName only if that equals the config displayName;
                    // otherwise an error is logged and nothing is stored.
                    if (tabsData[i]["chainInfo"] != null)
                    {
                        var id = tabsData[i]["chainInfo"].ToString();
                        var displayName = tabsData[i]["displayName"].ToString();
                        StoreGiftData storeGiftData;
                        if (GameConstDataMgr.storeConfig.storeGiftDatas.procuctChainGift.TryGetValue(id, out storeGiftData))
                        {
                            if (storeGiftData.displayName.Equals(displayName))
                            {
                                storeProxy.GetData.storeGiftProxyDicData.procuctChainGift[displayName] = storeGiftData;
                            }
                            else
                            {
                                Debug.LogError("前端配置displayName：" + storeGiftData.displayName + "不等于 后端配置displayName：" + displayName);
                            }
                        }
                        else
                        {
                            // An empty chainInfo is not logged as missing.
                            if (!string.IsNullOrEmpty(id))
                            {
                                Debug.LogError("procuctChainGift 前端配置 不包含Id:" + id);
                            }                            
                        }
                    }
                   
				}
                else if (tabsData[i]["name"].ToString() == "dailyPreferential")
                {
                    // The daily offer id is the second element of dailyPreferentialInfo.
                    var id = tabsData[i]["dailyPreferentialInfo"][1].ToString();
                    StoreDiscountGiftData storeDiscountGiftData;
                    if (GameConstDataMgr.storeConfig.storeGiftDatas.dailyDiscountGift.TryGetValue(id, out storeDiscountGiftData))
                    {
                        storeProxy.GetData.storeGiftProxyDicData.dailyDiscountGift = storeDiscountGiftData;
                        // CurDiscStoreGift is set, and RefreshStoreGift sent, only while it is
                        // still null. dailyDiscountGift is replaced on every response, and an
                        // unknown id sets it to null.
                        if (storeProxy.CurDiscStoreGift == null)
                        {
                            storeProxy.CurDiscStoreGift = storeDiscountGiftData;
                            SendNotification("RefreshStoreGift");
                        }
                    }
                    else
                    {
                        storeProxy.GetData.storeGiftProxyDicData.dailyDiscountGift = null;
                    }                    
                }
			}	
						

            // Coin and diamond lists are replaced whenever a tabs response arrives, even when the
            // matching tab is absent, which leaves them empty.
            storeProxy.GetData.jinBiDatas = jinBiDatas;
            storeProxy.GetData.zuanShiDatas = zuanShiDatas;

			// The coin and diamond refresh notifications carry their new lists as bodies.
			SendNotification("OnStoreDataInit", storeProxy.GetData.storeItemDatas);
            SendNotification("RefreshAllStoreHandler");            
            SendNotification("RefreshJinBiUI", jinBiDatas);
            SendNotification("RefreshZuanShiUI", zuanShiDatas);
		}

		// The action block runs whether or not tabs were present.
		if (resp.data["result"]["action"] != null)
		{
			if (resp.data["result"]["action"].ToString() == "coinbuy")
			{
                // After a coin purchase, the monthly bag window is hidden if its proxy reports
                // isInMonlyBuy, and then the store tabs are requested again.
                if ((Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy).isInMonlyBuy)
                {
                    SendNotification("HideMonthlyBag");
                }

				SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });
			}

            if (resp.data["result"]["action"].ToString() == "history")
            {
                GameDataProxy t2 = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                // Any orders set isBuyOrder. isBuyOrderToday takes the date of the first order
                // whose first field parses as a date and stays false if none parses. So if that
                // first parseable order is from yesterday, the flag is false even when a later
                // order is from today.
                if (resp.data["result"]["orders"] != null && resp.data["result"]["orders"].Count > 0)
                {
                    t2.GetData.isBuyOrder = true;
                    t2.GetData.isBuyOrderToday = false;
                    for (int i = 0; i < resp.data["result"]["orders"].Count; i++)
                    {
                        DateTime time;
                        if (DateTime.TryParse(resp.data["result"]["orders"][i][0].ToString(), out time))
                        {
                            t2.GetData.isBuyOrderToday = (DateTime.Now.Date.Equals(time.Date));
                            break;
                        }
                    }
                }
                else
                {
                    // No orders clears isBuyOrder but leaves isBuyOrderToday as it was.
                    t2.GetData.isBuyOrder = false;
                }
            }
		}
	}
}
