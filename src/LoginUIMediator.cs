/*
 * Connects LoginUI to the rest of the game through PureMVC. The constructor subscribes to the
 * view's click actions. Each click is refused with a toast while the agreement tick is not shown.
 * Otherwise it stops the countdown and sends LoginCommand with a login type string as the
 * notification type; Guest and weixin go through a device permission check first. The mediator
 * also decides how loading ends. If the CDN load has already finished when the view shows,
 * LoadingDestroy is sent at once. If not, the countdown runs and whichever of CDNLoadResComplete
 * or the timeout comes first sends it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


    public class LoginUIMediator : Mediator
    {
        public static string NAME = "LoginUIMediator";
        private RoleProxy roleProxy;

        public LoginUIMediator(string mediatorName, object viewComponent = null)
            : base(mediatorName, viewComponent)
        {
            // GetLoginUI reads ViewComponent, which the base constructor has just set. With a null
            // view it returns null and this first subscription throws.
            GetLoginUI.GuestBtnClick += () =>
            {
                if (!GetLoginUI.IsToggleSelect)
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "请勾选同意下方的用户协议和隐私政策，即可进入游戏哦 ~", UIManager.UIOpenAction.DestorySameLayer);
                }
                else
                {
                    GetLoginUI.StopCountDownLoadCDN();
                    // The login notification is sent only from the permission check's callback, so
                    // nothing is sent unless that callback runs.
                    MonoSingleton<DeviceInfoManager>.Instance.CheckReqPermissions(() =>
                    {
                        SendNotification("LoginCommand", null, "Guest");

                    });
                
                }
            };

            GetLoginUI.AppleIdBtnClick += () =>
            {
                if (!GetLoginUI.IsToggleSelect)
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "请勾选同意下方的用户协议和隐私政策，即可进入游戏哦 ~", UIManager.UIOpenAction.DestorySameLayer);
                }
                else
                {
                    // Apple login stops the countdown and sends at once, without the permission
                    // check used by the guest and weixin buttons.
                    GetLoginUI.StopCountDownLoadCDN();
                    SendNotification("LoginCommand", null, "AppleId");
                }
             
            };





            GetLoginUI.WeixinBtnClick += () =>
            {
                if (!GetLoginUI.IsToggleSelect)
                {
                    ApplicationFacade.Instance.CreateUIHandle("UIToastPanel", "请勾选同意下方的用户协议和隐私政策，即可进入游戏哦 ~", UIManager.UIOpenAction.DestorySameLayer);
                }
                else
                {
                    GetLoginUI.StopCountDownLoadCDN();

                    MonoSingleton<DeviceInfoManager>.Instance.CheckReqPermissions(() =>
                    {
                        SendNotification("LoginCommand", null, "weixin");

                    });
               
                }
            };

            // OnShowCall is assigned rather than added, replacing any earlier handler on the view.
            GetLoginUI.OnShowCall = () =>
            {
                if (!MonoSingleton<CdnDownLoadManager>.Instance.IsLoadComplete())
                {

                    GetLoginUI.StartCountDownLoadCDN();

                }
                else
                {
                    SendNotification("LoadingDestroy");
                }

            };

            // The timeout path clears loading even though the CDN load has not reported
            // completion.
            GetLoginUI.OnOverTimerCallback = () =>
            {
                SendNotification("LoadingDestroy");
            };
        }

        /// <summary>
        /// Alternates between two share links by the parity of index: index 0 picks url2222, 1
        /// picks url, 2 picks url2222 again. index grows by one on every call.
        /// </summary>
        protected void TestSchemeUrl()
        {

            string url = "https://test.example/Test/trygetparam.html?groupid=203520";
            string url2222 = "https://test.example/Test/trygetparm2233.html?groupid=203529";
            string realUrl = (index % 2 == 0) ? url2222 : url;
            MonoSingleton<TalnotiaSDK>.Instance.WechatShareUrl(realUrl, "1", "测试", "测试", "点击可以测试", "");

            index++;
        }

        private int index;

        protected LoginUI GetLoginUI
        {
            get
            {
                return (ViewComponent as LoginUI);
            }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The Apple button is shown here when appleVer is 13 or higher. Otherwise it stays
            // hidden unless an IOSShowAppleLoginBtn notification arrives.
            if (MonoSingleton<DeviceInfoManager>.Instance.appleVer >= 13)
            {
            GetLoginUI.ShowAppleLoginBtn();

            }
            

        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        /// <summary>
        /// Shows a two-button tip. Only the confirm callback acts, asking the SDK to open system
        /// settings; cancel does nothing.
        /// </summary>
        private void ApplyGoToSettingSystem()
        {
            ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
            {
                text = "所申请权限是必须的，否则玩不了游戏，请跳转到系统设置里进行权限设置",
                sureBtnTxt="确定",
                cancelBtnTxt="退出",
                yesCallBack=()=> {
                    MonoSingleton<TalnotiaSDK>.Instance.RequestToSystemSeting();
                },
                noCallBack=()=>
                {
                }
            },UIManager.UIOpenAction.DestorySameLayer);
        }


        /// <summary>
        /// HandleNotification reacts only to these four names.
        /// </summary>
        public override string[] ListNotificationInterests()
        {
            List<string> vList = new List<string>();
            vList.Add("IOSHideWxLoginBtn");
            vList.Add("IOSShowAppleLoginBtn");
             vList.Add("CDNLoadResComplete");
             vList.Add("IOSShowWxLoginBtn");
            return vList.ToArray();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "IOSShowWxLoginBtn":
                    {
                        GetLoginUI.ShowWeiXinLoginBtn();
                        break;

                    }

                case "IOSHideWxLoginBtn":
                    {
                        GetLoginUI.HideWeiXinLoginBtn();
                        break;
                    }
                case "IOSShowAppleLoginBtn":
                    {
                        GetLoginUI.ShowAppleLoginBtn();
                        break;
                    }

                case "CDNLoadResComplete":
                    {
                        // Stopping the countdown first keeps OnOverTimerCallback from sending a
                        // second LoadingDestroy later.
                        GetLoginUI.StopCountDownLoadCDN();
                       
                        SendNotification("LoadingDestroy");
                        break;

                    }
            }
        }
    }
