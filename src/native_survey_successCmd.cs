/*
 * Logs the native survey success and sends RequestSurveySuccess with no body.
 */
using PureMVC.Patterns.Command;
using UnityEngine;



public class native_survey_successCmd : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        Debug.Log("native_survey_successCmd");
        SendNotification("RequestSurveySuccess");
    }
}
