/*
 * Shows the player's recent 2v2 matches as a scrolling list. OnCreate builds the module and a
 * hidden empty-state view. For each game mode, RefreshLiuShui picks the record of the player
 * seated opposite the local user and creates one row per record. Each row loads both avatars
 * asynchronously and colours the score by its sign. The mediator supplies roleData and the local
 * user id and drives Show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LGui;
public class UIRoom2v2LiuShuiPanel : ModuleUI
{

    public const string UIRoom2v2LiuShuiMediatorName = "UIRoom2v2LiuShuiMediatorName";

    public LGuiRootMgr parentMgr;
    public LGuiRootMgr duijuRootMgr;
    public LGuiScrollView vScrollView;
    public LGuiBase vContent;
    private LGuiRootMgr mNoDataView;

    public RoleData roleData;

    public override void OnCreate(object arg)
    {
        parentMgr = arg as LGuiRootMgr;
        duijuRootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get("2v2"), "Zuijinduiju", 0, parentMgr.mSortingLayerName);
        myGameObj = duijuRootMgr.Get("Zuijinduiju").gameObject;
        duijuRootMgr.Get("btn_Close").AddOnClick(OnBtnClose);
        vContent = duijuRootMgr.Get("VContent");
        vScrollView = duijuRootMgr.Get("GridVScrollView") as LGuiScrollView;
        mNoDataView = LGuiGlobal.Mgr.CreateModule(duijuRootMgr.Get("Zuijinduiju"), "M_Nothing", 0, parentMgr.mSortingLayerName);
        if (mNoDataView != null)
        {
            (mNoDataView.Get("Tx_Nothing") as LGuiText).Text = "暂无对局记录";
            mNoDataView.gameObject.SetActive(false);
        }
    }

    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
    }

    /// <summary>
    /// Converts an absolute seat to a 1-based seat relative to the player: self is 1, and the seats
    /// counting on around four places are 2, 3 and 4. Example: self 3, target 1 gives (1-3+4)%4+1 =
    /// 3, the seat opposite.
    /// </summary>
    private int GetLocalSeatId(int selfSeatid, int targetSeatid)
    {
        return (targetSeatid - selfSeatid + 4) % 4 + 1;
    }

    public void RefreshLiuShui(Room2v2RecordData recordData, int selfUid)
    {
        //如果同时多个流水推送，则只刷新上一次的流水
        vContent.DestroyChildren();
        // Moves the content back to its origin so the new list starts at the top.
        vContent.DOLocalMove(Vector3.zero, 0.1f);

        // Null data, a null mode dictionary or no modes at all show the empty-state view and stop.
        if (recordData == null || recordData.gameModeRecordDic == null || recordData.gameModeRecordDic.Count==0)
        {
            mNoDataView.gameObject.SetActive(true);
            return;
        }

        mNoDataView.gameObject.SetActive(false);

        var recordList = new List<Room2v2RecordItem>();
        foreach (var records in recordData.gameModeRecordDic)
        {
            if (records.Value != null)
            {
                //找到自身
                var selfSeatID = -1;
                // Seat ids are each record's index in the list; if the user id appears more than
                // once, the last index is taken as self.
                for (int i = 0; i < records.Value.Count; i++)
                {
                    if (selfUid == records.Value[i].uid)
                    {
                        selfSeatID = i;
                    }
                    records.Value[i].seatID = i;
                }
                //找到玩家对家，相对自己的位置算，用座位id换算就可以并添加到显示字典中
                if (selfSeatID != -1)
                {
                    for (int i = 0; i < records.Value.Count; i++)
                    {
                        var localSeatId = GetLocalSeatId(selfSeatID, records.Value[i].seatID);
                        // Relative seat 3 is the seat across the table, so each row shows the
                        // partner's record, not the player's own.
                        if (localSeatId == 3)
                        {
                            recordList.Add(records.Value[i]);
                        }
                    }
                }
            }
        }

        // With no partner record nothing is built, and the empty-state view, hidden above, stays
        // hidden.
        if (recordList.Count == 0)
        {
            return;
        }

        vContent.DestroyChildren();
        // Each row is 93 high, so three records give a content height of 279, and the current
        // width is kept.
        vContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(this.vContent.CachedRectTransform.sizeDelta.x, recordList.Count * 93);
        for (int i = 0; i < recordList.Count; i++)
        {
            // A zero score counts as a win for text and colour, shown as +0 in red, while the
            // icons below treat zero as its own case.
            var isWin = recordList[i].score >= 0;

            var item = LGuiGlobal.Mgr.CreateModule(vContent, "Zuijinduiju_Common_shengli", 0, "");
            item.Get("di").SetRaycastTarget(true);
            //自身
            var head1 = item.Get("icon_HeadIcon_1") as LGuiImage;
            // The player's own avatar comes from roleData, which the mediator sets on
            // registration.
            GameTableMgr.instance.LoadIcon(roleData.purl, texture =>
            {
                if (head1 != null && texture != null)
                {
                    head1.Texture = texture;
                    var imageEx1 = head1.transform.parent.GetComponent<LGuiImageEx>();
                    if (imageEx1 != null)
                    {
                        imageEx1.OnImageChange();
                    }
                }
                else
                {
                    Debug.Log("load pic fail:" + roleData.purl);
                }
            });
            //玩家对家
            var head2 = item.Get("icon_HeadIcon_2") as LGuiImage;
            var url = recordList[i].pUrl;
            // url is copied into a local so that the callback, which may run after the loop has
            // moved on, logs this row's address.
            GameTableMgr.instance.LoadIcon(url, texture =>
            {
                if (head2 != null && texture != null)
                {
                    head2.Texture = texture;
                    var imageEx2 = head2.transform.parent.GetComponent<LGuiImageEx>();
                    imageEx2.OnImageChange();
                }
                else
                {
                    Debug.Log("load pic fail:" + url);
                }
            });
            var tx1 = item.Get("Tx1") as LGuiText;
            // Tx1 is only overwritten for the xueliu mode; other modes keep the prefab's text.
            if ("xueliu".Equals(recordList[i].modeName))
            {
                tx1.Text = "血流2v2";
            }
            //结算区自身区域
            var tx2 = item.Get("Tx2") as LGuiText;
            tx2.gameObject.SetActive(false);
            var tx = item.Get("Tx") as LGuiText;
            if (isWin)
            {
                tx.Text = StringUtils.GetPathString(new string[] { "+", recordList[i].score.ToString() });
                tx.Color = new Color(164.0f / 255.0f, 26.0f / 255.0f, 26.0f / 255.0f);
            }
            else
            {
                tx.Text = recordList[i].score.ToString();
                tx.Color = new Color(20.0f / 255.0f, 72.0f / 255.0f, 17.0f / 255.0f);
            }
            (item.Get("icon_shibai")).gameObject.SetActive(recordList[i].score < 0);
            (item.Get("icon_chenggong")).gameObject.SetActive(recordList[i].score > 0);
            (item.Get("icon_pingju")).gameObject.SetActive(recordList[i].score == 0);
        }
    }

    public void OnBtnClose(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        ApplicationFacade.Instance.SendNotification(ApplicationFacade.HideDuiJuPanel);
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIRoom2v2LiuShuiMediator(UIRoom2v2LiuShuiMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        vContent.DestroyChildren();
        Show(false);
    }
}
