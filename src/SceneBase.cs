using PureMVC.Patterns.Command;
using System;
using UnityEngine;

/// <summary>
/// 场景状态
/// </summary>
public abstract class SceneBase:SimpleCommand
{
    /// <summary>
    /// 场景名称
    /// </summary>
    public abstract SceneName Name { get; }
    /// <summary>
    /// Res下资源名称
    /// 需要保持唯一，用于解决同一个场景重复进入没有重复加载场景的信号
    /// </summary>
    public abstract string ResName { get; }


    /// <summary>
    /// 跳转之前的检查。每个场景类需要重写。
    /// </summary>
    public virtual void IsCanTransfer()
    {
        
    }
    /// <summary>
    /// 进入之前清理数据
    /// </summary>
    /// <param name="session"></param>
    public virtual AsyncOperation ClearBeforeEnterScene(SceneSession session)
    {
        // Modules and images are cleared before the collection so their assets are no longer
        // referenced and UnloadUnusedAssets can free them.
        LGui.LGuiGlobal.Mgr.ClearModule();
        LGui.LGuiGlobal.ImagePool.ClearImage(true);

        System.GC.Collect();
        // The returned AsyncOperation lets the caller wait until the unload has finished before
        // going on.
        return Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 进入一个场景
    /// </summary>
    /// <param name="session"></param>
    public virtual void EnterScene(SceneSession session)
    {
        
    }

    /// <summary>
    /// 退出一个场景
    /// </summary>
    /// <param name="session"></param>
    public virtual void ExitScene(SceneSession session)
    {
        
    }

}
