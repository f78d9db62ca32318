/*
 * Turns a SaveClientData body into a "client" request with action save_data. Only fields that are
 * set go into the "datas" object: -1 means unset for numbers, and null or empty for collections
 * and strings. save_type is copied into params and also picks a reset mode in which both
 * limited-time bag fields are written as given.
 */
using PureMVC.Patterns.Command;
using LitJson;
using PureMVC.Interfaces;

public class save_dataCliCmd : SimpleCommand
{

    public override void Execute(INotification notification)
    {



        base.Execute(notification);
        // The body must be a SaveClientData; viewTeachDic is read without a null check, so it must
        // be non-null.
        SaveClientData messageEvent = notification.Body as SaveClientData;
        AccountProxy accountProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        AccountData accountData = accountProxy.GetData;


        JsonData jsonRoot = JsonData.New();
        jsonRoot["cmd"] = "client";
        jsonRoot["apiVersion"] = 5;
        JsonData jsonParams = JsonData.New();
        jsonRoot["params"] = jsonParams;
        jsonParams["userId"] = accountData.userId;
        jsonParams["gameId"] = (int)GameConnectDef.GameId.Login;
        jsonParams["intClientId"] = GameConnectDef.intClientId;
        jsonParams["msgVer"] = 2;

        jsonParams["action"] = "save_data";

        //viewId —> viewTeachDic.key
        //processId —> viewTeachDic.value

        //      "appointment" : [1,2], —> messageEvent.personalAppointmentDatas  int 的集合


        //"cliMonthPopFlag" : 4, —>messageEvent.messengeData  int类型
        //"cliFirstChargePopFlag:" 1,  —>messageEvent.messengeData  int类型
        //"cliPopMSBtnType":4, —>messageEvent.messengeData  long类型

        JsonData jsonSpecData = JsonData.New();
        // The dictionary is split into two parallel arrays in the same enumeration order, so index
        // i of each belongs together. For example, {3:2, 5:1} gives viewId [3,5] and processId
        // [2,1].
        if (messageEvent.viewTeachDic.Count > 0)
        {
            var viewIdArr = new JsonData();
            viewIdArr.SetJsonType(JsonType.Array);

            var processIdIdArr = new JsonData();
            processIdIdArr.SetJsonType(JsonType.Array);
            foreach (var item in messageEvent.viewTeachDic)
            {
                viewIdArr.Add(item.Key);
                processIdIdArr.Add(item.Value);
            }
            jsonSpecData["viewId"] = viewIdArr;
            jsonSpecData["processId"] = processIdIdArr;
        }
        // A non-null but empty list still sends an empty appointment array, unlike
        // lastLoginClientDay, which is left out when empty.
        if (messageEvent.personalAppointmentDatas != null)
        {
            var appointmentArr = new JsonData();
            appointmentArr.SetJsonType(JsonType.Array);
            foreach (var id in messageEvent.personalAppointmentDatas)
            {
                appointmentArr.Add(id);
            }
            jsonSpecData["appointment"] = appointmentArr;
        }
        // -1 marks each numeric field as unset, so that field is left out of datas.
        if (messageEvent.cliMonthPopFlag != -1)
        {
            jsonSpecData["cliMonthPopFlag"] = messageEvent.cliMonthPopFlag;
        }
        if (messageEvent.lastLoginClientDay != null && messageEvent.lastLoginClientDay.Count > 0)
        {
            var laseLogin = new JsonData();
            laseLogin.SetJsonType(JsonType.Array);
            foreach (var id in messageEvent.lastLoginClientDay)
            {
                laseLogin.Add(id);
            }
            jsonSpecData["lastLoginClientDay"] = laseLogin;
        }
        if (messageEvent.cliFirstChargePopFlag != -1)
        {
            jsonSpecData["cliFirstChargePopFlag"] = messageEvent.cliFirstChargePopFlag;
        }
        if(messageEvent.cliPopTaskAdTime !=-1)
        {
            jsonSpecData["cliPopTaskAdTime"] = messageEvent.cliPopTaskAdTime;
        }
        if (messageEvent.cliPopActivityAdTime != -1)
        {
            jsonSpecData["cliPopActivityAdTime"] = messageEvent.cliPopActivityAdTime;
        }
        if (messageEvent.cliPopMSBtnType != -1)
        {
            jsonSpecData["cliPopMSBtnType"] = messageEvent.cliPopMSBtnType;
        }
        // In this mode both fields are sent even when they hold -1 or null; every other save_type
        // sends them only when set.
        if(messageEvent.save_type == "ResetLmtTimBag")
        {
            //数据清空，则改为0或者空
            jsonSpecData["cliLimitTimeBagTriggerTS"] = messageEvent.cliLimitTimeBagTriggerTS;
            jsonSpecData["cliLimitTimeBagProId"] = messageEvent.cliLimitTimeBagProId;
        }
        else
        {
            if (messageEvent.cliLimitTimeBagTriggerTS != -1)
            {
                jsonSpecData["cliLimitTimeBagTriggerTS"] = messageEvent.cliLimitTimeBagTriggerTS;
            }
            if (!string.IsNullOrEmpty(messageEvent.cliLimitTimeBagProId))
            {
                jsonSpecData["cliLimitTimeBagProId"] = messageEvent.cliLimitTimeBagProId;
            }
        }

        // save_type is sent as given, even when it is null.
        jsonParams["save_type"] = messageEvent.save_type;
        jsonParams["datas"] = jsonSpecData;

        new JsonRequest(jsonRoot).Send();


    }

}
