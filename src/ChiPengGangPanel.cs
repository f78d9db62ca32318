/*
 * Routes meld actions (chi, peng, gang), concealed-gang reveals, bu-gang removals, hand gestures,
 * focus and chicken highlights to one handle per seat. A seat is looked up by its 1-based local
 * seat id minus one. InitPanel creates the four handles and must run before any routing call,
 * since the list is built there. InitTwoVsTwoHandler can add a second handle on the friend's tile
 * row; each per-seat action is mirrored to it when the seat index equals friend_targetIndex. Chi,
 * peng, gang, the two reveal methods and RefreshChickenTile report completion to TransMgr under
 * their own names; the other methods do not.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChiPengGangPanel : Panel {
    public const string ChiPengGangMediatorName = "ChiPengGangPanelMediator";
    public List<ChiPengGangHandle> mjChiPengGangHandleList;
    private TwoVsTwoChiPengGangHandle m2v2Handle;
    private TwoVsTwoChiPengGangHandle Get2v2Hanle {
        get {
            return m2v2Handle;
        }
    }

    protected override void InitPanel() {
        mjChiPengGangHandleList = new List<ChiPengGangHandle>();
        // Child names are 1-based, so i = 0 finds OwnMahjongChild_1, and that first handle is the
        // only one flagged as the local player's.
        for (int i = 0; i < 4; i++) {
            ChiPengGangHandle chiPengGangHandle = transform.Find("OwnMahjongChild_" + (1 + i) + "/TouchEatParent").gameObject.AddComponent<ChiPengGangHandle>();
            if (i == 0) {
                chiPengGangHandle.isSelf = true;
            }

            mjChiPengGangHandleList.Add(chiPengGangHandle);
        }
    }

    public float GetOwnRightAnchorRatio() {
        // The ratio always comes from the self handle at index 0.
        return mjChiPengGangHandleList[0].GetLeftMjRatio();
    }

    public void InitTwoVsTwoHandler() {
        // The component is added only once; later calls keep the existing handle, so calling this
        // more than once does not stack components.
        if (m2v2Handle == null) {
            m2v2Handle = GameObject.Find("Friend_tiles/TouchEatParent").gameObject.AddComponent<TwoVsTwoChiPengGangHandle>();
        }
    }
    public void ResetFriendHandlerTiles() {
        if(Get2v2Hanle != null) {
            Get2v2Hanle.ResetFriendHandlerTiles();
        }
    }

    protected override void InitDataAndSetComponentState() {
    }

    public void ChiMJ(ChiMJData chiMJData) {
        // localSeatId is 1-based. For example, seat 3 maps to index 2, which equals
        // friend_targetIndex, so the same chi is also drawn on the friend row when the 2v2 handle
        // exists.
        mjChiPengGangHandleList[((chiMJData.localSeatId - 1))].ChiMJ(chiMJData);
        if(chiMJData.localSeatId - 1 == friend_targetIndex) {
            if(Get2v2Hanle != null) {
                Get2v2Hanle.ChiMJ(chiMJData);
            }
        }
        TransMgr.Instance.TransCompleted("ChiMJ");
    }

    public void PengMJ(PengMJData pengMJData) {
        mjChiPengGangHandleList[(pengMJData.localSeatId - 1)].PengMJ(pengMJData);
        if (pengMJData.localSeatId - 1 == friend_targetIndex) {
            if (Get2v2Hanle != null) {
                Get2v2Hanle.PengMJ(pengMJData);
            }
        }
        TransMgr.Instance.TransCompleted("PengMJ");

    }

    public void GangMJ(GangMJData gangMJData) {
        mjChiPengGangHandleList[((gangMJData.localSeatId - 1))].GangMJ(gangMJData);
        if (gangMJData.localSeatId - 1 == friend_targetIndex) {
            if (Get2v2Hanle != null) {
                Get2v2Hanle.GangMJ(gangMJData);
            }
        }
        TransMgr.Instance.TransCompleted("GangMJ");
    }
    public void ShowUnGangMJ(int localSeatId) {
        mjChiPengGangHandleList[((localSeatId - 1))].ShowUnGangMJ();
        if (localSeatId - 1 == friend_targetIndex) {
            if (Get2v2Hanle != null) {
                Get2v2Hanle.ShowUnGangMJ();
            }
        }
        TransMgr.Instance.TransCompleted("ShowUnGangMJ");
    }

    public void AllShowUnGangMJ() {
        // The option UI is hidden before every seat reveals its concealed gangs.
        ApplicationFacade.Instance.SendNotification("HideOption");
        for (int i = 0; i < mjChiPengGangHandleList.Count; i++) {
            mjChiPengGangHandleList[i].ShowUnGangMJ();
            if (i == friend_targetIndex) {
                if(Get2v2Hanle != null) {
                    Get2v2Hanle.ShowUnGangMJ();
                }
            }
        }
        TransMgr.Instance.TransCompleted("AllShowUnGangMJ");
    }
    public void DeleteBuGangMJ(BuGangMJData gangMJData) {
        // Removes only the given tile through each matching handle, and sends no TransCompleted,
        // unlike the other meld actions.
        mjChiPengGangHandleList[(gangMJData.localSeatId - 1)].GrabGangHuDeleteMJ(gangMJData.tile);
        if (gangMJData.localSeatId - 1 == friend_targetIndex) {
            if (Get2v2Hanle != null) {
                Get2v2Hanle.GrabGangHuDeleteMJ(gangMJData.tile);
            }
        }
    }
    public void PlayHandCPG(HandGesData data) {
        mjChiPengGangHandleList[(data.localSeat - 1)].PlayHandCPG(data);
        if (data.localSeat - 1 == friend_targetIndex) {
            if(Get2v2Hanle != null) {
                Get2v2Hanle.PlayHandCPG(data);
            }
        }
    }

    public void ReFreshFocusState(ReFreshMJState data) {
        // Iterates a fixed four seats rather than the list count, so it relies on InitPanel having
        // built exactly four handles.
        for (int i = 0; i < 4; i++) {
            mjChiPengGangHandleList[i].ReFreshFocusState(data);
            if (i == friend_targetIndex) {
                if (Get2v2Hanle != null) {
                    Get2v2Hanle.ReFreshFocusState(data);
                }
            }
        }
    }

    public void RefreshChickenTile(ChickenAnimData data) {
        if (data != null && data.targetSeatIds != null) {
            for (int i = 0; i < data.targetSeatIds.Count; i++) {
                // For the responsibility type, each target seat id (1-based) is highlighted and -1
                // entries are skipped. For the charge type, the event's own seat is refreshed once
                // per target entry.
                if (data.chickType == GyChickenType.JI_ZERENJI) {
                    //高亮责任鸡
                    if(data.targetSeatIds[i] != -1) {
                        mjChiPengGangHandleList[data.targetSeatIds[i] - 1].RefreshChickenTile(data);
                    }
                } else if (data.chickType == GyChickenType.JI_CHONGFENGJI) {
                    mjChiPengGangHandleList[data.localSeatId - 1].RefreshChickenTile(data);
                }
            }
        }
        // Completion is reported even when data or its target list is null and nothing was drawn.
        TransMgr.Instance.TransCompleted("RefreshChiPenGangChickenTile");
    }

    public void RefreshAllChickenMjs(List<int> chickenMjs) {
        for (int i = 0; i < mjChiPengGangHandleList.Count; i++) {
            mjChiPengGangHandleList[i].RefreshAllChickenMjs(chickenMjs);
        }
    }
    protected override void RegisterComponent() {
    }

    protected override void RegisterMediator() {
        AddMediator(new ChiPengGangMediator(ChiPengGangMediatorName, this));
    }

    public override void OnReset() {
        base.OnReset();
        for (int i = 0; i < mjChiPengGangHandleList.Count; i++) {
            mjChiPengGangHandleList[i].Reset();
        }
        // The friend handle is reset too, but only if InitTwoVsTwoHandler ever created it.
        if(Get2v2Hanle != null) {
            Get2v2Hanle.Reset();
        }
    }

    /// <summary>
    /// Zero-based index of the seat mirrored onto the friend row, which is local seat 3.
    /// </summary>
    private int friend_targetIndex = 2;

}
