/*
 * Marks the setSurvey request as sent without waiting, with no fail or success cmd names of its
 * own.
 */
using LitJson;
using MiniPool;
using UnityEngine;

public class SetSurveyCmd : SDKCallBase
{
    public SetSurveyCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher) : base(data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn
    {
        get
        {
            return false;
        }
    }

}
