/// <summary>
/// Routes SDK messages. The "CmdRequesting" signal opens a 1.5-second rotating loading tip instead
/// of sending a notification. Every other cmd is forwarded as a notification named by the cmd,
/// carrying its param.
/// </summary>
public class SDKMediator : MediatorEx, ISDKMsgDispatcher
{
    public void Dispatch(string cmd, object param)
    {
        if (cmd == "CmdRequesting")
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",
                new LoadingTipsData
                {
                    isStopEvent = false,
                    timer = 1.5f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "接口请求中，请稍后再试......"
                },
                UIManager.UIOpenAction.DestorySameLayer, false);
            return;
        }


        SendNotification(cmd, param, null);
    }
}
