/*
 * Parses the native responseMsg string into JsonData, logs it, builds a SurveyInfoData from it and
 * returns the parsed object to JsonDataPool.
 */
using UnityEngine;
using PureMVC.Patterns.Command;
using LitJson;

using PureMVC.Interfaces;
using MiniPool;


public class native_login_get_survey_info : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonData body = notification.Body as JsonData;
        JsonData Msg = JsonMapper.ToObject(body["responseMsg"].ToString());
        Debug.Log("native_login_get_survey_info:" + Msg);
        // Only the constructor runs, and the instance is not kept here.
        new SurveyInfoData(Msg);
        // Pushed back last, after its only use.
        JsonDataPool.Instance.Push(Msg);
    }
}
