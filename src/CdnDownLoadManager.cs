/*
 * A singleton that checks a signed remote CDN config against the bundled resource version and
 * downloads newer config files into persistent storage. Init reads the bundled ResVersion asset
 * for the local version and CDN URL. LoadResConfig fetches the JSON config, and
 * LoadSourceConfigSuccess1 verifies its sign, picks a channel item and base path via
 * CDNConfigData, then fetches a CSV file list. StartDownLoadFile downloads every listed file newer
 * than both the last saved list and the local version. Each outcome, including a roughly 14-second
 * timeout, ends in HandleCompleteCallback, which runs the caller's callback at most once per load.
 * LoadResourceText and LoadResourceBytes later serve a downloaded copy only when the saved list
 * marks it newer than the bundled version.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;

public class CdnDownLoadManager : MonoSingleton<CdnDownLoadManager>
{
    /// <summary>
    /// Appended to the text before hashing in Sign, so a remote config is accepted only when it was
    /// signed with this same key.
    /// </summary>
    private const string mSignKey = "YOUR_SIGN_KEY";
	/// <summary>
	/// Static so GetLocalResVersion works without the instance. It stays -1 until Init reads
	/// ResVersion, and while it is -1 any remote version of 0 or more counts as newer.
	/// </summary>
	private static int mLocalResVersion = -1;//本地资源的默认版本号
    private string mCndPathUrl = string.Empty;
	/// <summary>
	/// Directory holding the saved CSV file list, set in Init to persistentDataPath plus
	/// "/config/".
	/// </summary>
	private string mLocalDownLoadFilePath  = string.Empty;
	/// <summary>
	/// Name of the saved CSV list, taken from each accepted remote config and also kept in
	/// PlayerPrefs under LastLocalConfigFileListName so later runs can find it before a new config
	/// arrives.
	/// </summary>
	private string mLocalConfigFileListName = string.Empty;
	private string mLocalABFileListName = string.Empty;

    private Action mLoadConfigCompleteCallback;
    private Action mLoadAssetBundleCompleteCallback;
	/// <summary>
	/// Saved CSV list keyed by GeneratedFileName; once set, GetLocalDownLoadConfig returns it
	/// without rereading the file.
	/// </summary>
	private Dictionary<string, SurveyInfoModel> mSurveyInfoModelResult;
	
	private bool mIsAlreadyLoadConfig;
	/// <summary>
	/// Becomes true only when StartDownLoadFile has settled every entry of a non-empty list, not on
	/// timeout, failure, bad sign or "already up to date".
	/// </summary>
	private bool mIsLoadConfigComplete;

	#region public method

	protected override void Init()
    {
		base.Init();
		mIsAlreadyLoadConfig = false;
		mIsLoadConfigComplete = false;
		
		// Reads the bundled Resources/Config/ResVersion text asset; each key it lacks keeps its
		// default, and an empty CDNBeginUrl makes LoadResConfig finish at once.
		JsonData localConfigData = JsonMapper.ToObject(new JsonReader(Resources.Load<TextAsset>("Config/ResVersion").text));
        if (localConfigData["ResVersion"] != null)
			mLocalResVersion = localConfigData["ResVersion"].ToInt32();

        if (localConfigData["CDNBeginUrl"] != null)
            mCndPathUrl = localConfigData["CDNBeginUrl"].ToString();

		mLocalDownLoadFilePath = Application.persistentDataPath + "/config/";

		// The JsonData goes back to the pool after both values have been copied out, so it must
		// not be read after this line.
		MiniPool.JsonDataPool.Instance.Push(localConfigData);
	}

	public override void Dispose()
	{
		
	}

	public static int GetLocalResVersion()
	{
        return mLocalResVersion;
    }
    
	/// <summary>
	/// The result is the MD5 of strText followed by mSignKey, and LoadSourceConfigSuccess1 compares
	/// it with the config's Sign field.
	/// </summary>
	public static string Sign(string strText)
    {
        return MD5Encrypt(strText + mSignKey);
    }

	public static string MD5Encrypt(string strText)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        // Encoding.Default depends on the platform, so text outside ASCII may hash differently on
        // different machines. Formatting with x2 gives two lowercase hex digits per byte, so the
        // 16-byte hash becomes 32 characters.
        byte[] result = md5.ComputeHash(Encoding.Default.GetBytes(strText));
        string outString = string.Empty;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
            builder.Append(result[i].ToString("x2"));
        }
        return builder.ToString();
    }

	/// <summary>
	/// Refreshs the res version file.
	/// 这个方法会直接强行写入文件ResVersion.json
	/// </summary>
	/// <param name="versionCode">Version code.</param>
	/// <param name="pathUrl">Path URL.</param>
	public static void RefreshResVersionFile(int versionCode, string pathUrl){
		JsonData config = null;
		string folderPath = StringUtils.GetPathString(Application.dataPath, "/Resources/Config/ResVersion.Json");
		if(config == null)
		{
			// Loading the existing file first keeps any other keys in it; only ResVersion and
			// CDNBeginUrl are replaced before the whole file is rewritten.
			if (File.Exists(folderPath))
			{
				config = JsonMapper.ToObject(File.ReadAllText(folderPath));
			}else{
				config = new JsonData ();
			}
		}
		config ["ResVersion"] = versionCode;
		config ["CDNBeginUrl"] = pathUrl;
		File.WriteAllText (folderPath, JsonMapper.ToJson (config));
	}

	/// <summary>
	/// 是否已经加载过配置
	/// </summary>
	public bool IsAlreadyLoad()
	{
		return mIsAlreadyLoadConfig;
	}
	
	/// <summary>
	/// 是否结束远程合并过程（该过程中可能会去下载远程的配置文件用来更新本地配置文件，也可能并不需要做任何本地更新）
	/// </summary>
	/// <returns><c>true</c> if this instance is load complete; otherwise, <c>false</c>.</returns>
	public bool IsLoadComplete()
	{
		return mIsLoadConfigComplete;
	}
	
	public void LoadResConfig(Action callBack = null)
    {
		mIsAlreadyLoadConfig = true;
        // A second LoadResConfig replaces a callback that has not run yet, so only the latest
        // caller is notified.
        mLoadConfigCompleteCallback = callBack;

		// Without a URL there is nothing to fetch, so the callback runs at once and no timeout is
		// started.
		if (string.IsNullOrEmpty(mCndPathUrl))
		{
			Debug.LogError("CND url is empty");
            HandleCompleteCallback();
			return;
		}

		LoadUrlData(mCndPathUrl, (byte[] data) =>
		{
            LoadSourceConfigSuccess1(data);
		}, (string url) =>
		{
			LoadSourceConfigFailed(url);
		});

		// Started by name because StopCountDownLoad stops it by name, and Unity's string
		// StopCoroutine only stops coroutines that were started with the string overload.
		StartCoroutine("StartCountDownLoad");
	}

	private IEnumerator StartCountDownLoad()
	{
		// The counter drops before each one-second wait, so the timeout fires after 14 waits: 15
		// becomes 14 before the first wait and reaches 0 after the fourteenth.
		int timer = 15;
		while (true)
		{
			timer--;
			if (timer <= 0)
			{
				Debug.LogError("over load CompleteCallback");
				HandleCompleteCallback();
				break;
			}
			yield return new WaitForSeconds(1);
		}
		yield return null;
	}

	private void StopCountDownLoad()
	{
		StopCoroutine ("StartCountDownLoad");
	}
	
	public void LoadAndUpdateAssetbundles()
	{
	}

	public string LoadResourceText(string filePathName)
	{
        string localAbsolutelyPath = string.Empty;
        // IsExistsLocalResouce only succeeds for a downloaded copy newer than the bundled version,
        // so in every other case the caller gets an empty string.
        if (IsExistsLocalResouce(filePathName, out localAbsolutelyPath) && !string.IsNullOrEmpty(localAbsolutelyPath))
        {
			if (File.Exists(localAbsolutelyPath))
			{
				try
				{
                    return File.ReadAllText(localAbsolutelyPath);
                }
                catch (IOException e)
				{
					// Read errors are only logged, and the method then returns an empty string
					// like the not-found case.
					Debug.LogError("read LoadResourceText error:" + e);
				}
			}
			else
			{
                Debug.LogError("File not Exists:" + localAbsolutelyPath);
            }
		}
		return string.Empty;
	}

	public byte[] LoadResourceBytes(string filePathName)
	{
		//loadAB
        string localAbsolutelyPath = string.Empty;
        if (IsExistsLocalResouce(filePathName, out localAbsolutelyPath) && !string.IsNullOrEmpty(localAbsolutelyPath))
        {
            if (File.Exists(localAbsolutelyPath))
			{
				// There is no try here, so IO errors reach the caller, while a missing or
				// not-newer file yields null.
				return System.IO.File.ReadAllBytes (localAbsolutelyPath);
			}
		}
		return null;
	}

	#endregion

	#region private
	
	private void LoadUrlData(string url, Action<byte[]> successCallBack = null,Action<string> failedCallback = null)
	{
		// Only responses flagged IsHttpException take the failure path; both callbacks are
		// optional and are skipped when null.
		HttpGate.Instance.Get(url, null, false, 15, (LNet.MsgData msg) =>
		{
			if (msg.IsHttpException)
			{
				if (failedCallback != null)
				{
					failedCallback(url);
				}
				return;
			}
			if (successCallBack != null)
				successCallBack(msg.Data);
		});
	}
	
    /// <summary>
    /// This is the handler LoadResConfig uses. It parses the config, verifies the sign, selects the
    /// channel item through CDNConfigData and either starts the CSV list download or finishes at
    /// once.
    /// </summary>
    private void LoadSourceConfigSuccess1(byte[] fileBytes)
    {
        try
        {
            JsonData configData = JsonMapper.ToObject(new JsonReader(Encoding.UTF8.GetString(fileBytes)));
            if (configData != null)
            {
                string sign = configData["Sign"].ToString();
                // The sign is recomputed from VerificationCode, and the two strings must match
                // exactly, including case, for the config to be used.
                string signNow = Sign(configData["VerificationCode"].ToString());

                CDNConfigData cdnConfigData = new CDNConfigData(configData);
                // A config whose sign does not match its verification code is not used.
                if (cdnConfigData != null && sign == signNow)
                {
                    // Uses the build's client id and parent channel; CDNConfigData falls back to
                    // the Android common item when that channel is not listed.
                    CDNChannelConfigItem curDownLoadDataConfigItem = cdnConfigData.GetCDNChannelConfigItem(GameConnectDef.intClientId, GameConnectDef.fatherChannelName);
                    if (curDownLoadDataConfigItem != null)
                    {
                        // Empty when the device/TestPath choice matches neither path, which skips
                        // all downloads below.
                        string mainPathUrl = cdnConfigData.GetConfigPathUrl(curDownLoadDataConfigItem);
                        int configVersion = curDownLoadDataConfigItem.version;
                        string configFilelistName = curDownLoadDataConfigItem.configFileListName;

                        // The list name is stored and persisted before the version check, so it is
                        // updated even when no download follows.
                        string localConfigFileListName = StringUtils.GetPathString("Local", configFilelistName);
                        mLocalConfigFileListName = localConfigFileListName;
                        PlayerPrefs.SetString("LastLocalConfigFileListName", localConfigFileListName);
                        PlayerPrefs.Save();

                        if (!string.IsNullOrEmpty(mainPathUrl))
                        {
                            // For example, with local version 3 a remote version of 5 fetches the
                            // CSV list, while a remote version of 3 only logs both numbers and
                            // finishes.
                            if (mLocalResVersion < configVersion)
                            {
                                string configChildPath = StringUtils.GetPathString(new string[] { mainPathUrl, configFilelistName });
                                if (!string.IsNullOrEmpty(configChildPath))
                                {
                                    LoadUrlData(configChildPath, (byte[] data) =>
                                    {
                                        if (data != null && data.Length > 0)
                                        {
                                            List<SurveyInfoModel> filesNames = CsvTools.ReadCsvData<SurveyInfoModel>(data);
                                            if (filesNames != null)
                                            {
                                                // HandleCompleteCallback is passed on so the caller
                                                // is notified only after the last listed file
                                                // settles.
                                                StartDownLoadFile(filesNames, mainPathUrl, HandleCompleteCallback);
                                            }
                                            else
                                            {
                                                Debug.LogError("ReadCsvData failed");
                                                HandleCompleteCallback();
                                            }


                                            // Saved after StartDownLoadFile has already read the
                                            // previous list to compare versions, so the old list
                                            // is overwritten only after that comparison.
                                            SaveCurDownLoadConfig(data);
                                            // Rereading the file just written keeps the cache in
                                            // line with the new list that IsExistsLocalResouce
                                            // consults.
                                            mSurveyInfoModelResult = ReadLocalDownLoadConfig(mLocalConfigFileListName);
                                        }
                                        else
                                        {
                                            Debug.LogError("ReadCsvFile data failed in callback");
                                            HandleCompleteCallback();
                                        }
                                    }, (string fileName) =>
                                    {
                                        Logger.LogError("loadFile:{0} failed", fileName);
                                        HandleCompleteCallback();
                                    });
                                    // Returning here skips the immediate completion below, which
                                    // then comes from the CSV callbacks or the timeout.
                                    return;
                                }
                                else
                                {
                                    Debug.LogFormat("cvsFilePath is empty");
                                }
                            }
                            else
                            {
                                Debug.LogFormat("本地版本{0}，正式版本：{1}", mLocalResVersion, configVersion);
                            }
                        }
                    }
                }
            }

            // Reached when the sign does not match, no channel item or path is found, or the
            // remote version is not newer.
            HandleCompleteCallback();
            MiniPool.JsonDataPool.Instance.Push(configData);
        }
        catch (LitJson.JsonException)
        {
            Debug.LogError(Encoding.UTF8.GetString(fileBytes));
            HandleCompleteCallback();
        }
    }

    /// <summary>
    /// Same flow as LoadSourceConfigSuccess1, but it reads PathA, PathB, TestPath, Version and
    /// ConfigFileListName from the JSON root and picks the path with this class's
    /// ChooseCurrentMainPath instead of CDNConfigData.
    /// </summary>
    private void LoadSourceConfigSuccess(byte[] fileBytes)
	{
        try
        {
            JsonData configData = JsonMapper.ToObject(new JsonReader(Encoding.UTF8.GetString(fileBytes)));
            if (configData != null)
            {
                string sign = configData["Sign"].ToString();
                string signNow = Sign(configData["VerificationCode"].ToString());
                // A config whose sign does not match its verification code is not used.
                if (sign != signNow)
                {
                    HandleCompleteCallback();
                    return;
                }

                string mainPath = string.Empty;
                bool isTest = false;
                ChooseCurrentMainPath(configData, out isTest, out mainPath);

                //配置表的服务端版本
                int configVersion = configData["Version"].ToInt32();
                //下载的配置CSV文件列表名
                string configFilelistName = configData["ConfigFileListName"].ToString();

                //本地保存下载的配置CSV文件列表的位置
                string localConfigFileListName = StringUtils.GetPathString("Local", configFilelistName);
                mLocalConfigFileListName = localConfigFileListName;
                //保存在本地下载的配置CSV文件列表名
                PlayerPrefs.SetString("LastLocalConfigFileListName", localConfigFileListName);
                PlayerPrefs.Save();

                if (!string.IsNullOrEmpty(mainPath))
                {
                    //配表正式服务版本大于本地保存的版本
                    if (mLocalResVersion < configVersion)
                    {
                        //生成正式的path
                        string cvsFilePath = StringUtils.GetPathString(new string[] { mainPath, configFilelistName });
                        if (!string.IsNullOrEmpty(cvsFilePath))
                        {
                            LoadUrlData(cvsFilePath, (byte[] data) =>
                            {
                                if (data != null && data.Length > 0)
                                {
                                    List<SurveyInfoModel> filesNames = CsvTools.ReadCsvData<SurveyInfoModel>(data);
                                    if (filesNames != null)
                                    {
                                        StartDownLoadFile(filesNames, mainPath, HandleCompleteCallback);
                                    }
                                    else
                                    {
                                        Debug.LogError("ReadCsvData failed");
                                        HandleCompleteCallback();
                                    }


                                    SaveCurDownLoadConfig(data);
                                    mSurveyInfoModelResult = ReadLocalDownLoadConfig(mLocalConfigFileListName);
                                }
                                else
                                {
                                    Debug.LogError("ReadCsvFile data failed in callback");
                                    HandleCompleteCallback();
                                }
                            }, (string fileName) =>
                            {
                                Logger.LogError("loadFile:{0} failed", fileName);
                                HandleCompleteCallback();
                            });
                            return;
                        }
                        else
                        {
                            Debug.LogFormat("cvsFilePath is empty");
                        }
                    }
                    else
                    {
                        Debug.LogFormat("本地版本{0}，正式版本：{1}", mLocalResVersion, configVersion);
                    }
                }
            }

            HandleCompleteCallback();
            MiniPool.JsonDataPool.Instance.Push(configData);
        }
        catch (LitJson.JsonException)
        {
            Debug.LogError(Encoding.UTF8.GetString(fileBytes));
            HandleCompleteCallback();
        }
    }
	
	private void LoadSourceConfigFailed(string loadUrl)
	{
		Debug.LogWarningFormat ("LoadSourceConfigFailed:{0}", loadUrl);
        HandleCompleteCallback();
    }

	private void HandleCompleteCallback()
	{
        if (mLoadConfigCompleteCallback != null)
        {
            mLoadConfigCompleteCallback();
            mLoadConfigCompleteCallback = null;
        }
		StopCountDownLoad ();
    }

	/// <summary>
	/// Unlike CDNConfigData, this checks only Unity's device identifier and leaves the path empty
	/// when there is no TestDevice key. When the key is present, TestPath "PathB" gives a listed
	/// device pathB and every other device pathA.
	/// </summary>
	private void ChooseCurrentMainPath(JsonData config, out bool isTest, out string outPath)
	{
		string outLoadPath = string.Empty;
		List<string> testUserDevices = new List<string>();
		bool isTestDevice = false;
		string pathA = config["PathA"].ToString();
		string pathB = config["PathB"].ToString();
		string testPath = config["TestPath"].ToString();
		if(config["TestDevice"] != null)
		{
			for (int i = 0; i < config["TestDevice"].Count; i++)
			{
				testUserDevices.Add(config["TestDevice"][i].ToString());
			}	

			string deviceUid = SystemInfo.deviceUniqueIdentifier;

			for (int i = 0; i < testUserDevices.Count; i++)
			{
				if (deviceUid.Equals(testUserDevices[i]))
				{
					isTestDevice = true;
					break;
				}
			}
			if(isTestDevice)
			{
				if(testPath.Equals("PathA"))
				{
	                outLoadPath = pathA;
				}else if(testPath.Equals("PathB"))
				{
	                outLoadPath = pathB;
				}
			}else{
				if(testPath.Equals("PathA"))
				{
	                outLoadPath = pathB;
				}else if(testPath.Equals("PathB"))
				{
	                outLoadPath = pathA;
	            }
			}
		}

		outPath = outLoadPath;
		isTest = isTestDevice;
	}
	
	private void SaveCurDownLoadConfig(byte[] data)
	{
		// Writes the CSV list to mLocalDownLoadFilePath under the current list name, replacing any
		// earlier copy.
		if (data != null && data.Length > 0)
			CreateFile(data, mLocalDownLoadFilePath, mLocalConfigFileListName);
	}

	/// <summary>
	/// 获取本地保存的配置表
	/// </summary>
	/// <returns>The local down load config.</returns>
	private Dictionary<string, SurveyInfoModel> GetLocalDownLoadConfig()
	{
		// The name is resolved from the in-memory name first, then PlayerPrefs, then a default
		// built from "Local" and "ConfigFileList.csv".
		string localConfigFileListName = mLocalConfigFileListName;
		if(string.IsNullOrEmpty(localConfigFileListName))
		{
			if(PlayerPrefs.HasKey("LastLocalConfigFileListName"))
			{
				localConfigFileListName = PlayerPrefs.GetString("LastLocalConfigFileListName");
			}else{
				localConfigFileListName = StringUtils.GetPathString("Local", "ConfigFileList.csv");
			}	
		}

		// An existing cache wins over the resolved name, which is only used for the first read.
		if(mSurveyInfoModelResult == null)
		{
			mSurveyInfoModelResult = ReadLocalDownLoadConfig(localConfigFileListName);
			return mSurveyInfoModelResult;
		}else{
			return mSurveyInfoModelResult;
		}
	}

	private Dictionary<string, SurveyInfoModel> ReadLocalDownLoadConfig(string fileListName)
	{
		if(string.IsNullOrEmpty(fileListName))
			return null;

		string saveFileAbsoluteName = StringUtils.GetPathString(mLocalDownLoadFilePath, fileListName);
        if (File.Exists(saveFileAbsoluteName))
		{
			Dictionary<string, SurveyInfoModel> dict = new Dictionary<string, SurveyInfoModel>();
			List<SurveyInfoModel> filesNames = CsvTools.ReadCsvData <SurveyInfoModel> (saveFileAbsoluteName);
			// A duplicate GeneratedFileName makes Dictionary.Add throw; a missing file yields null
			// rather than an empty dictionary.
			for (int i = 0; i < filesNames.Count; i++)
			{
				dict.Add(filesNames[i].GeneratedFileName, filesNames[i]);
			}
			return dict;
		}else{
			return null;
		}
	}

	/// <summary>
	/// Every entry starts as unfinished and is marked finished when it is skipped, downloaded or
	/// fails. Completion is checked after each mark, so the callback fires once the last entry
	/// settles, possibly inside this loop when nothing needs downloading.
	/// </summary>
	private void StartDownLoadFile(List<SurveyInfoModel> filesNames, string mainPath, Action callback)
	{
		if(filesNames == null || filesNames.Count == 0)
		{
			if(callback != null)
				callback();
			return;
		}

		Dictionary<string, SurveyInfoModel> localDataConfig = GetLocalDownLoadConfig();
		//value都是是否下载了，false表示没有下载完成。true为下载完成
		Dictionary<string, bool> needDownLoadTask = new Dictionary<string, bool>();
		for (int i = 0; i < filesNames.Count; i++)
		{
			// A duplicate GeneratedFileName in the remote list makes Dictionary.Add throw before
			// any download starts.
			needDownLoadTask.Add(filesNames[i].GeneratedFileName, false);
		}
		
		for (int i = 0; i < filesNames.Count; i++)
		{
			int localSaveFileVersion = 0;
			string saveFileName = filesNames[i].GeneratedFileName;
			// 比较本地保存版本和远程版本的大小
			if (localDataConfig != null)
			{
				SurveyInfoModel value;
				if (localDataConfig.TryGetValue(filesNames[i].GeneratedFileName, out value))
				{
					int.TryParse(value.Version, out localSaveFileVersion);
				}
			}

			int newVersion = 0;
			if (int.TryParse(filesNames[i].Version, out newVersion))
			{
				// A file is fetched only if it is newer than both the saved copy and the bundled
				// version. For example, with saved version 3 and bundled version 4, remote version
				// 5 downloads while remote version 4 is skipped.
				if (newVersion > localSaveFileVersion && newVersion > mLocalResVersion)
				{
					string downLoadPath = StringUtils.GetPathString(new string[] {mainPath, filesNames[i].UrlPath });
					string saveFilePath = GetDownLoadPath(filesNames[i].GeneratedPath);

					LoadUrlData(downLoadPath, (byte[] data) =>
					{
						// CreateFile rethrows write errors, and such an exception here prevents
						// this entry from being marked finished.
						CreateFile(data, saveFilePath, saveFileName);
						if(needDownLoadTask.ContainsKey(saveFileName))
						{
							needDownLoadTask[saveFileName] = true;
						}
						if(IsDownLoadTaskComplete(needDownLoadTask))
						{
							mIsLoadConfigComplete = true;
							if (callback != null)
								callback();
						}
					}, (string url) =>
					{
						// Failed downloads still count as finished, so one bad file does not block
						// completion; the timeout is the backstop if a callback never arrives.
						if(needDownLoadTask.ContainsKey(saveFileName))
						{
							needDownLoadTask[saveFileName] = true;
						}
						if(IsDownLoadTaskComplete(needDownLoadTask))
						{
							mIsLoadConfigComplete = true;
							if (callback != null)
								callback();
						}
					});
				}else{
					if(needDownLoadTask.ContainsKey(saveFileName))
					{
						needDownLoadTask[saveFileName] = true;
					}
					if(IsDownLoadTaskComplete(needDownLoadTask))
					{
						mIsLoadConfigComplete = true;
						if (callback != null)
							callback();
					}
				}
			}else{
				// Entries whose Version is not an integer are treated as settled and are never
				// downloaded.
				if(needDownLoadTask.ContainsKey(saveFileName))
				{
					needDownLoadTask[saveFileName] = true;
				}
				if(IsDownLoadTaskComplete(needDownLoadTask))
				{
					mIsLoadConfigComplete = true;
					if (callback != null)
						callback();
				}
			}
		}
	}

	private bool IsDownLoadTaskComplete(Dictionary<string, bool> needDownLoadTask)
	{
		// A null or empty task set counts as complete.
		if(needDownLoadTask == null || needDownLoadTask.Count == 0)
		{
			return true;
		}
		bool isAllComplete = true;
		foreach (var configAsset in needDownLoadTask)
		{
			if(!configAsset.Value)
			{
				isAllComplete = false;
				break;
			}
		}
		return isAllComplete;
	}

	private void CreateFile(byte[] data, string localPath, string fileName)
	{
		if (!Directory.Exists(localPath))
		{
			Directory.CreateDirectory(localPath);
		}
		FileInfo file = new FileInfo (StringUtils.GetPathString(localPath, fileName));
		
		if(file != null)
		{
			try
			{
				// FileInfo.Create overwrites any existing file of that name.
				Stream sw = file.Create ();
				sw.Write(data, 0, data.Length);
				sw.Close ();
				sw.Dispose ();
			}catch(IOException e)
			{
				// IO errors are rethrown wrapped, so the failure reaches the caller rather than
				// being logged.
				throw new IOException("CreateFile  failed", e);
			}
		}
	}

	/// <summary>
	/// Matches the last segment of filePathName against each saved entry's name without extension;
	/// for example, "Config/Item" matches an entry "Item.csv". It succeeds only when that entry's
	/// version exceeds the bundled version and the file exists on disk.
	/// </summary>
	private bool IsExistsLocalResouce(string filePathName, out string localPath)
	{
		Dictionary<string, SurveyInfoModel> localDataConfig = GetLocalDownLoadConfig();
		if (localDataConfig != null)
        {
            foreach (var pair in localDataConfig)
			{
				string key = GetFileName(pair.Key);
				SurveyInfoModel value = pair.Value;
				// With no '/' LastIndexOf gives -1, so the whole string is used; a trailing '/'
				// leaves no name, and that entry is skipped.
				int fileIndex = filePathName.LastIndexOf('/');
				if (fileIndex+1 < filePathName.Length)
				{
					string resouceName = filePathName.Substring(fileIndex + 1);
					if (key.Equals(resouceName) && value != null)
					{
						int modelVersion = 0;
						if (!int.TryParse(value.Version, out modelVersion))
						{
							// Break ends the whole search at the first name match that fails a
							// check, so the method returns false without trying later entries.
							break;
						}
						if (mLocalResVersion >= modelVersion) {
							break;
						}
						string localResouceAbsolutelyPath = StringUtils.GetPathString(
						    GetDownLoadPath(value.GeneratedPath),
						    value.GeneratedFileName);
						if (!File.Exists(localResouceAbsolutelyPath)) {
							break;
						}
						
						localPath = localResouceAbsolutelyPath;
                        return true;
					}
				}
			}
		}
        localPath = string.Empty;
        return false;
	}

	private string GetDownLoadPath(string GeneratedPath)
	{
		// Downloaded files live under persistentDataPath, joined with "/" and the entry's
		// GeneratedPath.
		return StringUtils.GetPathString(Application.persistentDataPath,"/", GeneratedPath);
	}

	private string GetFileName(string path)
	{
		return System.IO.Path.GetFileNameWithoutExtension(path);
	}
	#endregion
}
