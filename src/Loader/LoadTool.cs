/*
 * Shared static state for the loader: the host behaviour, the file map, the data directory, the
 * current scene index, the two request queues, and the flag that marks a scene load in progress.
 * While that flag is set, UnLoad parks textures, meshes and bundles in the WaitUnload dictionaries
 * keyed by load path instead of releasing them. OnLoadSceneDone releases every parked entry once
 * the scene coroutine clears the flag, and immediate loads reclaim a parked entry by path before
 * loading it again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Loader
{
	internal static class LoadTool
	{
        private static AssetBundle m_CachedShader;
        /// <summary>
        /// Keyed by load path, so deferring the same path twice keeps only the latest object.
        /// </summary>
        internal static Dictionary<string, Object> WaitUnloadObjs = new Dictionary<string, Object>();
        internal static Dictionary<string, AssetBundle> WaitUnloadAssetBundles = new Dictionary<string, AssetBundle>();
        internal static Queue<ILoadAsync> WaitLoadList = new Queue<ILoadAsync>();
		internal static Queue<ILoadAsync> WaitLoadPriorityList = new Queue<ILoadAsync>();

		internal static MonoBehaviour AttachBehaviour { get; private set; }

		internal static Dictionary<string, string> CachedFileList
		{
			get;
			private set;
		}

		internal static string DataPath
		{
			get;
			private set;
		}

		internal static bool IsWaitLoadingScene
		{
			get;
			set;
		}

		internal static int SceneIndex
		{
			get;
			set;
		}

		internal static void Init(MonoBehaviour loadAttachBehaviour, string dataPath, Dictionary<string, string> cachedFileList)
		{
			AttachBehaviour = loadAttachBehaviour;
			CachedFileList = cachedFileList;
			DataPath = dataPath;
			IsWaitLoadingScene = false;
		}

		/// <summary>
		/// 加载完场景后卸载加载时要求立即卸载的资源
		/// </summary>
		internal static void OnLoadSceneDone()
		{
			if (WaitUnloadObjs.Count > 0)
			{
				foreach (var kv in WaitUnloadObjs)
				{
					if (kv.Value != null)
					{
						Resources.UnloadAsset(kv.Value);
					}
				}
				// Cleared after release so the next scene load starts with an empty set.
				WaitUnloadObjs.Clear();
			}
            if (WaitUnloadAssetBundles.Count > 0)
            {
                foreach (var kv in WaitUnloadAssetBundles)
                {
                    if (kv.Value != null)
                    {
                        kv.Value.Unload(false);
                    }
                }
                WaitUnloadAssetBundles.Clear();
            }
		}
		
		/// <summary>
		/// 在加载过程时调用卸载，如果正在等待场景加载则延迟到场景加载完成后释放
		/// </summary>
		internal static void UnLoad(string loadPath, Object obj)
		{
			var objType = obj.GetType();
			// Types are compared exactly, so subclasses such as Cubemap or RenderTexture are not
			// released. obj must not be null, because GetType is called on it first.
			if (objType == typeof(Texture) || objType == typeof(Texture2D) || objType == typeof(Mesh))
			{
				if (IsWaitLoadingScene)
				{
                    WaitUnloadObjs[loadPath] = obj;
				}
				else
				{
					Resources.UnloadAsset(obj);
				}
			}
		}

        /// <summary>
        /// 在加载过程时调用卸载，如果正在等待场景加载则延迟到场景加载完成后释放
        /// </summary>
        internal static void UnLoad(string loadPath, AssetBundle bundle)
        {
            if (bundle != null)
            {
                if (IsWaitLoadingScene)
                {
                    WaitUnloadAssetBundles[loadPath] = bundle;
                }
                else
                {
                    // Unload(false) frees the bundle but keeps the objects already loaded from it.
                    bundle.Unload(false);
                }
            }
        }

		/// <summary>
		/// 部分平台会丢失Shader绑定，所以按需替换为当前引擎版本中同名的Shader
		/// </summary>
		internal static void FixShader(GameObject prefab)
		{
			// Passing true includes inactive children.
			var renderers = prefab.GetComponentsInChildren<Renderer>(true);
			if (renderers != null)
			{
				foreach (var ren in renderers)
				{
					var materials = ren.sharedMaterials;
					if (materials != null)
					{
						foreach (var mat in materials)
						{
							if (mat != null && mat.shader != null)
							{
								// Each material's shader is replaced with the one Shader.Find
								// returns for the same name. Because sharedMaterials is used,
								// every renderer sharing that material is affected.
								mat.shader = Shader.Find(mat.shader.name);
							}
						}
					}
                }
			}
		}

        internal static void CheckShader()
        {
            if (CachedFileList != null)
            {
                string assetPath = null;
                if (CachedFileList.TryGetValue(m_ShaderAssetBundlePath, out assetPath))
                {
                    // The shader bundle is loaded once, at Start, and only if its logical path is
                    // mapped in the file list. It is then kept in a static field.
                    m_CachedShader = AssetBundle.LoadFromFile(Path.Combine(DataPath, assetPath));
                }
            }
        }

        private static readonly string m_ShaderAssetBundlePath = "Shader/AllShaders";
    }
}
