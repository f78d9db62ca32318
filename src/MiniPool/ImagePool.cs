/*
 * Maps icon names from the Config/icon JSON to their size and to a shared ImageAsset, one for each
 * atlas or loose texture, and uses those assets to put sprites or textures on LGuiImageEx
 * components. SetImage first detaches an image from its old asset. It then assigns the picture at
 * once if the asset is loaded, or else queues the image until the load callback fills every queued
 * image. A static counter sums each loaded asset's width×height, and ClearImage unloads assets
 * that no live image holds, oldest first. Init must run first, since it creates both dictionaries.
 */
using System;
using System.Collections.Generic;
using LitJson;
using LGui;
using UnityEngine;
using UnityEngine.U2D;

namespace MiniPool
{
    public class ImagePool : MonoBehaviour
    {
        const string m_IconInfoPath = "Config/icon"; // icon 资源管理文件

        /// <summary>
        /// Keyed by the image name used as the JSON object key; several entries may share one
        /// ImageAsset.
        /// </summary>
        Dictionary<string, ImageInfo> m_Infos = null; // 存储所有的图片信息

        /// <summary>
        /// Keyed by atlas name for atlas entries and by image name otherwise.
        /// </summary>
        Dictionary<string, ImageAsset> m_assets = null; // 图片缓冲池 加载状态 正在使用图片的LGuiImage

        public string Report()
        {
            string s = "IsMax" + (m_usingSize > MAX_SIZE).ToString();
            s += "\n using " + m_usingSize.ToString();
            s += "\n MAX_SIZE " + MAX_SIZE.ToString() + "\n";
            List<ImageAsset> assets = new List<ImageAsset>();
            foreach (var pair in m_assets)
            {
                // Lists only assets past NOTLOAD (loading, loaded or failed), smallest m_size
                // first.
                if (pair.Value.m_load > 1)
                    assets.Add(pair.Value);
            }
            assets.Sort((ImageAsset a, ImageAsset b) => { return a.m_size.CompareTo(b.m_size); });
            foreach (var a in assets)
            {
                s += a.ToStr();
            }
            return s;
        }

        /// <summary>
        /// Static, so it is shared by every ImagePool; loaded assets add their m_size and UnLoad
        /// subtracts it.
        /// </summary>
        static int m_usingSize = 0;    // 活跃图片总共字节数
        /// <summary>
        /// Equals 10×1024×1024 and is compared against summed width×height values.
        /// </summary>
        const int MAX_SIZE = 10485760;  // 最大缓存10Mb
        public void Init()
        {
            m_Infos = new Dictionary<string, ImageInfo>();
            m_assets = new Dictionary<string, ImageAsset>();

            JsonData data = JsonMapper.ToObject(LGuiGlobal.Tool.LoadText(m_IconInfoPath));

            foreach (var pair in data.Inst_Object)
            {
                JsonData json = pair.Value;
                bool isAtlas = json["isAtlas"].ToBool();
                string assetName = "";
                if (isAtlas)
                {
                    assetName = json["atlasName"].ToString();
                }
                else
                {
                    assetName = json["name"].ToString();
                }
                // The first entry that names an asset creates it, and that entry's noDelete flag
                // becomes the asset's; later entries for the same atlas reuse it.
                ImageAsset asset = null;
                if (!m_assets.TryGetValue(assetName, out asset))
                {
                    asset = new ImageAsset(assetName, isAtlas, 0, json["noDelete"].ToBool());
                    m_assets[assetName] = asset;
                }
                // The ImageInfo constructor adds this entry's width×height to the asset's m_size
                // and starts loading when preLoad is set, so the asset must exist before it.
                ImageInfo info = new ImageInfo(pair.Value, asset);
                m_Infos.Add(pair.Key, info); // 必须放在 ImageInfo( 里面 因为调用内部有　size 变量
            }
            // Returns the parsed JSON to the pool after every entry has been copied out.
            JsonDataPool.Instance.Push(data);
        }

        public bool SetImage(LGuiImageEx image, string name, bool isAutoScale)
        {
            // 删除原来的使用
            Destory(image);

            // Destory has already run with the image's current imageName, so the image leaves its
            // old asset even when the new name is empty or unknown; an empty name then just clears
            // the picture.
            if (string.IsNullOrEmpty(name))
            {
                image.sprite = null;
                image.texture = null;

                return true;
            }

            ImageInfo info = null;
            if (!m_Infos.TryGetValue(name, out info))
            {
                UnityEngine.Debug.LogError("SetImage error new name:" + name + ", Config/icon.json not found!!, GameObject:" + image.gameObject.name);
                return false;
            }

            // Resizes the image to the configured width and height before the picture arrives.
            if (isAutoScale)
            {
                image.Size = new Vector2(info.m_width, info.m_height);
            }

            info.m_asset.SetImage(image, name);
            return true;
        }

        public float GetWidth(string name)
        {
            ImageInfo info = null;
            if (m_Infos.TryGetValue(name, out info))
                return info.m_width;
            // Unknown names report 100 for both width and height.
            return 100;
        }

        public float GetHeight(string name)
        {
            ImageInfo info = null;
            if (m_Infos.TryGetValue(name, out info))
                return info.m_height;
            return 100;
        }

        public LGuiImage Create()
        {
            return null;
        }

        // 销毁一个图片
        public void Destory(LGuiImageEx image)
        {
            // Images with no name, or with a name missing from the config, are left as they are.
            if (string.IsNullOrEmpty(image.imageName))
                return;
            ImageInfo info = null;
            if (m_Infos.TryGetValue(image.imageName, out info))
            {
                info.m_asset.RemoveUsing(image);
            }
        }

        /// <summary>
        /// Holds one atlas or texture, its load state, the images waiting for it and the images
        /// showing it; both maps store the requested sprite name for each image.
        /// </summary>
        private class ImageAsset
        {
            public const int NOTLOAD = 1;
            public const int LOADING = 2;
            public const int LOADED = 3;
            public const int LOAD_ERROR = 4;
            public Dictionary<LGuiImageEx, string> m_waiting = new Dictionary<LGuiImageEx, string>();
            public Dictionary<LGuiImageEx, string> m_using = new Dictionary<LGuiImageEx, string>();

            public UnityEngine.U2D.SpriteAtlas m_spriteAtlas;
            public Dictionary<string, Sprite> m_spriteDic;
            public Texture2D m_texture;
            public int m_load;

            public string m_name;
            public bool m_isAtlas;
            public int m_size;
            public bool m_isNoDelete;
            /// <summary>
            /// Set to Time.time on each assignment; ClearImage unloads assets with older values
            /// first.
            /// </summary>
            public float m_useTime; // 最后使用时间
            public string ToStr()
            {
                string s = "---------" + m_name + "---------" + "\n";
                s += string.Format("m_name:{0}  m_load:{1}   m_size:{2}  m_isNoDelete:{3} m_useTime:{4}\n", m_name, m_load, m_size, m_isNoDelete, m_useTime);
                s += "#waiting :" + "\n";
                foreach (var pair in m_waiting)
                {
                    if (pair.Key != null)
                        s += string.Format("gameobject:{0}  imageName:{1}\n", pair.Key.gameObject.name, pair.Value);
                }
                s += "#using :" + "\n";
                foreach (var pair in m_using)
                {
                    if (pair.Key != null)
                        s += string.Format("gameobject:{0}  imageName:{1}\n", pair.Key.gameObject.name, pair.Value);
                }
                return s;
            }
            public ImageAsset(string name, bool isAtlas, int size, bool isNoDelete)
            {
                m_load = NOTLOAD;
                m_name = name;
                m_isAtlas = isAtlas;
                m_size = size;
                m_isNoDelete = isNoDelete;
                m_useTime = 0;
            }

            private void onLoaded(string name, object obj)
            {
                // A null result marks the asset failed and drops all waiting images, so later
                // SetImage calls reach the default branch and only log.
                if (obj == null)
                {
                    UnityEngine.Debug.LogError("Load Atlas error!!! name == " + m_name);
                    m_load = LOAD_ERROR;
                    m_waiting.Clear();
                    return;
                }
                if (m_isAtlas)
                {
                    m_spriteAtlas = obj as UnityEngine.U2D.SpriteAtlas;
                    if (m_spriteAtlas == null)
                    {
                        Resources.UnloadAsset(obj as UnityEngine.Object);

                        UnityEngine.Debug.LogError("Load Atlas error!!! name == " + m_name);

                        return;
                    }

                    if (m_spriteDic == null)
                    {
                        m_spriteDic = new Dictionary<string, Sprite>(m_spriteAtlas.spriteCount);
                    }
                }
                else
                {
                    // In play mode a copy of the loaded texture is kept, so DestroyImmediate in
                    // UnLoad destroys the copy; in the editor the loaded object itself is used.
                    if (Application.isPlaying)
                    {
                        m_texture = UnityEngine.Object.Instantiate(obj as Texture2D);
                    }
                    else
                    {
                        m_texture = obj as Texture2D;
                    }
                    m_texture.name = m_name;
                }
                if (m_spriteAtlas != null || m_texture != null)
                {
                    // The state becomes LOADED before the waiting images are served, so SetImage
                    // takes its assign branch instead of adding to m_waiting while that map is
                    // being enumerated.
                    m_load = LOADED;

                    foreach (var pair in m_waiting)
                    {
                        SetImage(pair.Key, pair.Value);
                    }
                    // The asset's size counts toward the total only once it has loaded.
                    m_usingSize += m_size;
                }
                else
                {
                    UnityEngine.Debug.LogError("m_atlas == null && m_texture == null!!! name == " + m_name);

                    m_load = LOAD_ERROR;
                }
                m_waiting.Clear();
            }
            // 加载
            public void Load(bool isLoadImmedate = false)
            {
                if (m_load != NOTLOAD)
                    return;
                m_load = LOADING;

                // Atlases load from the SpriteAtlas/ folder and loose images from Icon/, both
                // under the asset name.
                var path = m_isAtlas ? "SpriteAtlas/" : "Icon/";
                if (!isLoadImmedate)
                    LGuiGlobal.Tool.Load(m_name, path + m_name, onLoaded);
                else
                {
                    LGuiGlobal.Tool.LoadImmediate(m_name, path + m_name, onLoaded);
                }
            }

            public void SetImage(LGuiImageEx image, string name)
            {
                if (image == null)
                    return;

                switch (m_load)
                {
                    case LOADED:

                        if (m_spriteAtlas == null && m_texture == null)
                        {
                            UnityEngine.Debug.LogError("SetImage error!!! name == " + m_name);
                            return;
                        }

                        // Skips images whose name has changed since they were queued, so a load
                        // that finishes late does not replace a newer picture.
                        if (image.imageName != name)
                            return;

                        if (m_isAtlas)
                        {
                            Sprite sprite = null;
                            // Sprites taken from the atlas are cached by name, including a null
                            // result for a missing name; that leaves the image with no sprite
                            // after the warning.
                            if (!m_spriteDic.TryGetValue(name, out sprite))
                            {
                                sprite = m_spriteAtlas.GetSprite(name);
                                m_spriteDic.Add(name, sprite);
                            }
                            if (sprite == null)
                            {
                                UnityEngine.Debug.LogWarning("Load Atlas sprite error!!! atlasName == " + m_name + " spriteName == " + name);
                            }
                            image.texture = null;
                            image.sprite = sprite;


                        }
                        else
                        {
                            image.sprite = null;
                            image.texture = m_texture;
                        }
                        m_using[image] = name; // 放在这里 原因：有可能在加载的时候已经把占位图显示上了

                        m_useTime = Time.time;

                        break;
                    case NOTLOAD:
                        {
                            // Queued before Load, because with an immediate load onLoaded may run
                            // inside Load and must find this image in m_waiting.
                            m_waiting[image] = name;
                            Load(image.IsLoadFist);
                        }
                        break;
                    case LOADING:
                        {
                            m_waiting[image] = name;
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("Load Image error!!! name == " + m_name);
                        break;
                }
            }

            public void RemoveUsing(LGuiImageEx image)
            {
                image.texture = null;
                image.sprite = null;
                m_using.Remove(image); // 移出 using 列表避免以后使用
                m_waiting.Remove(image);
            }

            public bool IsCanUnLoad()     // 目前不考虑使用时间 只要没有对象在使用就可以卸载
            {
                if (m_load != LOADED)
                    return false;
                if (m_isNoDelete)
                    return false;
                // Keys are checked with Unity's null test, so images destroyed without RemoveUsing
                // no longer keep the asset loaded.
                foreach (var pair in m_waiting)
                {
                    // 加载列表中只要有一个对象存在就不卸载
                    if (pair.Key != null)
                        return false;
                }
                foreach (var pair in m_using)
                {
                    // 使用列表中只要有一个对象存在就不卸载
                    if (pair.Key != null)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Subtracts m_size for the atlas or texture held, destroys the cached sprites and the
            /// texture, and returns to NOTLOAD so the next SetImage loads again; m_spriteDic is
            /// kept, empty, for reuse.
            /// </summary>
            public void UnLoad()
            {
                if (m_spriteAtlas != null)
                {
                    m_usingSize -= m_size;
                    foreach (var pair in m_spriteDic)
                    {
                        UnityEngine.Object.DestroyImmediate(pair.Value);
                    }
                    m_spriteDic.Clear();
                }
                if (m_texture != null)
                {
                    m_usingSize -= m_size;
                    UnityEngine.Object.DestroyImmediate(m_texture);
                }
                m_load = NOTLOAD;
                m_spriteAtlas = null;
                m_texture = null;
                m_using.Clear();
            }
        }

        class ImageInfo
        {
            public string m_name;
            public string m_atlasName;
            public bool m_isAtlas;
            public int m_width;
            public int m_height;
            private bool m_isPreload;
            private bool m_isNoDel;
            public ImageAsset m_asset;

            public ImageInfo(JsonData json, ImageAsset asset)
            {
                m_name = json["name"].ToString();
                m_atlasName = json["atlasName"].ToString();
                m_isAtlas = json["isAtlas"].ToBool();
                m_width = json["width"].ToInt32();
                m_height = json["height"].ToInt32();
                m_asset = asset;
                // Example: two 64×64 icons in one atlas give that asset an m_size of 8192.
                m_asset.m_size += m_width * m_height;

                m_isPreload = json["preLoad"].ToBool();
                m_isNoDel = json["noDelete"].ToBool();

                if (m_isPreload)
                    asset.Load();
            }

            public string AssetName()     // 返回要加载的图集或文件名子
            {
                if (m_isAtlas)
                    return m_atlasName;
                return m_name;
            }
        }

        public void ClearImage(bool isForce = false)
        {
            if (m_usingSize > MAX_SIZE
                || isForce) // 强制调用
            {
                LGuiGlobal.Mgr.ClearModule();

                List<ImageAsset> assets = new List<ImageAsset>();
                foreach (var pair in m_assets)
                {
                    var asset = pair.Value;
                    if (asset.IsCanUnLoad())
                    {
                        assets.Add(asset);
                    }
                }
                // Oldest m_useTime first. Example: usage 12,000,000 with A (used at 5, size
                // 1,000,000) and B (used at 9, size 3,000,000). Unloading A leaves 11,000,000,
                // still over, so B goes too, leaving 8,000,000, and the loop returns. When forced,
                // every candidate is unloaded.
                assets.Sort(new Comparison<ImageAsset>((ImageAsset a, ImageAsset b) =>
                {
                    return a.m_useTime.CompareTo(b.m_useTime);
                }));
                foreach (var asset in assets)
                {
                    asset.UnLoad();

                    if (m_usingSize <= MAX_SIZE && !isForce)
                        return;
                }
            }
        }
    }
}
