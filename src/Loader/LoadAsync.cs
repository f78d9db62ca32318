using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Loader
{
    /// <summary>
    /// A queued asset load (LoadTool.WaitLoadList); a LoadAsyncExecutor runs Load as part of its
    /// coroutine.
    /// </summary>
    internal interface ILoadAsync
    {
        string AssetPath { get; }
        IEnumerator Load();
    }

    /// <summary>
    /// One of the loader's coroutines: takes the next queued load (priority queue first) and runs
    /// it, stamping FrameCount every frame so that LoadMgr's watchdog can see it is alive.
    /// </summary>
    internal class LoadAsyncExecutor
    {
        Coroutine routine;
        public int FrameCount { get; private set; }
        public string LoadingAsset { get; private set; }

        /// <summary>Starts the coroutine, or restarts it after it broke.</summary>
        public void Start(int frameCount)
        {
            FrameCount = frameCount;
            LoadingAsset = null;
            if (routine != null) LoadTool.AttachBehaviour.StopCoroutine(routine);
            routine = LoadTool.AttachBehaviour.StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            while (true)
            {
                FrameCount = Time.frameCount;
                var queue = LoadTool.WaitLoadPriorityList.Count > 0 ? LoadTool.WaitLoadPriorityList : LoadTool.WaitLoadList;
                if (queue.Count == 0)
                {
                    yield return null;
                    continue;
                }
                ILoadAsync load = queue.Dequeue();
                LoadingAsset = load.AssetPath;
                IEnumerator step = load.Load();
                while (step.MoveNext())
                {
                    yield return step.Current;
                    FrameCount = Time.frameCount;
                }
                LoadingAsset = null;
            }
        }
    }

    /// <summary>
    /// A pooled load request. A request whose session belongs to an earlier scene index gets a null
    /// asset with no Error; otherwise the callback gets the asset, and then LoadTool releases what it
    /// may, as the immediate loads do.
    /// </summary>
    internal abstract class LoadAsyncBase<T> : ILoadAsync where T : LoadAsyncBase<T>, new()
    {
        static readonly Queue<T> pool = new Queue<T>();
        protected LoadSession session;
        Action<LoadSession, object> onLoadAsset;
        public string AssetPath { get; private set; }

        public static T Pop(LoadSession session, Action<LoadSession, object> onLoadAsset, string assetPath)
        {
            T load = pool.Count > 0 ? pool.Dequeue() : new T();
            load.session = session;
            load.onLoadAsset = onLoadAsset;
            load.AssetPath = assetPath;
            return load;
        }

        public IEnumerator Load()
        {
            if (session.SceneIndex == LoadTool.SceneIndex)
            {
                IEnumerator step = LoadAsset();
                while (step.MoveNext()) yield return step.Current;
            }
            else
            {
                Deliver(null);
            }
            session = null;
            onLoadAsset = null;
            pool.Enqueue((T)this);
        }

        /// <summary>Loads the asset, calls Deliver with it, then releases what it loaded.</summary>
        protected abstract IEnumerator LoadAsset();

        protected void Deliver(UnityEngine.Object asset)
        {
            try
            {
                onLoadAsset(session, asset);
            }
            catch (Exception ex)
            {
                Debug.LogError("LoadAsync callBack error!!! path:" + AssetPath + ", errorInfo:" + ex.Message);
            }
        }
    }

    /// <summary>Loads a Resources asset.</summary>
    internal class LoadAsyncFromResources : LoadAsyncBase<LoadAsyncFromResources>
    {
        protected override IEnumerator LoadAsset()
        {
            if (!LoadTool.WaitUnloadObjs.Remove(AssetPath, out UnityEngine.Object asset) || asset == null)
                asset = Resources.Load(AssetPath);
            if (asset == null) session.Error = "LoadAsync from Resources error!!! " + AssetPath;
            Deliver(asset);
            if (asset != null) LoadTool.UnLoad(AssetPath, asset);
            yield break;
        }
    }

    /// <summary>Loads an asset from a downloaded AssetBundle under LoadTool.DataPath, reading the file in the background.</summary>
    internal class LoadAsyncFromCache : LoadAsyncBase<LoadAsyncFromCache>
    {
        protected override IEnumerator LoadAsset()
        {
            UnityEngine.Object asset = null;
            if (!LoadTool.WaitUnloadAssetBundles.Remove(AssetPath, out AssetBundle bundle) || bundle == null)
            {
                var read = File.ReadAllBytesAsync(Path.Combine(LoadTool.DataPath, AssetPath));
                while (!read.IsCompleted) yield return null;
                if (read.IsCompletedSuccessfully) bundle = AssetBundle.LoadFromMemory(read.Result);
            }
            if (bundle != null) asset = bundle.LoadAsset(session.Name);
            if (asset == null) session.Error = "LoadAsync from cache error!!! path = " + AssetPath;
            else if (asset is GameObject prefab && Application.isEditor) LoadTool.FixShader(prefab);
            Deliver(asset);
            if (bundle != null) LoadTool.UnLoad(AssetPath, bundle);
        }
    }
}
