/*
 * Mediates the DingQue choice. The player picks one of three suits through the UIDingQuePanel
 * buttons, and this mediator checks the pick against the hand before sending it. Hand tiles arrive
 * as a List<int>, which is bucketed by suit so that any suit held eight or more times can be
 * blocked. The most-held suit reported by GameTableProxy triggers a one-time warning before it can
 * be chosen. A confirmed pick hides the panel, plays a sound and sends Send_ding_absence and
 * ShowDingQueFlyAction with the suit index.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using DG.Tweening;
using LGame.Structures;
using LitJson;

public class UIDingQueMediator : Mediator
{
    public static string NAME = "UIDingQueMediator";
    private GameTableProxy gameTableProxy;
    /// <summary>
    /// True when the next click on the most-held suit should only warn. The warning clears it, and
    /// any committed pick sets it again.
    /// </summary>
    private bool isNeedColorCheck = true;
    public UIDingQueMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        // Without a view there is nothing to subscribe to. The handler reads gameTableProxy, which
        // OnRegister sets, so clicks must come after registration.
        if (viewComponent == null)return;
            GetUIDingQuePanel.BtnDingQueClickCall += delegate (ColorType colorType)
            {
                // The button passes its int index cast to ColorType, so casting back gives the
                // same index that ShowUnSelectColor stored. A blocked suit only updates the tip
                // and leaves isNeedColorCheck unchanged.
                if (GetUIDingQuePanel.unSelectColorType != -1 &&
                    GetUIDingQuePanel.unSelectColorType == (int)colorType)
                {
                    GetUIDingQuePanel.UpdateTipsTxt("有至少8张以上的同花色牌不能定为缺");
                    return;
                }
                // Example: the hand holds the most wan. The first wan click shows this warning and
                // clears the flag, and the next click on any suit takes the else branch and
                // commits.
                if (gameTableProxy.GetSelfMostColorInHand == colorType && isNeedColorCheck)
                {
                    isNeedColorCheck = false;

                    string _str = "";
                    switch (colorType)
                    {
                        case ColorType.wan:
                            _str = "万";
                            break;
                        case ColorType.tiao:
                            _str = "条";
                            break;
                        case ColorType.tong:
                            _str = "筒";
                            break;
                    }
                    GetUIDingQuePanel.UpdateTipsTxt(_str + "张数过多，再考虑一下吧");
                }
                else
                {
                    isNeedColorCheck = true;

                    // The BI report is sent only when the self seat's play_game_count is 0.
                    if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)TalnotiaSDKBiReportKey.DingQue).ToString(), new List<string>() { colorType.ToString() });
                    }

                    GetUIDingQuePanel.DingQueHide();
                    MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.dingque1, SoundType.HumanPai);
                    SendNotification("Send_ding_absence", (int)colorType);

                    var list = new List<int>();
                    list.Add((int)colorType);
                    SendNotification("ShowDingQueFlyAction", list);
                }

                // Runs after both the warning and the commit branches, but not after the
                // blocked-suit return.
                if (gameTableProxy.GetGameTableData.isTrustee)
                {
                    SendNotification("SendTuoGuan");
                }
            };
    }

    protected UIDingQuePanel GetUIDingQuePanel
    {
        get
        {
            return ViewComponent as UIDingQuePanel;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();

        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
        {
            throw new System.Exception("gameTableProxy is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        return new List<string>()
        {
            "ShowDingQue",
            "CheckDingQue",
            "DingQueComplete",
            "RoundResult",
            "SendSelfOwnMJInfoList"
        }.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowDingQue":
                var color = (int)notification.Body;
                // For players with at most three games, a hand pointer is tweened to the button
                // that matches the body index: 0 is btn_Wang, 1 is btn_Tong and 2 is btn_Tiao.
                // These are the same indices the buttons pass on click.
                if(gameTableProxy.GetSelfPlayerData.play_game_count <= 3)
                {
                    switch (color)
                    {
                        case 0:
                            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(GetUIDingQuePanel.gameUIPanelMgr.Get("btn_Wang"), "Main", UIHandManager.HandPriority.Bottom, 802);
                            break;
                        case 1:
                            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(GetUIDingQuePanel.gameUIPanelMgr.Get("btn_Tong"), "Main", UIHandManager.HandPriority.Bottom, 802);
                            break;
                        case 2:
                            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(GetUIDingQuePanel.gameUIPanelMgr.Get("btn_Tiao"), "Main", UIHandManager.HandPriority.Bottom, 802);
                            break;
                        default:
                            Debug.Log("InitDingQue error.....");
                            break;
                    }
                }

                GetUIDingQuePanel.InitDingQue((int)notification.Body);
                // Requests the own tile list. A SendSelfOwnMJInfoList notification with a
                // List<int> body is what refreshes the blocked suit.
                SendNotification("GetSelfOwnMJInfoList");
                break;
            case "CheckDingQue":
                GetUIDingQuePanel.CheckColorType((int)notification.Body);
                break;
            case "DingQueComplete":
                MonoSingleton<UIHandManager>.Instance.HandReset();
                GetUIDingQuePanel.Show(false);
                break;

            case "RoundResult":
            {
                GetUIDingQuePanel.OnReset();
                break;
            }

            case "SendSelfOwnMJInfoList":
            {
                var data = notification.Body as List<int>;
                RefreshMJListDingQueInfo(data);
                break;
            }
        }
    }
    public void OnReset()
    {
        isNeedColorCheck = true;
    }

    /// <summary>
    /// Only the first suit to reach eight tiles, checked in the order 0, 1, 2, is blocked. -1
    /// clears every block.
    /// </summary>
    private void RefreshMJListDingQueInfo(List<int> mjlist)
    {
        if (mjlist == null)
            return;

        List<int> cutomList1 = new List<int>();
        List<int> cutomList2 = new List<int>();
        List<int> cutomList3 = new List<int>();
        for (int i = 0; i < mjlist.Count; i++)
        {
            // The division is integer division, so the tens digit is the suit: 7 goes to suit 0,
            // 15 to suit 1 and 23 to suit 2. Values of 30 and above fall into no list.
            int _type = Mathf.FloorToInt(mjlist[i] / 10);
            if (_type == 0)
            {
                cutomList1.Add(mjlist[i]);
            }
            else if (_type == 1)
            {
                cutomList2.Add(mjlist[i]);
            }
            else if (_type == 2)
            {
                cutomList3.Add(mjlist[i]);
            }
        }

        //检查数量是否达到8张
        if (cutomList1.Count >= 8)
        {
            GetUIDingQuePanel.ShowUnSelectColor(0);
        }
        else if (cutomList2.Count >= 8)
        {
            GetUIDingQuePanel.ShowUnSelectColor(1);
        }
        else if (cutomList3.Count >= 8)
        {
            GetUIDingQuePanel.ShowUnSelectColor(2);
        }
        else
        {
            GetUIDingQuePanel.ShowUnSelectColor(-1);
        }

    }

}
