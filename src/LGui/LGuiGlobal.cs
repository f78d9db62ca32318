/*
 * Keeps process-wide GUI state in static fields: the installed LGuiInterface, a queue of LGuiBase
 * items to destroy at frame end, and the manager and image pool components on the UIRoot object.
 * Mgr and ImagePool look up their component lazily and fall back to InitRoot(false), which sets up
 * the root and adds whatever is still missing, so either accessor works before explicit
 * initialization. Tool returns null until InitInterface has been called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LGui
{
    public static class LGuiGlobal
    {
        public static LGuiInterface Tool
        {
            get { return m_Interface; }
        }
        static LGuiInterface m_Interface;

        /// <summary>
        /// Items wait here until ClearEndOfFrame runs; adding the same item twice makes its Destroy
        /// run twice.
        /// </summary>
        static List<LGuiBase> clearItems = new List<LGuiBase>();
        public static void InsertClearItem(LGuiBase item)
        {
            clearItems.Add(item);
        }
        public static void ClearEndOfFrame()
        {
            // Every queued item is destroyed, then the list is emptied so the next frame starts
            // with an empty queue.
            foreach (var item in clearItems)
            {
                item.Destroy();
            }
            clearItems.Clear();
        }

        public static bool EventActivity
        {
            get
            {
                // With no event system object, the activity reads as false and setting it does
                // nothing.
                if (m_eventsystem == null)
                {
                    return false;
                }
                return m_eventsystem.activeSelf;
            }
            set
            {
                if (m_eventsystem == null)
                {
                    return;
                }
                m_eventsystem.SetActive(value);
            }
        }
        public static GameObject RootObject
        {
            get { return UIRoot.RootObject; }
        }
        public static Canvas RootCanvas
        {
            get { return UIRoot.Canvas; }
        }
        public static RectTransform CanvasRectTransform
        {
            get { return UIRoot.CanvasRectTransform; }
        }
        public static LGuiManager Mgr
        {
            get
            {
                if (m_mgr == null)
                {
                    m_mgr = RootObject.GetComponent<LGuiManager>();
                    // When the root has no LGuiManager, InitRoot(false) adds one, because m_mgr is
                    // still null at this point.
                    if (m_mgr == null)
                    {
                        InitRoot(false);
                    }
                }
                return m_mgr;
            }
        }
        public static MiniPool.ImagePool ImagePool
        {
            get
            {
                if (m_imagePool == null)
                {
                    m_imagePool = RootObject.GetComponent<MiniPool.ImagePool>();
                    if (m_imagePool == null)
                    {
                        InitRoot(false);
                    }
                    else
                    {
                        // A pool found already on the root is initialized here; one created by
                        // InitRoot is initialized inside InitRoot instead.
                        m_imagePool.Init();
                    }
                }
                return m_imagePool;
            }
        }

        static GameObject m_root;
        static GameObject m_eventsystem;
        static LGuiManager m_mgr;
        static MiniPool.ImagePool m_imagePool;
        static Canvas m_canvas;

        public static void InitInterface(LGuiInterface value)
        {
            m_Interface = value;
        }

        public static void InitRoot(bool isClear = true)
        {
            // isClear is passed straight to UIRoot, and the lazy accessors pass false.
            UIRoot.InitRoot(isClear);
            m_root = UIRoot.RootObject;
            m_root.AddComponent<LGuiRoot>();

            // These null checks keep a manager or pool that is already cached from being added a
            // second time.
            if (m_mgr == null)
            {
                m_mgr = m_root.AddComponent<LGuiManager>();
            }

            if (m_imagePool == null)
            {
                m_imagePool = m_root.AddComponent<MiniPool.ImagePool>();
                m_imagePool.Init();
            }
        }
    }
}
