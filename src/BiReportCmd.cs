/*
 * SDK command for a BI event report that does not wait for a native reply.
 */
using UnityEngine;
using LitJson;

public class BiReportCmd:SDKCallBase
{
    public BiReportCmd(JsonData data,ISDKMsgDispatcher sDKMsgDispatcher):base(data,sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn { get { return false; } }
}
