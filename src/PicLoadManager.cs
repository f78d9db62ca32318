/*
 * Downloads remote images as Texture2D objects and caches them by URL. LoadTextureByUrl answers
 * from picDic when it can. Otherwise GetPic queues a GET request through WebRequestManager and
 * attaches success and failure handlers that act only on that request and detach themselves. The
 * success handler decodes and caches the bytes, and the callback receives the texture, or null on
 * failure. The class also saves and restores the string pairs in picPathsDic as JSON through
 * LoadAccessor, and loads the head-mask sprite and material on Init.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using GameFramework.Base;
using GameFramework.WebRequest;

public class PicLoadManager : Singleton<PicLoadManager>
{
    /// <summary>
    /// Pairs of strings saved by WriteSetting and restored by ReadSetting.
    /// </summary>
    public Dictionary<string, string> picPathsDic = new Dictionary<string, string>();
    /// <summary>
    /// Texture cache keyed by request URI, filled in GetPic and emptied by Dispose or Remove.
    /// </summary>
    public Dictionary<string, Texture2D> picDic = new Dictionary<string, Texture2D>();
    public Sprite HeadMaskPic;
    public Material loadedHeadMaskMaterial;
    private TexturePool texturePool;


    /// <summary>
    /// A bounded pool of textures: spawnList holds those in use, deSpawnList holds the free ones,
    /// and Count is the total of both.
    /// </summary>
    class TexturePool
    {
        List<Texture2D> spawnList = new List<Texture2D>();
        List<Texture2D> deSpawnList = new List<Texture2D>();
        int maxCount;
        public int Count { get { return spawnList.Count + deSpawnList.Count; } }

        public TexturePool(int preLoadCount, int maxCount)
        {
            this.maxCount = maxCount;
            for (int i = 0; i < preLoadCount; i++)
            {
                deSpawnList.Add(new Texture2D(0, 0));
            }
        }

        public Texture2D SpawnTexture()
        {
            if (deSpawnList.Count == 0)
            {
                // Example with preLoadCount 2 and maxCount 4: the first two spawns reuse the free
                // textures, the next two create new ones, and the fifth finds Count == 4 and
                // returns null.
                if (Count == maxCount)
                {
                    Debug.LogError("pool full");
                    return null;
                }
                Texture2D newTexture = new Texture2D(0, 0);
                spawnList.Add(newTexture);
                return newTexture;
            }
            else
            {
                Texture2D deSpawnTexture = deSpawnList[0];
                spawnList.Add(deSpawnTexture);
                deSpawnList.Remove(deSpawnTexture);
                return deSpawnTexture;
            }
        }

        /// <summary>
        /// Moves the texture cached under url back to the free list, but only if it is currently in
        /// use.
        /// </summary>
        public void DeSpawnTexture(string url)
        {
            if (Singleton<PicLoadManager>.instance.picDic.ContainsKey(url))
            {
                Texture2D texture = Singleton<PicLoadManager>.instance.picDic[url];
                if (spawnList.Contains(texture))
                {
                    deSpawnList.Add(texture);
                    spawnList.Remove(texture);
                }
            }
        }

        /// <summary>
        /// Returns the texture cached under url, taking it off the free list if needed. It returns
        /// null if the url is not cached or its texture is in neither list.
        /// </summary>
        public Texture2D SpawnTexture(string url)
        {
            if (Singleton<PicLoadManager>.instance.picDic.ContainsKey(url))
            {
                Texture2D texture = Singleton<PicLoadManager>.instance.picDic[url];
                if (deSpawnList.Contains(texture))
                {
                    spawnList.Add(texture);
                    deSpawnList.Remove(texture);
                    return texture;
                }
                else if (spawnList.Contains(texture))
                {
                    return texture;
                }
                return null;
            }
            return null;
        }

        public void Dispose()
        {
            foreach (Texture2D item in spawnList)
            {
                GameObject.DestroyImmediate(item);
            }
            spawnList.Clear();
            foreach (Texture2D item in deSpawnList)
            {
                GameObject.DestroyImmediate(item);
            }
            deSpawnList.Clear();
        }
    }

    void GetPic(string url, string sufix, Action<Texture2D> callBack)
    {
        // A request helper is added whenever the manager reports it can take another agent.
        if (Singleton<WebRequestManager>.instance.CanAddAgent)
        {
            new ResReqHelper();
            Singleton<WebRequestManager>.instance.AddWebRequestAgentHelper(new ResReqHelper());
        }
        int sid = Singleton<WebRequestManager>.instance.AddWebRequest(url, WebRequestType.Get, 3);
        // Both handlers are declared null first so that each lambda can refer to the other when it
        // detaches.
        EventHandler<WebRequestFailureEventArgs> failure = null;
        EventHandler<WebRequestSuccessEventArgs> success = null;
        success = (sender, args) =>
        {
            // The success and failure events are shared by all requests, so each handler acts only
            // on its own serial id and then detaches both handlers.
            if (args.SerialId == sid)
            {
                Singleton<WebRequestManager>.instance.WebRequestSuccess -= success;
                Singleton<WebRequestManager>.instance.WebRequestFailure -= failure;

                // If another request already cached this URI, the existing texture is reused and
                // the new bytes are discarded.
                if (picDic.ContainsKey(args.WebRequestUri) && picDic[args.WebRequestUri] != null)
                {
                    callBack?.Invoke(picDic[args.WebRequestUri]);
                    return;
                }

                byte[] bytes = args.GetWebResponseBytes();
                // The 1x1 size is only a start; LoadImage resizes the texture to the decoded
                // image.
                Texture2D texture = new Texture2D(1, 1);
                texture.name = url;
                texture.LoadImage(bytes);
                picDic[args.WebRequestUri] = texture;
                callBack?.Invoke(texture);
            }

        };
        Singleton<WebRequestManager>.instance.WebRequestSuccess += success;
        failure = (sender, args) =>
        {
            if (args.SerialId == sid)
            {
                Singleton<WebRequestManager>.instance.WebRequestSuccess -= success;
                // On failure nothing is cached and the callback receives null.
                Singleton<WebRequestManager>.instance.WebRequestFailure -= failure;
                //报错
                callBack?.Invoke(null);
            }
        };
        Singleton<WebRequestManager>.instance.WebRequestFailure += failure;
    }

    protected override void Init()
    {
        // Loads the head-mask sprite and material from Resources when the singleton is set up.
        HeadMaskPic = Resources.Load<Sprite>("UI/HeadMask/HeadMaskPic");
        loadedHeadMaskMaterial = Resources.Load<Material>("UI/HeadMask/maskIcon");
    }

    public void LoadTextureByUrl(string url, Action<Texture> callBack)
    {
        // An Action<Texture> can be passed where an Action<Texture2D> is expected because delegate
        // parameters are contravariant.
        LoadTexture(url, callBack);
    }

    Texture2D LoadTexture(string url)
    {
        if (picDic.ContainsKey(url))
        {
            return picDic[url];
        }
        else
        {
            return null;
        }
    }

    void LoadTexture(string url, Action<Texture> callBack)
    {
        Texture texture = null;
        string name = "";
        {
            // Takes the text after the last '/': "a/b/c.png" gives "c.png". A url with no '/'
            // gives LastIndexOf -1, so the whole url is used.
            name = url.Substring(url.LastIndexOf("/") + 1);
            string path = Path.Combine(Loader.LoadTool.DataPath, name);
        }

        // A cache hit calls the callback at once; a miss goes to the network, which calls it
        // later.
        texture = LoadTexture(url);

        if (texture == null)
        {
            GetPic(url, name, callBack);
        }
        else if (callBack != null)
        {
            callBack(texture);
        }
    }

    public void WriteSetting()
    {
        // Each pair is written as a two-element array under "dic". An empty dictionary writes a
        // single "" entry so that "dic" is still an array.
        JsonData jd = JsonData.New();
        JsonData jdic = JsonData.New();
        int count = 0;
        foreach (var item in picPathsDic)
        {
            JsonData newjd = JsonData.New();
            newjd.Add(item.Key);
            newjd.Add(item.Value);
            jdic.Add(newjd);
            count++;
        }
        if (count == 0)
        {
            jdic.Add("");
        }
        jd["dic"] = jdic;
        Loader.LoadAccessor.WriteText(picSettingPath, JsonMapper.ToJson(jd));

        // The root JsonData is returned to the shared pool once it has been serialized.
        MiniPool.JsonDataPool.Instance.Push(jd);
    }

    public const string picSettingPath = "pic/picSetting.txt";
    public void ReadSetting()
    {
        string str = Loader.LoadAccessor.ReadText(picSettingPath);

        // A null read leaves picPathsDic unchanged.
        if (str == null)
        {
            return;
        }
        JsonData jd = JsonMapper.ToObject(new JsonReader(str));
        for (int i = 0; i < jd["dic"].Count; i++)
        {
            JsonData jd1 = jd["dic"][i];
            // Skips the placeholder entry that WriteSetting writes for an empty dictionary.
            if (jd1.ToString() == "")
            {
                continue;
            }
            // Entries overwrite keys already present, so for duplicates the last one read wins.
            picPathsDic[jd1[0].ToString()] = jd1[1].ToString();
        }

        MiniPool.JsonDataPool.Instance.Push(jd);
    }

    public void OnGameReset()
    {
        // Shuts down the shared web request manager, which also serves other callers such as
        // BaseAppModuleStarter.Update.
        Singleton<WebRequestManager>.instance.Shutdown();
    }

    public override void Dispose()
    {
        // Only the cache is cleared; picPathsDic and the head-mask assets are kept.
        picDic.Clear();
    }

    public void Remove(string key)
    {
        // Once removed, the next load of this URL downloads it again.
        picDic.Remove(key);
    }
}
