/*
 * Sets a new DailyLoginData as the proxy's Data under the name DailyLoginProxy and exposes it as
 * that type through GetData.
 */
using LitJson;

public class DailyLoginProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "DailyLoginProxy";

    public DailyLoginProxy() : base()
    {
        ProxyName = typeof(DailyLoginProxy).Name;
        Data = new DailyLoginData();
    }

    public DailyLoginData GetData { get { return Data as DailyLoginData; } }
}
