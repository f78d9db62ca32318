/*
 * Base class for activity modules. InitHandler unpacks an ActivityHandlerInitData (activity, kind
 * list, name suffix, index and close-on-receive flag) and then calls the virtual InitComponent.
 * RefreshHandler takes an ActivityHandlerData and replaces activityData. It then redraws through
 * the two virtual refresh hooks, or hides everything under taskParent when no kind list is held.
 * Subclasses override the hooks and bind claim buttons to OnBtnShowReward, which reports through
 * OnBtnGetRewardClickCall.
 */
using LGui;
using UnityEngine;

public class UIActivityHandler : UIHandlerBase
{
    protected LGuiRootMgr rootMgr;
    protected Transform taskParent;
    protected System.Collections.Generic.List<KindIdData> kindIdDatas = new System.Collections.Generic.List<KindIdData>();
    protected bool initKindIdDatasSuccs = true;
    public ActivityData activityData;
    public int index = 0;               //当前模块的下标
    public string nameSufix = "";       //当前模块的个性化标识
    protected bool isCloseWhenReceive = false;//领取之后是否直接关掉当前界面
    public class ActivityHandlerData
    {
        public ActivityData data;
        public System.Collections.Generic.List<KindIdData> activitySubTasks;
        public int switchTab = -1;
    }

    public class ActivityHandlerInitData
    {
        public ActivityData data;
        public System.Collections.Generic.List<KindIdData> activitySubTasks;
        public string nameSufix;
        public int index;
        public bool _isCloseWhenReceive;
    }

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);


        ActivityHandlerInitData activityHandlerData = arg as ActivityHandlerInitData;

        isCloseWhenReceive = activityHandlerData._isCloseWhenReceive;

        index = activityHandlerData.index;

        // Joins the given suffix and the index, so "A" with index 2 gives "A_2". Subclasses append
        // the result to their object name.
        nameSufix = activityHandlerData.nameSufix + "_" + activityHandlerData.index;


        activityData = activityHandlerData.data;

        // Only init sets this list. RefreshHandler replaces activityData but keeps the list, so
        // the two must stay index-aligned across refreshes.
        kindIdDatas = activityHandlerData.activitySubTasks;

        // Runs last so that subclass lookups can already use nameSufix and the other fields set
        // above.
        InitComponent(lGuiRootMgr);
    }

    public override void RefreshHandler(object arg)
    {
        ActivityHandlerData activityHandlerData = arg as ActivityHandlerData;
        activityData = activityHandlerData.data;
        int switchTab = activityHandlerData.switchTab;
        // A null kind list takes the else branch, which hides the module's content instead of
        // drawing it.
        if (null != kindIdDatas)
        {
            this.RefreshPanelAboutStatic();
            this.RefreshPanelAboutDynamic(switchTab);
        }
        else
        {
            // Falls back to the root manager's transform when taskParent is unset.
            // GetComponentsInChildren also returns that transform itself, so the root object is
            // deactivated too.
            taskParent = taskParent ?? rootMgr.transform;
            UnityEngine.Transform[] transforms = taskParent.GetComponentsInChildren<UnityEngine.Transform>();
            if (null != transforms)
            {
                for (int i = 0; i < transforms.Length; i++)
                {
                    transforms[i].gameObject.SetActive(false);
                }
            }
        }
    }

    protected virtual void InitComponent(LGuiRootMgr mgr)
    {
        rootMgr = mgr;
    }
    protected virtual void RefreshPanelAboutStatic() { }
    protected virtual void RefreshPanelAboutDynamic(int switchTab){ }
    public System.Action<TaskCompleteDetail, bool> OnBtnGetRewardClickCall;
    /// <summary>
    /// Arguments must be the RefreshTaskData bound in AddOnClick. Its completion detail and the
    /// close-on-receive flag go to the subscriber, and nothing happens when there is none.
    /// </summary>
    protected void OnBtnShowReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnGetRewardClickCall != null)
        {
            OnBtnGetRewardClickCall((Arguments as RefreshTaskData).taskCompleteDetail, isCloseWhenReceive);
        }
    }
    private void OnDestroy()
    {
        kindIdDatas.Clear();
    }
}
