/*
 * Base class for guide modules. The constructor only records the prefab name and its parent.
 * Create instantiates the prefab into root, Show and Hide switch root's active state, and
 * TeachGuideUI.ShowModule checks IsUICreate to call Create before the first Show. OnDestory
 * destroys root's GameObject between the BeforeDestory and AfterDestory hooks, which subclasses
 * may override.
 */
using System;
using LGui;
using UnityEngine;


    /// <summary>
    /// xml就是描述ui  代码来制作module
    /// </summary>
    public abstract class TeachGuideModuleBase
    {
        /// <summary>
        /// 加载哪个预制体名字
        /// </summary>
        public string moduleName;

        /// <summary>
        /// 要引用的关键物体
        /// </summary>
        protected LGuiRootMgr root;

        /// <summary>
        /// 记录父节点引用,当自己没有缓存的时候，就从父节点取
        /// </summary>
        private LGuiBase rootParent;

        public TeachGuideModuleBase(string moduleName, LGuiBase rootParent)
        {
            this.moduleName = moduleName;
            this.rootParent = rootParent;
        }

        public bool IsUICreate
        {
            get { return root != null; }
        }

        public Transform Root
        {
            get { return root == null ? null : root.transform; }
        }

        public virtual void Create()
        {
            // With a null or empty name no module is created and root stays null. IsUICreate then
            // stays false, and the base Show and Hide do nothing.
            if (!String.IsNullOrEmpty(moduleName))
            {
                root = LGuiGlobal.Mgr.CreateModule(rootParent,moduleName);
            }
        }

        public virtual void Show(TeachData arg)
        {
            if (root != null)
                root.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            if (root != null)
                root.gameObject.SetActive(false);
        }

        public virtual void BeforeDestory()
        {
        }

        public virtual void AfterDestory()
        {
        }

        public virtual void OnDestory()
        {
            {
                BeforeDestory();

                // DestroyImmediate removes the object at once rather than at the end of the frame.
                if (root != null)
                    GameObject.DestroyImmediate(root.gameObject);

                AfterDestory();
            }
        }
    }
