/*
 * Shows a two-digit countdown on two mesh renderers by swapping their textures. There is a normal
 * set and a yellow set of ten digit images. StartTimedown sets startTime, draws it at once, then
 * starts a repeating one-second Timer. Each tick, SetTime broadcasts SyncChooseTime, draws the
 * value and decrements it. Once startTime drops below zero, ticks do nothing, so the display stays
 * at 00. StopTime pauses the timer, ResumeTime redraws the value on screen and resumes, and
 * OnReset hides and zeroes everything.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class CountDownPanel : Panel {
    public const string CountDownPanelMediatorName = "CountDownPanelMediator";

    MeshRenderer mesh1;
    MeshRenderer mesh2;
    int startTime = 12;
    GameObject mesh1GO;
    GameObject mesh2GO;
    /// <summary>
    /// Index i holds the texture for digit i; textures_1 is the yellow set.
    /// </summary>
    Texture[] textures = new Texture[10];
    Texture[] textures_1 = new Texture[10];

    public bool isYellow;

    Timer mTimer;
    protected override void InitPanel() {
        for (int i = 0; i < 10; i++) {
            textures[i] = Resources.Load("UI/number/daoshu" + i) as Texture;
            textures_1[i] = Resources.Load("UI/number/daoshu_yel_" + i) as Texture;
        }
        mesh1GO = transform.Find("obj/number1").gameObject;
        mesh2GO = transform.Find("obj/number2").gameObject;
        mesh1GO.SetActive(false);
        mesh2GO.SetActive(false);
        mesh1 = transform.Find("obj/number1").GetComponent<MeshRenderer>();
        mesh2 = transform.Find("obj/number2").GetComponent<MeshRenderer>();

        // Changing sharedMaterial sets the glass colour to opaque white on every renderer that
        // shares this material.
        var ss = transform.Find("obj/glass").GetComponent<MeshRenderer>().sharedMaterial;
        ss.SetColor("_Color", new Color(1F, 1F, 1F, 1F));

        transform.gameObject.SetActive(false);
    }

    protected override void InitDataAndSetComponentState() {
    }

    public void StartTimedown(CountDownData countDownData) {
        transform.gameObject.SetActive(true);

        ApplicationFacade.Instance.SendNotification("HideSetDiretion");
        mesh1GO.SetActive(true);
        mesh2GO.SetActive(true);
        // A negative time is clamped to 0, so the display shows 00 once and then stops.
        if (countDownData.time < 0)
        {
            startTime = 0;
        }
        else
        {
            startTime = countDownData.time;
        }
        isYellow = countDownData.isYellow;
        if (isYellow) {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.naozhong, SoundType.Fx);
        }
        SetTime();

        // Any previous timer is cancelled first, so a restart never leaves two timers ticking
        // twice per second.
        if (mTimer != null) Timer.Cancel(mTimer);
        mTimer = Timer.Register(1, () => {
            SetTime();
        }, null, true);
        TransMgr.Instance.TransCompleted("CountTimeDown");
    }

    public void StopTime() {
        if (mTimer != null)
            Timer.Pause(mTimer);
        TransMgr.Instance.TransCompleted("StopCountTimeDown");
    }

    public void ResumeTime() {
        if (mTimer != null) {
            // After each SetTime, startTime is one below the value on screen. For example, if 7 is
            // shown, startTime is 6 and 7 is redrawn. At -1, the shown 0 is redrawn.
            if (startTime >= -1) setTimeMeshTexture(startTime + 1);
            Timer.Resume(mTimer);
        }
        TransMgr.Instance.TransCompleted("ResumeCountTimeDown");
    }

    private void SetTime() {
        // Ticks after the count has passed 0 are ignored, but the repeating timer keeps running.
        if (startTime < 0) return;
        if (mesh1 == null || mesh2 == null) {
            Logger.LogError("SetTime mesh is null");
            return;
        }
        ApplicationFacade.Instance.SendNotification("SyncChooseTime", startTime);

        setTimeMeshTexture(startTime);
        startTime--;

    }

    void setTimeMeshTexture(int time) {
        // Valid range is 0 to 99. For example, 12 puts digit 1 on mesh1 and digit 2 on mesh2,
        // while 7 shows a leading zero as 07.
        if (time >= 10) {
            mesh1.sharedMaterial.mainTexture = isYellow ? textures_1[time / 10] : textures[time / 10];
            mesh2.sharedMaterial.mainTexture = isYellow ? textures_1[time % 10] : textures[time % 10];
        } else {
            mesh1.sharedMaterial.mainTexture = isYellow ? textures_1[0] : textures[0];
            mesh2.sharedMaterial.mainTexture = isYellow ? textures_1[time] : textures[time];
        }
    }

    protected override void RegisterComponent() {
    }

    protected override void RegisterMediator() {
        AddMediator(new CountDownMediator(CountDownPanelMediatorName, this));
    }

    public void OnGameOver() {
        startTime = 0;
    }

    public override void OnReset() {
        base.OnReset();
        startTime = 0;
        mesh1GO.SetActive(false);
        mesh2GO.SetActive(false);
        // StopTime also sends the StopCountTimeDown completion as part of the reset.
        StopTime();
        var ss = transform.Find("obj/glass").GetComponent<MeshRenderer>().sharedMaterial;
        ss.SetColor("_Color", new Color(1F, 1F, 1F, 1F));
        transform.gameObject.SetActive(false);
        isYellow = false;
    }
}
