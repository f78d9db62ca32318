/*
 * Shows one line of hint text with an icon on the "Playing_Hint" object. TipsCommonDeal sets the
 * text, widens the background from the font size and character count, centres it on request, and
 * schedules a HideClientTips notification after 3 seconds when autoHide is set. InitTips also
 * schedules a HideTips notification after 2 seconds, so server tips always close themselves.
 * Client tips close only through autoHide or an explicit hide notification. All timers are
 * registered through AddTimer.
 */
using LGui;
using UnityEngine;

public class UITipsPanel : ModuleUI
{
    public const string UITipsMediatorName = "UITipsMediatorName";
    LGuiText txTips;
    Transform iconHint;
    private Timer timer;
    public override void OnCreate(object arg)
    {
        LGuiRootMgr gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_Hint").CachedGameObject;
        txTips = myGameObj.transform.Find("Tx_Hint").GetComponent<LGuiText>();
        iconHint = myGameObj.transform.Find("icon_Hint").transform;
    }
    protected override void InitPanel()
    {
        Show(false);
    }
    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        // If the object was never found, Show does nothing instead of throwing.
        if (myGameObj!=null)
        {
            myGameObj.SetActive(isShow);
        }
        
    }

    public void InitTips(GameTipsData gameTipsData)
    {
        // Shown before the null check, so null data leaves the panel visible with no hide timer
        // scheduled.
        Show(true);
        if (gameTipsData == null)
        {
            UnityEngine.Debug.LogError("InitTips gameTipsData is null !");
            return;
        }
        TipsCommonDeal(gameTipsData);
        AddTimer(Timer.Register(2f, () =>
        {
            ApplicationFacade.Instance.SendNotification("HideTips");
        }));
    }


    public void InitClientTips(GameTipsData gameTipsData)
    {
        if (gameTipsData == null)
        {
            UnityEngine.Debug.LogError("InitClientTips gameTipsData is null !");
            return;
        }
        TipsCommonDeal(gameTipsData);
    }

    public void TipsCommonDeal(GameTipsData gameTipsData)
    {
        txTips.Text = gameTipsData.tips;
        
        // This estimates half the text width as half the font size per character. Example: font
        // size 30 with 10 characters gives 150, so the icon sits at x = -150 and the background
        // width becomes 500.
        float length = txTips.FontSize * gameTipsData.tips.Length / 2;
        iconHint.localPosition = new Vector3(-length, 0, 0);
        var size = myGameObj.transform.GetComponent<RectTransform>().sizeDelta;
        myGameObj.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(length * 2 + 200, size.y);
        // When isCenter is false the position is not touched and keeps whatever the last centred
        // tip set.
        if (gameTipsData.isCenter)
        {
            myGameObj.transform.localPosition = new Vector3(0, UIRoot.SelfAdaption.Height/2, 0);
        }

        // A server tip with autoHide gets two timers, a 2-second HideTips and this 3-second
        // HideClientTips. Both end up hiding the panel.
        if (gameTipsData.autoHide)
        {
            AddTimer(Timer.Register(3f, () =>
            {
                ApplicationFacade.Instance.SendNotification("HideClientTips");
            }));
        }
    }



    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UITipsMediator(UITipsMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }
}
