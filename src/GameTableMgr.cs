/*
 * Keeps a static list of the panels attached to the game table and caches textures used at the
 * table. CreatePanel maps a mediator name to a panel component, initialises it and registers it.
 * ResetAllPanel and DisposeAllPanel walk that shared list: the first keeps the panels for reuse
 * and the second empties the list. Icon URLs requested through LoadIcon are remembered so that
 * RemoveOtherIcons can cancel every load except the player's own. EnterGame preloads role images,
 * and ExitGame destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameTableMgr : Singleton<GameTableMgr> {
    public static GameTableMgr Instance { get { return instance; } }
    Dictionary<string, bool> m_IconUrls = new Dictionary<string, bool>(4);
    /// <summary>
    /// Static, so it is shared by all callers and outlives any one instance; it grows until
    /// DisposeAllPanel clears it.
    /// </summary>
    static List<Panel> panelsInTable = new List<Panel>();
    Dictionary<string, Texture> m_KaiJuImage = new Dictionary<string, Texture>(4);

    public static void CreatePanel(string panelName, GameObject RootObj){
        Panel panel = null;
        // An unknown name leaves panel null and is only logged; nothing is added to the list.
        switch (panelName) {
            case "HuanSanZhangPanelMediator":
                panel = RootObj.AddComponent<HuanSanZhangPanel>();
                break;
            case "FXPanelMediatorName":
                panel = RootObj.AddComponent<FXPanel>();
                break;
            case "ChiPengGangPanelMediator":
                panel = RootObj.AddComponent<ChiPengGangPanel>();
                break;
            case "HuPanelMediator":
                panel = RootObj.AddComponent<HuPanel>();
                break;
            case "OwnMJPanelMediator":
                panel = RootObj.AddComponent<OwnMJPanel>();
                break;
            case "DicePanelMediator":
                panel = RootObj.AddComponent<DicePanel>();
                break;
            case "CountDownPanelMediator":
                panel = RootObj.AddComponent<CountDownPanel>();
                break;
            case "OptionInfoMediatorName":
                panel = RootObj.AddComponent<OptionInfoPanel>();
                break;
            case "DirectionPanelMediator":
                panel = RootObj.AddComponent<DirectionPanel>();
                break;
            case "OpenlyPanelMediator":
                panel = RootObj.AddComponent<OpenlyPanel>();
                break;
            case "HandPanelMediatorName":
                panel = RootObj.AddComponent<HandPanel>();
                break;
            case "WallPanelMediatorName":
                panel = RootObj.AddComponent<WallPanel>();
                break;
            case "CameraMgrPanelMediator":
                panel = RootObj.AddComponent<CameraMgrPanel>();
                break;
        }

        if(panel != null){
            panel.Init();
            panelsInTable.Add(panel);
        }else{
            Debug.LogError("can not find case panelName:" + panelName);
        }

    }

    /// <summary>
    /// Registers an already created panel without calling Init on it, unlike the string overload.
    /// </summary>
    public static void CreatePanel(Panel panel){
        if(panel != null){
            panelsInTable.Add(panel);
        }else{
            Debug.LogError("panel is null");
        }
    }

    public static void ResetAllPanel(){
        foreach(Panel panel in panelsInTable){
            if(panel != null){
                panel.OnReset();
            }else{
                Debug.LogError("panel is null");
            }
        }
    }

    public static void DisposeAllPanel(){
        foreach(Panel panel in panelsInTable){
            if(panel != null){
                panel.Dispose();
            }else{
                Debug.LogError("panel is null");
            }
        }
        panelsInTable.Clear();
    }

    

    // 加载头像
    public void LoadIcon(string iconUrl, Action<Texture> callBack){
        // A null or empty URL answers the callback with null at once, so the caller still gets a
        // reply.
        if(string.IsNullOrEmpty(iconUrl)){
            if(callBack != null){
                callBack(null);
            }
            return;
        }
        if (!m_IconUrls.ContainsKey(iconUrl)) {
            m_IconUrls.Add(iconUrl, true);
        }
        // fix ios bug "teambition" 1340
        if (!iconUrl.Contains("://")) {
            iconUrl = iconUrl.Replace(":/", "://");
        }
        Singleton<PicLoadManager>.instance.LoadTextureByUrl(iconUrl, callBack);
    }

    // 加载凯撒头像
    public void LoadKaijuImage(string picName){
        // Skips names already cached. A second request issued before the first callback arrives
        // still reaches the loader, and the check inside the callback keeps the first texture.
        if (m_KaiJuImage.ContainsKey(picName)) {
            return;
        }
        string path = "Icon/";
        LGui.LGuiGlobal.Tool.LoadImmediate(picName, path+picName,delegate(string name, object obj) {
            if (!m_KaiJuImage.ContainsKey(name)) {
                // The loaded texture is instantiated into a separate copy that this class owns and
                // ExitGame destroys.
                m_KaiJuImage[name] = GameObject.Instantiate(obj as Texture);
            }
        });
    }

    public Texture GetKaiJuImage(string picName){
        if (m_KaiJuImage.TryGetValue(picName, out Texture texture)) {
            return texture;
        }
        return null;
    }

    /// 进入游戏时取消其它人的请求 进入游戏后玩家头像的请求保持不变 但是其它人的头像请求需要被取消
    public void RemoveOtherIcons()
    {
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        // Keys are copied to an array first because entries are removed from the dictionary inside
        // the loop.
        string[] icons = new string[m_IconUrls.Count];
        m_IconUrls.Keys.CopyTo(icons, 0);
        foreach(string icon in icons)
        {
            // Only the URL equal to the player's own purl survives; every other recorded URL is
            // cancelled in the loader and forgotten here.
            if(icon != roleProxy.GetData.purl)
            {
                Singleton<PicLoadManager>.instance.Remove(icon);
                m_IconUrls.Remove(icon);
            }
        }
    }

    public void EnterGame() {
        // Expects GameEntry/Table to exist in the scene; the table panel component is added once
        // and reused on later entries.
        GameObject Table = GameObject.Find("GameEntry/Table");

        if (Table.GetComponent<GameTablePanel>() == null) {
            Table.AddComponent<GameTablePanel>();
        }

        foreach (KeyValuePair<string, AvatarConfig> kvp in GameConstDataMgr.avatarConfig) {
            if (!string.IsNullOrEmpty(kvp.Value.roleUrl)) {
                LoadKaijuImage(kvp.Value.roleUrl);
            }
        }
    }
    public void ExitGame() {
        // Disposes and unregisters every table panel before releasing the cached role images with
        // DestroyImmediate.
        DisposeAllPanel();

        foreach (KeyValuePair<string, Texture> kvp in m_KaiJuImage) {
            UnityEngine.Object.DestroyImmediate(kvp.Value);
        }
        m_KaiJuImage.Clear();
    }
    public override void Dispose() {
    }
}
