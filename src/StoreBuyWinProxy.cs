/*
 * Registers under its own type name and keeps a StoreBuyWinData object, which it exposes through
 * GetData.
 */
using PureMVC.Patterns.Proxy;
using UnityEngine;

public class StoreBuyWinProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "StoreBuyWinProxy";

    public StoreBuyWinProxy()
    {
        ProxyName = typeof(StoreBuyWinProxy).Name;
        Data = new StoreBuyWinData();
    }

    public StoreBuyWinData GetData
    {
        get { return Data as StoreBuyWinData; }
    }
}
