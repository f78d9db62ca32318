/*
 * Applies the server's reply to client-side saved data. The result object of the response body is
 * checked for its action: a save_data reply with ok equal to 1 is routed by save_type to one kind
 * of proxy update, while a get_data reply pushes every known field into the appointment and
 * game-data proxies at once. Proxies are fetched from the facade at the point of use, and most
 * updates are skipped when the field or proxy is missing. Payload values are converted to what the
 * proxies take: flags compare with 1 to become bools, counters become ints, the trigger time a
 * long and the product id a string.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

using UnityEngine;
using LitJson;
using DG.Tweening;

public class clientSvrCmd : SimpleCommand {

    /// <summary>
    /// The notification body is cast directly to JsonResponse, so any other body type throws here.
    /// </summary>
    public override void Execute(INotification notification){
		base.Execute(notification);

		JsonResponse svrResponse = (JsonResponse)notification.Body;
        JsonData Data = svrResponse.data["result"];
        if (Data["action"].ToString() == "save_data")
        {
            // Save confirmations are ignored unless ok equals 1 and a save_type is present.
            if (Data["ok"].ToInt32() == 1)
            {
                if (Data["save_type"] != null)
                {
                    // save_type is compared against each name in separate ifs; since it holds one
                    // string at most one branch matches, and an unknown type changes nothing.
                    if (Data["save_type"].ToString() == "TeachGuide")
                    {
                        TeachGuideProxy teachGuide = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
                        // A confirmed TeachGuide save dequeues one pending message from the guide
                        // proxy.
                        teachGuide.DequeueMsg();
                    }
                    if (Data["save_type"].ToString() == "Yuyue") 
                    {
                        YuYueProxy yuyueProxy = Facade.RetrieveProxy(YuYueProxy.NAME) as YuYueProxy;

                        // Personal and global appointment ids are copied into int lists and handed
                        // over only when the proxy exists; BookSuccess is sent afterwards in every
                        // Yuyue case.
                        if (Data["personalAppointment"] != null)
                        {
                            List<int> yuyuelist = new List<int>();
                            for (int i = 0; i < Data["personalAppointment"].Count; i++)
                            {
                                yuyuelist.Add(Data["personalAppointment"][i].ToInt32());
                            }
                            if (yuyueProxy != null) 
                            {
                                yuyueProxy.RefreshYuYueState(yuyuelist);
                            }
                        }

                        if (Data["globalAppointment"] != null)
                        {
                            List<int> yuyuelist2 = new List<int>();
                            for (int i = 0; i < Data["globalAppointment"].Count; i++)
                            {
                                yuyuelist2.Add(Data["globalAppointment"][i].ToInt32());
                            }
                            if (yuyueProxy != null) 
                            {
                                yuyueProxy.RefreshYuYueGlobalNum(yuyuelist2);
                            }
                        }

                        SendNotification("BookSuccess");
                    }
                    if (Data["save_type"].ToString() == "MonlyPop") 
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        // The monthly pop flag is true only when the stored value is 1.
                        if (Data["datas"]["cliMonthPopFlag"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                gamedata.RefreshMonthlyPop(Data["datas"]["cliMonthPopFlag"].ToInt32() == 1);
                            }	
                        }

                        // The last login day is the first element of lastLoginClientDay; when the
                        // field or that element is missing, null is passed instead.
                        if (Data["datas"]["lastLoginClientDay"] != null)
                        {
                            if (Data["datas"]["lastLoginClientDay"][0] != null)
                            {
                                gamedata.RefreshLastLoginDay(Data["datas"]["lastLoginClientDay"][0].ToString());
                            } else {
                                gamedata.RefreshLastLoginDay(null);
                            }
                        }
                        else
                        {
                            gamedata.RefreshLastLoginDay(null);
                        }

                    }
                    if (Data["save_type"].ToString() == "FirstChargePop") 
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliFirstChargePopFlag"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                // Like the monthly flag, the first-charge flag is true only for a
                                // stored 1.
                                gamedata.RefreshFirstChargePop(Data["datas"]["cliFirstChargePopFlag"].ToInt32() == 1);
                            }	
                        }
                    }
                    
                    if (Data["save_type"].ToString() == "TaskAdPop") 
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliPopTaskAdTime"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                gamedata.RefreshTaskAdPop(Data["datas"]["cliPopTaskAdTime"].ToInt32());
                            }	
                        }
                    }
                    if (Data["save_type"].ToString() == "ActivityAdPop") 
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliPopActivityAdTime"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                gamedata.RefreshActivityAdPop(Data["datas"]["cliPopActivityAdTime"].ToInt32());
                            }	
                        }
                    }
                    if (Data["save_type"].ToString() == "MSBtnType") 
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliPopMSBtnType"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                gamedata.RefreshMSBtnType(Data["datas"]["cliPopMSBtnType"].ToInt32());
                            }	
                        }
                    }
                    if (Data["save_type"].ToString() == "LmtTimeBagTriType")
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliLimitTimeBagTriggerTS"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                // The trigger timestamp is read as a long, unlike the int counters
                                // in the other branches.
                                gamedata.RefreshCliLimitTimeBagTriggerTS(Data["datas"]["cliLimitTimeBagTriggerTS"].ToLong());
                            }	
                        }
                    }
                    if (Data["save_type"].ToString() == "LmtTimBagIdType")
                    {
                        GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                        if (Data["datas"]["cliLimitTimeBagProId"] != null) 
                        {
                            if (gamedata != null) 
                            {
                                // The limited-time bag product id is passed on as a string.
                                gamedata.RefreshCliLimitTimeBagProId(Data["datas"]["cliLimitTimeBagProId"].ToString());
                            }	
                        }
                    }
                }
            }
        }
        // get_data has no ok check and applies every field in one pass, unlike save_data, which
        // updates one kind per reply.
        if (Data["action"].ToString() == "get_data")
        {

            GameDataProxy gamedata = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
            YuYueProxy yuyueProxy = Facade.RetrieveProxy(YuYueProxy.NAME) as YuYueProxy;


            // The appointment handling matches the save_data Yuyue branch but sends no
            // BookSuccess.
            if (Data["personalAppointment"] != null)
            {
                List<int> yuyuelist = new List<int>();
                for (int i = 0; i < Data["personalAppointment"].Count; i++)
                {
                    yuyuelist.Add(Data["personalAppointment"][i].ToInt32());
                }
                if (yuyueProxy != null) 
                {
                    yuyueProxy.RefreshYuYueState(yuyuelist);
                }
            }

            if (Data["globalAppointment"] != null)
            {
                List<int> yuyuelist2 = new List<int>();
                for (int i = 0; i < Data["globalAppointment"].Count; i++)
                {
                    yuyuelist2.Add(Data["globalAppointment"][i].ToInt32());
                }
                if (yuyueProxy != null) 
                {
                    yuyueProxy.RefreshYuYueGlobalNum(yuyuelist2);
                }
            }

            // Each flag and counter below is applied only when its field is present and the proxy
            // exists.
            if (Data["datas"]["cliMonthPopFlag"] != null) 
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshMonthlyPop(Data["datas"]["cliMonthPopFlag"].ToInt32() == 1);
                }	
            }

            if (Data["datas"]["cliFirstChargePopFlag"] != null) 
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshFirstChargePop(Data["datas"]["cliFirstChargePopFlag"].ToInt32() == 1);
                }	
            }
            if (Data["datas"]["cliPopTaskAdTime"] != null) 
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshTaskAdPop(Data["datas"]["cliPopTaskAdTime"].ToInt32());
                }	
            }
            if (Data["datas"]["cliPopActivityAdTime"] != null) 
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshActivityAdPop(Data["datas"]["cliPopActivityAdTime"].ToInt32());
                }	
            }
            if (Data["datas"]["cliPopMSBtnType"] != null) 
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshMSBtnType(Data["datas"]["cliPopMSBtnType"].ToInt32());
                }	
            }

            // Unlike the other fields, the last login day is set on every get_data reply, to null
            // when absent.
            if (Data["datas"]["lastLoginClientDay"] != null)
            {
                if (Data["datas"]["lastLoginClientDay"][0] != null)
                {
                    gamedata.RefreshLastLoginDay(Data["datas"]["lastLoginClientDay"][0].ToString());
                } else {
                    gamedata.RefreshLastLoginDay(null);
                }
            }
            else
            {
                gamedata.RefreshLastLoginDay(null);
            }
            if (Data["datas"]["cliLimitTimeBagTriggerTS"] != null) {
                if (gamedata != null) 
                {
                    gamedata.RefreshCliLimitTimeBagTriggerTS(Data["datas"]["cliLimitTimeBagTriggerTS"].ToLong());
                }	
            }
            if (Data["datas"]["cliLimitTimeBagProId"] != null)
            {
                if (gamedata != null) 
                {
                    gamedata.RefreshCliLimitTimeBagProId(Data["datas"]["cliLimitTimeBagProId"].ToString());
                }	
            }


        }
    }
}
