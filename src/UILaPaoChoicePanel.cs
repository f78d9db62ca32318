/*
 * Drives the la/zuo and pao choice popup, which has three option buttons per row, a highlight
 * marker per option and a confirm button whose label shows a countdown. SetLaPaoZuoInfo loads a
 * config, applies its defaults and labels, and starts a one-second coroutine that fires
 * OnTimeOutback at zero. Clicks change the selected values, and ConformClickCall raises
 * confirmCallback. Hiding stops the countdown and restores the defaults. The curSelect fields hold
 * option values taken from the config lists, not button positions.
 */
using LGui;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UILaPaoChoicePanel : ModuleUI
{
	public const string UILaPaoChoiceMediatorName = "UILaPaoChoiceMediatorName";

	public LGuiRootMgr gameUIPanelMgr;

	public LGuiRootMgr laPaoInfoMgr;

	public GameObject myGameObjLapaozuo;

	private LGuiBase confirmBtn;

	private LGuiImageNum confirmText;

	private List<GameObject> laBtnList = new List<GameObject>();

	private List<GameObject> paoBtnList = new List<GameObject>();

	private List<GameObject> laZuoSelectList = new List<GameObject>();

	private List<GameObject> paoSelectList = new List<GameObject>();

	/// <summary>
	/// Holds a value from laList or zuoList, not a slot number; it stays 2 until a config supplies
	/// the default.
	/// </summary>
	public int curSelectLaZuoIndex = 2;

	public int curSelectPaoIndex = 2;

	public Action confirmCallback;

	public Action OnTimeOutback;

	private int mStartTime;

	private LaPaoZuoConfigData mConfigData;

	/// <summary>
	/// When set, the la row uses zuoList, defZuo and the zuo prefix instead of laList, defLa and
	/// the la prefix.
	/// </summary>
	private bool mIsZuanSeat;

	public override void OnCreate(object arg)
	{
		gameUIPanelMgr = (arg as LGuiRootMgr);
		LGuiBase parent = gameUIPanelMgr.Get("Center");
		laPaoInfoMgr = LGuiGlobal.Mgr.CreateModule(parent, "M_Tips_Lapaozuo", 0, gameUIPanelMgr.mSortingLayerName);
		myGameObjLapaozuo = laPaoInfoMgr.Get("M_Tips_Lapaozuo").gameObject;
		confirmBtn = laPaoInfoMgr.Get("btn_Yes");
		confirmBtn.AddOnClick(ConformClickCall, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
		confirmText = (laPaoInfoMgr.Get("Tx_yes") as LGuiImageNum);
		InitChoiceBtn();
		Show(isShow: false);
	}

	/// <summary>
	/// Missing data or config only logs and leaves the panel as it was. The selections are set
	/// before the refresh calls so the markers match the defaults, and the countdown starts only
	/// when time is positive.
	/// </summary>
	public void SetLaPaoZuoInfo(ShowLaZuoPaoData data, bool isZuanSeat)
	{
		if (data == null || data.config == null)
		{
			Debug.LogError("Lapaozuo Data = null");
			return;
		}
		mConfigData = data.config;
		mIsZuanSeat = isZuanSeat;
		curSelectLaZuoIndex = (isZuanSeat ? data.config.defZuo : data.config.defLa);
		curSelectPaoIndex = data.config.defPao;
		RefreshPaoSelect(curSelectPaoIndex);
		RefreshLaZuoSelect(curSelectLaZuoIndex);
		SetLaZuoText(data.config, isZuanSeat);
		SetTime(data.time);
		if (data.time > 0)
		{
			StartTimer();
		}
	}

	/// <summary>
	/// Fills the three la and pao labels. A value of 0 or less shows the negative text; any other
	/// value is built from the prefix, the number and the multiplier suffix. A slot past the end of
	/// its list keeps its previous text.
	/// </summary>
	public void SetLaZuoText(LaPaoZuoConfigData data, bool isZuanSeat)
	{
		string arg = isZuanSeat ? "坐" : "拉";
		string arg2 = "倍";
		List<int> list = isZuanSeat ? data.zuoList : data.laList;
		for (int i = 0; i < 3; i++)
		{
			LGuiText lGuiText = laPaoInfoMgr.Get("La_0" + i.ToString()) as LGuiText;
			if (lGuiText != null && i < list.Count)
			{
				string text = (list[i] <= 0) ? StringUtils.GetPathString("不", arg) : StringUtils.GetPathString(arg, list[i].ToString(), arg2);
				lGuiText.Text = text;
			}
			LGuiText lGuiText2 = laPaoInfoMgr.Get("Pao_0" + i.ToString()) as LGuiText;
			if (lGuiText2 != null && i < data.paoList.Count)
			{
				string text2 = (data.paoList[i] <= 0) ? "不跑" : StringUtils.GetPathString("跑", data.paoList[i].ToString(), arg2);
				lGuiText2.Text = text2;
			}
		}
	}

	private void InitChoiceBtn()
	{
		for (int i = 0; i < 3; i++)
		{
			// A copy of i, so each button's click argument is its own slot, 0 to 2.
			int choiceIndex = i;
			string path = StringUtils.GetPathString("Choose0", i.ToString());
			LGuiBase lGuiBase = laPaoInfoMgr.Get(path);
			lGuiBase.AddOnClick(LaBtnClick, choiceIndex, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
			laBtnList.Add(lGuiBase.gameObject);
			string path2 = StringUtils.GetPathString("Pao_Choose0", i.ToString());
			LGuiBase lGuiBase2 = laPaoInfoMgr.Get(path2);
			lGuiBase2.AddOnClick(paoBtnClick, choiceIndex, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
			paoBtnList.Add(lGuiBase2.gameObject);
			string path3 = StringUtils.GetPathString("yes0", i.ToString());
			LGuiBase lGuiBase3 = laPaoInfoMgr.Get(path3);
			laZuoSelectList.Add(lGuiBase3.gameObject);
			string path4 = StringUtils.GetPathString("Pao_yes0", i.ToString());
			LGuiBase lGuiBase4 = laPaoInfoMgr.Get(path4);
			paoSelectList.Add(lGuiBase4.gameObject);
		}
	}

	public void SetTime(int startTime)
	{
		mStartTime = startTime;
		confirmText.Text = "确定" + startTime;
	}

	/// <summary>
	/// Shows the marker of every slot whose config value equals choiceIndex; the value is compared,
	/// not the slot position, so duplicate values in the list light several markers.
	/// </summary>
	private void RefreshPaoSelect(int choiceIndex)
	{
		if (mConfigData != null)
		{
			for (int i = 0; i < paoSelectList.Count; i++)
			{
				if (i < mConfigData.paoList.Count)
				{
					paoSelectList[i].SetActive(choiceIndex == mConfigData.paoList[i]);
				}
			}
		}
	}

	private void RefreshLaZuoSelect(int choiceIndex)
	{
		if (mConfigData != null)
		{
			List<int> list = mIsZuanSeat ? mConfigData.zuoList : mConfigData.laList;
			for (int i = 0; i < laZuoSelectList.Count; i++)
			{
				if (i < list.Count)
				{
					laZuoSelectList[i].SetActive(choiceIndex == list[i]);
				}
			}
		}
	}

	/// <summary>
	/// Arguments is the slot set in InitChoiceBtn; it is turned into that slot's config value
	/// before being stored, and slots past the list end are ignored.
	/// </summary>
	private void LaBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		int num = (int)Arguments;
		if (mConfigData != null)
		{
			List<int> list = mIsZuanSeat ? mConfigData.zuoList : mConfigData.laList;
			if (num < list.Count)
			{
				int choiceIndex = list[num];
				RefreshLaZuoSelect(choiceIndex);
				curSelectLaZuoIndex = choiceIndex;
			}
		}
	}

	private void paoBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		int index = (int)Arguments;
		if (mConfigData != null && index < mConfigData.paoList.Count)
		{
			int num = mConfigData.paoList[index];
			RefreshPaoSelect(num);
			curSelectPaoIndex = num;
		}
	}

	private void ConformClickCall(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		confirmCallback?.Invoke();
	}

	protected override void InitPanel()
	{
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	/// <summary>
	/// Hiding also stops the countdown and resets the selections to the config defaults, so the
	/// next show starts from the defaults.
	/// </summary>
	public void Show(bool isShow)
	{
		myGameObjLapaozuo.SetActive(isShow);
		if (!isShow)
		{
			ResetWaitForResult();
			if (mConfigData != null)
			{
				curSelectPaoIndex = mConfigData.defPao;
				curSelectLaZuoIndex = (mIsZuanSeat ? mConfigData.defZuo : mConfigData.defLa);
				RefreshPaoSelect(curSelectPaoIndex);
				RefreshLaZuoSelect(curSelectLaZuoIndex);
			}
		}
	}

	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator(new UILaPaoChoiceMediator("UILaPaoChoiceMediatorName", this));
	}

	public override void OnReset()
	{
		base.OnReset();
		Show(isShow: false);
	}

	public override void BeforeDispose()
	{
		ResetWaitForResult();
		base.BeforeDispose();
	}

	public void StartTimer()
	{
		StartCoroutine("CountTimeTimer");
	}

	/// <summary>
	/// StopCoroutine with a name only stops coroutines started with that same name string, which is
	/// how StartTimer starts it.
	/// </summary>
	public void ResetWaitForResult()
	{
		StopCoroutine("CountTimeTimer");
	}

	/// <summary>
	/// Counts down once per second. Starting at 3, the label shows 2 after one second, 1 after two,
	/// and 0 after three, when OnTimeOutback fires and the loop ends.
	/// </summary>
	private IEnumerator CountTimeTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			mStartTime--;
			if (mStartTime <= 0)
			{
				SetTime(mStartTime);
				if (OnTimeOutback != null)
				{
					OnTimeOutback();
				}
				break;
			}
			SetTime(mStartTime);
		}
		yield return null;
	}
}
