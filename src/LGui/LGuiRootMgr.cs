/*
 * Holds a module's children and finds them by name through a lazily built cache. It also fans
 * ToModuleInit out to each child once the module has been instantiated. mCache is not serialized,
 * so every instantiated copy builds its own map on first lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace LGui
{
    public class LGuiRootMgr : MonoBehaviour
    {
        public LGuiBase[] m_childs;
        [NonSerialized]
        public int mSortingOrder;
        [SerializeField]
        public string mSortingLayerName;
        [SerializeField]
        private int m_version;
        [NonSerialized]
        private Dictionary<string, LGuiBase> mCache;

        /// <summary>
        /// Null children are skipped. When two children share a name, the later one wins.
        /// </summary>
        private void initCache()
        {
            mCache = new Dictionary<string, LGuiBase>(m_childs.Length);
            for (int i = 0; i < m_childs.Length; ++i)
            {
                LGuiBase lgb = m_childs[i];
                if (lgb == null)
                    continue;
                mCache[lgb.name] = lgb;
            }
        }

        internal void ToModuleInit()
        {
            for (int i = 0; i < m_childs.Length; ++i)
            {
                LGuiBase lgb = m_childs[i];
                if (lgb != null)
                    lgb.ToModuleInit(this);
            }
        }

        /// <summary>
        /// Builds a new list on every read, holding the children whose dynamic type is not None.
        /// </summary>
        public List<LGuiBase> GetDynamicUIs
        {
            get
            {
                List<LGuiBase> lgbs = new List<LGuiBase>();
                foreach (var v in m_childs)
                {
                    if (v.GetDynamicType != DynamicType.None)
                    {
                        lgbs.Add(v);
                    }
                }
                return lgbs;
            }
        }
        /// <summary>
        /// Renames the child's GameObject and moves its cache key. Dictionary.Add throws if a child
        /// is already cached under the new name.
        /// </summary>
        public void ChangeLguiBaseName(string origin,string value)
        {
            LGuiBase lgb = null;
            if (mCache == null)
                initCache();
            mCache.TryGetValue(origin, out lgb);
            if(lgb==null)
            {
                Debug.LogError("get GameObject can not find == " + gameObject.name + " Name == " + name);
                return;
            }
            lgb.name = value;

            mCache.Remove(origin);

            mCache.Add(value, lgb);
        }
        /// <summary>
        /// Logs an error and returns null when no cached child has this name.
        /// </summary>
        public LGuiBase Get(string name)
        {
            LGuiBase lgb = null;
            if (mCache == null)
                initCache();
            mCache.TryGetValue(name, out lgb);

            if (lgb == null)
            {
                Debug.LogError("get GameObject can not find == " + gameObject.name +" Name == "+ name);
            }
            return lgb;
        }

        public int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
    }
}
