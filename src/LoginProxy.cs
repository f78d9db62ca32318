/*
 * A PureMVC proxy for login data. GetLoginData returns Data cast with as, so it is null when Data
 * is null or of another type. Registration calls DeserializeData and removal calls SerializeData,
 * each after the base hook has run.
 */
using PureMVC.Patterns.Proxy;

public class LoginProxy : Proxy
{
    public static string NAME = "LoginProxy";

    public LoginProxy(string proxyName, object data = null)
        : base(proxyName, data)
    {
    }

    public LoginData GetLoginData
    {
        get
        {
            return this.Data as LoginData;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        this.DeserializeData();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        this.SerializeData();
    }

    public void SerializeData()
    {
    }

    public void DeserializeData()
    {
    }

}
