/*
 * Fills a scrollable list of score entries from a LiuShuiData and shows a running total. OnCreate
 * looks up every child widget by name on the root manager it is given, so it must run before
 * RefreshLiuShui, Show or OnReset use those fields. RefreshLiuShui rebuilds the whole list on each
 * call, and OnReset clears the rows and hides the panel.
 */
using LGui;
using UnityEngine;

public class UILiuShuiPanel : ModuleUI
{
    public const string UILiuShuiMediatorName = "UILiuShuiMediatorName";
	//********OnCreat参数LGuiBase ******************************

	public LGuiRootMgr gameUIPanelMgr;

    public LGuiBase listNothing;

	public LGuiScrollView vScrollView ;

    public LGuiBase vContent;

    public LGuiBase NumListPlay;

    public LGuiBase imageText;

    public override void OnCreate(object arg)
	{
		// The argument must be an LGuiRootMgr; any other type makes the `as` cast yield null, and
		// the next line then throws.
		gameUIPanelMgr = arg as LGuiRootMgr;

		// Closing does not hide anything here; it only sends HideLiuShui, which UIMatchMediator
		// uses to clear its shown flag.
		gameUIPanelMgr.Get("btn_Close").AddOnClick(OnBtnClose,null, BtnAnimType.ColorBlack);

        listNothing= gameUIPanelMgr.Get("List_Nothing");
        vContent = gameUIPanelMgr.Get("VContent");
        NumListPlay = gameUIPanelMgr.Get("Num_List_Play");
        NumListPlay.gameObject.SetActive(false);
        imageText = gameUIPanelMgr.Get("new imageText");

        gameUIPanelMgr.Get("Tx_List_Now").GetComponent<LGuiText>().Text = "本局当前分数：";
        gameUIPanelMgr.Get("Tx_Nothing").GetComponent<LGuiText>().Text = "暂无流水~";

        vScrollView = gameUIPanelMgr.Get("VarVScrollView") as LGuiScrollView;

        // Show toggles this object, so this object, not the root, is what becomes visible or
        // hidden.
        myGameObj= gameUIPanelMgr.Get("M_List_Playing").gameObject;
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
        myGameObj.SetActive(isShow);
    }

    public void RefreshLiuShui(LiuShuiData liuShuiData)
    {
        // Old rows are destroyed first so that repeated refreshes never stack entries. The content
        // is also moved back to its local origin over 0.1 s.
        vContent.DestroyChildren();
        vContent.DOLocalMove(Vector3.zero, 0.1f);

        //初始本局屁胡分
        InitTotalScore();
        // Null data returns without touching the empty-state marker, so it keeps its previous
        // state. A null detail list instead shows the marker.
        if (liuShuiData == null)
        {
            return;
        }
        if (liuShuiData.detailDes == null)
        {
            listNothing.gameObject.SetActive(true);
            return;
        }
        int itemCount = liuShuiData.detailDes.Count;
        listNothing.gameObject.SetActive(itemCount == 0);
        if (itemCount == 0)
        {
            return;
        }
		// The scroll view is initialised with the row count before any AddVarItem call adds rows.
		LGuiScrollView vScrollView = gameUIPanelMgr.Get("VarVScrollView") as LGuiScrollView;
		vScrollView.ScrollVarInit( false,itemCount);

        for (int i = 0; i < itemCount; i++)
        {
			var MListPlayingMgr=LGuiGlobal.Mgr.CreateModule(vContent, "List_Playing_Common",0, gameUIPanelMgr.mSortingLayerName);
			MListPlayingMgr.Get("Tx_List1").GetComponent<LGuiText>().Text = liuShuiData.detailDes[i].des;
			MListPlayingMgr.Get("Tx_List2").GetComponent<LGuiText>().Text = liuShuiData.detailDes[i].times;
			// Only positive scores get an explicit "+". Negatives carry their own minus from the
			// int-to-string conversion, and zero shows as "0". For example, 5 becomes "+5" and -3
			// becomes "-3".
			string Text = liuShuiData.detailDes[i].score > 0 ? "+" : "";
            Color scoreColor;
            // Negative scores take the first colour; zero and positive scores share the second.
            if (liuShuiData.detailDes[i].score < 0)
            {
                ColorUtility.TryParseHtmlString("#147EE2", out scoreColor);
			}
            else
            {
				ColorUtility.TryParseHtmlString("#AC5550", out scoreColor);
			}
            MListPlayingMgr.Get("Tx_List3").GetComponent<LGuiText>().Color = scoreColor;
			MListPlayingMgr.Get("Tx_List3").GetComponent<LGuiText>().Text = Text+liuShuiData.detailDes[i].score;
			MListPlayingMgr.Get("Tx_List4").GetComponent<LGuiText>().Text = liuShuiData.detailDes[i].direction;

			// Each new row's root is handed to the scroll view together with its own SizeDelta.
			var tm= MListPlayingMgr.Get("List_Playing_Common");
			vScrollView.AddVarItem(tm, tm.SizeDelta);

		}

        // The total uses the same sign rule: nowNum 12 becomes "+12". With no rows, this line is
        // never reached and the total stays at 0.
        string Text2 = liuShuiData.nowNum > 0 ? "+" : "";
        imageText.GetComponent<LGuiImageNum>().Text = Text2 + liuShuiData.nowNum;
        // The width is fixed at 556 and the height is (itemCount + 1) * 42; for 3 rows that gives
        // 168.
        vContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(556, ( itemCount + 1) * 42);
    }

    /// <summary>
    /// 初始总分
    /// </summary>
    public void InitTotalScore()
    {
        imageText.GetComponent<LGuiImageNum>().Text = 0+"";
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		ApplicationFacade.Instance.SendNotification("HideLiuShui");
	}


	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator(new UILiuShuiMediator(UILiuShuiMediatorName, this));
	}

	public override void OnReset()
	{
		base.OnReset();
        // The null checks let OnReset run even when OnCreate never assigned these fields.
        if (listNothing != null)
        {
            listNothing.gameObject.SetActive(false);
        }
        if (vContent != null)
        {
            vContent.DestroyChildren();
        }
        Show(false);
	}
}
