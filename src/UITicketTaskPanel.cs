/*
 * Task list popup built inside an existing LGuiRootMgr passed to OnCreate. RefreshTasks rebuilds
 * the list from RefreshTaskData, one row per task, choosing Get, Go and gray buttons by progress
 * and status, and shows a placeholder when the list is empty. Button clicks hand the row's data to
 * OnGetBtnCall or OnGoBtnCall for the mediator. Show toggles the root object and fires OnShowCall
 * or OnHideCall.
 */
using System;
using System.Collections.Generic;
using LGui;
using UnityEngine;

public class UITicketTaskPanel : ModuleUI
{
	public const string UITicketTaskMediatorName = "UITicketTaskMediatorName";

	private LGuiRootMgr mNoDataView;

	private LGuiRootMgr mgr;

	private LGuiBase btnClose;

	private LGuiBase VContent;

	public Action OnShowCall;

	public Action OnHideCall;

	public Action<TaskCompleteDetail> OnGetBtnCall;

	public Action<RefreshTaskData> OnGoBtnCall;

	public override void OnCreate(object arg)
	{
		mgr = (arg as LGuiRootMgr);
		myGameObj = mgr.gameObject;
		// The empty-list placeholder is created inside the di_Task area.
		mNoDataView = LGuiGlobal.Mgr.CreateModule(mgr.Get("di_Task"), "M_Nothing", 0, mgr.mSortingLayerName);
		if (mNoDataView != null)
		{
			(mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无任务~";
			mNoDataView.gameObject.SetActive(false);
		}
		mNoDataView.gameObject.SetActive(true);
		VContent = mgr.Get("VContent");
		btnClose = mgr.Get("btn_Close");
		btnClose.AddOnClick(delegate
		{
			Show(false);
		}, null, BtnAnimType.ColorBlack);
		mgr.Get("BG").AddOnClick();
		// The panel starts hidden; the mediator shows it on ShowAddPop.
		Show(false);
	}

	public void RefreshTasks(List<RefreshTaskData> tasks)
	{
		// Old rows are destroyed first, so a null or empty list leaves only the placeholder
		// visible.
		VContent.DestroyChildren();
		if (tasks == null || tasks.Count == 0)
		{
			mNoDataView.gameObject.SetActive(true);
			return;
		}
		mNoDataView.gameObject.SetActive(false);
		// Rows are 125 units high, so 4 tasks give a content height of 500.
		VContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, tasks.Count * 125);
		for (int i = 0; i < tasks.Count; i++)
		{
			CreateItem(tasks[i]);
		}
	}

	private void CreateItem(RefreshTaskData taskData)
	{
		LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(VContent, "M_Jiangquanhuode", 0, this.mgr.mSortingLayerName);
		KindIdData kindIdData = taskData.kindIdData;
		(mgr.Get("Tx_shouji_Title") as LGuiText).Text = kindIdData.desc;
		LGuiBase btn_Get = mgr.Get("btn_Get");
		btn_Get.AddOnClick(OnGetBtnClick, taskData.taskCompleteDetail, BtnAnimType.ColorYellow);
		LGuiBase btn_Go = mgr.Get("btn_Go");
		btn_Go.AddOnClick(OnGoBtnClick, taskData, BtnAnimType.ColorYellow);
		LGuiText lGuiText = mgr.Get("Tx_Go") as LGuiText;
		LGuiBase lGuiBase = mgr.Get("btn_Get_Gray");
		LGuiText lGuiText2 = mgr.Get("Tx_Get_Gray") as LGuiText;
		// Single-step tasks use status: 0 shows Go, 1 shows Get and 2 shows the gray claimed
		// button. Any other status shows none of them.
		if (kindIdData.progressMax <= 1)
		{
			lGuiText.Text = "前 往";
			lGuiText2.Text = "已领取";
			btn_Get.gameObject.SetActive(taskData.taskCompleteDetail.status == 1);
			btn_Go.gameObject.SetActive(taskData.taskCompleteDetail.status == 0);
			lGuiBase.gameObject.SetActive(taskData.taskCompleteDetail.status == 2);
		}
		else
		{
			// Multi-step tasks never show Get. Go stays until completeNum reaches progressMax, and
			// then the gray button takes over. With progressMax 3 and completeNum 1, both labels
			// show 1/3 and Go is visible.
			bool flag = kindIdData.progressMax - taskData.taskCompleteDetail.completeNum > 0;
			btn_Go.gameObject.SetActive(flag);
			btn_Get.gameObject.SetActive(false);
			lGuiBase.gameObject.SetActive(!flag);
			lGuiText.Text = string.Format("分享 {0}/{1}", taskData.taskCompleteDetail.completeNum, kindIdData.progressMax);
			lGuiText2.Text = string.Format("分享 {0}/{1}", taskData.taskCompleteDetail.completeNum, kindIdData.progressMax);
		}
		mgr.Get("di_Jiangquanhuode").AddOnClick();
	}

	public void OnGetBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		TaskCompleteDetail obj = Arguments as TaskCompleteDetail;
		if (OnGetBtnCall != null)
		{
			OnGetBtnCall(obj);
		}
	}

	public void OnGoBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		RefreshTaskData obj = Arguments as RefreshTaskData;
		if (OnGoBtnCall != null)
		{
			OnGoBtnCall(obj);
		}
	}

	/// <summary>
	/// myGameObj is the mgr object stored in OnCreate, so Show needs OnCreate to have run first.
	/// </summary>
	public void Show(bool isShow)
	{
		myGameObj.gameObject.SetActive(isShow);
		if (isShow)
		{
			if (OnShowCall != null)
			{
				OnShowCall();
			}
		}
		else if (OnHideCall != null)
		{
			OnHideCall();
		}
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
		AddMediator(new UITicketTaskMediator("UITicketTaskMediatorName", this));
	}
}
