/*
 * 大厅中的创建界面的中介器。
 * */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the create-friend-room panel. Panel callbacks become FriendRoomRequestData sent as
/// SendFriendRoomRequest. The RefreshRoomConfig and RefreshRoomOption lists are cached in the game
/// data proxy and then pushed to the panel. The callbacks index those cached lists.
/// </summary>
public class UICreateFriendRoomMediator : PureMVC.Patterns.Mediator.Mediator
{
    private GameDataProxy gameDataProxy;

    /// <summary>
    /// Current selections: radio groups are keyed by group key with the chosen idInt, and checked
    /// multi-select entries by their idStr with value 1. The dictionary is sent as optionParam on
    /// create and emptied when the panel asks.
    /// </summary>
    private Dictionary<string, int> optionDic = new Dictionary<string, int>();

    /// <summary>
    /// Index into friendRoomConfig of the last play mode whose options were requested. It is -1
    /// until one is chosen, and Create does nothing while it is -1.
    /// </summary>
    private int friendRoomConfigIndex = -1;

    public UICreateFriendRoomMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            //应答显示界面的请求配置。
            GetUICreateFriendRoomPanel.OnShowCall += () =>
            {
                FriendRoomRequestData frrd = new FriendRoomRequestData();
                frrd.action = "get_create_room_config";
                ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, frrd);
            };

            GetUICreateFriendRoomPanel.OnBtnCloseClickCall += () =>
            {
                UIManager.DestroyUI("UICreateFriendRoomPanel", true);
            };

            GetUICreateFriendRoomPanel.OnBtnYuyinClickCall += (bool isOpen) =>
            {
                gameDataProxy.GetData.isOpenAudioOption = isOpen;
            };

            GetUICreateFriendRoomPanel.OnBtnCreateClickCall += () =>
            {
                if (friendRoomConfigIndex != -1)
                {
                    FriendRoomRequestData frrd = new FriendRoomRequestData();
                    frrd.action = "create_table";
                    // Play mode and gameId are read at the stored index without re-checking it, so
                    // this relies on the cached config list still holding that index.
                    frrd.playMode = gameDataProxy.GetData.friendRoomConfig[friendRoomConfigIndex].playMode;
                    frrd.gameId = gameDataProxy.GetData.friendRoomConfig[friendRoomConfigIndex].gameId;
                    // The dictionary itself is passed, not a copy, so the request shares it with
                    // later option changes and clears.
                    frrd.optionParam = optionDic;
                    ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, frrd);
                }
            };

            GetUICreateFriendRoomPanel.OnRequestOptionCall += (int index) =>
            {
                if (index >= 0 && index < gameDataProxy.GetData.friendRoomConfig.Count)
                {
                    FriendRoomRequestData frrd = new FriendRoomRequestData();
                    frrd.action = "get_create_options";
                    frrd.playMode = gameDataProxy.GetData.friendRoomConfig[index].playMode;
                    frrd.gameId = gameDataProxy.GetData.friendRoomConfig[index].gameId;
                    // The index is stored only for a valid selection, so Create uses the last play
                    // mode whose options were requested.
                    friendRoomConfigIndex = index;
                    ApplicationFacade.Instance.SendNotification(FriendRoomNotification.SendFriendRoomRequest, frrd);
                }
                else
                {
                    Debug.LogError("index:" + index + " is out of side" + gameDataProxy.GetData.friendRoomConfig.Count);
                }
            };

            GetUICreateFriendRoomPanel.OnChangeOptionCall += (int optionTypeIndex, int optionDetailIndex, bool isCheck) =>
            {
                if (optionTypeIndex >= 0 && optionTypeIndex < gameDataProxy.GetData.friendRoomOption.Count)
                {
                    FriendRoomOption optionType = gameDataProxy.GetData.friendRoomOption[optionTypeIndex];
                    if (optionDetailIndex >= 0 && optionDetailIndex < optionType.details.Count)
                    {
                        // A radio group stores the chosen entry's idInt under the group key,
                        // replacing any earlier choice. For example, picking an entry with idInt 8
                        // in group cardCount4 sets optionDic["cardCount4"] = 8.
                        if (optionType.isRadio)
                        {
                            optionDic[optionType.key] = optionType.details[optionDetailIndex].idInt;
                        }
                        else
                        {
                            // A multi-select entry adds its idStr with value 1 when checked and
                            // removes it when unchecked. Checking twice, or unchecking an absent
                            // key, changes nothing.
                            string optionKey = optionType.details[optionDetailIndex].idStr;
                            if (isCheck)
                            {
                                if (!optionDic.ContainsKey(optionKey))
                                {
                                    optionDic[optionKey] = 1;
                                }
                            }
                            else
                            {
                                if (optionDic.ContainsKey(optionKey))
                                {
                                    optionDic.Remove(optionKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("optionDetailIndex:" + optionDetailIndex + " is out of side" + optionType.details.Count);
                    }
                }
                else
                {
                    Debug.LogError("optionTypeIndex:" + optionTypeIndex + " is out of side" + gameDataProxy.GetData.friendRoomOption.Count);
                }
            };

            //因为有些选项里面增加了新的启动子，会引起刷新，所以需要转存地址实现D重发。
            GetUICreateFriendRoomPanel.OnClearOptionDicCall += () =>
            {
                // Clearing drops all selections, radio choices included, so every selection has to
                // be supplied again through OnChangeOptionCall.
                optionDic.Clear();
            };
        }
    }

    public UICreateFriendRoomPanel GetUICreateFriendRoomPanel { get { return ViewComponent as UICreateFriendRoomPanel; } }

    public override void OnRegister()
    {
        base.OnRegister();

        // If the proxy is missing, registration stops after logging and the audio default below is
        // not applied.
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            Debug.LogError(GameDataProxy.NAME + "is null");
            return;
        }
        // The audio option is switched on each time the mediator registers; the voice button
        // callback then sets it to the panel's state.
        gameDataProxy.GetData.isOpenAudioOption = true;
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();

        notificationList.Add(FriendRoomNotification.RefreshRoomConfig);
        notificationList.Add(FriendRoomNotification.RefreshRoomOption);
        notificationList.Add(FriendRoomNotification.PopTips);

        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case FriendRoomNotification.RefreshRoomConfig:
                List<FriendRoomConfig> frcList = notification.Body as List<FriendRoomConfig>;
                // Each list is cached in the proxy before the panel refreshes, because the
                // index-based callbacks read the cached lists.
                gameDataProxy.GetData.friendRoomConfig = frcList;
                GetUICreateFriendRoomPanel.RefreshRoomConfig(frcList);
                break;

            case FriendRoomNotification.RefreshRoomOption:
                List<FriendRoomOption> froList = notification.Body as List<FriendRoomOption>;
                gameDataProxy.GetData.friendRoomOption = froList;
                GetUICreateFriendRoomPanel.RefreshRoomOption(froList);
                break;

            case FriendRoomNotification.PopTips:
                string tips = notification.Body as string;
                // The tips text goes to a common tips panel with a 1.5 timer, opened with the
                // action that destroys UI on the same layer.
                ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() { loadingImageName = "Commond_UI1_53", isStopEvent = false, timer = 1.5f, loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips, text = tips }, UIManager.UIOpenAction.DestorySameLayer, false);
                break;
        }
    }
}
