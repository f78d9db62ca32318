/*
 * Builds the in-game table HUD: task, menu, flow, hu-info and chat buttons, a clock label and a
 * laizi tile indicator. Every button click funnels through OnBtnClick, which passes the string id
 * given at registration to OnBtnClickCall, so the behaviour lives in whoever subscribes. The
 * isShowHuInfo and isShowLiuShui flags are set from outside and read back by that subscriber.
 * OnReset clears both flags, hides the hu-info button and laizi, then calls OnResetCallBack.
 */
using LGui;
using UnityEngine;

public class UIMatchPanel : ModuleUI
{
	//********OnCreat参数LGuiBase ******************************

    public const string UIMatchMediatorName = "UIMatchMediatorName";

	public LGuiRootMgr matchMgr;

    public LGuiBase btnHuInfo;
    public LGuiBase btnTask;
    public LGuiBase btnLiuShui;

    /// <summary>
    /// Written only through the setters and OnReset. These flags record state and do not show or
    /// hide anything.
    /// </summary>
    public bool isShowHuInfo;
    public bool isShowLiuShui;

    public LGuiText txBatter;

    public LGuiText txTime;

    public LGuiBase btnMenu;
    public LGuiImage laiziObj;

    public int testNum = 1;

    public override void OnCreate(object arg)
	{
		matchMgr= arg as LGuiRootMgr;
        // The ids in the AddOnClick calls below are the strings the OnBtnClickCall subscriber
        // switches on, so renaming one breaks that match.
        btnHuInfo = matchMgr.Get("btn_Auto_1");
        btnTask = matchMgr.Get("btn_task");
        btnTask.AddOnClick(OnBtnClick, "btnTask", BtnAnimType.None);
        btnMenu = matchMgr.Get("btn_more_off");
        btnMenu.AddOnClick(OnBtnClick, "btnMenu", BtnAnimType.None);
        btnLiuShui = matchMgr.Get("btn_Data");
        btnLiuShui.AddOnClick(OnBtnClick, "btnData", BtnAnimType.None);
        btnHuInfo.AddOnClick(OnBtnClick, "btnAuto", BtnAnimType.None);
        matchMgr.Get("btn_Chat").AddOnClick(OnBtnClick, "btnChat", BtnAnimType.None);
        txTime = matchMgr.Get("Tx_time") as LGuiText;
        laiziObj = matchMgr.Get("btn_Laizi") as LGuiImage;
        laiziObj.gameObject.SetActive(false);
        // The clock starts ticking here. The hu-info button starts hidden until
        // IsShowHuInfoBtn(true) is called.
        StartUTime();
        IsShowHuInfoBtn(false);
    }

    public void SetSomeBtnActive(bool isShow)
    {
        btnMenu.gameObject.SetActive(isShow);
    }

    public void RefreshTask(bool taskRootState)
    {
        // The task button's first child is treated as its red point.
        var tmpRedObjTF = btnTask.transform.GetChild(0);//red_point
        if(tmpRedObjTF != null)
        {
            tmpRedObjTF.gameObject.SetActive(taskRootState);
        }
    }

	protected override void InitPanel()
	{
    }

    private void StartUTime()
    {
        // Calls UpdateTime by name after 1 s and then every 1 s, so for the first second the label
        // shows its prefab text.
        InvokeRepeating("UpdateTime", 1, 1);
    }

    private void UpdateTime()
    {
        // Shows 24-hour hours and minutes, for example 14:05.
        txTime.Text = System.DateTime.Now.ToString("HH:mm");
    }

    protected override void InitDataAndSetComponentState()
    {
       
	}

    public System.Action<string> OnBtnClickCall;
    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string type = (string)Arguments;

        // Without a subscriber, clicks do nothing.
        OnBtnClickCall?.Invoke(type);
    }

	public void SetIsShowHuInfo(bool isShow)
	{
		isShowHuInfo= isShow;
	}

	public void SetIsShowLiuShui(bool isShow)
	{
		isShowLiuShui = isShow;
	}

    /*显示屁胡*/
    public void IsShowHuInfoBtn(bool isShow)
	{
        btnHuInfo.gameObject.SetActive(isShow);
    }
    /*设置菜单活跃状态*/
    public void SetBtnMenuActive(bool isShow)
    {
        btnMenu.gameObject.SetActive(isShow);
    }

    /*设置流水活跃状态*/
    public void SetBtnLiushuiActive(bool isShow)
    {

        btnLiuShui.gameObject.SetActive(isShow);
    }

    public void ShowLaizi(int mjValue)
    {
        if (laiziObj != null)
        {
            laiziObj.gameObject.SetActive(true);
            LGuiImage tmpImage = matchMgr.Get("laizi_mj") as LGuiImage;
            // The image name is built from "Rule" and the tile value.
            var imgageName = StringUtils.GetPathString("Rule", mjValue.ToString());
            tmpImage.ImageName = imgageName;
        }
        // TransCompleted is called whether or not laiziObj exists, here and in HideLaizi.
        TransMgr.Instance.TransCompleted("ShowLaiziInfo");
    }

    public void HideLaizi()
    {
        if (laiziObj != null)
        {
            laiziObj.gameObject.SetActive(false);
        }
        TransMgr.Instance.TransCompleted("HideLaiziInfo");
    }

    protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator(new UIMatchMediator(UIMatchMediatorName, this));
	}

	public override void OnReset()
	{
		base.OnReset();
        IsShowHuInfoBtn(false);

		isShowHuInfo=false;
		isShowLiuShui=false;

        if (laiziObj != null)
        {
            laiziObj.gameObject.SetActive(false);
        }

        // Invoked last, after the panel's own state is cleared.
        OnResetCallBack?.Invoke();
    }

    public System.Action OnResetCallBack;
}
