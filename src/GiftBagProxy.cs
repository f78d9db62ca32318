/*
 * Picks gift-bag shop items from the "Config/PayUserRule/PayUserGiftBagRule" config. Each Get*Bag
 * method reads the player's charge layer from RoleProxy and, except for anwei, the selected room
 * name from RoomProxy. It then walks the config by category, room and layer to an array of item
 * ids, picks one at random and looks it up in GameConstDataMgr.shopItem. It also returns raw
 * JsonData for two other gift-bag configs, and it carries an isInMonlyBuy flag that this class
 * never reads.
 */
using LitJson;

public class GiftBagProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "GiftBagProxy";

    public bool isInMonlyBuy = false;


    public GiftBagProxy() : base()
    {
        ProxyName = typeof(GiftBagProxy).Name;
        Data = new GiftBagData();
    }

    public GiftBagData GetGiftBagData { get { return Data as GiftBagData; } }

    public ShopItemConstData GetZhuanYunGiftBag()
    {
        RoleProxy vRoleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        RoomProxy vRoomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        string userChargeLayer =  vRoleProxy.GetData.UserChargeLevelLayer;
        JsonData jd = readConfig("Config/PayUserRule/PayUserGiftBagRule");
        string roomName = vRoomProxy.GetData.SelectRoomName;
        // The config path is category, then room name, then charge layer, so the config needs an
        // entry for each room and layer combination that is used.
        JsonData itemList = jd["zhuanyun"][roomName][userChargeLayer];
        System.Random random = new System.Random();
        // The upper bound is exclusive, so 3 ids give an index of 0, 1 or 2 with equal chance.
        int index = random.Next(0, itemList.Count);
        string itemId = itemList[index].ToString();
        ShopItemConstData constData;
        // When the id is missing, the miss is only logged and the default ShopItemConstData is
        // returned, so callers get no other sign of failure.
        if (!GameConstDataMgr.shopItem.TryGetValue(itemId, out constData))
        {
            UnityEngine.Debug.LogError("shopItem do not contain Id:" + itemId);
        }
        return constData;
    }

    /// <summary>
    /// Uses the same selection as GetZhuanYunGiftBag, under the "revenge" key.
    /// </summary>
    public ShopItemConstData GetRevengeGiftBag()
    {
        RoleProxy vRoleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        RoomProxy vRoomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        string userChargeLayer = vRoleProxy.GetData.UserChargeLevelLayer;
        JsonData jd = readConfig("Config/PayUserRule/PayUserGiftBagRule");
        string roomName = vRoomProxy.GetData.SelectRoomName;
        JsonData itemList = jd["revenge"][roomName][userChargeLayer];
        System.Random random = new System.Random();
        int index = random.Next(0, itemList.Count);
        string itemId = itemList[index].ToString();
        ShopItemConstData constData;
        if (!GameConstDataMgr.shopItem.TryGetValue(itemId, out constData))
        {
            UnityEngine.Debug.LogError("shopItem do not contain Id:" + itemId);
        }
        return constData;
    }

    /// <summary>
    /// Unlike the other pickers, this one uses the one-to-one charge layer and has no room level in
    /// the path.
    /// </summary>
    public ShopItemConstData GetAnweiGiftBag()
    {
        RoleProxy vRoleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        RoomProxy vRoomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>(); ;
        string userChargeLayerOne2One = vRoleProxy.GetData.UserChargeLevelLayerOne2One;
        JsonData jd = readConfig("Config/PayUserRule/PayUserGiftBagRule");
        string roomName = vRoomProxy.GetData.SelectRoomName;
        JsonData itemList = jd["anwei"][userChargeLayerOne2One];
        System.Random random = new System.Random();
        int index = random.Next(0, itemList.Count);
        string itemId = itemList[index].ToString();
        ShopItemConstData constData;
        if (!GameConstDataMgr.shopItem.TryGetValue(itemId, out constData))
        {
            UnityEngine.Debug.LogError("shopItem do not contain Id:" + itemId);
        }
        return constData;
    }

    /// <summary>
    /// Uses the same selection as GetZhuanYunGiftBag, under the "bankrupt" key.
    /// </summary>
    public ShopItemConstData GetBankRuptBag()
    {
        RoleProxy vRoleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        RoomProxy vRoomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        string userChargeLayer = vRoleProxy.GetData.UserChargeLevelLayer;
        JsonData jd = readConfig("Config/PayUserRule/PayUserGiftBagRule");
        string roomName = vRoomProxy.GetData.SelectRoomName;
        JsonData itemList = jd["bankrupt"][roomName][userChargeLayer];
        System.Random random = new System.Random();
        int index = random.Next(0, itemList.Count);
        string itemId = itemList[index].ToString();
        ShopItemConstData constData;
        if (!GameConstDataMgr.shopItem.TryGetValue(itemId, out constData))
        {
            UnityEngine.Debug.LogError("shopItem do not contain Id:" + itemId);
        }
        return constData;
    }

    public string GetAnweiGiftBagTs()
    {
        JsonData jd = readConfig("Config/PayUserRule/PayUserGiftBagRule");
        // "timeTs" sits beside the layer keys under "anwei" and is returned as its string form.
        string ts = jd["anwei"]["timeTs"].ToString();
        return ts;
    }

    public JsonData GetRuYiGiftBagConfig()
    {
        // Returns the whole parsed config node, and callers index into it themselves.
        JsonData jd = readConfig("Config/GiftBagConfig/RuYiGiftBagConfig");
        return jd;
    }

    public JsonData GetLaiZiGiftBagConfig()
    {
        JsonData jd = readConfig("Config/GiftBagConfig/LaiziGiftBagConfig");
        return jd;
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
