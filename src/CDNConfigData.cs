/*
 * Builds a lookup of CDN download settings from a parsed LitJson config: a whitelist of test
 * device ids, an Android common item, per-parent-channel Android settings and an iOS common item.
 * ParseItem copies each known key into a CDNChannelConfigItem, and ParseChannelConfig groups a
 * common item with a list of child items. Callers first pick an item with GetAndroidConfig,
 * GetCDNChannelConfigItem or GetIOSConfig. GetConfigPathUrl then turns that item into a base URL
 * by checking whether this device is whitelisted and choosing PathA or PathB from TestPath. All
 * state is set in the constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CDNConfigData
{
	/// <summary>
	/// Stays null when the config has no TestDevice key, which IsTestDevice treats the same as "not
	/// a test device".
	/// </summary>
	private List<string> testUserDevices;
	private CDNChannelConfigItem androidCommonConfig;
	private CDNChannelConfigItem iosCommonConfig;
	/// <summary>
	/// Keyed by each Android child's fatherChannelName; stays null when there is no android.child
	/// section.
	/// </summary>
	private Dictionary<string, CDNChannelConfig> androidConfigDict;
	
	public CDNConfigData(JsonData config)
	{
		if(config["TestDevice"] != null)
		{
			testUserDevices = new List<string> ();
			for (int i = 0; i < config["TestDevice"].Count; i++)
			{
				testUserDevices.Add(config["TestDevice"][i].ToString());
			}
		}

		if(config["android"] != null)
		{
			if(config["android"]["common"] != null){
				androidCommonConfig = ParseItem(config["android"]["common"]);
			}
				
			if(config["android"]["child"] != null)
			{
				androidConfigDict = new Dictionary<string, CDNChannelConfig>(config["android"]["child"].Count);
				for (int i = 0; i < config["android"]["child"].Count; i++)
				{
					JsonData tempData = config["android"]["child"][i];
					// A duplicate fatherChannelName among the children makes Dictionary.Add throw,
					// aborting the whole constructor.
					string channelName = tempData["fatherChannelName"].ToString();
					CDNChannelConfig channelConfig = ParseChannelConfig (tempData);
					if(channelConfig != null)
					{
						androidConfigDict.Add (channelName, channelConfig);
					}
				}
			}
		}

		if(config["ios"] != null)
		{
			if(config["ios"]["common"] != null)
			{
				iosCommonConfig = ParseItem(config["ios"]["common"]);
			}
		}
	}

	/// <summary>
	/// For non-null input this always returns an object, even when both common and child are
	/// absent; child items are kept in JSON order.
	/// </summary>
	private CDNChannelConfig ParseChannelConfig(JsonData tempData)
	{
		if (tempData == null)
			return null;

		CDNChannelConfig result = new CDNChannelConfig ();
		if(tempData["common"] != null)
		{
			result.CommonChannelConfig = ParseItem(tempData["common"]);	
		}

		if(tempData["child"] != null)
		{
			result.childChannelConfigs = new List<CDNChannelConfigItem>(tempData["child"].Count);
			for (int i = 0; i < tempData["child"].Count; i++)
			{
				CDNChannelConfigItem item = ParseItem(tempData["child"][i]);
				if (item != null)
				{
					result.childChannelConfigs.Add(item);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Keys that are missing leave the item's field at its default, so a missing Version stays 0
	/// and a missing TestPath stays null.
	/// </summary>
	private CDNChannelConfigItem ParseItem(JsonData tempData)
	{
		if (tempData == null)
			return null;

		CDNChannelConfigItem result = new CDNChannelConfigItem ();
		if(tempData["Version"] != null)
		{
			result.version = tempData["Version"].ToInt32();
		}
		if(tempData["IntClientId"] != null)
		{
			result.IntClientId = tempData["IntClientId"].ToString();
		}

		if(tempData["channelName"] != null)
		{
			result.channelName = tempData["channelName"].ToString();
		}
		
		if(tempData["PathA"] != null)
		{
			result.pathA = tempData["PathA"].ToString();
		}
		
		if(tempData["PathB"] != null)
		{
			result.pathB = tempData["PathB"].ToString();
		}
		
		if(tempData["TestPath"] != null)
		{
			result.testPath = tempData["TestPath"].ToString();
		}

		if(tempData["ConfigChildPath"] != null)
		{
			result.configChildPath = tempData["ConfigChildPath"].ToString();
		}
		if(tempData["ConfigFileListName"] != null)
		{
			result.configFileListName = tempData["ConfigFileListName"].ToString();
		}
		if(tempData["fatherChannelName"] != null)
		{
			result.fatherChannelName = tempData["fatherChannelName"].ToString();
		}
		if(tempData["AssetbundleChildPath"] != null)
		{
			result.assetbundleChildPath = tempData["AssetbundleChildPath"].ToString();
		}
		if(tempData["AssetbundleFileListName"] != null)
		{
			result.AssetbundleFileListName = tempData["AssetbundleFileListName"].ToString();
		}
		return result;
	}
	
	#region public method
	
	public CDNChannelConfigItem GetIOSConfig()
	{
		return iosCommonConfig;
	}

	public CDNChannelConfigItem GetAndroidCommonConfig()
	{
		return androidCommonConfig;
	}
	
	/// <summary>
	/// An unknown, null or empty channel name, or no child section at all, falls back to the
	/// Android common item, which may itself be null.
	/// </summary>
	public CDNChannelConfigItem GetAndroidConfig(int intClientID, string ChannelName)
	{
		if(androidConfigDict != null)
		{
			if(!string.IsNullOrEmpty(ChannelName) && androidConfigDict.ContainsKey(ChannelName))
			{
				return androidConfigDict[ChannelName].FindChannelByFatherChannelName(intClientID);
			}
			return GetAndroidCommonConfig();
		}
		return GetAndroidCommonConfig();
	}


	/// <summary>
	/// Returns the first channel in dictionary enumeration order whose FindChannel succeeds. Unlike
	/// the other overload, this returns null rather than the common item when the dictionary itself
	/// is null.
	/// </summary>
	public CDNChannelConfigItem GetAndroidConfig(int intClientID)
	{
		CDNChannelConfigItem result = null;
		if(androidConfigDict != null)
		{
			bool isFound = false;
			foreach (var pair in androidConfigDict)
			{
				if(pair.Value != null && pair.Value.FindChannel(intClientID, out result))
				{
					isFound = true;
					break;
				}
			}

			if(!isFound){
				result = GetAndroidCommonConfig();
			}
		}
		return result;
	}

	public CDNChannelConfigItem GetCDNChannelConfigItem(int intClientID, string fatherChannelName)
	{
		return GetAndroidConfig(intClientID, fatherChannelName);
	}

	/// <summary>
	/// Returns an empty string for a null item; otherwise the result is empty when TestPath is
	/// neither "PathA" nor "PathB".
	/// </summary>
	public string GetConfigPathUrl(CDNChannelConfigItem configItem)
	{
		if(configItem == null)
			return string.Empty;

		return ChooseCurrentMainPath(configItem);
	}

	#endregion
	
	#region private method
	
	
	/// <summary>
	/// TestPath names the path reserved for test devices, and other devices get the opposite one.
	/// For example, with TestPath "PathA" a whitelisted device gets pathA and every other device
	/// gets pathB. Comparison is exact and case-sensitive.
	/// </summary>
	private string ChooseCurrentMainPath(CDNChannelConfigItem configItem)
	{
		string outPath = string.Empty;
		bool isTest = IsTestDevice();
		string pathA = configItem.pathA;
		string pathB = configItem.pathB;
		// Treating a null TestPath as empty lets the Equals calls run without a null check, and it
		// yields an empty path.
		string testPath = configItem.testPath ?? string.Empty;
		
		if(isTest){
			if(testPath.Equals("PathA"))
			{
				outPath = pathA;
			}else if(testPath.Equals("PathB"))
			{
				outPath = pathB;
			}
		}else{
			if(testPath.Equals("PathA"))
			{
				outPath = pathB;
			}else if(testPath.Equals("PathB"))
			{
				outPath = pathA;
			}
		}
		return outPath;
	}
	
	private bool IsTestDevice()
	{
		if(testUserDevices != null)
		{
			// Prefers the SDK's IMEI name and only falls back to Unity's device identifier when
			// that is null or empty, so the whitelist must hold whichever id the SDK reports.
			string deviceUid = MonoSingleton<TalnotiaSDK>.Instance.GetIMEIName();
			if (string.IsNullOrEmpty(deviceUid))
			{
				deviceUid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
			}
			
			for (int i = 0; i < testUserDevices.Count; i++)
			{
				if (deviceUid.Equals(testUserDevices[i]))
				{
					return true;
				}
			}	
		}
		return false;
	}
	
	#endregion
}
