/*
 * Plays reward effects on coin and diamond icons and animates counters that count up to a new
 * total. PlayIncreaseJinbiFx spawns a fly effect at the coin icon and hovers the coin text button
 * after COINFLYTIME. After COININTIME it resets that button and despawns the effect.
 * PlayIncreaseZuanshiFx spawns an effect on the diamond icon and despawns it after COINFLYTIME.
 * NumIncrease keeps at most one CoinInCreaseFx coroutine per instanceID in increaseDic, and each
 * pushes text through its UpdateCoinTxt callback. fxObj and the timer fields let Disable, also
 * reached through Dispose, tear everything down and show final totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using UnityEngine.UI;

public class IncreaseFxPlayManager : MonoSingleton<IncreaseFxPlayManager>
{
    /// <summary>
    /// Effects that are currently alive. Each timer callback removes its own effect, and Disable
    /// despawns whatever remains.
    /// </summary>
    public List<GameObject> fxObj = new List<GameObject>();

    /// <summary>
    /// Each timer field holds only the most recently registered timer of its kind, and that is the
    /// one Disable cancels.
    /// </summary>
    private Timer jinbiFlyFxRecyleTimer;
    private Timer jinbiTextDelayTimer;
    private Timer zuanshiFXRecyleTimer;
    private Action<string> UpdateTxtCallBack;
    public const float COINFLYTIME = 1.0f;
    public const float COININTIME = 2.5f;
    private int id;
    /// <summary>
    /// The delayed hover callback, the reset callback and Disable all read this, so it names the
    /// coin text of the latest PlayIncreaseJinbiFx call.
    /// </summary>
    private string jinbiTextName;
    public void PlayIncreaseJinbiFx(BaseUI panel, Transform icon_jinbi, Transform Assets_jinbi,LGuiRootMgr mgr)
    {
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_getcoinlong, SoundType.Fx, false, true, false);
        GameObject jinbiflyFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold",panel.transform);
        fxObj.Add(jinbiflyFx);
        Singleton<UIManager>.instance.SetFxOrder(jinbiflyFx, 801, "PopUp");
        // Moves the effect onto the icon's x and y while keeping the effect's own z.
        jinbiflyFx.transform.position = new Vector3(icon_jinbi.transform.position.x,icon_jinbi.transform.position.y, jinbiflyFx.transform.position.z);

        jinbiTextName = Assets_jinbi.name;
        // With these constants the text button hovers 1.0 s after the call. At 2.5 s the button is
        // reset and the effect is despawned.
        jinbiTextDelayTimer = Timer.Register(COINFLYTIME, () =>
        {
            if (mgr != null)
            {
                MonoSingleton<HoverBtnManger>.Instance.HoverBtn(jinbiTextName, mgr, mgr.transform,false, 802);
            }
        });
        jinbiFlyFxRecyleTimer = Timer.Register(COININTIME, () =>
        {
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn(jinbiTextName);
            // Unity's null test also catches an effect that is already destroyed, for example by
            // Disable before the timer fired.
            if (jinbiflyFx != null)
            {
                fxObj.Remove(jinbiflyFx);
                Singleton<FXManager>.instance.DespawnFX(jinbiflyFx.transform);
            }
        });
    }

    /// <summary>
    /// Input for NumIncrease. instanceID keys the running counter and time is the intended duration
    /// in seconds. The count runs from finalChip minus deltaChip up to finalChip. useOrginalFormat
    /// chooses plain ToString over GameUtility.GetMoneyTxt.
    /// </summary>
    public class IncreaseData
    {
        public int instanceID;
        public float time;
        public long deltaChip;
        public long finalChip;
        public bool useOrginalFormat;
        public System.Action<string> UpdateCoinTxt;
    }

    private float updateRate =0.05f;
    /// <summary>
    /// Every updateRate seconds it adds deltaChip / time * updateRate, at least 1, until the value
    /// reaches finalChip. Example: deltaChip 1000 and time 1 add 50 per 0.05 s tick, so the count
    /// takes 20 ticks. deltaChip 10 gives 0.5, raised to 1, so it takes 10 ticks. A deltaChip of
    /// zero or less skips the loop and only writes the final value.
    /// </summary>
    IEnumerator CoinInCreaseFx(IncreaseData _increaseData)
    {
        float time = _increaseData.time;
        long value = _increaseData.deltaChip;
        long nowValue = _increaseData.finalChip - value;
        updateRate = 0.05f;
        while (nowValue < _increaseData.finalChip)
        {
            yield return new WaitForSeconds(updateRate);
            // A long divided by a float gives a float, so a step can fall below 1 before it is
            // raised to 1.
            float count = value / time * updateRate;
            nowValue += count < 1 ? 1 : (long)count;
            if(_increaseData.useOrginalFormat)
            {
                _increaseData.UpdateCoinTxt(nowValue.ToString());
            }
            else
            {
                _increaseData.UpdateCoinTxt(GameUtility.GetMoneyTxt(nowValue));
            }
        }
        // The last step can overshoot, so finalChip is written exactly once the loop ends.
        if (_increaseData.useOrginalFormat)
        {
            _increaseData.UpdateCoinTxt(_increaseData.finalChip.ToString());
        }
        else
        {
            _increaseData.UpdateCoinTxt(GameUtility.GetMoneyTxt(_increaseData.finalChip));
        }
        yield return null;
    }

    private Dictionary<int, IncreaseVaule> increaseDic = new Dictionary<int, IncreaseVaule>();
    public void NumIncrease(IncreaseData _increaseData)
    {
        // Stopping first keeps one counter per instanceID and snaps any earlier counter's text to
        // its final value.
        StopIncrease(_increaseData.instanceID);
        IncreaseVaule value = new IncreaseVaule()
        {
            increaseData = _increaseData,
            coroutine = StartCoroutine("CoinInCreaseFx", _increaseData)
        };
        // This uses indexer assignment, not Add, so a reused instanceID replaces its entry.
        increaseDic[_increaseData.instanceID] = value;
    }

    public class IncreaseVaule
    {
        public IncreaseData increaseData;
        public Coroutine coroutine;
    }

    /// <summary>
    /// Writes finalChip through GetMoneyTxt whatever useOrginalFormat was, then drops the entry. An
    /// unknown ID is ignored.
    /// </summary>
    public void StopIncrease(int instanceID)
    {
        IncreaseVaule increaseVaule;
        if(increaseDic.TryGetValue(instanceID, out increaseVaule))
        {
            StopCoroutine(increaseVaule.coroutine);
            if (increaseVaule.increaseData != null)
            {
                increaseVaule.increaseData.UpdateCoinTxt(GameUtility.GetMoneyTxt(increaseVaule.increaseData.finalChip));
                increaseVaule.increaseData = null;
            }
            increaseDic.Remove(instanceID);
            increaseVaule = null;
        }
    }

    public void PlayIncreaseZuanshiFx(Transform icon_zuanshi)
    {
        GameObject zuanshiFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_AddDiamond", icon_zuanshi.transform);
        fxObj.Add(zuanshiFx);
        Singleton<UIManager>.instance.SetFxOrder(zuanshiFx, 801, "PopUp");
        // Centers the effect on the icon it was parented to.
        zuanshiFx.transform.localPosition = Vector3.zero;
        zuanshiFXRecyleTimer = Timer.Register(COINFLYTIME, () =>
        {
            fxObj.Remove(zuanshiFx);
            Singleton<FXManager>.instance.DespawnFX(zuanshiFx.transform);
        });
    }

    public override void Dispose()
    {
        Disable();
    }

    /// <summary>
    /// Runs in this order. Effects are despawned and the list is cleared. Pending timers are
    /// cancelled so their callbacks do not run later. Counters are stopped with their text set to
    /// final values. Last, the hovered coin button is reset.
    /// </summary>
    public void Disable()
    {
        foreach (var fx in fxObj)
        {
            if (fx != null)
                Singleton<FXManager>.instance.DespawnFX(fx.transform);
        }
        fxObj.Clear();
        if (jinbiFlyFxRecyleTimer != null)
            jinbiFlyFxRecyleTimer.Cancel();
        if (zuanshiFXRecyleTimer != null)
            zuanshiFXRecyleTimer.Cancel();
        if (jinbiTextDelayTimer != null)
            jinbiTextDelayTimer.Cancel();

        // The dictionary is only read inside the loop and is cleared after it.
        foreach (var data in increaseDic)
        {
            StopCoroutine(data.Value.coroutine);
            if (data.Value.increaseData != null)
            {
                data.Value.increaseData.UpdateCoinTxt(GameUtility.GetMoneyTxt(data.Value.increaseData.finalChip));
                data.Value.increaseData = null;
            }
        }
        increaseDic.Clear();

        // jinbiTextName stays empty until a coin fly has played, so no reset is sent before that.
        if (!string.IsNullOrEmpty(jinbiTextName))
        {
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn(jinbiTextName);
        }
    }

}
