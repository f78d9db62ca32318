/*
 * Hosts the guide screens. OnCreate builds teachViewDic, which maps each view type found in
 * GameConstDataMgr.teachGuideStepDic to a step-to-module table, with one shared hall module
 * serving steps across several views. ShowModule looks up the module for a TeachData's view type
 * and step, creates its UI on first use and shows it. DestoryModule destroys a module and drops
 * that step's entry. EventStop is switched on to block clicks and off to allow them, and
 * ReceiveRewardTimer raises receiveTimerOut if waitForResult is still set after a few checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class TeachGuideUI : BaseUI
{
    public const string Name = "TeachGuideUI";

    /// <summary>
    /// Built in OnCreate and shared: every step after the first in MainUI, Room2v2UI and
    /// RoomXueliuhongzhong maps to this one instance.
    /// </summary>
    public HallTeachGuideModule hallTeachGuideModule;

    #region 生命周期

    //不允许调用startcoroutine

    //ui被创建之后，调用该方法
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Only the object is built here; ShowModule creates its UI on first use.
        hallTeachGuideModule = new HallTeachGuideModule("M_Intro",Root);
        //注册不同页面不同view加载对应module
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.MainUI, out var mainUiStepList))
        {
            var moduleDict = new Dictionary<int, TeachGuideModuleBase>();
            // The first configured step gets its own module and the rest reuse the hall module.
            // Example: steps [1, 2, 3] map 1 to the first-step module and 2 and 3 to
            // hallTeachGuideModule. Dictionary.Add throws on a duplicate step.
            moduleDict.Add(mainUiStepList[0],new HallTeachGuideFirstStepModule("M_xinshoulingqu",Root));
            for (var i = 1; i < mainUiStepList.Count; i++)
            {
                moduleDict.Add(mainUiStepList[i],hallTeachGuideModule);
            }

            teachViewDic.Add(TeachGuideViewType.MainUI,moduleDict);
        }
        
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.GameUI, out var stepList))
        {
            var moduleDict = new Dictionary<int, TeachGuideModuleBase>();
            // GameUI registers one module under key 0 whatever steps are configured, so ShowModule
            // only finds it for step 0; GameEnd below works the same way.
            moduleDict.Add(0, new GameTeachGuideModule("M_Tips_Intro", Root));
            teachViewDic.Add(TeachGuideViewType.GameUI, moduleDict);
        }
        
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.Room2v2UI, out var roomStepList))
        {
            var moduleDict = new Dictionary<int, TeachGuideModuleBase>();
            // Key 0 holds the paged intro, and steps from index 1 onward go to the hall module. A
            // configured step of 0 after the first entry would collide with this key, and Add
            // would throw.
            moduleDict.Add(0, new Room2v2TeachGuideModule("M_Tips_2vs2_Intro_new", Root));
            teachViewDic.Add(TeachGuideViewType.Room2v2UI, moduleDict);
            for (int i = 1; i < roomStepList.Count; i++)
            {
                moduleDict.Add(roomStepList[i],hallTeachGuideModule);
            }
        }
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.GameEnd, out var gameEndList))
        {
            var moduleDict = new Dictionary<int, TeachGuideModuleBase>();
            moduleDict.Add(0, new GameEndTeachGuideModule("M_Intro", Root));
            teachViewDic.Add(TeachGuideViewType.GameEnd, moduleDict);
        }

        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.ShuangBei, out var shuangbeiList))
        {
            Dictionary<int, TeachGuideModuleBase> moduleDict= new Dictionary<int, TeachGuideModuleBase>();
            // One module instance serves every configured step of this view, so each step shows
            // the same UI again.
            DoubleCardTeachGuideModule module = new DoubleCardTeachGuideModule("M_Mianpei", Root);
            for (var i = 0; i < shuangbeiList.Count; i++)
            {
               moduleDict.Add(shuangbeiList[i],module);
            }

            teachViewDic.Add(TeachGuideViewType.ShuangBei, moduleDict);
        }

        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.MianPei, out var mianpeiList))
        {
            Dictionary<int, TeachGuideModuleBase> moduleDict= new Dictionary<int, TeachGuideModuleBase>();
            AvoidCardTeachGuideModule module = new AvoidCardTeachGuideModule("M_Mianpei", Root);
            for (var i = 0; i < mianpeiList.Count; i++)
            {
                moduleDict.Add(mianpeiList[i],module);
            }

            teachViewDic.Add(TeachGuideViewType.MianPei, moduleDict);
        }
        
        if (GameConstDataMgr.teachGuideStepDic.TryGetValue(TeachGuideViewType.RoomXueliuhongzhong, out var xueliuList))
        {
            var moduleDict = new Dictionary<int, TeachGuideModuleBase>();
            moduleDict.Add(0, new RoomXlhzTeachGuideModule("M_Tips_xueliuhongzhong_Intro", Root));
            teachViewDic.Add(TeachGuideViewType.RoomXueliuhongzhong, moduleDict);
            for (int i = 1; i < xueliuList.Count; i++)
            {
                moduleDict.Add(xueliuList[i],hallTeachGuideModule);
            }
        }
       
        // Cleared before adding, so repeated OnCreate calls leave a single timeout handler, which
        // opens the loading tips panel.
        receiveTimerOut = null;
        receiveTimerOut += () =>
        {
            ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name,
                new LoadingTipsData()
                {
                    loadingImageName = "Commond_UI1_53",
                    isStopEvent = false,
                    timer = 1.0f,
                    loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
                    text = "网络不稳定，请稍候再试"
                }, UIManager.UIOpenAction.DestorySameLayer ,false);
        };
    }

    public class ModuleData
    {
        public string moduleName;
        public TeachGuideModuleBase module;
    }

    public override int TypeZ()
    {
        return 6000;
    }

    protected override void Start()
    {
        base.Start();
    }

    #endregion

    #region 初始化

    protected override void InitDataAndSetComponentState()
    {
        
    }
    #endregion

    #region 显示和隐藏
    
        
    #region 显示

    /// <summary>
    /// Returns true only when both the view type and the step resolve to a non-null module;
    /// otherwise it logs and returns false. A missing view type is logged with Debug.Log, and the
    /// other failures with Debug.LogError.
    /// </summary>
    public bool ShowModule(TeachData teachData)
    {
        
        if (teachViewDic.TryGetValue(teachData.viewType, out var dic))
        {
            
            if (dic.TryGetValue(teachData.step, out var module))
            {
                if (module != null)
                {
                    // Lazy creation: the module's prefab is instantiated on the first show only,
                    // and later shows reuse it.
                    if (!module.IsUICreate)
                    {
                        module.Create();
                    }

                    module.Show(teachData);
                    return true;
                }
                else
                {
                    
                    Debug.LogError(teachData.viewType);
                    Debug.LogError(teachData.step);
                    Debug.LogError("module is null please init");
                    return false;
                }
            }
            else
            {
                Debug.LogError(teachData.viewType);
                Debug.LogError("step2ModuleDic do not contain key:" + teachData.step);
                return false;
            }
        }
        else
        {
            Debug.Log("teachViewDic do not contain key:" + teachData.viewType);
            return false;
        }
    }

    #endregion
    
    #region 隐藏

    public void DestoryModule(TeachData teachData)
    {
        if (teachViewDic.TryGetValue(teachData.viewType, out var dic))
        {
            // If the view exists but the step does not, the method returns without logging
            // anything.
            if (dic.TryGetValue(teachData.step,out var module))
            {
                if (module != null)
                {
                    // Destroys the module's UI and removes only this step's key; for a shared
                    // module, other step keys still refer to the same instance.
                    module.OnDestory();
                    dic.Remove(teachData.step);
                    return;
                }
                else
                {
                    Debug.LogError(teachData.viewType);
                    Debug.LogError(teachData.step);
                    Debug.LogError("module is null please init");
                    return;
                }
                
            }
        }
        else
        {
            Debug.LogError("teachViewDic do not contain key:" + teachData.viewType);
        }
        
    }
    
    

    public void DestroyHallModule()
    {
        
        // Only hides the shared hall module; it is neither destroyed nor removed from
        // teachViewDic.
        hallTeachGuideModule.Hide();
    }

    public void DestroyGameModule()
    {
        
    }

    #endregion

    public Transform GetCommonTrans()
    {
        return hallTeachGuideModule.GetCommonParent();
    }

    public Transform GetBottomRightTrans()
    {
        return hallTeachGuideModule.GetBottomRigthParent();
    }

    public Transform GetCenterRightTrans()
    {
        return hallTeachGuideModule.GetCenterRigthParent();
    }

    public void ReceiveFinishReward()
    {
        // Hides the hall module if it exists. EventStop is then turned off whatever the null check
        // found.
        if (hallTeachGuideModule!=null)
        {
            hallTeachGuideModule.OnFinishReward();
        }
        Disable();
    }
    #endregion

    #region 等待服务器返回信息

    /// <summary>
    /// Checks waitForResult once per second and calls receiveTimerOut if the flag is still set on
    /// the third check. Trace: timer becomes 1 and then 2 on the first two passes, each followed by
    /// a one-second wait, and reaches 3 on the third pass, about two seconds after the start. If
    /// waitForResult is cleared earlier, the loop exits without calling anything.
    /// </summary>
    private IEnumerator ReceiveRewardTimer()
    {
        int timer = 0;
        while (true)
        {
            if (waitForResult == false)
            {
                break;
            }

            timer++;
            if (timer >= 3 && waitForResult)
            {
                if (receiveTimerOut != null)
                {
                    receiveTimerOut();
                }

                break;
            }

            yield return new WaitForSeconds(1.0f);
        }

        yield return null;
    }

    public void ResetWaitResult()
    {
        // Clearing the flag also ends a running timer loop at its next check.
        waitForResult = false;
        StopCoroutine("ReceiveRewardTimer");
    }
    #endregion

    #region 控制事件
    public void SetCanClick(bool canClick)
    {
        // Passing false shows EventStop and calls StopEvent; passing true only hides EventStop.
        if (canClick)
        {
            EventStop.gameObject.SetActive(false);
        }
        else
        {
            EventStop.gameObject.SetActive(true);
            StopEvent();
        }
    }

    public void AddClickEvent(System.Action call)
    {
       // The callback is captured by the click handler, and a null call makes the click do
       // nothing.
       EventStop.AddOnClick((ReceiveObj, Arguments, backArg) =>
       {
           if (call!=null)
           {
               call();
           }
       }); 
    }
    public void Disable()
    {
        EventStop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every registered module. Shared instances are hidden once for each step key they
    /// occupy, and since Hide only deactivates root, the repeated calls leave the same state.
    /// </summary>
    public void CloseAllWindow()
    {
        EventStop.gameObject.SetActive(false);
        foreach (var item  in  teachViewDic)
        {
            foreach (var VARIABLE in item .Value)
            {
                VARIABLE.Value.Hide();
            }
        }
    }
    #endregion
    protected override void InitPanel()
    {
        
    }

    protected override void RegisterComponent()
    {
        
    }

    protected override void RegisterMediator()
    {
        AddMediator(new TeachGuideUIMediator(TeachGuideUIMediator.NAME, this));
        
    }
    #region 成员变量

    
    //动态创建module
    public Dictionary<TeachGuideViewType, Dictionary<int, TeachGuideModuleBase>> teachViewDic =
        new Dictionary<TeachGuideViewType,  Dictionary<int, TeachGuideModuleBase>>();

    #endregion

    #region 网络相关

    /// <summary>
    /// Polled by ReceiveRewardTimer and cleared by ResetWaitResult.
    /// </summary>
    public bool waitForResult = false;

    /// <summary>
    /// Timeout handler called by ReceiveRewardTimer; OnCreate replaces it with one that opens the
    /// loading tips panel.
    /// </summary>
    public Action receiveTimerOut;

    #endregion
}
