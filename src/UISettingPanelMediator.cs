/*
 * Connects the settings panel to the rest of the game. The constructor assigns or adds a handler
 * on each of the panel's Action fields, and OnRegister restores the saved toggle flags from
 * PlayerPrefs. HandleNotification reacts to two framework notifications. Toggle changes are stored
 * as "True"/"False" strings, copied into the sound manager's flags and applied as mute or unmute.
 * The rule and feedback buttons destroy the panel before creating their own panel, and the mobile
 * line is refreshed from the account proxy both on show and after a binding succeeds.
 */
using DG.Tweening;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using Talnotia.GFrame;
using UnityEngine;

public class UISettingPanelMediator : Mediator
{

    public static string UISettingMediatorName = "UISettingMediatorName";

    // 构造时绑定界面回调：
    #region

    public UISettingPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Rule and feedback replace any earlier handler with =, while the fields below add theirs
        // with +=.
        GetUISettingPanel.OnBtnRuleCall = () => {
            // The panel is destroyed first, with true as the second argument, and only then is the
            // help panel created.
            UIManager.DestroyUI(UISettingPanel.Name,true);
            ApplicationFacade.Instance.CreateUIHandle("UIHelpPanel");
        };
        GetUISettingPanel.OnBtnFeedbackCall = () => {
            UIManager.DestroyUI(UISettingPanel.Name, true);
            ApplicationFacade.Instance.CreateUIHandle("UIFeedbackPanel");
        };

        GetUISettingPanel.OnBtnMusicClickCall += (bool isOn)=> {
            // bool.ToString stores "True" or "False", the form bool.Parse reads back in
            // OnRegister.
            PlayerPrefs.SetString("isOpenMusic", isOn.ToString());
            MonoSingleton<SoundManager>.Instance.isOpenMusic = isOn;

            if (isOn)
            {
                MonoSingleton<SoundManager>.Instance.UnMuteMusic();
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.MuteMusic();
            }
        };
        GetUISettingPanel.OnBtnSoundClickCall += (bool isOn) => {
            PlayerPrefs.SetString("isOpenSound", isOn.ToString());
            MonoSingleton<SoundManager>.Instance.isOpenSound = isOn;

            if (isOn)
            {
                MonoSingleton<SoundManager>.Instance.UnMuteSound();
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.MuteSound();
            }
        };

        GetUISettingPanel.OnBtnCloseClickCallBack += () =>
        {
            UIManager.DestroyUI(UISettingPanel.Name);
        };


        // On every show, redraws the toggles from the panel's flags and refreshes the mobile line.
        GetUISettingPanel.OnShowCall += () =>
        {
            GetUISettingPanel.InitSetting();
            UpdateMobileNumInfo();
        };

        GetUISettingPanel.OnBtnPrivacyClickCall += () =>
        {
            // Opens a fixed external policy page through Application.OpenURL; the agreement button
            // below does the same with a second page.
            Application.OpenURL("https://docs.example/agreement/Privacy_Policy.html");
        };
        GetUISettingPanel.OnBtnUserAgreementClickCall += () =>
        {
            Application.OpenURL("https://docs.example/agreement/Terms_of_Service.html");
        };
        GetUISettingPanel.OnBtnUserLogoutClickCall += () =>
        {
            // Logout is only requested through a notification; the panel is not closed here.
            SendNotification(AccountProxy.ClientApiType.getUserLogoutSgin.RequestName());
        };
    }
    #endregion

    // 获取 UI 界面类：
    protected UISettingPanel GetUISettingPanel =>
           ViewComponent as UISettingPanel;

    // 重写注册方法，读取音乐音效设置：
    #region
    public override void OnRegister()
    {
        // Runs after the constructor has wired the callbacks. The restored flags are drawn only
        // later, when OnShowCall triggers InitSetting.
        base.OnRegister();

        // A missing key keeps the panel's default of true. A stored value that bool.Parse cannot
        // read throws FormatException.
        if (PlayerPrefs.HasKey("isOpenMusic"))
        {
            string isOpenBGMusicStr = PlayerPrefs.GetString("isOpenMusic");
            GetUISettingPanel.isOpenMusic = bool.Parse(isOpenBGMusicStr);
        }
        if (PlayerPrefs.HasKey("isOpenSound"))
        {
            string EffSoundStr = PlayerPrefs.GetString("isOpenSound");
            GetUISettingPanel.isOpenSound = bool.Parse(EffSoundStr);
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    #endregion

    // 列举系统通知：
    #region
    public override string[] ListNotificationInterests()
    {
        // Only these two names are delivered to HandleNotification.
        List<string> listString = new List<string>();
        listString.Add(MagicTableProxy.TableNotification.EndTableGame);
        listString.Add(AccountProxy.NotifyType.natveBindAccountSuccess);
        return listString.ToArray();
    }

    /// <summary>
    /// 接受消息处理
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            // When a table game ends, the panel is destroyed with the same true flag that the rule
            // and feedback buttons pass.
            case MagicTableProxy.TableNotification.EndTableGame:
                {
                    //局结束之后关闭设置界面  
                    UIManager.DestroyUI(UISettingPanel.Name,true);
                    break;
                }
            case AccountProxy.NotifyType.natveBindAccountSuccess:
                {
                    UpdateMobileNumInfo();
                    break;
                }
        }
    }

    void UpdateMobileNumInfo()
    {
        // If the account proxy is not registered, nothing changes. The mobile label is shown only
        // when IsBindMobile is set; the number text is written either way.
        var accountProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accountProxy != null)
        {
            var accountD = accountProxy.GetData;
            GetUISettingPanel.mobileObj.gameObject.SetActive(accountD.IsBindMobile);
            GetUISettingPanel.mobileObj.Text = "绑定手机：";
            GetUISettingPanel.mobileNumText.Text = accountD.bindMobileNumber;
        }
    }

    #endregion
}
