/*
 * Shows the native share failure text in a UITipsSystemPanel, replacing any panel on the same
 * layer. The body is cast directly, so anything that is not JsonData throws.
 */
using PureMVC.Patterns.Command;
using LitJson;


using PureMVC.Interfaces;


public class native_share_failSdkCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        JsonData response = (JsonData)notification.Body;
        string result = response["responseMsg"].ToString();

        ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
        {
            text = result
        }, UIManager.UIOpenAction.DestorySameLayer);
    }
}
