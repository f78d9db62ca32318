/*
 * Handles the panel's name and shenfenzhengId form. Confirm checks the name and then the id for
 * emptiness, stops at the first empty field with a 1.5-second tip, and otherwise passes both to
 * the SDK's survey call, id first. Success and the close button end the same way: the panel is
 * destroyed, a rotating loading tip that stops events is shown, and GoOnSocketConnect is sent. A
 * failure shows the SDK's error description or a default tip, then logs the code.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


    public class UISurveyMediator : Mediator
    {
        public static string UISurveyMediatorName = "UISurveyMediatorName";


        public UISurveyMediator(string mediatorName, object viewComponent = null)
           : base(mediatorName, viewComponent)
        {
            // Nothing is wired without a view, since GetUIPanel would be null.
            if (viewComponent != null)
            {
                GetUIPanel.OnBtnConfirmCallback += () =>
                {

                    // Both fields are read before validation, and only emptiness is checked.
                    string name = GetUIPanel.nameInput.Text;
                    string shenfenzhengId = GetUIPanel.shenfenzhengIdInput.Text;
                    if (string.IsNullOrEmpty(name))
                    {
                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 1.5f,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "姓名不能为空"
                        }, UIManager.UIOpenAction.DestorySameLayer);

                        return;
                    }

                    if (string.IsNullOrEmpty(shenfenzhengId))
                    {
                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent = false,
                            timer = 1.5f,
                            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text = "身份证不能为空"
                        }, UIManager.UIOpenAction.DestorySameLayer);

                        return;
                    }


                    MonoSingleton<TalnotiaSDK>.Instance.survey(shenfenzhengId, name);
            };

                GetUIPanel.OnBtnCloseClickCallBack += () =>
                {
                
                // Closing does not wait for a submit result. It goes on to the socket connection
                // exactly as the success notification does.
                UIManager.DestroyUI("UISurveyPanel");


                // Unlike the 1.5-second validation tips, this tip sets isStopEvent and a
                // background mask and has no timer.
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                {
                    isShowBgMask=true,isStopEvent=true,loadingTipsType=UITipsLoadingPanel.LoadingTipsType.Rotate,text="加载中，请稍后······"
                }, UIManager.UIOpenAction.DestorySameLayer);

                SendNotification("GoOnSocketConnect");

            };

                GetUIPanel.OnShowCall += () =>
                {
                };

                GetUIPanel.OnHideCall += () =>
                {
                };

            }
        }

        protected UISurveyPanel GetUIPanel
        {
            get
            {
                return (ViewComponent as UISurveyPanel);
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


        public override string[] ListNotificationInterests()
        {
            List<string> vList = new List<string>();
            vList.Add("RequestSurveySuccess");
            vList.Add("RequestSurveyFailed");
            return vList.ToArray();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "RequestSurveySuccess":
                    {
                        UIManager.DestroyUI("UISurveyPanel");

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isShowBgMask=true,isStopEvent=true,loadingTipsType=UITipsLoadingPanel.LoadingTipsType.Rotate,text="加载中，请稍后······"
                        }, UIManager.UIOpenAction.DestorySameLayer);

                        SendNotification("GoOnSocketConnect");

                    }

                    break;


                case "RequestSurveyFailed":
                    {


                        // as yields null for a null or other-typed body, and the field reads below
                        // would then throw NullReferenceException, so the failure must carry a
                        // SurveyFailInfo.
                        SurveyFailInfo failInfo = notification.Body as SurveyFailInfo;


                        string errorTips = "验证失败，请重试";

                        if (!string.IsNullOrEmpty(failInfo.errorDesc))
                        {
                            errorTips = failInfo.errorDesc;
                        }

                        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                        {
                            isStopEvent=false,
                            timer=1.5f,
                            loadingTipsType=UITipsLoadingPanel.LoadingTipsType.CommonTips,
                            text=errorTips
                        }, UIManager.UIOpenAction.DestorySameLayer);

                        Debug.LogError("RequestSurveyFailed,code ="+ failInfo.code);
                    }
               
                    break;
            }
        }
    }
