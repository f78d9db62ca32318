/*
 * Turns a native survey failure into a SurveyFailInfo. It parses the responseMsg string, copies
 * its code and error fields, sends RequestSurveyFailed and then returns the parsed JsonData to
 * JsonDataPool.
 */
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;


using PureMVC.Interfaces;
using MiniPool;


public class native_survey_failCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonData body = notification.Body as JsonData;

        var reBody = JsonMapper.ToObject(body["responseMsg"].ToString());

        Debug.Log("native_survey_failCmd: responseMsg：" + body["responseMsg"].ToString());

        // Fields absent from the reply keep their defaults, so a reply with no code sends code 0.
        SurveyFailInfo sfi = new SurveyFailInfo();
        if (reBody["code"] != null)
        {
            sfi.code = reBody["code"].ToInt32();
        }
        if (reBody["error"] != null)
        {
            sfi.errorDesc = reBody["error"].ToString();
        }

        // Listeners run synchronously here, and sfi holds its own int and string, so it does not
        // depend on reBody after the push below.
        SendNotification("RequestSurveyFailed", sfi);

        // Pushed only after the last read of reBody.
        JsonDataPool.Instance.Push(reBody);
    }
}
