/*
 * Singleton front for effect prefabs held in one static FXPool, with path constants for the effect
 * resource folders. CreateFXRes must run before GetFXPrefab or CreateLogTxtPool, which use the
 * pool without a null check. DespawnFX, ResetPool and Dispose skip their work when the pool is
 * absent.
 */
using System;
using UnityEngine;
using LGui;

public class FXManager : Singleton<FXManager>
{
    private static FXPool FXPool;

    public const string FXPrepath = "Avatar/Effects/";
    public const string FXPre_LittlePath = "Avatar/Effects_little/";
    public const string FXPrepath_1 = "UI/Motion/";
    public const string FXPrepath_2 = "UI/Magic/";
    public const string FXPrepath_3 = "Avatar/Magic/";

    public void CreateFXRes()
    {
        if (FXPool == null)
            FXPool = new FXPool();
    }

    /// <summary>
    /// Constructing a manager drops the static pool reference until CreateFXRes builds a new one.
    /// </summary>
    public FXManager()
    {
        FXPool = null;
    }

    public void CreateLogTxtPool()
    {
        FXPool.CreateLogTxtPool();
    }

    /// <summary>
    /// 取一个特效
    /// </summary>
    /// <param name="name">特效名</param>
    /// <param name="parent">特效父节点</param>
    /// <returns></returns>
    public GameObject GetFXPrefab(string name, Transform parent = null)
    {
        GameObject fx = null;
        fx=FXPool.GetFX(name);
        if (fx == null)
        {
            Debug.LogError(fx);
        }
        else if (parent != null){
             // The parent is set with local values kept and the local position zeroed, so the
             // effect sits at the parent's origin.
             fx.transform.SetParent(parent, false);
             fx.transform.localPosition = Vector3.zero;
        }
        return fx;
    }

    public void DespawnFX(Transform tran)
    {
        if (FXPool != null)
        {
            FXPool.DespawnFX(tran);
        }
    }
    public static void LoadFXNotFromPool(string FxName, Action<string, object> call)
    {
        // The load name is the segment after the last slash, so Avatar/Effects/Fire loads as Fire.
        // With no slash, LastIndexOf gives -1 and the whole string is used.
        LGui.LGuiGlobal.Tool.LoadImmediate(FxName.Substring(FxName.LastIndexOf('/') + 1), FxName, call);
    }
    public override void Dispose()
    {
        if (FXPool != null)
        {
            FXPool.Clear();
            FXPool = null;
        }
    }
    /// <summary>
    /// 重置pool
    /// </summary>
    /// <param name="fxType">pool类型</param>
    public void ResetPool(FXPool.FxType fxType)
    {
        if (FXPool != null)
        {
            FXPool.ResetPool(fxType);
        }
    }
}
