/*
 * Stores the background list and selected index in a StoreBGData object created by the
 * constructor. Both update methods overwrite the stored value directly, and the list is kept by
 * reference.
 */
using System.Collections.Generic;
using PureMVC.Patterns.Proxy;

public class StoreBGProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{
    public new const string NAME = "StoreBGProxy";

    public StoreBGProxy()
    {
        ProxyName = typeof(StoreBGProxy).Name;
        Data = new StoreBGData();
    }

    public StoreBGData GetData
    {
        get { return Data as StoreBGData; }
    }

    public void UpdateStoreBGList(List<StoreBGConfigData> storeBGConfigDatas)
    {
        GetData.storeBGList = storeBGConfigDatas;
    }

    public void UpdateIndex(int index)
    {
        GetData.selectIndex = index;
    }
}
