/*
 * Public entry point of the loader. Init resets the shared scene index and hands the host
 * behaviour, worker count, data directory and file map to LoadMgr. The scene and asset calls pass
 * straight through to LoadMgr, and differ only in whether a request is queued normally, queued
 * with priority, or served synchronously. The Read, Write and Append helpers work directly on
 * files under LoadTool.DataPath, so they resolve correctly only after Init has set that directory.
 * Reads return null when the file is absent, and writes create any missing parent directory first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.IO;
using DG.Tweening;
using Loader;

namespace Loader
{
	public static class LoadAccessor
	{
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="loadAttachBehaviour">挂载WWW脚本组件</param>
		/// <param name="coroutineCount">的最大同时异步上限数</param>
		/// <param name="dataPath">资源数据目录</param>
		/// <param name="cachedFileList">需加载文件列表</param>
		public static void Init(MonoBehaviour loadAttachBehaviour, int coroutineCount, string dataPath, Dictionary<string, string> cachedFileList)
		{
			// Reset before the manager starts, so every session popped after Init carries index 0
			// until RefreshSceneIndex changes it.
			LoadTool.SceneIndex = 0;
			LoadMgr.Start(loadAttachBehaviour, coroutineCount, dataPath, cachedFileList);
		}

		/// <summary>
		/// 刷新切换场景索引，以决定场景中的异步加载中断
		/// </summary>
		public static void RefreshSceneIndex(int sceneIndex)
		{
			// Sessions capture this index when popped. LoadMgr.LoadAsset answers with a null
			// asset, without loading, to any session whose captured index no longer matches, so
			// requests issued with sessions from before a refresh are dropped.
			LoadTool.SceneIndex = sceneIndex;
		}

		#region LoadScene
		/// <summary>
		/// 异步加载一个场景
		/// </summary>
		/// <param name="onLoadScene">场景加载完成后回调</param>
		public static void LoadScene(LoadSession session, Action<LoadSession> onLoadScene)
		{
			LoadMgr.LoadScene(session, onLoadScene);
		}
		#endregion

		#region for unity3d asset
		/// <summary>
		/// 异步加载一个资源
		/// </summary>
		/// <param name="onLoadAsset">AssetBundle加载完成后回调</param>
		public static void LoadAsset(LoadSession session, Action<LoadSession, object> onLoadAsset)
		{
			// Non-priority requests are enqueued on LoadTool.WaitLoadList.
			LoadMgr.LoadAsset(session, onLoadAsset, false);
		}
	    /// <summary>
	    /// 有优先级异步加载一个资源
	    /// </summary>
	    /// <param name="onLoadAsset">AssetBundle加载完成后回调</param>
	    public static void LoadAssetPriority(LoadSession session, Action<LoadSession, object> onLoadAsset)
	    {
	        // Identical to LoadAsset except that the job goes to LoadTool.WaitLoadPriorityList
	        // instead of WaitLoadList.
	        LoadMgr.LoadAsset(session, onLoadAsset, true);
	    }

		/// <summary>
		/// 立即加载一个资源
		/// </summary>
		/// <param name="onLoadAsset">AssetBundle加载完成后回调</param>
		public static void LoadAssetImmediate(LoadSession session, Action<LoadSession, object> onLoadAsset)
		{
			// Synchronous: the callback runs before this returns. The asset comes from a bundle in
			// the data directory when the path is mapped in the file list, and from Resources
			// otherwise.
			LoadMgr.LoadAssetImmediate(session, onLoadAsset);
		}

		/// <summary>
		/// 立即加载一个资源
		/// </summary>
		/// <param name="onLoadAsset">AssetBundle加载完成后回调</param>
		public static void LoadAssetBoundleImmediate(LoadSession session, Action<LoadSession, object> onLoadAsset)
		{
			// Unlike LoadAssetImmediate, an unmapped path is read from a .unity3d bundle in
			// StreamingAssets named after the lowercased path, not from Resources.
			LoadMgr.LoadAssetBoundleImmediate(session, onLoadAsset);
		}
		#endregion
	    
	    /// <summary>
	    /// 加载文本
	    /// </summary>
	    /// <param name="path">在UnityResources中的路径</param>
	    public static string LoadText(string path)
	    {
	        // Mapped paths are read from the data directory and other paths from a Resources
	        // TextAsset; each failure logs an error and returns null.
	        return LoadMgr.LoadText(path);
	    }

	    /// <summary>
	    /// 加载二进制数组
	    /// </summary>
	    /// <param name="path">在UnityResources中的路径</param>
	    public static byte[] LoadBytes(string path)
	    {
	        return LoadMgr.LoadBytes(path);
	    }

	    /// <summary>
	    /// 从AssetBundles目录中读取文本
	    /// </summary>
	    public static string ReadText(string pathWithExtension)
	    {
	        // Path.Combine returns pathWithExtension alone when it is rooted, so only relative
	        // paths land under DataPath.
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        if (File.Exists(filePath))
	        {
	            return File.ReadAllText(filePath);
	        }
	        else
	        {
	            // Only ReadText logs a missing file; ReadLines and ReadBytes return null silently.
	            Debug.Log("donot exits");
	            return null;
	        }
	    }

	    public static string[] ReadLines(string pathWithExtension)
	    {
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        if (File.Exists(filePath))
	        {
	            return File.ReadAllLines(filePath);
	        }
	        else
	        {
	            return null;
	        }
	    }

	    public static byte[] ReadBytes(string pathWithExtension)
	    {
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        if (File.Exists(filePath))
	        {
	            return File.ReadAllBytes(filePath);
	        }
	        else
	        {
	            return null;
	        }
	    }

	    /// <summary>
	    /// 将文本写入AssetBundles目录中
	    /// </summary>
	    public static void WriteText(string pathWithExtension, string text)
	    {
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        // GetDirectoryName strips the file name so that the parent folder can be created;
	        // WriteAllText then replaces any existing file.
	        var direPath = Path.GetDirectoryName(filePath);
	        if (!Directory.Exists(direPath))
	        {
	            Directory.CreateDirectory(direPath);
	        }
	        File.WriteAllText(filePath, text);
	    }

	    public static void WriteLines(string pathWithExtension, string[] lines)
	    {
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        var direPath = Path.GetDirectoryName(filePath);
	        if (!Directory.Exists(direPath))
	        {
	            Directory.CreateDirectory(direPath);
	        }
	        File.WriteAllLines(filePath, lines);
	    }

	    public static void WriteBytes(string pathWithExtension, byte[] bytes)
	    {
	        var filePath = Path.Combine("file://", LoadTool.DataPath, pathWithExtension);
	        var direPath = Path.GetDirectoryName(filePath);
	        if (!Directory.Exists(direPath))
	        {
	            Directory.CreateDirectory(direPath);
	        }
	        // The combined path is stored as both key and value in LoadTool.CachedFileList, the
	        // same map LoadMgr consults to choose between the data directory and Resources.
	        LoadTool.CachedFileList[filePath] = filePath;
	        File.WriteAllBytes(filePath, bytes);
	    }

	    /// <summary>
	    /// 将文本追加到入AssetBundles目录中的文件末尾
	    /// </summary>
	    public static void AppendText(string pathWithExtension, string text)
	    {
	        var filePath = Path.Combine(LoadTool.DataPath, pathWithExtension);
	        var direPath = Path.GetDirectoryName(filePath);
	        if (!Directory.Exists(direPath))
	        {
	            Directory.CreateDirectory(direPath);
	        }
	        // Appends text exactly as given, with no separator added, and creates the file if it
	        // is missing.
	        File.AppendAllText(filePath, text);
	    }
	}
}
