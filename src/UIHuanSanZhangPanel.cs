/*
 * Drives the tile-exchange banner, which lives inside the game UI module passed to OnCreate
 * instead of in a module of its own. PlayAnimation sets the second line from the exchange type: 3
 * means across, 1 means clockwise, and any other value means counter-clockwise. Only the across
 * case plays an effect.
 */
using UnityEngine;
using LGui;
/// <summary>
/// 换三张
/// </summary>
public class UIHuanSanZhangPanel : ModuleUI
{
    public const string UIHuanSanZhangMediatorName = "UIHuanSanZhangMediatorName";

    private LGuiText txExchange1;
    private LGuiText txExchange2;
    
    public LGuiRootMgr gameUIPanelMgr;
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_Exchange").gameObject;
        txExchange1 = gameUIPanelMgr.Get("Tx_Exchange1").GetComponent<LGuiText>();
        txExchange2 = gameUIPanelMgr.Get("Tx_Exchange2").GetComponent<LGuiText>();
        // The first line is fixed, and only the second line changes each round.
        txExchange1.Text = "换牌中";
        Show(false);
    }

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
    }

    private Timer animTimer;

    public void PlayAnimation(ExchangeTypeData animateType)
    {
        string txExchange2Str="";
        if (animateType.type == 3)//对家
        {
            // The effect is drawn at sort order 801, centred, as the panel's second child. A timer
            // handed to AddTimer returns it to the pool after 1.7 seconds.
            GameObject fxObj = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Exchange", myGameObj.transform);
            Singleton<UIManager>.instance.SetFxOrder(fxObj, 801);
            fxObj.transform.localPosition = Vector3.zero;
            fxObj.transform.SetSiblingIndex(1);
            AddTimer(Timer.Register(1.7f, () =>
            {
                Singleton<FXManager>.instance.DespawnFX(fxObj.transform);
            }));
            txExchange2Str = "本局对家换牌";
        }
        else if (animateType.type == 1)//顺
        {
            txExchange2Str = "本局顺时针换牌";
        }
        else//逆时针
        {
            txExchange2Str = "本局逆时针换牌";
        }
        txExchange2.Text= txExchange2Str;
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIHuanSanZhangMediator(UIHuanSanZhangMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
        // Cancels animTimer only when one is held.
        if (animTimer != null)
        {
            animTimer.Cancel(false);
        }
    }
}
