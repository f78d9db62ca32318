/*
 * Result pop-up for the Shuangbei and baopei cards. OnCreate looks up every title, tip and label
 * node in the LGuiRootMgr passed as arg, fills the tip texts from the two string tables, and
 * starts hidden. ShowLogic reduces a ShowArgu to one of three states, and Show toggles the
 * matching title, tip and coin nodes and points the shared button at either play-again or
 * go-to-get. Every button hides the pop-up before invoking the callback the mediator subscribed
 * to.
 */
using System;
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIShuangbei : ModuleUI
{
    public const string UIShuangbeikMediatorName = "UIShuangbeikMediator";
    public const string Name = "UIShuangbei";
    LGuiRootMgr mediatorMgr;
    private LGuiBase btnClose;
    private LGuiBase btn;
    private LGuiBase playAgain;
    private LGuiBase goToGet;
    private LGuiBase shuangbei;
    private LGuiBase baopei;
    private LGuiBase shuangbeiFail;
    private LGuiBase baopeiFail;
    public Action btnCloseClickCall;
    public Action btnGoToGetClickCall;
    public Action btnPlayAgainClickCall;
    private LGuiBase jinbi;
    private LGuiImageNum numberPrize;

    private LGuiBase tips_shuangbeiSucc;
    private LGuiBase tips_shuangbeiFail;
    private LGuiBase tips_shuangbeiOver;
    private LGuiBase tips_baopeiSucc;
    private LGuiBase tips_baopeiFail;
    private LGuiBase tips_baopeiOver;
    private LGuiText text_shuangbeiSucc;
    private LGuiText text_shuangbeiFail;
    private LGuiText text_shuangbeiOver;
    private LGuiText text_baopeiSucc;
    private LGuiText text_baopeiFail;
    private LGuiText text_baopeiOver;
    public override void OnCreate(object arg)
    {
        // arg must be an LGuiRootMgr, or every lookup below throws on a null reference.
        mediatorMgr = arg as LGuiRootMgr;
        btn = mediatorMgr.Get("btn");
        playAgain = mediatorMgr.Get("Tx_zailaiyiju") as LGuiText;
        goToGet = mediatorMgr.Get("Tx_qianwanghuode") as LGuiText;
        shuangbei = mediatorMgr.Get("Tx_shuangbei");
        baopei = mediatorMgr.Get("Tx_baobei");
        shuangbeiFail = mediatorMgr.Get("Tx_lingqushibai");
        baopeiFail = mediatorMgr.Get("Tx_baopeishibai");
        jinbi = mediatorMgr.Get("jinbi");
        numberPrize = mediatorMgr.Get("Num_Prize") as LGuiImageNum;

        tips_shuangbeiSucc = mediatorMgr.Get("tx_1_1");
        tips_baopeiSucc = mediatorMgr.Get("tx_2_1");
        tips_shuangbeiFail = mediatorMgr.Get("tx_3_1");
        tips_baopeiFail = mediatorMgr.Get("tx_4_1");
        tips_shuangbeiOver = mediatorMgr.Get("tx_5_1");
        tips_baopeiOver = mediatorMgr.Get("tx_6");

        text_shuangbeiSucc = mediatorMgr.Get("tx_1_2") as LGuiText;
        text_baopeiSucc = mediatorMgr.Get("tx_2_2") as LGuiText;
        text_shuangbeiFail = mediatorMgr.Get("tx_3_2") as LGuiText;
        text_baopeiFail = mediatorMgr.Get("tx_4_2") as LGuiText;
        text_shuangbeiOver = mediatorMgr.Get("tx_5_2") as LGuiText;
        text_baopeiOver = mediatorMgr.Get("tx_5_3") as LGuiText;

        // Each table is indexed as 0 for success, 1 for over the limit and 2 for no card, matching
        // the state numbers Show uses.
        text_shuangbeiSucc.Text = shuangbeiStr[0];
        text_baopeiSucc.Text = baopeiStr[0];
        text_shuangbeiFail.Text = shuangbeiStr[2];
        text_baopeiFail.Text = baopeiStr[2];
        text_shuangbeiOver.Text = shuangbeiStr[1];
        text_baopeiOver.Text = baopeiStr[1];

        btnClose = mediatorMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        Hide();
    }

    /// <summary>
    /// showType 1 selects Shuangbei, and every other value selects baopei.
    /// </summary>
    public  struct ShowArgu
    {
        public bool isOverMax; 
        public long deltaChip; 
        public int showType; 
    }

    /// <summary>
    /// A negative deltaChip takes priority over isOverMax. For example, -500 with isOverMax true
    /// gives state 2, 300 with isOverMax true gives state 1, and 0 with isOverMax false gives state
    /// 0.
    /// </summary>
    public void ShowLogic(ShowArgu arg)
    {
        if(arg.deltaChip < 0)
        {
            Show(arg.showType == 1 ? true :false,2,arg.deltaChip);
        }
        else if(arg.isOverMax)
        {
            Show(arg.showType == 1 ? true : false, 1, arg.deltaChip);
        }
        else
        {
            Show(arg.showType == 1 ? true : false, 0, arg.deltaChip);
        }
    }

    

    private string[] baopeiStr = new string[] { "通过消耗一张免赔卡      ，本次对局您挽回损失：", "亲爱的麻友，本次对局您输的实在太多了，本次\n对局使用免赔卡      只能为您挽回损失：", "很遗憾，麻友您目前没有免赔卡      ，本次对局\n无法为您挽回对局损失" };
    private string[] shuangbeiStr = new string[] { "通过消耗一张双倍卡      ，本次对局您额外获得：", "亲爱的麻友，您实在太厉害了，本次对局使用\n双倍卡      只能为您额外获得：", "很遗憾，麻友您目前没有双倍卡      ，本次对局\n无法为您额外获得金币"  };
    /// <param name="state">0 上图的状态  1 金币已达上线不足显示的  2 道具不足显示的</param>
    public void Show(bool isShuangbei,int state,long deltaChip)
    {
        this.gameObject.SetActive(true);
        // The coin block shows for states 0 and 1 and hides for state 2.
        jinbi.gameObject.SetActive(state <= 1);
        if (isShuangbei)
        {
            shuangbeiFail.gameObject.SetActive(state > 1);
            shuangbei.gameObject.SetActive(state <= 1);
            baopei.gameObject.SetActive(false);
            baopeiFail.gameObject.SetActive(false);
            numberPrize.Text = deltaChip.ToString();
            // Shuangbei uses tips 1, 5 and 3 for states 0, 1 and 2. A state outside 0 to 2 leaves
            // the previous tips in place.
            if (state == 0)
            {
                SetTips(1);
            }
            else if (state == 1)
            {
                SetTips(5);
            }
            else if (state == 2)
            {
                SetTips(3);
            }
            
        }
        else
        {
            baopeiFail.gameObject.SetActive(state > 1);
            baopei.gameObject.SetActive(state <= 1);
            shuangbei.gameObject.SetActive(false);
            shuangbeiFail.gameObject.SetActive(false);
            numberPrize.Text = deltaChip.ToString();
            // baopei uses tips 2, 6 and 4 for states 0, 1 and 2.
            if (state == 0)
            {
                SetTips(2);
            }
            else if (state == 1)
            {
                SetTips(6);
            }
            else if (state == 2)
            {
                SetTips(4);
            }

        }
        // Only state 2 switches the shared button to go-to-get; states 0 and 1 both show
        // play-again.
        if (state == 2)
        {
            playAgain.gameObject.SetActive(false);
            goToGet.gameObject.SetActive(true);
            btn.AddOnClick(OnBtnGoToGet, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
        else
        {
            playAgain.gameObject.SetActive(true);
            goToGet.gameObject.SetActive(false);
            btn.AddOnClick(OnBtnPlayAgain, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// Shows exactly one tip node for values 1 to 6 and hides all six for any other value.
    /// </summary>
    private void SetTips(int tipsState)
    {
        tips_shuangbeiSucc.gameObject.SetActive(tipsState == 1);
        tips_baopeiSucc.gameObject.SetActive(tipsState == 2);
        tips_shuangbeiFail.gameObject.SetActive(tipsState == 3);
        tips_baopeiFail.gameObject.SetActive(tipsState == 4);
        tips_shuangbeiOver.gameObject.SetActive(tipsState == 5);
        tips_baopeiOver.gameObject.SetActive(tipsState == 6);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
       // Hides before invoking, so a callback that reopens the pop-up is not undone afterwards.
       Hide();
       this.btnCloseClickCall?.Invoke();
    }

    void OnBtnGoToGet(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Hide();
        this.btnGoToGetClickCall?.Invoke();
    }

    void OnBtnPlayAgain(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Hide();
        this.btnPlayAgainClickCall?.Invoke();
    }

    protected override void InitDataAndSetComponentState()
    {
       
    }

    protected override void InitPanel()
    {
        
    }

    protected override void RegisterComponent()
    {
        
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIShuangbeiMediator(UIShuangbeikMediatorName, this));
    }
}
