/*
 * Request object passed through every loader call. It carries the asset name and lookup path, two
 * free caller parameters, an Error filled in by the loader, and the scene index captured at Pop,
 * which LoadMgr compares with the current index to drop stale asynchronous requests. Instances are
 * recycled through a static queue. Pop reuses or creates one and sets every field except the
 * progress callback, and Push clears everything and returns it to the queue. SetProgressFunc must
 * therefore be called after each Pop if progress reports are wanted.
 */
using System;
using System.Collections.Generic;

namespace Loader
{
    public class LoadSession : IProgress
    {
        /// <summary>
        /// Holds pushed sessions; it grows by one on each Push and shrinks only when Pop dequeues.
        /// </summary>
        private static Queue<LoadSession> mLoadSessionPool = new Queue<LoadSession>();
        private Action<float, bool> mProgressFunc;

        /// <summary>
        /// Does nothing when no callback is set. Scene loads call it with isDone false while
        /// running and with 1f and true at the end.
        /// </summary>
        public void SetProgress(float progress, bool isDone)
        {
            if (mProgressFunc == null)
            {
                return;
            }
            mProgressFunc(progress, isDone);
        }

        public string Name
        {
            get;
            private set;
        }
        public string Path
        {
            get;
            private set;
        }
        public string Error
        {
            get;
            internal set;
        }
        public int SceneIndex
        {
            get;
            private set;
        }
        public bool IsChangeSceneBreak
        {
            get;
            private set;
        }
        public object Param
        {
            get;
            private set;
        }
        public object Param1
        {
            get;
            private set;
        }

        public void SetProgressFunc(Action<float, bool> func)
        {
            mProgressFunc = func;
        }

        /// <summary>
        /// Pooled instances do not keep their previous progress callback, because Push
        /// clears mProgressFunc.
        /// </summary>
        public static LoadSession Pop(string _name, string _path, object _param, object _param1, bool _IsChangeSceneBreak)
        {
            LoadSession _session;
            if (mLoadSessionPool.Count > 0)
            {
                _session = mLoadSessionPool.Dequeue();
            }
            else
            {
                _session = new LoadSession();
            }
            _session.Name = _name;
            _session.Path = _path;
            _session.Param = _param;
            _session.Param1 = _param1;
            // Captures the current scene index, so a RefreshSceneIndex call after this Pop makes
            // the session stale for LoadMgr.LoadAsset.
            _session.SceneIndex = LoadTool.SceneIndex;
            _session.Error = null;
            _session.IsChangeSceneBreak = _IsChangeSceneBreak;
            return _session;
        }

        public static LoadSession Pop(string _name, string _path)
        {
            return Pop(_name, _path, null, null, false);
        }

        public static LoadSession Pop(string _name, string _path, object _param)
        {
            return Pop(_name, _path, _param, null, false);
        }

        public static LoadSession Pop(string _name, string _path, object _param, object _param1)
        {
            return Pop(_name, _path, _param, _param1, false);
        }

        public static LoadSession Pop(string _name, string _path, bool _IsChangeSceneBreak)
        {
            return Pop(_name, _path, null, null, _IsChangeSceneBreak);
        }

        public static void Push(LoadSession param)
        {
            param.Name = null;
            param.Path = null;
            param.Param = null;
            param.Param1 = null;
            param.SceneIndex = -1;
            param.Error = null;
            param.IsChangeSceneBreak = false;
            param.mProgressFunc = null;
            mLoadSessionPool.Enqueue(param);
        }
    }
}
