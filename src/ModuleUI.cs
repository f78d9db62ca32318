/*
 * Base for a sub-module under a main UI. Create keeps its argument as the LGui root manager, lets
 * the subclass build itself, then runs Panel's init sequence. OnShow and OnHide toggle myGameObj,
 * and disposal resets hover buttons after Panel's cleanup.
 */
using UnityEngine;
 

/// <summary>
/// 分解UI,抽象为模块,主UI的直接一级子物体,请继承这个类
/// </summary>
public abstract class ModuleUI : Panel
{
    /// <summary>
    /// 模块的主对象,可以做统一调配显隐掉用
    /// </summary>
    public GameObject myGameObj;

    LGui.LGuiRootMgr root;
    BaseUI baseUI;
    public abstract void OnCreate(object arg);
    public void Create(object arg)//创建 之后是建立初始值 初始事件
    {
        // as yields null when arg is not an LGuiRootMgr, which leaves root null; OnCreate still
        // receives the raw arg.
        root = arg as LGui.LGuiRootMgr;
        OnCreate(arg);
        Init();
    }
  
    public virtual void OnShow()
    {
        if (null != myGameObj)
        {
            myGameObj.SetActive(true);
        }
        else
        {
            Debug.LogError("myGameObj is null please set");
        }
    }

    public virtual void OnHide()
    {
        if (null != myGameObj)
        {
            myGameObj.SetActive(false);
        }
        else
        {
            Debug.LogError("myGameObj is null please set");
        }
    }

    public override void BeforeDispose()
    {
        base.BeforeDispose();
        MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
    }

    protected override void DestoryMethod()
    {
        if (null != myGameObj)
        {
            // Destroyed immediately, not at the end of the frame, as the Dispose step between
            // BeforeDispose and AfterDispose.
            DestroyImmediate(myGameObj);
        }
    }
}
