/*
 * Implements LGuiInterface as a lazily created singleton that forwards loads to
 * Loader.LoadAccessor through pooled LoadSession objects. Each load pops a session carrying the
 * name, path and callback. OnLoaded pushes the session back and then hands the callback the asset,
 * or null on failure.
 */
using System;
using UnityEngine;

namespace LGui
{
    public class LGuiInit : LGuiInterface
    {
        static LGuiInit m_Inst;
        public static LGuiInit Inst
        {
            get
            {
                if (m_Inst == null)
                {
                    // This resource is checked once, on first access, and its presence switches
                    // LoadImmediate to bundle loading.
                    if (Resources.Load("LGui/bundleFlag") != null)
                    {
                        isLoadBoundle = true;
                    }
                    m_Inst = new LGuiInit();
                }
                return m_Inst;
            }
        }

        private void OnLoaded(Loader.LoadSession session, object obj)
        {
            var name = session.Name;
            // The name and callback are read before the session goes back to the pool.
            var action = session.Param as Action<string, object>;
            if (session.Error != null || obj == null)
            {
                Debug.LogError("Load Atlas error!!! name == " + name + " " + session.Error);
                Loader.LoadSession.Push(session);
                // On an error or a null asset the callback still runs, with null, so callers are
                // notified either way.
                if (action != null)
                    action(name, null);
                return;
            }
            Loader.LoadSession.Push(session);
            if (action != null)
                action(name, obj);
        }

        /// <summary>
        /// Unlike LoadImmediate, this asynchronous path ignores isLoadBoundle.
        /// </summary>
        public void Load(string name, string path, Action<string, object> call)
        {
            Loader.LoadAccessor.LoadAsset(Loader.LoadSession.Pop(name, path, call), OnLoaded);
        }

        static bool isLoadBoundle;
        public void LoadImmediate(string name, string path, Action<string, object> call)
        {
            if (isLoadBoundle)
            {
                Loader.LoadAccessor.LoadAssetBoundleImmediate(Loader.LoadSession.Pop(name, path, call), OnLoaded);
                return;
            }

            Loader.LoadAccessor.LoadAssetImmediate(Loader.LoadSession.Pop(name, path, call), OnLoaded);
        }

        public string LoadText(string path)
        {
            return Loader.LoadAccessor.LoadText(path);
        }
    }//end class
}
