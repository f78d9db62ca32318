/*
 * Turns the SDK login JSON into a LoginData and sends it again as the LoginSuc notification.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class LoginSucSdkCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonData MsgData = notification.Body as JsonData;
        // responseData is turned into a string and parsed a second time; the parsed object is
        // pushed back to JsonDataPool once the LoginData is built and sent.
        JsonData data = JsonMapper.ToObject(MsgData["responseData"].ToString());
        LoginData loginData = new LoginData()
        {
            userId = data["userId"].ToInt32(),
            authorCode = data["authorCode"].ToString(),
            userName = data["userName"].ToString(),
            tcpsrv = new EndPointData()
            {
                ip = data["tcpsrv"]["ip"].ToString(),
                port = data["tcpsrv"]["port"].ToInt32(),
                wsport = data["tcpsrv"]["wsport"].ToInt32()
            }
        };
        if (data["token"] != null)
        {
            loginData.token = data["token"].ToString();
        }
        // A null jwttoken becomes an empty string, while a null token or mobile leaves that field
        // at its default.
        if (data["jwttoken"] != null)
        {
            loginData.jwttoken = data["jwttoken"].ToString();
        }
        else
        {
            loginData.jwttoken = "";
        }
        if (data["mobile"] != null)
        {
            loginData.bindMobile = data["mobile"].ToString();
        }

        ApplicationFacade.Instance.SendNotification("LoginSuc", loginData);
        MiniPool.JsonDataPool.Instance.Push(data);
    }
}
