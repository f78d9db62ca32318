/*
 * Holds JuBaoPenData as the proxy's Data, plus an end-animation flag that callers set and that
 * OnReset clears back to false. InNeedShowJuBaoPen says the popup is needed only when both
 * isgetReward and todayFirstPop are true.
 */
using LitJson;

public class JuBaoPenProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "JuBaoPenProxy";
    public bool IsAlreadyShowEndAnim
    {
        get
        {
            return isAlreadyShowEndAnim;
        }
        set
        {
            isAlreadyShowEndAnim = value;
        }
    }

    private bool isAlreadyShowEndAnim = false;

    public JuBaoPenProxy() : base()
    {
        ProxyName = typeof(JuBaoPenProxy).Name;
        Data = new JuBaoPenData();
    }

    public JuBaoPenData GetData { get { return Data as JuBaoPenData; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }

    //是否需要弹出聚宝盆界面
    public bool InNeedShowJuBaoPen()
    {
        // The constructor always sets a JuBaoPenData, so this null check only matters if Data is
        // later replaced with something else.
        if(GetData == null)
        {
            return false;
        }

        return GetData.isgetReward && GetData.todayFirstPop;
    }

    public void OnReset()
    {
        isAlreadyShowEndAnim = false;
    }
}
