/*
 * Drives the phone number panel in a mode set by the panel's vUseType. Send validates the number,
 * swaps the send button for its grey counterpart, starts the panel's wait countdown and asks the
 * SDK for a code. Confirm validates both fields. In LOGIN mode it sends LoginCommand with a
 * MobileLoginData body and closes the panel. In any other mode it asks the SDK to bind the number
 * to the user id held by AccountProxy. Bind results arrive as notifications: success closes the
 * panel with a tip, and failure shows the error and clears some or all input.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


    public class UIMobileVerifyMediator : Mediator
    {
        public static string UIMobileVerifyMediatorName = "UIMobileVerifyMediatorName";


        public UIMobileVerifyMediator(string mediatorName, object viewComponent = null)
           : base(mediatorName, viewComponent)
        {
            // Nothing is wired without a view, since GetUIPanel would be null.
            if (viewComponent != null)
            {
                GetUIPanel.OnCloseBtnCall += () =>
                {
                    UIManager.DestroyUI("UIMobileVerifyPanel");
                };

                GetUIPanel.OnSendBtnCall += () =>
                {
                    // Checks run in order, emptiness first and then length. Only a number that
                    // passes both triggers a code request.
                    if (string.IsNullOrEmpty(GetUIPanel.mobileNumberInput.Text))
                    {

                         ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent=false,timer=1.5f,loadingTipsType=UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text="手机号码不能为空"
                        }, UIManager.UIOpenAction.DestorySameLayer);
                        

                    }else if (!VerifyPhoneMobile(GetUIPanel.mobileNumberInput.Text)) {

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 1.5f,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "请输入正确的手机号码"
                        }, UIManager.UIOpenAction.DestorySameLayer);
                    }
                    else
                    {
                        var sendType = GetUIPanel.vUseType;
                        // The send button is hidden before the countdown starts, so it cannot be
                        // pressed again until ResettWaitSmsTimer shows it.
                        GetUIPanel.sendBtn.gameObject.SetActive(false);
                        GetUIPanel.sendGrayBtn.gameObject.SetActive(true);
                        GetUIPanel.StartWaitSmsTimer();
                        MonoSingleton<TalnotiaSDK>.Instance.GetSmsCodeByMobile(GetUIPanel.mobileNumberInput.Text, sendType);
                    }
                };

               


                GetUIPanel.OnConfirmBtnCall += () =>
                {

                    // Here the number is only checked for emptiness, not length, before the code
                    // field is checked.
                    if (string.IsNullOrEmpty(GetUIPanel.mobileNumberInput.Text))
                    {

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 1.5f,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "手机号码不能为空"
                        }, UIManager.UIOpenAction.DestorySameLayer);


                    }
                    else if (string.IsNullOrEmpty(GetUIPanel.smsCodeInput.Text))
                    {

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 1.5f,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "请输入验证码"
                        }, UIManager.UIOpenAction.DestorySameLayer);


                    }
                    else
                    {
                        // In login mode the panel is destroyed straight after LoginCommand is
                        // sent, without waiting for a login result.
                        if (GetUIPanel.vUseType == TalnotiaSDK.SmsCodeType.LOGIN)
                        {
                            MobileLoginData mobileLoginData=new MobileLoginData();
                            mobileLoginData.mobileNumber = GetUIPanel.mobileNumberInput.Text;
                            mobileLoginData.smsCode = GetUIPanel.smsCodeInput.Text;
                            SendNotification("LoginCommand", mobileLoginData, "MobileLogin");
                            UIManager.DestroyUI("UIMobileVerifyPanel");
                        }
                        else
                        {
                        
                        // Any other mode binds the number to the user id from AccountProxy's
                        // AccountData. A missing proxy or missing data only logs an error, and no
                        // bind request is sent.
                        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;

                        if (accountProxy != null)
                        {
                            AccountData accountData = accountProxy.Data as AccountData;

                            if (accountData != null)
                            {
                                 MonoSingleton<TalnotiaSDK>.Instance.BindMobile(GetUIPanel.mobileNumberInput.Text, GetUIPanel.smsCodeInput.Text, accountData.userId.ToString());
                            }
                            else
                            {
                                Debug.LogError("accountData = NULL");
                            }
                        }
                        else
                        {
                            Debug.LogError("accoundProxy = NULL");
                        }

                    }
                }

                };

            }
        }

        protected UIMobileVerifyPanel GetUIPanel
        {
            get
            {
                return (ViewComponent as UIMobileVerifyPanel);
            }
        }

        public override void OnRegister()
        {
            base.OnRegister();

        }

        public override void OnRemove()
        {
            base.OnRemove();
        }


        /// <summary>
        /// Both bind success names close the panel with the same tip. native_bind_account_failed is
        /// listed but its case does nothing.
        /// </summary>
        public override string[] ListNotificationInterests()
        {
            List<string> vList = new List<string>();
            vList.Add("native_bind_account_success");
            vList.Add("native_bind_account_failed");
            vList.Add("AccoutBindMobileSuccess");
            vList.Add("AccoutBindMobileFailed");
            return vList.ToArray();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "AccoutBindMobileSuccess":
                    {
                        UIManager.DestroyUI("UIMobileVerifyPanel");
                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent=false,
                            timer=2,
                            loadingTipsType=UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text="手机号码已经绑定成功啦~"
                        }, UIManager.UIOpenAction.DestorySameLayer);

                    }break;
                case "AccoutBindMobileFailed":
                    {
                        string errorTips = "绑定失败，请重试";

                        // The body is cast directly, so it must be a string or null, and any other
                        // type throws InvalidCastException. A null or empty body keeps the default
                        // tip.
                        string body = (string)notification.Body;

                        if (body != null && string.IsNullOrEmpty(body) == false)
                        {
                            errorTips = body;
                        }

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent=false,
                            timer=2,
                            loadingTipsType=UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text=errorTips
                        }, UIManager.UIOpenAction.DestorySameLayer);

                        // If the error text contains the phrase checked here, the wait is reset
                        // and both inputs are cleared so a different number can be entered. Any
                        // other failure clears only the code and keeps the number and any running
                        // countdown.
                        if (errorTips.Contains("绑定过"))
                        {
                            GetUIPanel.ResettWaitSmsTimer();
                            GetUIPanel.smsCodeInput.Text = "";
                            GetUIPanel.mobileNumberInput.Text = "";
                        }
                        else
                        {
                            GetUIPanel.smsCodeInput.Text = "";
                        }

                    }
                    break;


                case "native_bind_account_success":
                    {
                     
                        UIManager.DestroyUI("UIMobileVerifyPanel");

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 2,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "手机号码已经绑定成功啦~"
                        }, UIManager.UIOpenAction.DestorySameLayer);

                    }
                    break;
                case "native_bind_account_failed":
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// Only the length is checked. Any 11-character string passes, for example 12345678901,
        /// while 10 or 12 characters fail, and the characters themselves are not examined.
        /// </summary>
        private bool VerifyPhoneMobile(string phoneNumber)
        {
            if (phoneNumber.Length == 11)
            {
                return true;
            }

            return false;
        }
    }
