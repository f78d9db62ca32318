/*
 * SDK command that asks the native SDK for survey info and waits for a reply; its failCmd name
 * matches the native_login_get_survey_info command class.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取sdk是否成年
/// </summary>
public class LoginGetSurveyInfoCmd : SDKCallBase
{
    public LoginGetSurveyInfoCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher):base( data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return true; } }
    
    public override string failCmd
    {
        get
        {
            return "native_login_get_survey_info";
        }
    }
}
