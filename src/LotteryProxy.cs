/*
 * Creates a LotteryData, whose constructor loads the wheel configs from GameConstDataMgr, and
 * exposes it as that type through GetData.
 */
using LitJson;

public class LotteryProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public const string NAME = "LotteryProxy";

    public LotteryProxy() : base()
    {
        ProxyName = typeof(LotteryProxy).Name;
        Data = new LotteryData();
    }

    public LotteryData GetData { get { return Data as LotteryData; } }
}
