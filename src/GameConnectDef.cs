using UnityEngine;
using LitJson;

/// <summary>
/// The const members are compiled into every caller, so changing one needs those callers rebuilt.
/// The static fields can be reassigned at run time.
/// </summary>
public static class GameConnectDef
{
    /// <summary>
    /// Game ids sent as "gameId"; the hall (login) game is 9999, the same as gameId.
    /// </summary>
    public enum GameId
    {
        Login = 9999,
    }

    /// <summary>
    /// GameId
    /// </summary>
    public const int gameId = 9999;
    /// <summary>
    /// Id
    /// </summary>
    public const int productId = 20327;

    public const string anduniversalLink = "https://apps.apple.com/cn/app/id0000000000/";
    /// <summary>
    /// 20s
    /// </summary>
    public const int timeOut = 20;

    public const int cloudid = 17;

    /// <summary>
    /// 网络通信 Msg协议格式版本，不要修改
    /// </summary>
    public const int msgVer = 2;

    /// <summary>
    /// 登录 api版本
    /// </summary>
    public const int apiVersion = 5;

    /// <summary>
    /// 大版本
    /// </summary>
    public static int BigVersion = 1;

    /// <summary>
    /// 服务器地址
    /// </summary>
    public static string domainIp = "https://game.example";

    /// <summary>
    /// 客户端标识
    /// </summary>
    public static string clientId = "Android_5.1_Guest,wechat.alipay,wechat.0-hall20327.example.mahjong";

    public static int intClientId = 26295;

    /// <summary>
    /// 游客连接
    /// </summary>
    public static string guestUrl = "/open/v4/user/createGuest";
    /// <summary>
    /// Token连接
    /// </summary>
    public static string tokenUrl = "/open/v4/user/loginByToken";

    /// <summary>
    /// 登陆模式接口
    /// </summary>
    public static string getLoginTypeByUrl = "/open/v4/user/getLoginType";

    /// <summary>
    /// 闲时广告渠道名
    /// </summary>
    public static string channelName = "";

    /// <summary>
    /// This and the two fields below start empty, like channelName, until assigned at run time.
    /// </summary>
    public static string fatherChannelName = "";

    public static string adId = "";

    public static string policyId = "";

    /// <summary>
    /// IP location lookup and feedback upload addresses.
    /// </summary>
    public static string ipLocUrl = "http://iploc.example/api/iploc5/search/city";
    public static string feedbackUrl = "https://feedback.example/api/bilog5/text/error";

    /// <summary>
    /// The channel config may name other server addresses; it is read on first use of this class,
    /// before the first request (AccountProxy's IP lookup runs before ReadChannelConfig).
    /// </summary>
    static GameConnectDef()
    {
        TextAsset ta = Resources.Load<TextAsset>("Config/CurrentChannelConfig");
        if (ta == null)
        {
            return;
        }
        JsonData jsonData = JsonMapper.ToObject(new JsonReader(ta.text));
        if (jsonData.ContainsKey("domainIp")) domainIp = jsonData["domainIp"].ToString();
        if (jsonData.ContainsKey("ipLocUrl")) ipLocUrl = jsonData["ipLocUrl"].ToString();
        if (jsonData.ContainsKey("feedbackUrl")) feedbackUrl = jsonData["feedbackUrl"].ToString();
    }
}
