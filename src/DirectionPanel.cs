/*
 * Drives a four-way compass made of Flicker children named "1" to "4" and a glass overlay.
 * SetDiretion hides the glass and turns the whole panel to face the given direction.
 * SetCurDiretion stops the previously flashing child and starts the one for the current seat. That
 * seat is found relative to the zuan view position held by GameTableProxy. OnReset stops every
 * child and forgets the focus.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class DirectionPanel : Panel {
    public const string DirectionPanelMediatorName = "DirectionPanelMediator";
    List<Flicker> flickerList = new List<Flicker>();
    GameObject glass;
    Flicker focusFlicker;
    protected override void InitPanel() {
        glass = transform.Find("glass").gameObject;
        for (int i = 1; i < 5; i++) {
            Flicker flicker = transform.Find(i.ToString()).GetComponent<Flicker>();
            flicker.Stop();
            flickerList.Add(flicker);
        }
    }

    protected override void InitDataAndSetComponentState() {
    }

    public void SetDiretion(DirectionInfo directionInfo) {
        glass.SetActive(false);
        // Rotates -90 degrees on Y per step from direction 1. For example, direction 1 gives 0
        // degrees and direction 3 gives -180 degrees.
        transform.localRotation = Quaternion.Euler(new Vector3(0F, -90 * (directionInfo.currDirect - 1), 0));
        TransMgr.Instance.TransCompleted("SetDiretion");
    }

    public void HideSetDiretion() {
        glass.SetActive(true);
    }

    public void SetCurDiretion(DirectionInfo directionInfo) {
        if (focusFlicker != null) {
            focusFlicker.Stop();
        }
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        // Adding 4 keeps the difference non-negative before the modulo. For example, view position
        // 1 with zuanViewPos 3 gives (1 - 3 + 4) % 4 = 2.
        int index = (gameTableProxy.GetViewPos(directionInfo.currDirect) - gameTableProxy.GetGameTableData.zuanViewPos + 4) % 4;
        focusFlicker = flickerList[index];
        focusFlicker.Do();
        TransMgr.Instance.TransCompleted("SetCurDiretion");
    }

    protected override void RegisterComponent() {
    }

    protected override void RegisterMediator() {
        AddMediator(new DirectionMediator(DirectionPanelMediatorName, this));
    }

    public override void OnReset() {
        base.OnReset();
        // Every child is stopped, not only the focused one, and each is looked up again by name.
        for (int i = 1; i < 5; i++) {
            transform.Find(i.ToString()).GetComponent<Flicker>().Stop();
        }
        focusFlicker = null;
    }


}
