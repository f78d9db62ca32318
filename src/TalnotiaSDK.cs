/*
 * Turns game requests into JSON commands for the native SDK and routes native replies back to
 * listeners. Each request method fills a JsonData with a "cmd" key and its fields, wraps it in an
 * SDKCallBase subclass and hands it to onCallNativeFunction. Commands whose IsNeedWaitReturn is
 * true are first registered in cmdListTimer, one per cmd; a duplicate is refused with a
 * CmdRequesting dispatch. Native replies enter through onCallScriptFunction, are dispatched by cmd
 * and clear the matching pending entry, while Update fails entries left waiting 40 seconds.
 * InitSDK must run before any call reaches nativePlatform or the dispatcher.
 */
using System;
using System.Collections.Generic;
using LitJson;
using MiniPool;
using UnityEngine;

public class TalnotiaSDK : MonoSingleton<TalnotiaSDK>, IWIFICheck
{
    /// <summary>
    /// This and the next two properties pass straight through to nativePlatform, so they throw
    /// NullReferenceException until InitSDK has assigned it.
    /// </summary>
    public bool IsWxInstall
    {
        get
        {
            return nativePlatform.IsWxInstall;
        }
        set
        {
            nativePlatform.IsWxInstall = value;
        }
    }

    public string DeviceUUID
    {
        get
        {
            return nativePlatform.DeviceUUID;
        }
        set
        {
            nativePlatform.DeviceUUID = value;
        }
    }

    public string UniversalLink
    {
        get
        {
            return nativePlatform.UniversalLink;
        }
        set
        {
            nativePlatform.UniversalLink = value;
        }
    }

    /// <summary>
    /// Read by payBy on every call. The platform receives the getter only once, inside
    /// InitNativePlatform, so ResetUserGetter changes what payBy sees here but not the reference
    /// the platform holds.
    /// </summary>
    private IGetUserData userDataGetter;
    public INativePlatform nativePlatform;
    private ISDKMsgDispatcher sDKMsgDispatcher;

    /// <summary>
    /// The dispatcher and user getter are stored before InitNativePlatform runs, because that step
    /// passes both fields to nativePlatform.Init. Reversing the order would hand it nulls on a
    /// first call.
    /// </summary>
    public void InitSDK(IGetUserData userDataGetter,INativePlatform nativePlatform, ISDKMsgDispatcher sDKMsgDispatcher)
    {
        this.sDKMsgDispatcher = sDKMsgDispatcher;
        InitUserDataGetter(userDataGetter);
        InitNativePlatform(nativePlatform);
    }

    public void ResetUserGetter(IGetUserData userDataGetter)
    {
        InitUserDataGetter(userDataGetter);
    }

    private void InitUserDataGetter(IGetUserData userDataGetter)
    {
        this.userDataGetter = userDataGetter;
    }

    private void InitNativePlatform(INativePlatform nativePlatform)
    {
        this.nativePlatform = nativePlatform;
        this.nativePlatform.Init(this.userDataGetter,this.sDKMsgDispatcher);
    }

    /// <summary>
    /// Gives the singleton's GameObject a fixed name so it can be found by that name.
    /// </summary>
    protected override void Init()
    {
        gameObject.name = "TySDKListener";
    }

    /// <summary>
    /// Ages each pending command by the frame time. Once one reaches timerThreshold, it dispatches
    /// a synthetic failure under that command's failCmd and removes it from the list.
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < cmdListTimer.Count; i++)
        {
            SDKCallBase item = cmdListTimer[i];
            item.timer += Time.deltaTime;
            // Time.deltaTime follows Time.timeScale, so the 40-second limit is game time. At a
            // timeScale of 0.5, a request waits 80 real seconds before failing.
            if(item.timer >= timerThreshold)
            {
                if (!string.IsNullOrEmpty(item.failCmd))
                {
                    // The reply mimics a native one, with code 1 and the command's failCmd, so
                    // listeners treat a timeout like a reported failure.
                    string failMsg = "{\"cmd\":\"" + item.failCmd + "\"," + "\"code\":1,\"responseMsg\":\"请求超时\"}";
                    JsonData jsonData = JsonMapper.ToObject(failMsg);
                    sDKMsgDispatcher.Dispatch(item.failCmd, jsonData);
                    // Removing the entry here stops the same command from timing out again on
                    // later frames.
                    SDKCallBack(item.failCmd);
                    // The parsed reply goes back to the pool right after dispatch, so listeners
                    // must not keep the JsonData past their handler.
                    JsonDataPool.Instance.Push(jsonData);
                }
                else
                {
                    // Reached only for a waiting command whose failCmd is null or empty. No
                    // timeout reply can be built for it, so an error is logged instead.
                    Debug.LogError("cmdCallBackDic do not contain keys:" + cmdListTimer[i].cmd);
                }
            }
        }
    }

    /// <summary>
    /// Holds commands awaiting a native reply, at most one per cmd string because RequestSDK
    /// refuses duplicates. It is public, so outside code can read or alter it directly.
    /// </summary>
    public List<SDKCallBase> cmdListTimer = new List<SDKCallBase>();

    private float timerThreshold = 40f;
    /// <summary>
    /// Registers a waiting command unless another with the same cmd is already pending, and returns
    /// true when it was added. For example, a second survey sent before the first reply finds
    /// "survey" listed and returns false.
    /// </summary>
    public bool RequestSDK(SDKCallBase sDKCallBase)
    {
        ///发送前验证是否已经存在
        for (int i = 0; i < cmdListTimer.Count; i++)
        {
            if (cmdListTimer[i].cmd == sDKCallBase.cmd)
                return false;
        }
        cmdListTimer.Add(sDKCallBase);
        return true;
    }

    /// <summary>
    /// Removes the first pending command whose failCmd or successCmd equals callBack. Only one
    /// entry is removed per call, and a cmd that matches none leaves the list unchanged.
    /// </summary>
    public void SDKCallBack(string callBack)
    {
        for (int i = 0; i < cmdListTimer.Count; i++)
        {
            SDKCallBase cmdCallInfo = cmdListTimer[i];
            if (callBack == cmdCallInfo.failCmd || callBack == cmdCallInfo.successCmd)
            {
                cmdListTimer.Remove(cmdListTimer[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Entry point for JSON replies from the native side, also reused by payBy for locally built
    /// failures. The string must parse and carry a "cmd" key, which names both the dispatched
    /// message and the reply matched against pending commands.
    /// </summary>
    public void onCallScriptFunction(string strJsonData)
    {
        Debug.Log("onCallScriptFunction====="+ strJsonData);
        JsonData jsonData = JsonMapper.ToObject(strJsonData);
        // Dispatch runs before SDKCallBack, so during a listener's handler the replied command is
        // still pending. A repeat request with the same cmd made from inside that handler is
        // refused.
        sDKMsgDispatcher.Dispatch(jsonData["cmd"].ToString(), jsonData);
        SDKCallBack(jsonData["cmd"].ToString());
        // Returned to the pool last, after both the dispatch and the pending-list cleanup have
        // read the cmd.
        JsonDataPool.Instance.Push(jsonData);
    }

    public void ChangeSvr(string svr)
    {
        nativePlatform.ChangeSvr(svr);
    }

    /// <summary>
    /// Every request method funnels through here. A waiting command is sent only after RequestSDK
    /// accepts it; a refused duplicate is not sent, and CmdRequesting is dispatched, which
    /// SDKMediator shows as a short loading tip. Commands that do not wait skip the list and never
    /// time out.
    /// </summary>
    private void onCallNativeFunction(SDKCallBase sDKCallBase)
    {
        if (sDKCallBase.IsNeedWaitReturn)
        {
            if (RequestSDK(sDKCallBase))
            {
                nativePlatform.onCallNativeFunction(sDKCallBase);
            }
            else
            {
                sDKMsgDispatcher.Dispatch("CmdRequesting", null);
            }
        }
        else
        {
            nativePlatform.onCallNativeFunction(sDKCallBase);
        }
    }

    /// <summary>
    /// extend defaults to null and is passed on as is.
    /// </summary>
    public void BIReport(string eventId, List<string> extend = null)
    {
        nativePlatform.BIReport(eventId, extend);
    }

    /// <summary>
    /// NONE matches none of the branches in GetSmsCodeByMobile, so that request is sent without a
    /// smsCodeType field.
    /// </summary>
    public enum SmsCodeType
    {
        NONE, REGIST, PWD_RESET, LOGIN, BIND
    };

    /// <summary>Analytics events reported by name through BIReport.</summary>
    public enum TalnotiaSDKBI
    {
        UIComeBack,
        UI_CBDayLogin,
    }

    /** 微信分享处理 */

    public void WechatSharePic(string path, string scene, string title, string desc, string content)
    {
        // A null or empty path ends the call silently: nothing is sent, and no reply or failure is
        // dispatched.
        if (path == null || "".Equals(path))
            return;
        JsonData _params = JsonData.New();
        _params["cmd"] = "share";
        _params["shareType"] = "wxPic";
        _params["type"] = "wechat";
        _params["title"] = title;
        _params["desc"] = desc;
        _params["content"] = content;
        _params["path"] = path;
        _params["scene"] = scene;
        // WechatShareCmd does not wait for a reply, so shares are never refused as duplicates and
        // never time out.
        onCallNativeFunction(new WechatShareCmd(_params, sDKMsgDispatcher));
    }

    public void WechatShareUrl(string url, string scene, string title, string desc, string content, string picResPath = "")
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "share";
        _params["shareType"] = "wxUrl";
        _params["type"] = "wechat";
        _params["title"] = title;
        _params["desc"] = desc;
        _params["content"] = content;
        _params["url"] = url;
        _params["picResPath"] = picResPath;
        // picRes is always sent as "0", while picResPath defaults to an empty string.
        _params["picRes"] = "0";
        _params["scene"] = scene;
        onCallNativeFunction(new WechatShareCmd(_params, sDKMsgDispatcher));
    }

    /// <summary>
    /// 发起充值
    /// </summary>
    /// <param name="proPrice"></param>
    /// <param name="proCount"></param>
    /// <param name="proId"></param>
    /// <param name="proName"></param>
    /// <param name="userId"></param>
    /// <param name="gameId"></param>
    /// <param name="wxAppId"></param>
    /// <param name="h5AppId"></param>
    public void payBy(string proPrice, string proCount, string proId, string proName, string userId = "", string gameId = "", string wxAppId = "", string h5AppId = "")
    {
        // userDataGetter and its surveyInfoData must be non-null here, because allow_charge and
        // the limits below come from this snapshot.
        UserData userData = userDataGetter.GetUserData();
        // A null or empty userId or gameId argument is replaced by the value from UserData,
        // converted with ToString.
        if (string.IsNullOrEmpty(userId))
        {
            userId = userData.userId.ToString();
        }
        if (string.IsNullOrEmpty(gameId))
        {
            gameId = userData.gameId.ToString();
        }
        // When charging is not allowed, no request reaches the platform. Instead, a
        // native_pay_failed reply carrying charge_limited_code is dispatched.
        if (userData.surveyInfoData.allow_charge)
        {
            float num = 0;
            // A price that does not parse as a float skips all three limit checks and goes
            // straight to pay.
            if (float.TryParse(proPrice, out num))
            {
                long single_charge = userData.surveyInfoData.pay_limit;
                long month_charge = userData.surveyInfoData.month_pay_limit;
                long remain_charge = userData.surveyInfoData.remaining_charge;
                JsonData jsonData = new JsonData();
                jsonData["cmd"] = "native_pay_failed";
                jsonData["code"] = userData.surveyInfoData.charge_limited_code;
                // Limits are divided by 100 before being compared with the price. The checks run
                // single, monthly, then remaining, and the first hit wins. For example, a
                // pay_limit of 5000 gives 50.0, so a proPrice of "68" fails the single-payment
                // check even when the other limits allow it.
                if (single_charge / 100f < num)
                {
                    jsonData["responseMsg"] = "充值金额超过单笔充值限额";
                    // The failure is serialized and routed through onCallScriptFunction, so
                    // listeners receive it as a native reply and any pending command matching
                    // native_pay_failed is cleared too.
                    onCallScriptFunction(JsonMapper.ToJson(jsonData));
                    return;
                }
                else if (month_charge / 100f < num)
                {
                    jsonData["responseMsg"] = "单笔月限额超出";
                    onCallScriptFunction(JsonMapper.ToJson(jsonData));
                    return;
                }
                else if (remain_charge / 100f < num)
                {
                    jsonData["responseMsg"] = "充值超额";
                    onCallScriptFunction(JsonMapper.ToJson(jsonData));
                    return;
                }
            }

            //如果满足充值条件，则发起充值，
            pay(proPrice, proCount, proId, proName, userId, gameId, "wxh5", wxAppId, h5AppId);
        }
        else
        {
            JsonData jsonData = new JsonData();
            jsonData["cmd"] = "native_pay_failed";
            jsonData["code"] = userData.surveyInfoData.charge_limited_code;
            jsonData["responseMsg"] = "充值限制";
            onCallScriptFunction(JsonMapper.ToJson(jsonData));
        }
    }

    /// <summary>
    /// Builds the pay command from fields that are already resolved. Its only caller is payBy,
    /// after the limit checks.
    /// </summary>
    private void pay(string proPrice, string proCount, string proId, string proName, string userId, string gameId,
        string payType, string wxAppId, string h5AppId)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "pay";
        _params["proPrice"] = proPrice ;
        _params["proCount"] = proCount ;
        _params["proId"] = proId ;
        _params["proName"] = proName ;
        _params["userId"] = userId ;
        _params["gameId"] = gameId ;
        _params["payType"] = payType ;
        _params["wxAppId"] = wxAppId ;
        _params["h5AppId"] = h5AppId ;
        onCallNativeFunction(new PayCmd(_params, sDKMsgDispatcher));
    }

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="proPrice"></param>
    /// <param name="proCount"></param>
    /// <param name="proId"></param>
    /// <param name="proName"></param>
    /// <param name="userId"></param>
    /// <param name="gameId"></param>
    public void consume(string proPrice, string proCount, string proId, string proName, 
        string userId, string gameId)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "consume";
        _params["proPrice"] = proPrice ;
        _params["proCount"] = proCount ;
        _params["proId"] = proId ;
        _params["proName"] = proName ;
        _params["userId"] = userId ;
        _params["gameId"] = gameId ;
        // consume sends an empty payType and, unlike payBy, makes no allow_charge or limit checks.
        _params["payType"] = "" ;

        onCallNativeFunction(new ConsumeCmd(_params, sDKMsgDispatcher));
    }

    public void loginByWechat()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "loginByType";
        _params["loginType"] = "wechat";
        // isOpenSurvey mirrors GameLocalResConfig.surveySwtich as "1" or "0". loginByAppleId is
        // the only login request here that omits it.
        _params["isOpenSurvey"] = GameLocalResConfig.surveySwtich ? "1" : "0";
        onCallNativeFunction(new LoginByTypeCmd(_params, sDKMsgDispatcher));
    }

    public void loginByAppleId()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "loginByType";
        _params["loginType"] = "apple";
        onCallNativeFunction(new LoginByTypeCmd(_params, sDKMsgDispatcher));
    }

    public void loginByGuest()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "loginByType";
        _params["loginType"] = "tyGuest";
        _params["isOpenSurvey"] = GameLocalResConfig.surveySwtich ? "1" : "0";
        onCallNativeFunction(new LoginByTypeCmd(_params, sDKMsgDispatcher));
    }

    public void logout()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "logout";
        onCallNativeFunction(new LogoutCmd(_params, sDKMsgDispatcher));
    }

    //获取推送信息
    public void GetDeepLinkUrl()
    {
        nativePlatform.GetDeepLinkUrl();
    }
    
    /// <summary>
    /// Maps the enum to the lowercase strings the request carries; for example, PWD_RESET becomes
    /// "pwd_reset".
    /// </summary>
    public void GetSmsCodeByMobile(string mobileNumber, SmsCodeType smsCodeType)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "getSms";
        _params["mobile"] = mobileNumber;
        if (smsCodeType == SmsCodeType.BIND)
        {
            _params["smsCodeType"] = "bind";
        }
        else if (smsCodeType == SmsCodeType.REGIST)
        {
            _params["smsCodeType"] = "regist";
        }
        else if (smsCodeType == SmsCodeType.PWD_RESET)
        {
            _params["smsCodeType"] = "pwd_reset";
        }
        else if (smsCodeType == SmsCodeType.LOGIN)
        {
            _params["smsCodeType"] = "login";
        }

        onCallNativeFunction(new GetSmsCmd(_params, sDKMsgDispatcher));
    }
    public void MobileLogin(string mobileNumber, string smsCode)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "mobileLogin";
        _params["mobile"] = mobileNumber;
        _params["smsCode"] = smsCode;
        _params["mobileLoginType"] = "loginBySms";
        _params["isOpenSurvey"] = GameLocalResConfig.surveySwtich ? "1" : "0";

        onCallNativeFunction(new MobileLoginCmd(_params, sDKMsgDispatcher));
    }

    public void BindMobile(string mobileNumber, string smsCode, string uid)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "bindAccount";
        _params["mobileNum"] = mobileNumber;
        _params["smsCode"] = smsCode;
        _params["userId"] = uid;

        onCallNativeFunction(new BindAccountCmd(_params, sDKMsgDispatcher));
    }

    /// <summary>
    /// SurveyCmd waits for a reply. A second survey sent before native_survey_success or
    /// native_survey_failed arrives is refused with CmdRequesting, and one left unanswered for 40
    /// seconds fails by timeout.
    /// </summary>
    public void survey(string id, string name)
    {
        Debug.LogFormat("sdk survey:id:{0},name:{1}", id, name);
        JsonData _params = JsonData.New();
        _params["cmd"] = "survey";
        _params["id"] = id;
        _params["name"] = name;
        onCallNativeFunction(new SurveyCmd(_params, sDKMsgDispatcher));
    }

    public void resurvey(string id, string name, string oldid, string oldname)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "resurvey";
        _params["id"] = id;
        _params["name"] = name;
        _params["old_id"] = oldid;
        _params["old_name"] = oldname;
        // ResurveyCmd does not wait, so a resurvey is always sent, even while a survey is pending.
        onCallNativeFunction(new ResurveyCmd(_params, sDKMsgDispatcher));
    }

    public void getLoginSurveyInfo()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "loginGetSurveyInfo";
        onCallNativeFunction(new LoginGetSurveyInfoCmd(_params, sDKMsgDispatcher));
    }

    public void refreshSurveyInfo()
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "refreshSurveyInfo";
        onCallNativeFunction(new RefreshSurveyInfoCmd(_params, sDKMsgDispatcher));
    }

    /// <summary>
    /// 首次完成绑定调用
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="token"></param>
    public void setSurvey(string uid, string token)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "setSurvey";
        _params["userId"] = uid;
        _params["token"] = token;
        onCallNativeFunction(new SetSurveyCmd(_params, sDKMsgDispatcher));
    }

    public void UpgradeNotifyUserId(string uid)
    {
        JsonData _params = JsonData.New();
        _params["cmd"] = "upgradeNotifyUserId";
        _params["userId"] = uid;
        onCallNativeFunction(new UpgradeNotifyUserIdCmd(_params, sDKMsgDispatcher));
    }

    /// <summary>
    /// 获取顶部工具栏height
    /// </summary>
    /// <returns></returns>
    public int GetNotchHeight()
    {
        return nativePlatform.GetNotchHeight();
    }

    public bool IsNotchScreen()
    {
        return nativePlatform.IsNotchScreen();
    }

    //检查是否已经获取检查所需要的所有权限  
    public PermissionState IsOwnRequiredPermissions()
    {
        return nativePlatform.IsOwnRequiredPermissions();
    }

    //单独检查获取音频权限是否获取
    public CheckState CheckAudioPermission()
    {
        return nativePlatform.CheckAudioPermission();
    }

    //单独请求麦克风权限
    public void RequestRecordPermission()
    {
        nativePlatform.RequestRecordPermission();
    }

    //只请求未获取到的权限
    public void RequestPermissons()
    {
        nativePlatform.RequestPermissons();
    }

    //请求系统设置
    public void RequestToSystemSeting()
    {
        nativePlatform.RequestToSystemSeting();
    }

    public void NativeCallPermissionRejectAnyTime()
    { 
        sDKMsgDispatcher.Dispatch("PermissionRejectAnyTime", null);
    }

    public void NativeCallAudioPermission(string returnState)
    {
        // Enum.Parse needs returnState to be a case-sensitive CheckState name or a numeric value.
        // Anything else throws ArgumentException before anything is dispatched.
        CheckState result = (CheckState)Enum.Parse(typeof(CheckState), returnState);
        // Listeners must subscribe to this cmd string exactly as it is spelled here.
        sDKMsgDispatcher.Dispatch("ReqeustAudioFinish", result);
    }

    public string GetCPUName()
    {
        return nativePlatform.GetCPUName();
    }

    public string GetIMEIName()
    {
        return nativePlatform.GetIMEIName();
    }

    public void NativeCallNotifyHasNewSchemeParam()
    {
        GetGroupIdFromSchemeParam();
    }

    public bool IsExcuteGroupIdFromSchemeParam()
    {
        return nativePlatform.IsExcuteGroupIdFromSchemeParam();
    }

    public string GetGroupIdFromSchemeParam()
    {
        return nativePlatform.GetGroupIdFromSchemeParam();
    }

    public string GetftIdFromSchemeParam()
    {
        return nativePlatform.GetftIdFromSchemeParam();
    }

    public string GetApplyUidFromSchemeParam()
    {
        return nativePlatform.GetApplyUidFromSchemeParam();
    }

    public string GetInstanceScheme()
    {
        return nativePlatform.GetInstanceScheme();
    }

    public void ClearParamFromScheme()
    {
        nativePlatform.ClearParamFromScheme();
    }

    public string ObtainWifiInfo()
    {
        return nativePlatform.ObtainWifiInfo();
    }

    public void OnLoginSuccess()
    {
        nativePlatform.OnLoginSuccess();
    }
}

/// <summary>
/// Snapshot returned by IGetUserData. payBy reads userId and gameId as fallbacks and surveyInfoData
/// for its charge limits.
/// </summary>
public class UserData
{
    public int userId;
    public int gameId;
    public SurveyInfoData surveyInfoData;
}

/// <summary>
/// Holds limits and charge state parsed from JSON. pay_limit, month_pay_limit and remaining_charge
/// default to long.MaxValue, which payBy divides by 100 to about 9.2e16, so a missing limit never
/// blocks a payment. allow_charge defaults to false, which makes payBy refuse every payment.
/// </summary>
public class SurveyInfoData
{
    public string user_id;//用户uid
    public string citizen_id;//公民身份证号
    public bool verified = true;        //是否实名认证通过
    public bool is_adult;//是否成年
    public int online_time;//合法在线时长
    public bool is_holiday;//当前时间是否为节假日
    public bool is_limited;//是否触发防沉迷
    public long limit_time;//此次防沉迷强制时段的结束时间（秒）
    public long remaining_time;//剩余合法的时长
    public long pay_limit = long.MaxValue;//充值金额上限
    public long month_pay_limit = long.MaxValue;//充值月金额上限
    public long day_amount;//单日已充值金额(元)
    public long month_amount;//单月已充值金额(元)
    public bool allow_charge;//能否充值
    public long remaining_charge = long.MaxValue;//剩余充值金额
    public int login_limited_code;//登陆不通过时的错误码
    public int charge_limited_code;//充值不通过时的错误码
    public bool channel_limit;
    public bool ignore;

    public SurveyInfoData()
    { }

    /// <summary>
    /// Each field is overwritten only when its lookup is non-null, so absent keys keep the defaults
    /// above.
    /// </summary>
    public SurveyInfoData(JsonData survey_info)
    {
        if (survey_info["user_id"] != null) user_id = survey_info["user_id"].ToString();
        if (survey_info["verified"] != null) verified = survey_info["verified"].ToBool();
        if (survey_info["citizen_id"] != null) citizen_id = survey_info["citizen_id"].ToString();
        if (survey_info["is_adult"] != null) is_adult = survey_info["is_adult"].ToBool();
        if (survey_info["online_time"] != null) online_time = survey_info["online_time"].ToInt32();
        if (survey_info["is_holiday"] != null) is_holiday = survey_info["is_holiday"].ToBool();
        if (survey_info["is_limited"] != null) is_limited = survey_info["is_limited"].ToBool();
        if (survey_info["limit_time"] != null) limit_time = survey_info["limit_time"].ToLong();
        if (survey_info["remaining_time"] != null) remaining_time = survey_info["remaining_time"].ToLong();
        if (survey_info["pay_limit"] != null) pay_limit = survey_info["pay_limit"].ToLong();
        if (survey_info["month_pay_limit"] != null) month_pay_limit = survey_info["month_pay_limit"].ToLong();
        if (survey_info["day_amount"] != null) day_amount = survey_info["day_amount"].ToLong();
        if (survey_info["month_amount"] != null) month_amount = survey_info["month_amount"].ToLong();
        if (survey_info["allow_charge"] != null) allow_charge = survey_info["allow_charge"].ToBool();
        if (survey_info["remaining_charge"] != null) remaining_charge = survey_info["remaining_charge"].ToLong();
        if (survey_info["login_limited_code"] != null) login_limited_code = survey_info["login_limited_code"].ToInt32();
        if (survey_info["charge_limited_code"] != null) charge_limited_code = survey_info["charge_limited_code"].ToInt32();
        if (survey_info["channel_limit"] != null) channel_limit = survey_info["channel_limit"].ToBool();
        if (survey_info["ignore"] != null) ignore = survey_info["ignore"].ToBool();
    }


    /// <summary>
    /// Serializes the fields to a JSON string, keyed by their field names.
    /// </summary>
    public string toJsonStr()
    {
        JsonData data = new JsonData();
        data["user_id"] = user_id;
        data["verified"] = verified;
        data["citizen_id"] = citizen_id;
        data["is_adult"] = is_adult;
        data["online_time"] = online_time;
        data["is_holiday"] = is_holiday;
        data["is_limited"] = is_limited;
        data["limit_time"] = limit_time;
        data["remaining_time"] = remaining_time;
        data["pay_limit"] = pay_limit;
        data["month_pay_limit"] = month_pay_limit;
        data["day_amount"] = day_amount;
        data["month_amount"] = month_amount;
        data["remaining_charge"] = remaining_charge;
        data["login_limited_code"] = login_limited_code;
        data["channel_limit"] = channel_limit;
        data["ignore"] = ignore;
        data["charge_limited_code"] = charge_limited_code;
        return JsonMapper.ToJson(data);
    }
}

public class SurveyFailInfo
{
    public int code;
    public string errorDesc;
}

public class DeviceInfo
{
    public string DeviceId;//设备ID
    public string DeviceNetwork;       //设备网络状态
    public string DeviceSIM;        //设备SIM卡
    public string DeviceModel;      //设备型号
    public string DeviceBrand;      //设备系统
    public string BILogId;          // 设备昵称 
}
