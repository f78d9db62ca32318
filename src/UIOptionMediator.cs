/*
 * Connects the option panel to the rest of the game through notifications. The constructor
 * subscribes to the panel's OnBtnClickCall and turns each clicked option type into outgoing
 * notifications. Those notifications are built from the data the panel stored when the option was
 * shown. HandleNotification works in the other direction: ShowOption, HideOption and RoundResult
 * drive what the panel displays. The click handler reads gameTableProxy, which is set only in
 * OnRegister, so clicks can be handled only after the mediator has been registered.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using System.Linq;

public class UIOptionMediator : Mediator
{
    public static string NAME = "UIOptionMediator";
    /// <summary>
    /// Set in OnRegister and read by both the click handler and HandleNotification; it stays null
    /// until registration.
    /// </summary>
    GameTableProxy gameTableProxy;
    #region init
    public UIOptionMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        // Without a view component there is no panel to subscribe to, so no click handling is set
        // up.
        if (viewComponent != null)
        {
            GetUIOptionPanel.OnBtnClickCall += (string optionType) =>
            {
                // Read once per click and may be null; the ting and guo branches check for null
                // before using it.
                SelfTingStatusData tingData = gameTableProxy.GetGameTableData.tingStatusData;
                if (optionType == "gang")
                {
                    SendNotification("HideOption");
                    // With several gang choices the player must pick one, so a chooser is shown
                    // and the handler returns early, skipping the trustee and completion steps
                    // below. With exactly one choice it is sent directly; an empty list throws at
                    // index 0.
                    if (GetUIOptionPanel.sendTileGangDatas.Count > 1)
                    {
                        SendNotification("ShowGangChoose", GetUIOptionPanel.sendTileGangDatas);
                        return;
                    }
                    else
                    {
                        SendNotification("Send_gang", GetUIOptionPanel.sendTileGangDatas[0]);
                    }
                }
                else if (optionType == "peng")
                {
                    SendNotification("HideOption");
                    SendNotification("Send_peng", GetUIOptionPanel.mjVlue[0]);
                }
                else if (optionType == "chi")
                {
                    SendNotification("HideOption");
                    // Follows the gang pattern: more than one candidate opens the chi chooser,
                    // while a single candidate is copied into mjOutValue so the sent data carries
                    // the chosen value.
                    if (GetUIOptionPanel.mjChiData.mjInValue.Count > 1)
                    {
                        SendNotification("ShowChiChoose", GetUIOptionPanel.mjChiData);
                        return;
                    }
                    else
                    {
                        GetUIOptionPanel.mjChiData.mjOutValue = GetUIOptionPanel.mjChiData.mjInValue[0];
                        SendNotification("Send_chi", GetUIOptionPanel.mjChiData);
                    }
                }
                else if (optionType == "hu")
                {
                    SendNotification("HideOption");
                    SendNotification("Send_hu", GetUIOptionPanel.mjVlue[0]);
                }
                else if (optionType == "ting")
                {
                    // Ting does not hide the panel; it records the player's choice and then
                    // re-shows the panel as the cancelTing option, which leaves only the pass
                    // button.
                    if (tingData != null && tingData.IsCanTing)
                    {
                        tingData.IsPlayerChooseTing = true;
                        SendNotification("Choose_ting");

                        OptionData optionData = new OptionData();
                        optionData.optionType = "cancelTing";
                        SendNotification("ShowOption", optionData);
                    }
                }
                else if (optionType == "guo")
                {
                    SendNotification("HideOption");
                    // An active ting is reset for the round before being cancelled, and a ting
                    // that was only available is just cancelled; otherwise the arrow is disabled.
                    // Send_guo is sent in every case.
                    if (tingData != null && tingData.IsTing())
                    {
                        tingData.RoundReset();
                        SendNotification("Cancle_ting");
                    }
                    else if (tingData != null && tingData.IsCanTing)
                    {
                        SendNotification("Cancle_ting");
                    }
                    else
                    {
                        SendNotification("DisableUIArrow");
                    }
                    SendNotification("Send_guo");
                }

                // Reached by every branch that did not return early, including ting when ting was
                // not available.
                if (gameTableProxy.GetGameTableData.isTrustee)
                {
                    SendNotification("SendTuoGuan");
                }
                OptionAnimateData optionAnimateData = new OptionAnimateData();
                optionAnimateData.optionType = optionType;
                optionAnimateData.localSeatId = 1;
                // These six types end here with no completion notification; any other type sends
                // OptionComplete for local seat 1 after a 0.2 second delay.
                if (optionType == "guo" || optionType == "hu" || optionType == "peng" || optionType == "ting" || optionType == "chi" || optionType == "gang")
                {
                    return;
                }
                else
                {
                    Timer.Register(0.2f, () => { SendNotification("OptionComplete", optionAnimateData); });
                }
            };
        }
    }
    protected UIOptionPanel GetUIOptionPanel { get { return ViewComponent as UIOptionPanel; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // The proxy is looked up by name in the facade, and registration throws if it has not been
        // registered first.
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        if (gameTableProxy == null)
        {
            throw new Exception("gameTableProxy is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    #endregion

    #region event
    public override string[] ListNotificationInterests()
    {
        List<string> tempList = new List<string>();
        tempList.Add("ShowOption");
        tempList.Add("HideOption");
        tempList.Add("RoundResult");
        return tempList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string str = notification.Name;
        if (str == "ShowOption")
        {
            OptionData optionData = notification.Body as OptionData;
            // The limit counts as reached only when the maximum is nonzero and passTime has met
            // it. For example, maxPassTime 3 with passTime 3 gives true, and maxPassTime 0 always
            // gives false. A reached limit shows a tip that does not hide itself.
            bool isMaxHuTime = gameTableProxy.GetGameTableData.selfGuoHuData.passTime >= gameTableProxy.GetGameTableData.selfGuoHuData.maxPassTime && gameTableProxy.GetGameTableData.selfGuoHuData.maxPassTime != 0;
            if (isMaxHuTime)
            {
                GameTipsData tipsData = new GameTipsData();
                tipsData.tips = "达到过胡上限~";
                tipsData.autoHide = false;
                SendNotification("ShowClientTips", tipsData);
            }

            // Whether the local seat has already won; the panel uses this to auto-hide a hu
            // option.
            bool isWin = gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].playerState == PlayerState.Win;
            //BI log report =======
            int LogIndex = gameTableProxy.GetSelfPlayerData.play_game_count;
            // Reports only during the player's first five games, sending play_game_count values 0
            // to 4 as 1 to 5 together with the option type.
            if (LogIndex < 5)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21019.ToString(), new List<string>() { (LogIndex + 1).ToString(), optionData.optionType });
            }
            //BI ==================
            GetUIOptionPanel.ShowOption(optionData, isWin, isMaxHuTime);
        }
        else if (str == "HideOption")
        {
            // Hides the panel, resets every button, then acknowledges HideOption to TransMgr.
            GetUIOptionPanel.Show(false);
            GetUIOptionPanel.InitOptionActive();

            Singleton<TransMgr>.instance.TransCompleted("HideOption");
        }
        else if (str == "RoundResult")
        {
            // A round result clears the stored option data and hides the panel.
            GetUIOptionPanel.OnReset();
        }
    }
    #endregion
}
