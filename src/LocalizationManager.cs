using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : Singleton<LocalizationManager>
{
    public Dictionary<string, TextItem> _localizitionText { get; private set; }

    public LocalizationManager()
    {
        _localizitionText = new Dictionary<string, TextItem>();
        LoadTextResource();
    }

    public override void Dispose()
    {
    }

    /// <summary>
    /// Returns "" for a null or empty id, an unknown id or a null entry.
    /// </summary>
    public string GetLocalizationText(string localizitionID)
    {
        string ret = "";
        if (string.IsNullOrEmpty(localizitionID))
            return ret;
        if (!_localizitionText.ContainsKey(localizitionID)) return ret;
        TextItem item = _localizitionText[localizitionID];
        if (item == null) return ret;
        ret = item._text;


        ret = ret.Replace("<br>", "\n");

        return ret;
    }

    public class TextItem
    {
        public string _key = "";
        public string _text = "";

        public string ToDictionary()
        {
            JsonData retData = new JsonData();
            retData["KEY"] = _key;
            retData["Text"] = _text;
            String retText = JsonMapper.ToJson(retData);
            MiniPool.JsonDataPool.Instance.Push(retData);
            return retText;
        }

        public bool FromDictionary(JsonData result)
        {
            _key = result["KEY"].ToString();
            _text = result["Text"].ToString();

            return true;
        }
    };

    /// <summary>
    /// Normally each dictionary key equals its item's _key, so the scan finds the item stored under
    /// localTextKey. It removes that item and stores the same object again under the key. With no
    /// match, a new empty item is created instead. Either way the table is saved and the item is
    /// returned.
    /// </summary>
    public TextItem AddLocalizationText(string localTextKey)
    {
        List<string> retList = new List<string>();
        TextItem retNewGroup = null;
        foreach (TextItem tmpText in _localizitionText.Values)
        {
            if (tmpText._key.Equals(localTextKey))
            {
                retList.Add(tmpText._key);
                retNewGroup = tmpText;
            }
        }

        foreach (var tmpKey in retList)
        {
            _localizitionText.Remove(tmpKey);
        }

        TextItem retValue = retNewGroup;
        if (!_localizitionText.ContainsKey(localTextKey))
        {
            if (retValue == null)
                retValue = new TextItem();
            retValue._key = localTextKey;
            _localizitionText[localTextKey] = retValue;
            SaveFile();
        }
        else
        {
            retValue = _localizitionText[localTextKey];
            SaveFile();
        }

        return retValue;
    }

    /// <summary>
    /// Does nothing for an existing key. A new key gets an item with empty text, and the table is
    /// saved.
    /// </summary>
    public void AddLocalizationId(string localTextKey)
    {
        if (!_localizitionText.ContainsKey(localTextKey))
        {
            TextItem retValue = new TextItem();
            retValue._key = localTextKey;
            _localizitionText[localTextKey] = retValue;
            SaveFile();
        }
    }

    public TextItem GetLocalizationItem(string localizitionID)
    {
        if (_localizitionText.ContainsKey(localizitionID))
        {
            return _localizitionText[localizitionID];
        }

        return null;
    }

    /// <summary>
    /// Does not save. The removal is written only by a later SaveFile.
    /// </summary>
    public void DeleteLocalizationText(string localizitionID)
    {
        if (_localizitionText.ContainsKey(localizitionID))
        {
            _localizitionText.Remove(localizitionID);
        }
    }

    /// <summary>
    /// Writes the entries in the dictionary's enumeration order, separated by ",\n" and wrapped in
    /// brackets. An empty table gives "[\n\n]".
    /// </summary>
    public void SaveFile()
    {
        string retStr = "[\n";
        int retIndex = 0;
        foreach (TextItem tmpItem in _localizitionText.Values)
        {
            if (retIndex++ > 0)
                retStr += ",\n";
            retStr += tmpItem.ToDictionary();
        }

        retStr += "\n]";
        CreateFile(StringUtils.GetPathString(Application.dataPath, "/Resources/Config/LocalUIText.txt"), retStr);
    }

    public void LoadTextResource()
    {
        // Cleared first, so a failed load leaves the table empty.
        _localizitionText.Clear();
        var data = Resources.Load<TextAsset>("Config/LocalUIText").text;
        JsonReader reader = new JsonReader(data);
        JsonData result = JsonMapper.ToObject(reader);
        List<TextItem> retList = new List<TextItem>();
        // Entries are collected in a separate list and added only after all of them parse. A bad
        // entry is logged and nothing is loaded.
        try
        {
            for (int i = 0; i < result.Count; ++i)
            {
                TextItem item = new TextItem();
                if (item.FromDictionary(result[i]))
                {
                    retList.Add(item);
                }
            }
        }
        catch (Exception exp)
        {
            Debug.LogErrorFormat("err:{0}", exp);
            return;
        }

        MiniPool.JsonDataPool.Instance.Push(result);
        // Sorted with string.Compare, so entries are added to the dictionary in key order. A later
        // duplicate key replaces an earlier one.
        retList.Sort((TextItem x, TextItem y) => { return string.Compare(x._key, y._key); });
        for (int i = 0; i < retList.Count; ++i)
        {
            _localizitionText[retList[i]._key] = retList[i];
        }
    }

    /// <summary>
    /// Starts from the current count and counts upward until an id is free. Example: with 5 entries
    /// and IID_5 already taken, it returns IID_6.
    /// </summary>
    public string MakeNewItemID()
    {
        int count = _localizitionText.Count;
        string retKey = "";
        while (true)
        {
            retKey = "IID_" + count;
            if (!_localizitionText.ContainsKey(retKey))
            {
                break;
            }

            count++;
        }

        return retKey;
    }

    static void CreateFile(string filePathName, string writeData)
    {
        FileStream fs = null;
        try
        {
            FileInfo t = new FileInfo(filePathName);
            // A new file is opened for writing. An existing one is truncated first, so a shorter
            // table leaves no old tail. Failures are logged, not thrown.
            if (!t.Exists)
            {
                Debug.LogFormat("{0}  is not exist", filePathName);
                fs = t.OpenWrite();
            }
            else
            {
                Debug.LogFormat("{0} is exist", filePathName);
                fs = t.Open(FileMode.Truncate);
            }

            Debug.LogFormat("create file {0}  success", filePathName);
            byte[] data = Encoding.UTF8.GetBytes(Unicode2String(writeData));
            fs.Write(data, 0, data.Length);
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("create file error. {0}", ex.ToString());
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
            }
        }
    }

    public static string Unicode2String(string source)
    {
        return new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled).Replace(
            source, x => string.Empty + Convert.ToChar(Convert.ToUInt16(x.Result("$1"), 16)));
    }
}
