/*
 * Core of the loader. Start checks the host behaviour, stores the data directory and file map in
 * LoadTool, creates a fixed set of LoadAsyncExecutor workers, and launches a watchdog coroutine
 * that restarts any worker whose frame stamp falls behind. Every load first looks the requested
 * path up in LoadTool.CachedFileList: a hit means the asset lives in a bundle file under
 * LoadTool.DataPath, and a miss means Resources, or StreamingAssets for bundle requests.
 * Asynchronous asset requests are only enqueued here as pooled jobs on LoadTool's queues.
 * Immediate loads and scene loads run here and call the callback inside try/catch, so a throwing
 * callback is only logged. Loaded objects and bundles are then handed to LoadTool.UnLoad, which
 * defers their release while a scene load is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Loader
{
	internal static class LoadMgr
	{
		/// <summary>
		/// One worker per allowed concurrent load. The watchdog indexes this array up to
		/// m_CoroutineCount, so the two must stay the same size.
		/// </summary>
		private static LoadAsyncExecutor[] m_Executors;
		private static int m_CoroutineCount;

		/// <summary>
		/// 开始初始化LoadMgr
		/// </summary>
		/// <param name="loadAttachBehaviour">挂载WWW脚本组件</param>
		/// <param name="coroutineCount">读取资源的协程数</param>
		/// <param name="dataPath">游戏数据目录（打包bundles后、压缩至AssetBundle下的游戏数据目录，非持久化数据目录）</param>
		/// <param name="cachedFileList">Bundle文件/纹理名/Shader名 列表（使用MD5作为文件名的列表文件）</param>
		internal static void Start(MonoBehaviour loadAttachBehaviour, int coroutineCount, string dataPath, Dictionary<string, string> cachedFileList)
		{
			// With no host MonoBehaviour no coroutine can run, so the app is asked to quit and
			// nothing is initialised.
			if (loadAttachBehaviour == null)
			{
				UnityEngine.Debug.LogError("loadAttachBehaviour == null");
				Application.Quit();
				return;
			}
			m_CoroutineCount = coroutineCount;
			// A count of 0 falls back to 5 workers.
			if (m_CoroutineCount == 0)
			{
				m_CoroutineCount = 5;
			}
			LoadTool.Init(loadAttachBehaviour, dataPath, cachedFileList);
			// CheckShader reads CachedFileList and DataPath, so it must run after LoadTool.Init.
			LoadTool.CheckShader();
			m_Executors = new LoadAsyncExecutor[m_CoroutineCount];
			// All workers start with the same frame stamp, the current frame, so the first
			// watchdog pass sees them as healthy.
			int frameCount = Time.frameCount;
			for (int i = 0; i < m_CoroutineCount; ++i)
			{
				m_Executors[i] = new LoadAsyncExecutor();
				m_Executors[i].Start(frameCount);
			}
			loadAttachBehaviour.StartCoroutine(CheckCoroutine());
		}
		private static IEnumerator CheckCoroutine()
		{
			while (true)
			{
				int frameCount = Time.frameCount;
				for (int i = 0; i < m_CoroutineCount; ++i)
				{
					// A worker whose stamp is more than one frame old is treated as stopped, then
					// logged with the asset it was loading and restarted at the current frame. For
					// example, a stamp of 98 seen at frame 100 triggers a restart, while 99 does
					// not.
					if (m_Executors[i].FrameCount < frameCount - 1)
					{
						UnityEngine.Debug.LogError(string.Format("one LoadExecutor is break!, index:{0}, LoadingAsset:{1}, FrameCount:{2}, now FrameCount:{3}", i, 
							m_Executors[i].LoadingAsset == null ? "NULL" : m_Executors[i].LoadingAsset, m_Executors[i].FrameCount, frameCount));
						m_Executors[i].Start(frameCount);
					}
				}
				// The check repeats once per frame for as long as the host behaviour keeps running
				// coroutines.
				yield return null;
			}
		}
		#region Load
		/// <summary>
		/// 立即从Resources中读取资源
		/// </summary>
		/// <param name="onLoadAsset">资源持有者</param>
		private static void LoadAssetImmediateFromResources(LoadSession session, System.Action<LoadSession, object> onLoadAsset)
		{
			string filePath = session.Path;
			Object asset = null;
            // An object whose release was deferred during a scene load is reused and removed from
            // the deferred set, so OnLoadSceneDone cannot release it under this caller. It goes
            // back through UnLoad at the end.
            if (LoadTool.WaitUnloadObjs.TryGetValue(filePath, out asset))
            {
                LoadTool.WaitUnloadObjs.Remove(filePath);
            }
            if (asset == null)
			{
                asset = Resources.Load(filePath);
                if (asset == null)
                {
                    // Error is set, but the callback still runs and receives null.
                    session.Error = "LoadAssetImmediate from Resources error!!! " + filePath;
                }
            }
			try
			{
				onLoadAsset(session, asset);
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogError("LoadAssetImmediateFromResources callBack error!!! path:" + filePath + ", errorInfo:" + ex.Message);
			}
			// After the callback, UnLoad releases the asset at once if it is a Texture, Texture2D
			// or Mesh, or defers it if a scene is loading. Other types are left alone.
			if (asset != null)
			{
				LoadTool.UnLoad(filePath, asset);
			}
		}

		/// <summary>
		/// 立即从AssetBundle中读取资源
		/// </summary>
		/// <param name="onLoadAsset">资源持有者</param>
		/// <param name="assetPath">AssetBundle路径</param>
		private static void LoadAssetBoundleImmediateFromResources(LoadSession session, System.Action<LoadSession, object> onLoadAsset, string assetPath)
		{
            AssetBundle assetBundle;
            // A bundle parked for deferred unload is reclaimed here, because loading the same
            // bundle file again while it is still loaded would fail.
            if (LoadTool.WaitUnloadAssetBundles.TryGetValue(assetPath, out assetBundle))
            {
                LoadTool.WaitUnloadAssetBundles.Remove(assetPath);
            }
            if (assetBundle == null)
            {
                assetBundle = AssetBundle.LoadFromFile(assetPath);
                if (assetBundle == null)
                {
                    session.Error = "LoadAssetBoundleImmediateFromResources NULL, path:" + assetPath;
                }
            }
			Object asset = null;
            if (assetBundle != null)
			{
                // session.Name selects the asset inside the bundle; session.Path was only used to
                // locate the bundle.
                asset = assetBundle.LoadAsset(session.Name);
				if (asset == null)
				{
					session.Error = "LoadAssetBoundleImmediateFromResources LoadAsset From AssetBundle Error!! path = " + assetPath;
				}
			}
            if (asset != null)
			{
				GameObject prefab = asset as GameObject;
				// Only in the editor are prefab shaders rebound by name, through FixShader.
				if (prefab != null && Application.isEditor)
				{
					LoadTool.FixShader(prefab);
				}
			}
			try
			{
				onLoadAsset(session, asset);
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogError("LoadAssetBoundleImmediateFromResources callBack error!!! path:" + assetPath + ", errorInfo:" + ex.Message);
			}
            if (assetBundle != null)
			{
                // The bundle is released through UnLoad with Unload(false), so the asset just
                // handed to the callback stays valid.
                LoadTool.UnLoad(assetPath, assetBundle);
			}
		}

		/// <summary>
		/// 立即从WWW下载中读取资源
		/// </summary>
		/// <param name="onLoadAsset">资源持有者</param>
		private static void LoadAssetImmediateFromCache(LoadSession session, System.Action<LoadSession, object> onLoadAsset, string assetPath)
		{
            AssetBundle assetBundle;
            if (LoadTool.WaitUnloadAssetBundles.TryGetValue(assetPath, out assetBundle))
            {
                LoadTool.WaitUnloadAssetBundles.Remove(assetPath);
            }
            if (assetBundle == null)
            {
                // assetPath is the mapped file name from CachedFileList, relative to DataPath. The
                // whole file is read into memory and the bundle is built from those bytes.
                string dataPath = Path.Combine(LoadTool.DataPath, assetPath);
                byte[] data = File.ReadAllBytes(dataPath);
                if (data == null)
                {
                    session.Error = "ReadAllBytes NULL, path:" + dataPath;
                }
                else
                {
                    assetBundle = AssetBundle.LoadFromMemory(data);
                    if (assetBundle == null)
                    {
                        session.Error = "LoadFromMemory AssetBundle is NULL, path:" + dataPath;
                    }
                }
            }
			Object asset = null;
            if (assetBundle != null)
			{
                asset = assetBundle.LoadAsset(session.Name);
				if (asset == null)
				{
					session.Error = "LoadAsset From AssetBundle Error!! path = " + assetPath;
				}
			}
            if (asset != null)
			{
				GameObject prefab = asset as GameObject;
				if (prefab != null && Application.isEditor)
				{
					LoadTool.FixShader(prefab);
				}
			}
			try
			{
				onLoadAsset(session, asset);
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogError("LoadAssetImmediateFromCache callBack error!!! path:" + assetPath + ", errorInfo:" + ex.Message);
			}
            if (assetBundle != null)
			{
                LoadTool.UnLoad(assetPath, assetBundle);
			}
		}
		/// <summary>
		/// 协程：从Resources资源中异步读取场景
		/// </summary>
		/// <param name="onLoadScene">回调</param>
		private static IEnumerator LoadSceneFromResources(LoadSession session, System.Action<LoadSession> onLoadScene)
		{
			string sceneName = session.Name;
			// The scene is loaded by name only; session.Path plays no part on this route.
			var op = SceneManager.LoadSceneAsync(sceneName);
			if (op == null)
			{
				session.Error = "SceneManager.LoadSceneAsync error, name: " + sceneName;
			}
			while (op != null && !op.isDone)
			{
				// Progress is reported every frame with isDone false, and the final call is made
				// after the wait.
				session.SetProgress(op.progress, false);
				yield return null;
			}
			// The code waits one extra frame after isDone, then clears the loading flag and
			// flushes deferred releases. The flag goes first, so later UnLoad calls release
			// immediately instead of parking.
			yield return null;
            LoadTool.IsWaitLoadingScene = false;
            LoadTool.OnLoadSceneDone();
			try
			{
				// The callback runs even when Error was set, so callers must check session.Error.
				session.SetProgress(1f, true);
				onLoadScene(session);
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogError("LoadSceneFromResources callBack error!!! sceneName:" + sceneName + ", errorInfo:" + ex.Message);
			}
		}

		/// <summary>
		/// 协程：从WWW下载的AssetBundle资源中异步读取场景
		/// </summary>
		/// <param name="onLoadScene">回调</param>
		private static IEnumerator LoadSceneFromCache(LoadSession session, System.Action<LoadSession> onLoadScene, string assetPath)
		{
            string fullPath = Path.Combine(LoadTool.DataPath, assetPath);
			AssetBundle bundle = null;
            // The bundle file is read through WWW with a file URL built from the data directory
            // and the mapped name.
            using (var www = new WWW("file:///" + fullPath))
            {
                if (www == null)
                {
                    session.Error = "WWW is null, path: " + fullPath;
                }
                while (www != null && !www.isDone)
                {
                    session.SetProgress(www.progress, false);
                    yield return null;
                }
                if (www != null)
                {
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        session.Error = "WWW load error, path: " + fullPath + ", errorInfo:" + www.error;
                    }
                    else
                    {
                        bundle = www.assetBundle;
                        if (bundle == null)
                        {
                            session.Error = "Get AssetBundle From WWW error!!!, path: " + fullPath;
                        }
                        else
                        {
                            // The scene is started only after the bundle is loaded, because Unity
                            // finds a bundled scene by name only while its bundle is loaded.
                            var op = SceneManager.LoadSceneAsync(session.Name);
                            if (op == null)
                            {
                                session.Error = "SceneManager.LoadSceneAsync error, name: " + session.Name;
                            }
                            while (op != null && !op.isDone)
                            {
                                session.SetProgress(www.progress, false);
                                yield return null;
                            }
                        }
                    }
                }
            }
			yield return null;
			// In the editor, the shaders of the root object named after the scene and of the
			// skybox material are rebound by name.
			if (Application.isEditor)
			{
                GameObject root = GameObject.Find(session.Name);
                if (root != null)
                {
                    LoadTool.FixShader(root);
                }
                var skybox = RenderSettings.skybox;
                if (skybox != null && skybox.shader != null)
                {
                    skybox.shader = Shader.Find(skybox.shader.name);
                }
			}
			if (bundle != null)
			{
				// The bundle is unloaded with false once the scene is loaded, so the scene's
				// objects stay intact.
				bundle.Unload(false);
			}
            LoadTool.IsWaitLoadingScene = false;
            LoadTool.OnLoadSceneDone();
			try
			{
				session.SetProgress(1f, true);
				onLoadScene(session);
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogError("LoadSceneFromCache callBack error!!! sceneName:" + session.Name + ", errorInfo:" + ex.Message);
			}
		}

		/// <summary>
		/// 异步加载一个场景
		/// </summary>
		/// <param name="onLoadScene">场景加载完成后回调</param>
		internal static void LoadScene(LoadSession session, System.Action<LoadSession> onLoadScene)
		{
			// Outside play mode the scene loads synchronously, and the callback runs without
			// try/catch.
			if (!Application.isPlaying)
			{
				SceneManager.LoadScene(session.Name);
				session.SetProgress(1f, true);
				onLoadScene(session);
			}
			else
			{
				if (LoadTool.AttachBehaviour == null)
				{
					session.Error = "LoadTool.AttachBehaviour == null, please init first!!";
					try
					{
						session.SetProgress(1f, true);
						onLoadScene(session);
					}
					catch (System.Exception ex)
					{
						UnityEngine.Debug.LogError("LoadScene callBack error!!! sceneName:" + session.Name + ", errorInfo:" + ex.Message);
					}
					return;
				}
				// Only one scene load can be pending at a time. A second request completes at
				// once, with Error set and progress reported as 1 and done.
				if (LoadTool.IsWaitLoadingScene)
				{
					session.Error = "LoadTool.IsWaitLoadingScene == true!!";
					try
					{
						session.SetProgress(1f, true);
						onLoadScene(session);
					}
					catch (System.Exception ex)
					{
						UnityEngine.Debug.LogError("LoadScene callBack error!!! sceneName:" + session.Name + ", errorInfo:" + ex.Message);
					}
					return;
				}
				// The flag is set before the coroutine starts, so every UnLoad from now until the
				// scene coroutine clears it is deferred.
				LoadTool.IsWaitLoadingScene = true;
				string assetPath = null;
				if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(session.Path, out assetPath))
				{
                    LoadTool.AttachBehaviour.StartCoroutine(LoadSceneFromCache(session, onLoadScene, assetPath));
				}
				else
				{
					LoadTool.AttachBehaviour.StartCoroutine(LoadSceneFromResources(session, onLoadScene));
				}
			}
		}
		#endregion

		#region LoadAsset
		/// <summary>
		/// 异步加载一个资源（因为要使用Application.isPlaying判断，不要在Awake和OnEnable中使用）
		/// </summary>
		/// <param name="onLoadAsset">资源加载完成后回调</param>
		/// <param name="isPrority">是否优先级</param>
		internal static void LoadAsset(LoadSession session, System.Action<LoadSession, object> onLoadAsset, bool isPrority)
		{
			// In edit mode an asynchronous request becomes an immediate one, so the callback runs
			// before this returns.
			if (!Application.isPlaying)
			{
				LoadAssetImmediate(session, onLoadAsset);
                return;
			}
			// A session popped under an older scene index gets a null asset and Error is left
			// null, so a null asset with no error means the request was dropped.
			if (session.SceneIndex != LoadTool.SceneIndex)
			{
				try
				{
					onLoadAsset(session, null);
				}
				catch (System.Exception ex)
				{
					UnityEngine.Debug.LogError("LoadAsset callBack error!!! path:" + session.Path + ", errorInfo:" + ex.Message);
				}
				return;
			}
			if (LoadTool.AttachBehaviour == null)
			{
				session.Error = "LoadTool.AttachBehaviour == null, please init first!!";
				try
				{
					onLoadAsset(session, null);
				}
				catch (System.Exception ex)
				{
					UnityEngine.Debug.LogError("LoadAsset callBack error!!! path:" + session.Path + ", errorInfo:" + ex.Message);
				}
				return;
			}
			string assetPath = null;
			// Mapped paths become LoadAsyncFromCache jobs carrying the mapped file name; unmapped
			// paths become LoadAsyncFromResources jobs carrying session.Path. Both job types come
			// from their Pop pools.
			if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(session.Path, out assetPath))
			{
				if (isPrority)
				{
					LoadTool.WaitLoadPriorityList.Enqueue(LoadAsyncFromCache.Pop(session, onLoadAsset, assetPath));
				}
				else
				{
					LoadTool.WaitLoadList.Enqueue(LoadAsyncFromCache.Pop(session, onLoadAsset, assetPath));
				}
			}
			else
			{
				if (isPrority)
				{
                    LoadTool.WaitLoadPriorityList.Enqueue(LoadAsyncFromResources.Pop(session, onLoadAsset, session.Path));
				}
				else
				{
					LoadTool.WaitLoadList.Enqueue(LoadAsyncFromResources.Pop(session, onLoadAsset, session.Path));
				}
			}
		}

		/// <summary>
		/// 立即加载一个资源
		/// </summary>
		/// <param name="onLoadAsset">资源加载完成后回调</param>
		internal static void LoadAssetImmediate(LoadSession session, System.Action<LoadSession, object> onLoadAsset)
		{
			string assetPath = null;
			if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(session.Path, out assetPath))
			{
                LoadAssetImmediateFromCache(session, onLoadAsset, assetPath);
			}
			else
			{
                LoadAssetImmediateFromResources(session, onLoadAsset);
			}
		}

		/// <summary>
		/// 立即加载一个AssetBundle包
		/// </summary>
		/// <param name="onLoadAsset">AssetBundle加载完成后回调</param>
		internal static void LoadAssetBoundleImmediate(LoadSession session, System.Action<LoadSession, object> onLoadAsset)
		{
			string assetPath = null;
			if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(session.Path, out assetPath))
			{
				LoadAssetImmediateFromCache(session, onLoadAsset, assetPath);
			}
			else
			{
				// For example, session.Path "UI/Main" resolves to streamingAssetsPath +
				// "/ui/main.unity3d".
				LoadAssetBoundleImmediateFromResources(session, onLoadAsset, Application.streamingAssetsPath + "/" + session.Path.ToLower() + ".unity3d");
			}
		}
        #endregion

        /// <summary>
        /// 加载文本
        /// </summary>
        internal static string LoadText(string path)
        {
            string assetPath = null;
            // A mapped file that is missing returns null and does not fall back to Resources.
            if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(path, out assetPath))
            {
                string fullPath = Path.Combine(LoadTool.DataPath, assetPath);
                if (File.Exists(fullPath))
                {
                    return File.ReadAllText(fullPath);
                }
                else
                {
                    UnityEngine.Debug.LogError("LoadText error, file not exist!! fullPath = " + fullPath);
                    return null;
                }
            }
            var data = Resources.Load<TextAsset>(path);
            if (data != null)
            {
                string result = data.text;
                if (result == null)
                {
                    UnityEngine.Debug.LogError("Resources.Load<TextAsset> loaded text is NULL, path:" + path);
                }
                return result;
            }
            else
            {
                UnityEngine.Debug.LogError("Resources.Load<TextAsset> is NULL, path:" + path);
                return null;
            }
        }

        /// <summary>
        /// 加载二进制数组
        /// </summary>
        internal static byte[] LoadBytes(string path)
        {
            string assetPath = null;
            if (LoadTool.CachedFileList != null && LoadTool.CachedFileList.TryGetValue(path, out assetPath))
            {
                string fullPath = Path.Combine(LoadTool.DataPath, assetPath);
                if (File.Exists(fullPath))
                {
                    return File.ReadAllBytes(fullPath);
                }
                else
                {
                    UnityEngine.Debug.LogError("LoadText error, file not exist!! fullPath = " + fullPath);
                    return null;
                }
            }
            // Unmapped bytes come from a TextAsset's bytes, so binary data under Resources must be
            // imported as a TextAsset.
            var data = Resources.Load<TextAsset>(path);
            if (data != null)
            {
                byte[] result = data.bytes;
                if (result == null)
                {
                    UnityEngine.Debug.LogError("Resources.Load<TextAsset> loaded bytes is NULL, path:" + path);
                }
                return result;
            }
            else
            {
                UnityEngine.Debug.LogError("Resources.Load<TextAsset> is NULL, path:" + path);
                return null;
            }
        }
    }
}
