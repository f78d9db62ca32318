/*
 * Turns shop-related notifications into purchase prompts and then runs the purchase the player
 * picks. Execute routes each notification type to a builder. The builder fills a tips-data object
 * from a JsonData body, a shop item or a gift-bag proxy, attaches a yesCallBack and opens a panel;
 * ShowNoLoss stores its data on the game table instead of opening one. Every yesCallBack ends in
 * ChargeRequest, which stores the request in RoleChargeDataProxy and then either sends an in-app
 * diamond exchange or starts an SDK payment. ChargeSuccess and ChargeFail are static entry points
 * that read that stored request to choose follow-up actions, then reset it through
 * ClearChargeState once handled.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;

public class ChargeCmd : SimpleCommand
{
	/// <summary>
	/// Refusal codes in a native_pay_failed reply (the account's charge_limited_code). They start
	/// at 1, so an unset code of 0 matches none of them.
	/// </summary>
	public enum ChargeErrorCode
	{
		ERROR_RECOGNITION_VERIFICATION = 1,
		ERROR_AGE_LESS_THAN_EIGHT,
		ERROR_OUT_OF_SINGLE_RECHANGE_LIMIT,
		ERROR_OUT_OF_MONTH_RECHARGE_LIMIT,
	}

	/// <summary>
	/// Body of the LimitTimeGitfBagCharge and TeHuiGitfBagCharge notifications. With isZhuanYun
	/// set, ShowGoodLuck ignores proId and buys the bag from GiftBagProxy.GetZhuanYunGiftBag. With
	/// isShow false it builds the panel data but opens nothing.
	/// </summary>
	public class ShowGoodLuckData
	{
		/// <summary>
		/// 点击购买的商品ID
		/// </summary>
		public string proId;
		/// <summary>
		/// 购买按钮回调
		/// </summary>
		public System.Action yesCallBack;
		/// <summary>
		/// 关闭按钮或隐藏回调
		/// </summary>
		public System.Action noCallBack;
		/// <summary>
		/// 是否显示
		/// </summary>
		public bool isShow = true;
		/// <summary>
		/// 是否为赚运大礼包
		/// </summary>
		public bool isZhuanYun = true;
	}

	/// <summary>
	/// Counts Execute calls across all instances. ChargeShowTips copies the current value into the
	/// cancel action it builds.
	/// </summary>
	static int index;

    /// <summary>
    /// Shared across instances; ClearChargeState cancels it if set and then drops the reference.
    /// </summary>
    static Timer chargeTimer;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
		index++;
		// The notification type selects the handler and fixes what the body must be: JsonData or
		// ShopItemConstData for the tip prompts, a ShowReason, a ShowGoodLuckData, nothing, or a
		// ChargeRuestData. Types not listed here are ignored.
		switch (notification.Type)
        {
            case "CommonCharge":
			case "EnterGameCharge":
			case "ShowNoEnough":
				ChargeShowTips(notification.Body, notification.Type);
				break;
			case "ShowAddMoreCoin":
				ChargeShowAddMoreCoinTips(notification.Body);
				break;
			//只赚不亏--不足金币提示
			case "ShowNoLoss":
				ShowNoLoss(notification.Body, notification.Type);
				break;
			case "EndGameGiftCharge":
				ShowGiftBag((StoreCommonGiftUI.ShowReason)notification.Body, notification.Type);
				break;
			case "LimitTimeGitfBagCharge":
			case "TeHuiGitfBagCharge":
				ShowGoodLuck((ShowGoodLuckData)notification.Body, notification.Type);
				break;
			case "BankRuptGiftBagCharge":
				ShowBankRupt(notification.Type);
				break;
			case "RevengeGitfBagCharge":
				ShowRevenge(notification.Type);
				break;
			case "ChargeWithCallBack":
				// Skips any prompt: the caller's request, with its own callbacks, goes straight to
				// payment or exchange.
				ChargeRequest((ChargeRuestData)notification.Body);
				break;
        }
    }

    /// <summary>
    /// Stores the pending request on RoleChargeDataProxy. ChargeSuccess and ChargeFail run later
    /// and get no request argument, so they read its chargeName and callbacks from here.
    /// </summary>
    public static void SetChargeReq(ChargeRuestData data)
    {
        var getProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>();
        var dataObject = getProxy.DataObject;
        dataObject.chargeRuestData = data;
    }

    /// <summary>
    /// Ends the "ChargeCommand" transaction. When the proxy is registered, it also replaces the
    /// stored request with an empty one (chargeName "", no callbacks) and cancels the timer. If the
    /// proxy is missing, the timer is left as is.
    /// </summary>
    public static void ClearChargeState()
    {
		TransMgr.Instance.TransCompleted("ChargeCommand");
        var getRoleChargeDataProxy = ApplicationFacade.Instance.RetrieveProxy(RoleChargeDataProxy.NAME) as RoleChargeDataProxy;
        if (getRoleChargeDataProxy != null)
        {
            getRoleChargeDataProxy.DataObject.chargeRuestData = new ChargeRuestData();
            if (chargeTimer != null)
            {
                chargeTimer.Cancel();
            }
            chargeTimer = null;
        }
    }     
	    
    /// <summary> 
    /// 购买货币显示提示窗口 
    /// </summary>
    /// <param name="args">通过参数生成对应的显示数据</param>
    public void ChargeShowTips(object args, string type)
    {
		// The cancel action below closes over this snapshot of index and compares it with the live
		// value when the panel's no or close path invokes it.
		int tmpIndex = index;
		System.Action cancelAction = () =>
		{
			int tmpDex = tmpIndex;
			if (tmpDex != index)
				return;
		};

		// Two body shapes are accepted: a JsonData message is tried first, then a
		// ShopItemConstData. Any other body opens nothing.
		JsonData data = args as JsonData;
        if (data != null)
        {
            ChargeTipsData showData = new ChargeTipsData();
            showData.chargeWindow = type;
			// buyCoin and needDiamond are optional. When absent, chipNum stays at its default and
			// needDiamond stays null, which SendShowTips shows as a cost of 0 without choosing a
			// charge type. diamondProduceId is read unconditionally.
			if (data["buyCoin"] != null)
                showData.chipNum = data["buyCoin"].ToLong();
            long? needDiamond = null;
            if (data["needDiamond"] != null)
            {
                needDiamond = data["needDiamond"].ToLong();
            }
            showData.HeadImg = "Text_GoldNotEnough";

			this.SendShowTips (showData,data ["diamondProduceId"].ToString() , needDiamond, cancelAction, type);
        }
		else
		{
            ShopItemConstData constData = args as ShopItemConstData;
			if (constData != null)
			{
				ChargeTipsData showData = new ChargeTipsData();
                // Only the first item's count is shown; an empty or null item list leaves chipNum
                // at its default.
                if (constData.content.items != null && constData.content.items.Count > 0)
                {
					showData.chipNum = constData.content.items[0].count;
                }

				// The item's diamond price drives the exchange-or-pay choice in SendShowTips.
				long? needDiamond = constData.priceDiamond;
				showData.chargeWindow = type;

				showData.HeadImg = "Text_GoldNotEnough";
				this.SendShowTips(showData, constData.productId, needDiamond, cancelAction, type);
			}
		}
    }

	/// <summary>
	/// 购买货币显示提示窗口,返回显示数据 
	/// </summary>
    /// <param name="showTipsData">ui显示数据</param>
	/// <param name="produceId">需要购买的产品ID</param>
    /// <param name="needDiamond">显示需要的钻石</param>
    /// <param name="callback">拒绝购买的回调</param>
    public void SendShowTips(ChargeTipsData showTipsData, string produceId, long? needDiamond, System.Action callback, string type, ChargeRequestType chargeType = ChargeRequestType.NULL)
    {
        RoleProxy role = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        // A null needDiamond is shown as 0.
        showTipsData.needDiamondNum = needDiamond.GetValueOrDefault();
        // The charge type is picked here only when a diamond cost is known and the caller did not
        // force one. Example: needDiamond 100 with 150 diamonds gives Change (spend diamonds);
        // with 50 diamonds it gives Charge (real-money payment). Otherwise the type already on
        // showTipsData is kept.
        if (needDiamond.HasValue && chargeType == ChargeRequestType.NULL)
        {
            if (showTipsData.needDiamondNum <= role.GetData.diamond)
            {
                showTipsData.chargeRequestType = ChargeRequestType.Change;
            }
            else
            {
                showTipsData.chargeRequestType = ChargeRequestType.Charge;
            }
        }

        // Looked up by product id. The panel shows this item, and the yes button looks it up again
        // for price and name.
        showTipsData.shopItemData = GameConstDataMgr.shopItem[produceId];

        // Reads showTipsData.chargeRequestType when clicked, not when built. A change made to the
        // data object before the click therefore decides between exchange and payment.
        showTipsData.yesCallBack = () =>
        {
            ChargeRuestData chargeRuestData = new ChargeRuestData();
            chargeRuestData.chargeType = showTipsData.chargeRequestType;
            chargeRuestData.price = (GameConstDataMgr.shopItem[produceId].price);
            chargeRuestData.displayName = GameConstDataMgr.shopItem[produceId].displayName;
            chargeRuestData.productId = produceId;
            ChargeRequest(chargeRuestData);
        };
        showTipsData.noCallBack = callback;
        // The panel receives both callbacks through showTipsData; nothing here waits for the
        // result.
        ApplicationFacade.Instance.CreateUIHandle("UINotEnoughPanel", showTipsData);
    }

    /// <summary>
    /// 显示只赚不亏包
    /// </summary>
    /// <param name="arg"></param>
    /// <param name="type"></param>
    public void ShowNoLoss(object arg, string type)
    {
        // Builds the no-loss prompt data and stores it on the game table data rather than opening
        // a panel. Nothing is built when GameTableProxy is not registered.
        JsonData data = arg as JsonData;
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            return;
        }

        NoLossTipsData noLossTipsData = new NoLossTipsData();
        NoLossGiftData noLossGiftData = new NoLossGiftData();
        // buyCoin and plusCoin are optional and keep their defaults when absent. The price comes
        // from the shop item named by diamondProduceId.
        if (data["buyCoin"] != null)
        {
            noLossGiftData.buyCoin = data["buyCoin"].ToLong();
        }
        if (data["plusCoin"] != null)
        {
            noLossGiftData.plusCoin = data["plusCoin"].ToLong();
        }
        string produceId = data["diamondProduceId"].ToString();
        noLossGiftData.price = GameConstDataMgr.shopItem[produceId].price;

        noLossTipsData.noLossGiftData = noLossGiftData;
        // Every buy button built here uses Charge, so these purchases go to SDK payment and never
        // to diamond exchange.
        ChargeRequestType type1 = ChargeRequestType.Charge;
        noLossTipsData.yesCallBack = () =>
        {
            ChargeRuestData rdata = new ChargeRuestData();
            rdata.chargeType = type1;
            rdata.productId = produceId;
            rdata.displayName = GameConstDataMgr.shopItem[produceId].displayName;
            rdata.price = (GameConstDataMgr.shopItem[produceId].price);
			ChargeRequest(rdata);
        };
        // The no-loss buy button and the general yes button share one action.
        noLossTipsData.noLossBuyClick = noLossTipsData.yesCallBack;

        RoleProxy proxy = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;
        RoleData role = proxy.GetData;
        // An extra bag from GetAnweiGiftBag is offered only to players whose charge level is NULL,
        // tR or sR, and only when the no-loss price is at least 18. With a price of 12 nothing is
        // added; with 18 the bag is attached if GetAnweiGiftBag returns one.
        if (role.UserChargeLevel == UserChargeLevel.NULL || role.UserChargeLevel == UserChargeLevel.tR || role.UserChargeLevel == UserChargeLevel.sR)
        {
            if (noLossGiftData.price >= 18)
            {
                GiftBagProxy giftProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
                ShopItemConstData anweiGiftBag = giftProxy.GetAnweiGiftBag();
                if (anweiGiftBag != null)
                {
                    noLossTipsData.anweiGiftData = new AnweiGiftData()
                    {
                        buyCoin = anweiGiftBag.buyCoin,
                        plusCoin = anweiGiftBag.plusCoin,
                        price = anweiGiftBag.price,
                        ts = giftProxy.GetAnweiGiftBagTs(),
                    };
                    // Buys the extra bag by its own product id, with name and price read from the
                    // shop table at click time.
                    noLossTipsData.anweiBuyClick = () =>
                    {
                        ChargeRuestData rdata = new ChargeRuestData();
                        rdata.chargeType = type1;
                        rdata.productId = anweiGiftBag.productId;
                        rdata.displayName = GameConstDataMgr.shopItem[anweiGiftBag.productId].displayName;
                        rdata.price = (GameConstDataMgr.shopItem[anweiGiftBag.productId].price);
                        ChargeRequest(rdata);
                    };
                }
            }
        }

        if (gameTableProxy != null)
        {
            gameTableProxy.GetGameTableData.noLossAwardGiftShowTipsData = noLossTipsData;
        }
        else
        {
            Debug.LogError("gameTableProxy = null");
        }
    }

    /// <summary>
    /// 显示拿赚运大礼包
    /// </summary>
    /// <param name="showGoodLuckData"></param>
    /// <param name="type"></param>
    public void ShowGoodLuck(ShowGoodLuckData showGoodLuckData, string type)
    {
        // chargeWindow keeps the notification type on the panel data.
        GoodLuckTipsData dayGiftTipsData = new GoodLuckTipsData();
        dayGiftTipsData.chargeWindow = type;
        // The limit-time type marks the panel as a limited-time gift. The other type is flagged
        // bankrupt only when the table's ChargStatus is 0.
        if (type == "LimitTimeGitfBagCharge")
        {
            dayGiftTipsData.isLimitTimeGift = true;
        }
        else
        {
            GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameTableProxy != null && gameTableProxy.GetGameTableData.ChargStatus == 0)
            {
                dayGiftTipsData.isBankrupt = true;
            }
        }
        
        GiftBagProxy giftBagProxy = (Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy);

		// The displayed count, tag, price text, picture and coins come from the GetZhuanYunGiftBag
		// bag even when a different proId is bought. If that bag is missing, the method logs and
		// opens nothing, whatever isZhuanYun says.
		var shopItemConstData = giftBagProxy.GetZhuanYunGiftBag();
		string proId = "";
		if (showGoodLuckData.isZhuanYun)
        { 
            //赚运大礼包
            proId = shopItemConstData != null ? shopItemConstData.productId : "";
        }
        else
        {
            //非赚运大礼包礼包传进来的ID
            proId = showGoodLuckData.proId;
        }
		if (shopItemConstData != null)
        {
            dayGiftTipsData.chipNum = shopItemConstData.count;
            dayGiftTipsData.tagTxt = shopItemConstData.bonus;
            // The price is cast to int for the button text, which truncates, so 6.9 shows as 6.
            dayGiftTipsData.sureBtnTxt = ((int)shopItemConstData.price).ToString() + "元购买";
            dayGiftTipsData.prodId = proId;
            dayGiftTipsData.chipImage = shopItemConstData.pic;
            dayGiftTipsData.buyCoin = shopItemConstData.buyCoin;
            dayGiftTipsData.plusCoin = shopItemConstData.plusCoin;
        }
		else
		{
			Debug.LogError (type + "GameConstDataMgr.shopItem do not contain produceId:" + proId);
			return;
		}

        ChargeRequestType type1 = ChargeRequestType.Charge;
        // Buys proId, which may differ from the displayed bag, with name and price looked up at
        // click time.
        dayGiftTipsData.yesCallBack = () =>
        {
            ChargeRuestData rdata = new ChargeRuestData();
            rdata.chargeType = type1;
            rdata.productId = proId;
            rdata.displayName = GameConstDataMgr.shopItem[proId].displayName;
            rdata.price = (GameConstDataMgr.shopItem[proId].price);
			ChargeRequest(rdata);
        };
        // Adds the caller's close action to the new data object's noCallBack.
        dayGiftTipsData.noCallBack += showGoodLuckData.noCallBack;
        if (showGoodLuckData.isShow)
        {
            ApplicationFacade.Instance.CreateUIHandle("UIGoodLuckPanel", dayGiftTipsData);
        }
    }

    public void ShowRevenge(string type)
    {
        // Builds the revenge panel from GiftBagProxy.GetRevengeGiftBag; when no bag is returned it
        // logs and opens nothing.
        GiftBagProxy giftBagProxy = (Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy);

        RevengeTipsData revengeTipsData = new RevengeTipsData();
        ShopItemConstData revengeGiftBag = giftBagProxy.GetRevengeGiftBag();
        if (revengeGiftBag != null)
        {
            revengeTipsData.buyChipNum = revengeGiftBag.buyCoin;
            revengeTipsData.plusChipNum = revengeGiftBag.plusCoin;
            revengeTipsData.tagTxt = revengeGiftBag.bonus;
            revengeTipsData.sureBtnTxt = ((int)revengeGiftBag.price).ToString() + "元购买";
            revengeTipsData.prodId = revengeGiftBag.productId;
            revengeTipsData.chipImage = revengeGiftBag.pic;
        }
        else
        {
            Debug.LogError(type + " GameConstDataMgr.shopItem do not contain revenge gift bag");
            return;
        }

        // Fixed to Charge, so the buy goes to SDK payment.
        ChargeRequestType type1 = ChargeRequestType.Charge;
        revengeTipsData.yesCallBack = () =>
        {
            ChargeRuestData rdata = new ChargeRuestData();
            rdata.chargeType = type1;
            rdata.productId = revengeGiftBag.productId;
            rdata.displayName = GameConstDataMgr.shopItem[revengeGiftBag.productId].displayName;
            rdata.price = (GameConstDataMgr.shopItem[revengeGiftBag.productId].price);
            ChargeRequest(rdata);
        };

        ApplicationFacade.Instance.CreateUIHandle("UIRevengePanel", revengeTipsData);
    }

    public void ShowBankRupt(string type)
    {
        BankRuptTipsData bankRuptTipsData = new BankRuptTipsData();
        // Uses the bag from GetBankRuptBag; no bag means a logged error and no panel.
        ShopItemConstData shopItemConstData = (Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy).GetBankRuptBag();
        if (shopItemConstData != null)
        {
            bankRuptTipsData.sureBtnTxt = ((int)shopItemConstData.price).ToString() + "元购买";
            bankRuptTipsData.prodId = shopItemConstData.productId;
            bankRuptTipsData.buyCoin = shopItemConstData.buyCoin;
            bankRuptTipsData.plusCoin = shopItemConstData.plusCoin;
        }
        else
        {
            Debug.LogError(type +  "shopItemConstData is null");
            return;
        }

        ChargeRequestType type1 = ChargeRequestType.Charge;
        bankRuptTipsData.yesCallBack = () =>
        {
            ChargeRuestData chargeRuestData = new ChargeRuestData();
            chargeRuestData.chargeType = type1;
            // The product id is read from the panel data when clicked.
            chargeRuestData.productId = bankRuptTipsData.prodId;
            chargeRuestData.displayName = GameConstDataMgr.shopItem[bankRuptTipsData.prodId].displayName;
            chargeRuestData.price = (GameConstDataMgr.shopItem[bankRuptTipsData.prodId].price);
            ChargeRequest(chargeRuestData);
        };
        ApplicationFacade.Instance.CreateUIHandle("UIDongShanPanel", bankRuptTipsData);
    }

    public void ChargeShowAddMoreCoinTips(object args)
    {
        // needDiamond, count and productId are all read from the JsonData body without checks. The
        // charge type is preset to Change and also passed as forced, so the diamond comparison in
        // SendShowTips is skipped and the yes button exchanges diamonds. No cancel action is
        // attached.
        JsonData data = args as JsonData;
        long needDiamond = data["needDiamond"].ToLong();
        long count = data["count"].ToLong();
        string produceIds = data["productId"].ToString();

        ChargeTipsData showData = new ChargeTipsData();
        showData.chargeWindow = "ShowAddMoreCoin";
        showData.HeadImg = "Text_Moregold";
        showData.chipNum = count;
        showData.chargeRequestType = ChargeRequestType.Change;
		this.SendShowTips(showData, produceIds, needDiamond,null, "ShowAddMoreCoin", ChargeRequestType.Change);
    }

    public void ShowGiftBag(StoreCommonGiftUI.ShowReason showReason, string chargeType)
    {
        string key = "只赚不亏大礼包";
        string keyc = "越赢越多大礼包";
        // forMainPei selects the first store key; any other reason selects the second.
        key = showReason == StoreCommonGiftUI.ShowReason.forMainPei ? key : keyc;

        StoreProxy storeProxy = (Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy);
        // The chain-gift dictionary must be non-empty and contain the key. Otherwise only errors
        // are logged, including whether the store proxy was missing or how many entries it had.
        if (storeProxy != null && storeProxy.GetData.storeGiftProxyDicData.procuctChainGift.Count > 0)
        {
            StoreGiftData storeGiftData;
            if (storeProxy.GetData.storeGiftProxyDicData.procuctChainGift.TryGetValue(key, out storeGiftData))
            {
                ApplicationFacade.Instance.CreateUIHandle("StoreCommonGiftUI", new StoreCommonGiftUI.CreateArg()
				{ showReason = showReason, storeGiftData = storeGiftData, chargeType = chargeType });
            }
            else
            {
                Debug.LogError("procuctChainGift not contain key:" + key);
            }
        }
        else
        {
            Debug.LogError("storeProxy is " + (storeProxy == null));
            if (storeProxy != null)
            {
                Debug.LogError("procuctChainGift count is:" + storeProxy.GetData.storeGiftProxyDicData.procuctChainGift.Count);
            }
        }
    }


    /// <summary>
    /// Each read replaces the stored request with a new empty one before returning the proxy, so
    /// reading Proxy discards any pending request data.
    /// </summary>
    public RoleChargeDataProxy Proxy
    {
        get
        {
            var getProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>();
            var dataObject = getProxy.DataObject;
            dataObject.chargeRuestData = new ChargeRuestData();
            return getProxy;
        }
    }

    public RoleChargeData DataObject
    {
        // Goes through Proxy, so each read of DataObject also resets chargeRuestData.
        get { return Proxy.DataObject; }
    }

    public static void ChargeRequest(ChargeRuestData chargeRuestData)
    {
        // The request is stored before anything is sent, so the later success or fail handlers
        // find it.
        SetChargeReq(chargeRuestData);
        // Change spends diamonds: a loading tip opens and the product id goes out as an
        // in_app_diamond_buy notification. Any other type, including NULL, opens a loading tip and
        // starts an SDK payment. That payment takes the price as text (6 becomes "6") plus the
        // product id, display name and user id.
        if (chargeRuestData.chargeType == ChargeRequestType.Change)
        {
            string produceId = chargeRuestData.productId;
			ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",new LoadingTipsData(){loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate ,text = "正在为您兑换金币，请稍候"});
            ApplicationFacade.Instance.SendNotification("in_app_diamond_buy", produceId);
        }
        else
        {
            var accountProxy = ApplicationFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;

            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您充值，请稍候" });
            string price = chargeRuestData.price.ToString();
            TalnotiaSDK.Instance.payBy(price, "1", chargeRuestData.productId, chargeRuestData.displayName, accountProxy.GetData.userId.ToString(), "9999", "", "");
        }
    }

    public static void ChargeSuccess(string proId, ShowRewardData showRewardData)
    {
		// Completes the transaction first; ClearChargeState at the end also calls it and resets
		// the stored request.
		TransMgr.Instance.TransCompleted("ChargeCommand");

        RoleChargeDataProxy chargeProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleChargeDataProxy>();
        // The prize panel defaults to a variant that needs a click; the listed chargeName values
        // get the variant without buttons. EndGameGiftCharge keeps the default.
        var type = PrizeTipsType.NormalBtnNeedClick;
        if (chargeProxy.DataObject.chargeRuestData.chargeName != "EndGameGiftCharge")
        {
            switch (chargeProxy.DataObject.chargeRuestData.chargeName)
            {
                case "RevengeGitfBagCharge":
                case "TeHuiGitfBagCharge":
                case "DiBaoGitfBagCharge":
                case "EnterGameCharge":
                case "ShowAddMoreCoin":
                    type = PrizeTipsType.NullBtn;
                    break;
            }
        }
        var gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        var gameDataProxy = ApplicationFacade.Instance.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        var storeProxy = ApplicationFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        var vipProxy = ApplicationFacade.Instance.RetrieveProxy(VIPProxy.NAME) as VIPProxy;

        // The follow-up depends on the stored chargeName. It may re-enter a game, show the
        // game-end panel, notify the store gift UI, re-send quick start, or call the request's
        // success callback with its product id. Unlisted names, including the empty default,
        // notify the store and VIP proxies of the purchased proId.
        switch (chargeProxy.DataObject.chargeRuestData.chargeName)
        {
            case "EnterGameCharge":
                var roomProxy = ApplicationFacade.Instance.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                // A 2v2 group flagged for entering after a charge requests game entry directly;
                // otherwise the scene moves to the game scene.
                if (roomProxy != null && roomProxy.GetData.room2v2GroupData != null && roomProxy.GetData.room2v2GroupData.isEnterGameCharge)
                {
                    ApplicationFacade.Instance.SendNotification("ReqEnterGame");
                }
                else
                {
                    SceneMgr.Instance.TransferToScene(SceneName.Game, null, null, true, null, true);
                }
                break;
            case "DiBaoGitfBagCharge":
                // Shows the game-end panel only while the table is at the round result. With no
                // table proxy it moves to the game scene; in any other table state nothing
                // follows.
                if (gameTableProxy != null && gameTableProxy.GetGameTableData.tableState == TableState.RoundResultInterface)
                {
                    GameEndManager.ShowPanel();
                }
                else if (gameTableProxy == null)
                {
                    SceneMgr.Instance.TransferToScene(SceneName.Game, null, true, null, null, true);
                }
                break;
            case "EndGameGiftCharge":
                ApplicationFacade.Instance.SendNotification("StoreCommomGiftBuySuccess");
                break;
            case "LimitTimeGitfBagCharge":
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
                {
                    GameEndManager.ShowPanel();
                }
                // The limit-time bag's trigger timestamp is saved whichever scene is current.
                gameDataProxy.SaveCliResetLimitTimeBagTriggerTS();
                break;
            case "ShowAddMoreCoin":
                // Quick start is re-sent only in the game scene while the player is seated.
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Game && gameTableProxy != null && gameTableProxy.GetGameTableData.tableState == TableState.SitDown)
                {
                    ApplicationFacade.Instance.SendNotification("QuickStartCliSend");
                }
                break;
            case "ChargeWithCallBack":
                if (chargeProxy.DataObject.chargeRuestData.successCallBack != null)
                {
                    chargeProxy.DataObject.chargeRuestData.successCallBack(chargeProxy.DataObject.chargeRuestData.productId);
                }
                break;
            default:
                storeProxy.GiftChargeSuccess(proId);
                vipProxy.ChargeSuccess(proId);
                break;
        }

		// Only this one product id updates first-pay state, passing 1 and the id.
		if (proId == "TY9999D0006070") {
			gameDataProxy.UpdateFirstPay (1, proId);
		}

        // The reward panel opens after the follow-up actions and before the request is cleared.
        ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData { prizeTipsType = type, showRewardData = showRewardData, HeadImg = "Commond_UI1_57" });

        ClearChargeState();
    }

    public static void ChargeFail()
    {
		TransMgr.Instance.TransCompleted("ChargeCommand");
        // The loading tip opened by ChargeRequest is hidden on every failure, even when no request
        // is stored.
        ApplicationFacade.Instance.SendNotification("HideTipsLoading");
		var chargeProxy = ApplicationFacade.Instance.RetrieveProxy(RoleChargeDataProxy.NAME) as RoleChargeDataProxy;

        // With no proxy or request there is nothing to route, and ClearChargeState is not run.
        if (chargeProxy == null || chargeProxy.DataObject.chargeRuestData == null)
        {
            return;
        }

        // Failure follow-up is chosen by chargeName, as on success. EnterGameCharge and unlisted
        // names, including the empty default, send DisableNotEnough with true.
        // RevengeGitfBagCharge gets only the reset.
        switch (chargeProxy.DataObject.chargeRuestData.chargeName)
        {
            case "EnterGameCharge":
                ApplicationFacade.Instance.SendNotification("DisableNotEnough", true);
                break;
            case "DiBaoGitfBagCharge":
            case "LimitTimeGitfBagCharge":
                ApplicationFacade.Instance.SendNotification("HideGoodLuck");
                break;
            case "EndGameGiftCharge":
                ApplicationFacade.Instance.SendNotification("StoreCommomGiftBuyFail");
                break;
			case "BankRuptGiftBagCharge":
				ApplicationFacade.Instance.SendNotification("HideGoodLuck");
				break;
            case "ChargeWithCallBack":
                if (chargeProxy.DataObject.chargeRuestData.failCallBack != null)
                {
                    // The fail callback gets the stored product id, as the success callback does.
                    chargeProxy.DataObject.chargeRuestData.failCallBack(chargeProxy.DataObject.chargeRuestData.productId);
                }
                break;
            case "RevengeGitfBagCharge":
                break;
            default:
                ApplicationFacade.Instance.SendNotification("DisableNotEnough", true);
                break;
        }

        ClearChargeState();
    }

}
