/// <summary>
/// Plain field-only data classes with no behaviour. LoginProxy exposes its data as LoginData.
/// MobileLoginData carries a phone number and SMS code as the body of the mobile login command.
/// </summary>
public class EndPointData
{
    public string ip;
    public int port;
    public int wsport;
}
public class LoginData
{
    public int code;
    public int userId;
    public int appId;
    public string token;
    public string authorCode;
    public EndPointData tcpsrv;
    public int gameId;
    public string userName;
    public string jwttoken;
    public string bindMobile;
}
public class MobileLoginData
{
    public string mobileNumber;
    public string smsCode;
}
