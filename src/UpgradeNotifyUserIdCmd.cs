/*
 * Marks the upgradeNotifyUserId request as sent without waiting and with no reply cmd names.
 */
using LitJson;

public class UpgradeNotifyUserIdCmd : SDKCallBase
{
    public UpgradeNotifyUserIdCmd(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher) : base(data, sDKMsgDispatcher)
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
