/*
 * Handles the server's purchase-info reply: after ending the wait state it checks that
 * diamondProduceId is a known shop item, then starts a charge flow chosen by the current scene
 * and, in the game scene, by buyType. Three buyTypes share zhuanYun, which saves a limited-time
 * bag trigger and may open that bag on the round result screen.
 */
using PureMVC.Interfaces;
using UnityEngine;

using LitJson;

public class coin_buy_infoSvrCmd : BaseGameSvrCmd
{
    protected JsonData result;
    
    protected override void ExecuteStep()
    {
        SetData();
        ParseJsonAction();
    }

    protected virtual void SetData()
    {
        // result holds the same JsonData as mResult; a subclass can override SetData to point it
        // at another source.
        result = mResult;
    }

    private void ParseJsonAction()
    {
        // ResetWaitForResult is sent before any check, so the wait ends even when the product id
        // is unknown.
        SendNotification("ResetWaitForResult"); 

        if (!GameConstDataMgr.shopItem.ContainsKey (result ["diamondProduceId"].ToString ())) 
        {
            Debug.Log ("不存在该商品ID：  " + result ["diamondProduceId"].ToString ());
            return;
        }

        // In the hall every purchase goes through EnterGameCharge, whatever its buyType.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall) 
        {
            SendNotification ("ChargeCommand", result, "EnterGameCharge");
            return;
        }

        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game) 
        {
            if (result ["buyType"] != null) 
            {
                string buytype = result ["buyType"].ToString ();
                // Unmatched buyType values, and scenes other than hall and game, start no charge.
                switch (buytype)
                {
                    case "avoidlose":
                        SendNotification ("ChargeCommand", result, "ShowNoLoss");
                        break;
                    case "buycoin":
                        SendNotification ("ChargeCommand", result, "ShowNoEnough");
                        break;
                    case "revenge":
                        // revenge and dailycheap send no body, only the charge type.
                        AddTransNotify("ChargeCommand", null, "RevengeGitfBagCharge");
                        break;
                    case "zhuanyun":
                        zhuanYun (result);
                        break;
                    case "leiJiShengLi":
                        zhuanYun (result);
                        break;
                    case "leiJiShiBai":
                        zhuanYun (result);
                        break;
                    case "dailycheap":
                        AddTransNotify("ChargeCommand", null, "BankRuptGiftBagCharge");
                        break;
                }
            }
        }
    }

    public void zhuanYun(JsonData result)
    {
        GameDataProxy m_GameData = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        // Only when LimitTimeBagLeftSecond equals -1 are the trigger time and product id saved;
        // otherwise the call does nothing.
        if (m_GameData.GetData.LimitTimeBagLeftSecond == -1)
        {
            m_GameData.SaveCliLimitTimeBagTriggerTS ();
            m_GameData.SaveCliLimitTimeBag (result ["diamondProduceId"].ToString ());
            GameTableProxy m_gametableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            GiftBagProxy giftBagProxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;
            // The tips open a charge only on the round result interface; elsewhere the trigger is
            // saved but nothing is shown.
            if (m_gametableProxy != null && (m_gametableProxy.Data as GameTableData).tableState == TableState.RoundResultInterface)
            {
                if (giftBagProxy.GetGiftBagData.limitTimeGiftBagTips != null)
                {
                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
                    // isZhuanYun is true only for buyType zhuanyun, and false for leiJiShengLi and
                    // leiJiShiBai.
                    if (result ["buyType"].ToString () == "zhuanyun") 
                    {
                        giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isZhuanYun = true;
                    } 
                    else 
                    {
                        giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isZhuanYun = false;
                    }
                    SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
                    // The tips are cleared after sending, so a later call without new tips logs an
                    // error instead of opening the bag again.
                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips = null;   
                }
                else
                    Debug.LogError("giftBagProxy.GetGiftBagData.limitTimeGiftBagTips is null ");
            }
        }

    }
}
