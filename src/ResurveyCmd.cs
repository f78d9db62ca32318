/*
 * Describes the resurvey request. It is sent without entering the pending-reply list. Its fail and
 * success cmd names are the replies SDKCallBack matches it against.
 */
using LitJson;

public class ResurveyCmd : SDKCallBase
{
    public ResurveyCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher) : base(data, sDKMsgDispatcher)
    {
    }

    public override bool IsNeedWaitReturn
    {
        get
        {
            return false;
        }
    }

    public override string failCmd
    {
        get
        {
            return "native_resurvey_failed";
        }
    }

    public override string successCmd
    {
        get
        {
            return "native_resurvey_success";
        }
    }

}
