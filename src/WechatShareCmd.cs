/*
 * Describes share requests, for both pictures and links. They are sent without waiting, and
 * replies arrive as native_share_success or native_share_failed.
 */
using LitJson;

public class WechatShareCmd : SDKCallBase
{
    public WechatShareCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher) : base(data, sDKMsgDispatcher)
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
            return "native_share_failed";
        }
    }

    public override string successCmd
    {
        get
        {
            return "native_share_success";
        }
    }
}
