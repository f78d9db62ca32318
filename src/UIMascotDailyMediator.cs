/*
 * Connects UIMascotDailyPanel to the rest of the game. The constructor subscribes to the panel's
 * Action fields and turns clicks into MascotDailyChekin notifications (query, sign, monthlyreward,
 * firstTime), BI reports and writes to the role's wearingJxwData. Incoming RefreshMascotDaily,
 * ChangeHat and OnPlayAnimation notifications are forwarded to the panel. RoleProxy is fetched
 * only when a view component is given, and it must already be registered at that point.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIMascotDailyMediator : Mediator
{
    private RoleProxy roleProxy;

    public static string NAME = "UIMascotDailyMediator";

    protected UIMascotDailyPanel GetUIMascotDailyPanel
    {
        get { return ViewComponent as UIMascotDailyPanel; }
    }

    /// <summary>
    /// Wiring happens only when a view component is given. Delegate.Combine appends to any handlers
    /// already on each field instead of replacing them.
    /// </summary>
    public UIMascotDailyMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            InitData();
            GetUIMascotDailyPanel.OnCloseBtnClickCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnCloseBtnClickCall, (Action)delegate ()
            {
                // Closing destroys the panel outright rather than hiding it, then asks for the
                // main center root to be shown.
                UIManager.DestroyUI("UIMascotDailyPanel");
                SendNotification("ShowMainCenterRoot");
            });
            // The three refresh callbacks copy the milestone index and hat names the panel
            // computed into the shared role data. Later Refresh and ChangeHat calls are passed
            // that same wearingJxwData.
            GetUIMascotDailyPanel.OnRefreshMileStone = (Action<int>)Delegate.Combine(GetUIMascotDailyPanel.OnRefreshMileStone, (Action<int>)delegate (int mileStone)
            {
                roleProxy.GetData.wearingJxwData.milestone = mileStone;
            });
            GetUIMascotDailyPanel.OnRefreshmainHatName = (Action<string>)Delegate.Combine(GetUIMascotDailyPanel.OnRefreshmainHatName, (Action<string>)delegate (string hat)
            {
                roleProxy.GetData.wearingJxwData.mainHatName = hat;
            });

            GetUIMascotDailyPanel.OnRefreshmascotHatName = (Action<string>)Delegate.Combine(GetUIMascotDailyPanel.OnRefreshmascotHatName, (Action<string>)delegate (string hat)
            {
                roleProxy.GetData.wearingJxwData.mascotHatName = hat;
            });
            GetUIMascotDailyPanel.OnShowCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnShowCall, (Action)delegate ()
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_EriShakePanel_Exposure.ToString());
                SendNotification("MascotDailyChekin", "query");
            });
            GetUIMascotDailyPanel.OnDoutClickCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnDoutClickCall, (Action)delegate ()
            {
                SendNotification("MascotDailyChekin", "sign");
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_EriShakePanel_Confirm.ToString());
            });
            GetUIMascotDailyPanel.OntBtnClickJxwCall = (Action<JxwAnimState>)Delegate.Combine(GetUIMascotDailyPanel.OntBtnClickJxwCall, (Action<JxwAnimState>)delegate (JxwAnimState state)
            {
                GetUIMascotDailyPanel.SetAnimationState(state);
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_EriShake_Number1Practice.ToString());
            });
            GetUIMascotDailyPanel.OnBtnMonthlyClickCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnBtnMonthlyClickCall, (Action)delegate ()
            {
                // Runs 3 s after the click, which is after the panel's 2.5 s slider drain has
                // ended. The query is sent right after the monthly reward request.
                Timer.Register(3f, delegate
                {
                    SendNotification("MascotDailyChekin", "monthlyreward");
                    SendNotification("MascotDailyChekin", "query");
                });
            });



            GetUIMascotDailyPanel.OnBtnFirstGiftCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnBtnFirstGiftCall, (Action)delegate ()
            {
                SendNotification("MascotDailyChekin", "firstTime");
                // The BI report carries isNewUser converted to a string.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_NewMascotPrize_Request.ToString(), new List<string> { roleProxy.GetData.isNewUser + "" });
            });
            GetUIMascotDailyPanel.OnHideCall = (Action)Delegate.Combine(GetUIMascotDailyPanel.OnHideCall, (Action)delegate ()
            {
                ApplicationFacade.Instance.SendNotification("PlayPlayHandTween");
            });
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("RefreshMascotDaily");
        list.Add("ChangeHat");
        list.Add("OnPlayAnimation");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        if (name == "RefreshMascotDaily")
        {
            MascotSignData data = notification.Body as MascotSignData;
            // A sign-in BI report is sent only when the signed day count is exactly 1, 3, 7 or 14.
            // The panel refresh below happens for every count.
            if (data.signedDayCount == 1 || data.signedDayCount == 3 || data.signedDayCount == 7 || data.signedDayCount == 14)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_SignSuccess_GetReward.ToString(), new List<string> { data.signedDayCount.ToString() });
            }
            GetUIMascotDailyPanel.Refresh(data, roleProxy.GetData.wearingJxwData);
        }
        else if (name == "ChangeHat")
        {
            GetUIMascotDailyPanel.ChangeHat(roleProxy.GetData.wearingJxwData);
        }
        else if (name == "OnPlayAnimation")
        {
            // The body must be a boxed JxwAnimState; any other type throws on this unboxing cast.
            JxwAnimState animState = (JxwAnimState)notification.Body;
            GetUIMascotDailyPanel.OnPlayJxwAnimation(animState);
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Throws if RoleProxy isn't registered, so the mediator cannot be built with a view before
    /// that proxy exists.
    /// </summary>
    private void InitData()
    {
        roleProxy = (RoleProxy)Facade.RetrieveProxy("RoleProxy");
        if (roleProxy == null)
        {
            throw new Exception("RoleProxyis null.");
        }
    }
}
