/*
 * Applies a jubaopen server response to the shared JuBaoPenData held by JuBaoPenProxy and tells
 * the UI what changed. Execute expects a JsonResponse body, takes its result object, merges every
 * present field into the data through ParseData, then branches on the action string. getreward
 * starts the award flow. addPeak, addSave and query broadcast a refresh, and save only updates the
 * data. newbeeCard opens a prize panel whose confirmation triggers the increase animation.
 */
using System;using System.Collections.Generic;using LitJson;public class jubaopenSvrCmd : PureMVC.Patterns.Command.SimpleCommand {
    private JuBaoPenProxy juBaoPenProxy;
    private JuBaoPenData juBaoPenData;
    /// <summary>
    /// Set in Execute before ParseData runs; ParseData reads only this field.
    /// </summary>
    JsonData result = null;
    public override void Execute(PureMVC.Interfaces.INotification notification) {
        base.Execute(notification);
        juBaoPenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        // A missing proxy or data object is logged, and the whole response is dropped.
        if(juBaoPenProxy == null) {
            UnityEngine.Debug.LogError("JuBaoPenProxy == null");
            return;
        }
        juBaoPenData = juBaoPenProxy.GetData;
        if(juBaoPenData == null) {
            UnityEngine.Debug.LogError("juBaoPenData == null");
            return;
        }
        JsonResponse jsonResponse = (JsonResponse)notification.Body;
        result = jsonResponse.data["result"];
        ParseData();
        // Parsing happens before the branch, so every listener receives data that already includes
        // this response.
        if(result["action"] != null){
            if(result["action"].ToString() == "getreward"){
                SendNotification(JuBaoPenNotification.StartGetAward,juBaoPenData);
            }
            else if(result["action"].ToString() == "addPeak"){
                SendNotification(JuBaoPenNotification.RefreshJuBaoPen,juBaoPenData);
            }
            else if(result["action"].ToString() == "addSave"){
                SendNotification(JuBaoPenNotification.RefreshJuBaoPen,juBaoPenData);
            }
            else if(result["action"].ToString() == "save"){
            }
            else if(result["action"].ToString() == "query"){
                SendNotification(JuBaoPenNotification.RefreshJuBaoPen,juBaoPenData);
            }
            else if(result["action"].ToString() == "newbeeCard" 
            && result["rewardInfo"] != null && result["rewardInfo"].Count > 0)
            {  
                ShowRewardData data = new ShowRewardData {
                    rewardList = new List<RewardDetail> ()
                };
                for(var i = 0 ; i < result["rewardInfo"].Count; ++i) {
                    JsonData itemData = result["rewardInfo"][i];
                    RewardDetail rewardDetail = new RewardDetail ();
                    rewardDetail.count = itemData["count"].ToInt32();
                    rewardDetail.itemId = itemData["itemId"].ToString();
                    // Items known to itemConfig get their picture, description and unit; unknown
                    // ones are marked as non-LGui images and carry only id and count.
                    if (GameConstDataMgr.itemConfig.ContainsKey(rewardDetail.itemId))
                    {
                        rewardDetail.picUrl = GameConstDataMgr.itemConfig[rewardDetail.itemId].picUrl;
                        rewardDetail.isLguiImage = true;
                        rewardDetail.preDes = GameConstDataMgr.itemConfig[rewardDetail.itemId].desc;
                        rewardDetail.unit = GameConstDataMgr.itemConfig[rewardDetail.itemId].unit;
                    }
                    else
                    {
                        rewardDetail.isLguiImage = false;
                    }
                    data.rewardList.Add(rewardDetail);
                }
                // Each increase value stays at its default when its key is absent.
                JuBaoPenIncreaseData increateData = new JuBaoPenIncreaseData();
                if(result["differentPercent"] != null){
                    increateData.increasePercent = result["differentPercent"].ToInt32();
                }
                if(result["differentPeak"] != null){
                    increateData.increasePeak = result["differentPeak"].ToInt32();
                }
                if(result["newbeeCardSaveCoin"] != null){
                    increateData.increaseAward = result["newbeeCardSaveCoin"].ToInt32();
                }
                ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",new PrizeTipsData{ 
                    prizeTipsType = PrizeTipsType.NormalBtnNeedClick,showRewardData = data,yesCallBack = () => {
                        SendNotification(JuBaoPenNotification.NotifyShowIncreateAnim,increateData,null);
                    }
                },UIManager.UIOpenAction.DestorySameLayer);
            }
        }   
    }
    private void ParseData(){
        // Each field is overwritten only when its key is present, so a partial response carrying
        // only todaySaveCoin keeps every other value from earlier responses; flags become true
        // only for the value 1.
        if(result["isNewbee"] != null){
            juBaoPenData.isNewbee = result["isNewbee"].ToInt32() == 1;
        }
        if(result["isgetReward"] != null){
            juBaoPenData.isgetReward = result["isgetReward"].ToInt32() == 1;
        }
        if(result["todaySavePercent"] != null){
            juBaoPenData.todaySavePercent = result["todaySavePercent"].ToInt32();
        }
        if(result["basinPeak"] != null){
            juBaoPenData.basinPeak = result["basinPeak"].ToInt32();
        }
        if(result["todaySaveCoin"] != null){
            juBaoPenData.todaySaveCoin = result["todaySaveCoin"].ToInt32();
        }
        if(result["todaySaveVideoCnt"] != null){
            juBaoPenData.todaySaveVideoCnt = result["todaySaveVideoCnt"].ToInt32();
        }
        if(result["todayPeakVideoCnt"] != null){
            juBaoPenData.todayPeakVideoCnt = result["todayPeakVideoCnt"].ToInt32();
        }
        if(result["todaySaveVideoLimit"] != null){
            juBaoPenData.todaySaveVideoLimit = result["todaySaveVideoLimit"].ToInt32();
        }
        if(result["todayPeakVideoLimit"] != null){
            juBaoPenData.todayPeakVideoLimiV = result["todayPeakVideoLimit"].ToInt32();
        }
        if(result["todayFirstPop"] != null){
            juBaoPenData.todayFirstPop = result["todayFirstPop"].ToInt32() == 1;
        }
        if(result["extraReceive_Video"] != null){
            juBaoPenData.extraReceive_Video = result["extraReceive_Video"].ToInt32();
        }
        if(result["todayReceiveCoin"] != null){
            juBaoPenData.todayReceiveCoin = result["todayReceiveCoin"].ToInt32();
        }
        if(result["saveCoinDifferent"] != null){
            juBaoPenData.saveCoinDifferent = result["saveCoinDifferent"].ToInt32();
        }
        // Each product entry is an array of id and availability flag; entries shorter than two are
        // skipped, and the list is replaced whenever the key is present, so an empty array clears
        // it.
        if(result["products"] != null){
            juBaoPenData.products = new List<JuBaoPenProduct>();
            for (int i = 0; i < result["products"].Count;i++){
                if(result["products"][i].Count >= 2){
                    JuBaoPenProduct juBaoPenProduct = new JuBaoPenProduct();
                    juBaoPenProduct.productsID = result["products"][i][0].ToString();
                    juBaoPenProduct.isCanGet = result["products"][i][1].ToInt32() == 1;
                    juBaoPenData.products.Add(juBaoPenProduct);
                }
            }
        }
        // The reward list is rebuilt from scratch each time; missing keys in an entry leave that
        // field at its default.
        if(result["rewardInfo"] != null){
            juBaoPenData.rewardInfo = new List<JuBaoPenAwardData>();
            for (int i = 0; i < result["rewardInfo"].Count;i++){
                JuBaoPenAwardData juBaoPenAwardData = new JuBaoPenAwardData();
                if(result["rewardInfo"][i]["itemId"] != null){
                    juBaoPenAwardData.itemId = result["rewardInfo"][i]["itemId"].ToString();
                }
                if(result["rewardInfo"][i]["count"] != null){
                    juBaoPenAwardData.count = result["rewardInfo"][i]["count"].ToInt32();
                }
                if(result["rewardInfo"][i]["desc"] != null){
                    juBaoPenAwardData.desc = result["rewardInfo"][i]["desc"].ToString();
                }
                juBaoPenData.rewardInfo.Add(juBaoPenAwardData);
            }
        }
    }
}
