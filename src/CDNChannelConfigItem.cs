/*
 * Two plain data holders. SurveyInfoModel has auto-properties for a survey file's URL, generated
 * path and name, version and MD5. CDNChannelConfigItem has public fields for a channel's id, names
 * and CDN paths.
 */
using UnityEngine;

public class SurveyInfoModel
{
    public string UrlPath
    {
        get;
        set;
    }

    public string GeneratedPath
    {
        get;
        set;
    }

    public string GeneratedFileName
    {
        get;
        set;
    }

    public string Version
    {
        get;
        set;
    }

    public string MD5
    {
        get;
        set;
    }
}

public class CDNChannelConfigItem
{

    public int version;
    /// <summary>
    /// Kept as text and matched against an int's ToString, so a value of "0101" never matches
    /// client id 101.
    /// </summary>
    public string IntClientId;
    public string fatherChannelName;
    public string channelName;
    public string pathA;
    public string pathB;
    public string testPath;
    public string configChildPath;
    public string configFileListName;
    public string assetbundleChildPath;
    public string AssetbundleFileListName;

}
