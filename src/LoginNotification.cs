/*
 * Holds the string names used around login: outcome notices, button clicks, iOS login-button
 * visibility, token and guest login, survey requests and the socket connect step. A second class
 * holds the codes for each login method. Each constant is compared by its exact text.
 */
using UnityEngine;
/// <summary>
/// LoginMsg发送消息名字
/// </summary>
public static class LoginNotification
{
    #region LoginMsg

    public const string LoginSuc = "LoginSuc";  //登录成功
    public const string LoginSerSuc = "LoginSerSuc";
    public const string LoginSerFail = "LoginSerFail"; //登录服务器失败
    public const string LoginTimeOut = "LoginTimeOut"; //登录服务器超时
    public const string LoginClick = "LoginClick"; //点击游客按钮
    public const string WeiXinBtnClick = "WeiXinBtnClick"; //点击微信按钮
    public const string EnterHall = "EnterHall";  //进入大厅
    public const string PermissionRejectAnyTime = "PermissionRejectAnyTime"; //权限拒绝
    public const string IOSHideWxLoginBtn = "IOSHideWxLoginBtn";

    public const string IOSShowWxLoginBtn = "IOSShowWxLoginBtn";

    public const string IOSShowAppleLoginBtn = "IOSShowAppleLoginBtn";

    public const string LoginByLocalToken = "LoginByLocalToken";
    public const string LoginNewGuest = "LoginNewGuest";

    /// <summary>
    /// RequestSurveySuccess and RequestSurveyFailed are the two outcome names of the survey
    /// request.
    /// </summary>
    public const string RequestSurveySuccess = "RequestSurveySuccess";
    public const string RequestSurveyFailed = "RequestSurveyFailed";

    public const string SurveyInfoUpdate = "SurveyInfoUpdate";

    public const string StartToCheckSurvey = "StartToCheckSurvey";

    public const string GoOnSocketConnect = "GoOnSocketConnect";

    #endregion LoginMsg
}

/// <summary>
/// Login method codes whose values differ from their member names, such as Guest, a lowercase
/// weixin and Token, so the value is what has to be matched.
/// </summary>
public static class LoginCommandType
{
    /// <summary>
    /// 游客登录
    /// </summary>
    public const string GuestLogin = "Guest";

    public const string WeiXinLogin = "weixin";
    public const string NewUserLogin = "NewUser";
    public const string LoginByToken = "Token";

    public const string LoginByAppleId = "AppleId";

    /// <summary>
    /// 手机登录
    /// </summary>
    public const string MobileLogin = "MobileLogin";
}
