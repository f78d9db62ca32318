/*
 * Wraps CDN config loading and text loading, preferring CDN content and falling back to assets
 * shipped in Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using DG.Tweening;


//资源管理

public class ResourcesManager: Singleton<ResourcesManager>
{
    /// <summary>
    /// 使用资源的字典
    /// </summary>
    public Dictionary<string, UnityEngine.Object> resourcesDictionary = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// The callback runs in every branch: at once when the permission check fails or the CDN config
    /// is already loaded, and only after LoadResConfig completes otherwise. A null callback is
    /// allowed.
    /// </summary>
    public void LoadCDNConfig(Action loadCallBack = null)
    {
        if (TalnotiaSDK.Instance.IsOwnRequiredPermissions() == PermissionState.Success)
        {
            if (!CdnDownLoadManager.Instance.IsLoadComplete())
            {
                CdnDownLoadManager.Instance.LoadResConfig(() =>
                {
                    Debug.Log("LoadResConfig complete");

                    if (loadCallBack != null)
                    {
                        loadCallBack();
                    }
                });
            }
            else
            {
                if (loadCallBack != null)
                {
                    loadCallBack();
                }
            }
        }
        else
        {
            if (loadCallBack != null)
            {
                loadCallBack();
            }
        }
    }

    public TextAsset LoadTextAsset(string path)
    {
        string text = CdnDownLoadManager.Instance.LoadResourceText(path);
        // A null or empty CDN text falls through to Resources.Load, which returns null if no asset
        // exists at the path.
        if (!string.IsNullOrEmpty(text))
        {
            return new TextAsset(text);
        }
        return Resources.Load<TextAsset>(path);
    }

    public override void Dispose()
    {

    }
}
