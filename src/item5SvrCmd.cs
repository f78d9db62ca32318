/*
 * Applies the server's bag replies. "list" rebuilds the whole bag in RoleProxy and notifies the
 * person card and the bag screen. "wear" routes the worn item by its kind id to the avatar,
 * background or table handler. Each handler copies the reply's four-field item array into the
 * matching slot of the role data. It then sends the notifications that redraw that item, and
 * actions other than these two are ignored.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class item5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonResponse response = notification.Body as JsonResponse;
        JsonData result = response.data["result"];
        if (result["action"].ToString() == "list")
        {
            RefreshBag(result);
        }
        else if (result["action"].ToString() == "wear")
        {
            RefreshWearAvator(response, result);
        }
    }

    void RefreshBag(JsonData result)
    {
        BagData bd = new BagData();
        bd.details = new List<BagDetail>();
        bd.outDateId = new List<int>();
        for (int i = 0; i < result["items"].Count; i++)
        {
            // Each item is a positional array: itemId, itemKindId, itemNum, time.
            JsonData data1 = result["items"][i];
            BagDetail bagDetail = new BagDetail();
            bagDetail.itemId = data1[0].ToInt32();
            bagDetail.itemKindId = data1[1].ToInt32();
            bagDetail.itemNum = data1[2].ToInt32();
            bagDetail.time = data1[3].ToInt32();
            bd.details.Add(bagDetail);
        }
        // outDateItems is optional; when it is absent, outDateId stays an empty list.
        if (result["outDateItems"] != null)
        {
            for (int i = 0; i < result["outDateItems"].Count; i++)
            {
                bd.outDateId.Add(result["outDateItems"][i].ToInt32());
            }
        }
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        roleProxy.GetData.bagData = bd;
        if (roleProxy == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy is null");
            return;
        }
        // The person card is refreshed before the bag screen, and both receive the same BagData.
        SendNotification("RefreshPersonCard", bd);
        //设置背包界面信息
        SendNotification("InitBag", bd);
    }

    void RefreshWearAvator(JsonResponse resp, JsonData result)
    {
        // A reply carrying an error only logs it and changes nothing.
        if (resp.data["error"] != null)
        {
            Debug.Log("item5svr wear fail?" + resp.data["error"]);
            return;
        }
        // The avatar range excludes both bounds (5001–5998), while the background (4701–4799) and
        // table (4601–4699) ranges include theirs. Any other kind id is ignored.
        if (result["itemData"][1].ToInt32() > 5000 && result["itemData"][1].ToInt32() < 5999)
        {
            RefreshShowingAvatar(result);
            return;
        }
        else if (result["itemData"][1].ToInt32() >= 4701 && result["itemData"][1].ToInt32() <= 4799)
        {
            RefreshBagUIWearBG(result);
            return;
        }
        else if (result["itemData"][1].ToInt32() >= 4601 && result["itemData"][1].ToInt32() <= 4699)
        {
            RefreshBagUIWearTable(result);
            return;
        }
    }

    void RefreshShowingAvatar(JsonData result)
    {
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy is null");
            return;
        }
        // wearingAvatarData must already exist; the reply only overwrites its fields.
        if (roleProxy.GetData.wearingAvatarData == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
            return;
        }
        roleProxy.GetData.wearingAvatarData.itemId = result["itemData"][0].ToInt32();
        roleProxy.GetData.wearingAvatarData.itemKindId = result["itemData"][1].ToInt32();
        roleProxy.GetData.wearingAvatarData.itemNum = result["itemData"][2].ToInt32();
        roleProxy.GetData.wearingAvatarData.time = result["itemData"][3].ToInt32();
        // The context stored in WearTypeProperty picks the follow-up: the main screen updates the
        // main UI and room avatar, the shop updates the bag UI and store preview using an "item:"
        // key, and any other context swaps the avatar prefab directly.
        if (roleProxy.WearTypeProperty == RoleProxy.WearType.main)
        {
            SendNotification("WearAvatarInMainUI", result["itemData"][1].ToInt32());
            SendNotification("RoomShowAvatar", result["itemData"][1].ToInt32());
            return;
        }
        else if (roleProxy.WearTypeProperty == RoleProxy.WearType.shop)
        {
            SendNotification("BagUIWear", result["itemData"][1].ToInt32());
            SendNotification("WearStoreAvatar", "item:" + result["itemData"][1].ToInt32());
            return;
        }
        else
        {
            roleProxy.GetData.ChangeAvatarPrefab(result["itemData"][1].ToInt32());
            return;
        }

    }

    void RefreshBagUIWearBG(JsonData result)
    {
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy is null");
            return;
        }
        // This path also stops when wearingAvatarData is null, even though it writes
        // wearingBGData.
        if (roleProxy.GetData.wearingAvatarData == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
            return;
        }
        string tempKey = "item:" + result["itemData"][1].ToInt32().ToString();
        // The background images change only when the "item:"-prefixed key is configured; the worn
        // data below is copied either way.
        if (GameConstDataMgr.itemConfig.ContainsKey(tempKey))
        {
            roleProxy.UpdateWearingBg(GameConstDataMgr.itemConfig[tempKey].objUrl, GameConstDataMgr.itemConfig[tempKey].blurUrl);
        }

        roleProxy.GetData.wearingBGData.itemId = result["itemData"][0].ToInt32();
        roleProxy.GetData.wearingBGData.itemKindId = result["itemData"][1].ToInt32();
        roleProxy.GetData.wearingBGData.itemNum = result["itemData"][2].ToInt32();
        roleProxy.GetData.wearingBGData.time = result["itemData"][3].ToInt32();
        StoreTableProxy storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
        // StoreTableProxy may not be registered; if so its use state is not updated, but the
        // notification is still sent.
        if (storeTableProxy != null)
        {
            storeTableProxy.AfterEquipUpdateBGUseState();
        }
        SendNotification("BagUIWearBG", roleProxy.GetData.wearingBGData.itemKindId.ToString());
    }

    void RefreshBagUIWearTable(JsonData result)
    {
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy is null");
            return;
        }
        if (roleProxy.GetData.wearingAvatarData == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy.GetData.wearingAvatarData is null");
            return;
        }
        string tempKey = "item:" + result["itemData"][1].ToInt32().ToString();
        // The table material is replaced only when the item is configured; otherwise the previous
        // material stays while the ids are updated.
        if (GameConstDataMgr.itemConfig.ContainsKey(tempKey))
        {
            roleProxy.GetData.wearingTableData.material = GameConstDataMgr.itemConfig[tempKey].objUrl;
        }
        roleProxy.GetData.wearingTableData.itemId = result["itemData"][0].ToInt32();
        roleProxy.GetData.wearingTableData.itemKindId = result["itemData"][1].ToInt32();
        roleProxy.GetData.wearingTableData.itemNum = result["itemData"][2].ToInt32();
        roleProxy.GetData.wearingTableData.time = result["itemData"][3].ToInt32();
        StoreTableProxy storeTableProxy = Facade.RetrieveProxy("StoreTableProxy") as StoreTableProxy;
        if (storeTableProxy != null)
        {
            storeTableProxy.AfterEquipUpdateTableUseState();
        }
        SendNotification("BagUIWearTable", roleProxy.GetData.wearingTableData.itemKindId.ToString());
    }
}
