/*
 * Holds the player's AccountData as the proxy's Data and, during construction, sends an HTTP GET
 * to GameConnectDef.ipLocUrl whose callback fills country, city, organization and ip from the JSON
 * reply. province is not taken from that reply: it is set to "广东" right after the request is
 * issued, and IsIPFromGuangdong checks only that field. Building the logout link takes two steps:
 * setUserLogoutURL must be called with a sign before UserLogoutURL returns anything other than an
 * empty string. GetUserData hands userId and the survey data to IGetUserData callers.
 */
using UnityEngine;
using LitJson;
using System.Text;
using LNet;

public class AccountProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>, IGetUserData
{
    /// <summary>
    /// Notification names about the account; a mediator listening for the native bind callback
    /// runs after native_bind_account_successCmd has stored the number.
    /// </summary>
    public static class NotifyType
    {
        public const string natveBindAccountSuccess = "native_bind_account_success";
    }

    /// <summary>
    /// Account requests a screen can ask for by notification (see RequestName).
    /// </summary>
    public enum ClientApiType
    {
        getUserLogoutSgin,
    }

    public const string NAME = "AccountProxy";
    /// <summary>
    /// Stays -1 until HttpGate.Get returns an id; the callback compares each reply against this
    /// value.
    /// </summary>
    private int msgId = -1;
    private const string USER_LOGOUT_URL = "https://csh.example/template/appCancel/note.html?";
    private string _userLogoutURL = "";
    public AccountProxy() : base()
    {
        ProxyName = typeof(AccountProxy).Name;
        Data = new AccountData();

        //获取IP地址
        msgId = HttpGate.Instance.Get(GameConnectDef.ipLocUrl, null, false, 20, msg =>
        {
            // Only the reply whose id equals the one stored from this request is handled.
            if (msgId == msg.Id)
            {
                if (msg.IsHttpException)
                {
                    Debug.Log("New AccountProxy" + msg.DataStr);
                }
                else
                {
                    try
                    {
                        // A body that is not valid JSON throws JsonException, which is caught and
                        // logged, so the location fields keep their previous values.
                        JsonData jd = JsonMapper.ToObject(Encoding.UTF8.GetString(msg.Data));
                        GetData.country = jd["country"].ToString();
                        GetData.city = jd["city"].ToString();
                        GetData.organization = jd["organization"].ToString();
                        GetData.ip = jd["ip"].ToString();
                        // The parsed object goes back to the pool only after every field has been
                        // copied out as a string.
                        MiniPool.JsonDataPool.Instance.Push(jd);
                    }
                    catch (JsonException)
                    {
                        Debug.LogError(Encoding.UTF8.GetString(msg.Data));
                    }
                }
            }
        });
        // This runs straight after the request is issued, not inside the callback, so province
        // holds this value whatever the reply contains.
        GetData.province = "广东";
    }

    public AccountData GetData
    {
        get
        {
            return Data as AccountData;
        }
    }

    //是否广东的ip
    public bool IsIPFromGuangdong()
    {
        if (GetData.province.Equals("广东"))
        {
            return true;
        }
        return false;
    }

    public UserData GetUserData()
    {
        return new UserData
        {
            userId = GetData.userId,
            gameId = 9999,
            surveyInfoData = GetData.surveyData,
        };
    }

    public string GetUserLogoutLinkParm {
        get {
            // The parameters always appear in this order. certification is 1 when
            // surveyData.verified is set and 0 otherwise; for example, a verified user with userId
            // 123 gives "...certification=1...&uid=123".
            return string.Format("appid={0}&certification={1}&clientid={2}&cloudid={3}&gameid={4}&gamename={5}&roleid={6}&sdkurl={7}&uid={8}",
                9999,
                GetData.surveyData.verified ? 1 : 0,
                GameConnectDef.clientId,
                17,
                20327,
                "四川麻将",
                0,
                GameConnectDef.domainIp,
                GetData.userId
            );
        }
    }

    public void setUserLogoutURL(string sign)
    {
        _userLogoutURL = USER_LOGOUT_URL + WWW.EscapeURL(GetUserLogoutLinkParm + "&sign="+ sign).Replace("+", "%20");
    }

    public string UserLogoutURL {
        get {
            // Stays empty until setUserLogoutURL has run.
            return _userLogoutURL;
        }
    }
}
