/*
 * Applies a survey-info update from native code. The responseMsg string is parsed into a
 * SurveyInfoData and the loading tip is closed. The result then decides between a login-limit
 * message and a socket reconnect. In either case the data is stored on AccountData when present,
 * SurveyInfoUpdate is sent, and the parsed JsonData goes back to JsonDataPool at the end. Nothing
 * happens when AccountProxy is not registered or the body has no responseMsg.
 */
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;


using PureMVC.Interfaces;
using MiniPool;


public class native_survey_info_update : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        JsonData body = notification.Body as JsonData;
        AccountProxy vistorlogProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        // Checked before any parsing, so with no registered proxy the update is dropped unparsed.
        if (vistorlogProxy == null)
        {
            return;
        }
        if (body["responseMsg"] != null)
        {
            var reBody = JsonMapper.ToObject(body["responseMsg"].ToString());
            SurveyInfoData surveyInfo = new SurveyInfoData(reBody);
            // The loading tip is closed before any dialog opens and also in the branch with no
            // limit.
            UIManager.DestroyUI("UITipsLoadingPanel", true);
            if (surveyInfo.is_limited)
            {
                string msg = "[登录限制]";

                // On the login scene, 30003 opens the survey panel in place. On any other scene
                // the player is told to log in again, and the tip's confirm button sends QuitGame.
                if (surveyInfo.login_limited_code == 30003)  // 强制实名
                {
                    if(SceneMgr.Instance.CurrentSceneName == SceneName.Login)
                    {
                        ApplicationFacade.Instance.CreateUIHandle("UISurveyAwardPanel", null, UIManager.UIOpenAction.DestorySameLayer);
                    }
                    else {
                        msg += "请重新登录并实名认证";
                        ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
                        {
                            text = msg,
                                yesCallBack = () => {
                                    SendNotification("QuitGame");
                                }
                        }, UIManager.UIOpenAction.DestorySameLayer);
                    }
                }
                else
                {
                    // 30004, 30005 and 31000 each add their own reason text to the prefix, and any
                    // other code shows the bare prefix.
                    if (surveyInfo.login_limited_code == 30004)
                    {
                        msg += "未成年禁止在22-8点游戏";
                    }
                    else if (surveyInfo.login_limited_code == 30005)
                    {
                        msg += "超过平常日在线时间限制";
                    }
                    else if (surveyInfo.login_limited_code == 31000)
                    {
                        msg += "游客禁止在22 - 8点游戏";
                    }

                    // Every limit other than 30003 ends in a tip whose confirm button sends
                    // QuitGame.
                    ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
                    {
                        text = msg,
                            yesCallBack = () => {
                                SendNotification("QuitGame");
                            }
                    }, UIManager.UIOpenAction.DestorySameLayer);
                }
            }
            else
            {
                // With no limit, a connection opens only when none is up or in progress and an
                // endpoint is known, so a repeated update does not start a second connect.
                if (!ReconnectHelper.Instance.IsConnectSuccess && !SocketGate.Instance.IsConnecting && ReconnectHelper.Instance.endPointData != null)
                {
                    SocketGate.Instance.Connect(ReconnectHelper.Instance.endPointData.ip, ReconnectHelper.Instance.endPointData.port);
                }
            }

            AccountData accountdata = vistorlogProxy.Data as AccountData;
            if (accountdata != null)
            {
                // Stored even when limited, so SurveyInfoUpdate listeners see the latest limit
                // state.
                accountdata.surveyData = surveyInfo;
                SendNotification("SurveyInfoUpdate");
            }
            else
            {
                Debug.Log("accountData == null");
            }

            // Returned to the pool last, after every read of reBody.
            JsonDataPool.Instance.Push(reBody);
        }
    }
}
