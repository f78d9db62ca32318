/*
 * Keeps one PlayerHands object per seat, for up to four seats, and forwards hand gesture
 * animations to the right one. InitData builds a PlayerHands for each HandPlayerData, binds it to
 * the child object named after that seat, and then reports "HandInit" to TransMgr. Each gesture
 * method finds the hands at localSeat minus 1 and calls the matching Play method. OnReset clears
 * every hand that was built, but only once after each InitData. A HandMediator is registered under
 * the name held in the constant.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandPanel : Panel
{
    /// <summary>
    /// Seats are numbered from 1 and seat n is stored at index n-1, so only seats 1 to 4 fit. Any
    /// other seat number throws IndexOutOfRangeException.
    /// </summary>
    public PlayerHands[] playerHandsArray = new PlayerHands[4];
    public const string HandPanelMediatorName = "HandPanelMediatorName";

    /// <summary>
    /// Set by OnReset after it clears the hands, so later resets skip the clearing. InitData sets
    /// it back to false.
    /// </summary>
    private bool hasReset;
    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void InitData(List<HandPlayerData> playerDatas)
    {
        // Lets the next OnReset clear the hands that are built below.
        hasReset = false;

        for (int i = 0; i < playerDatas.Count; i++)
        {
            HandPlayerData pData = playerDatas[i];
            int pLocalSeatIndex = pData.seat;
            PlayerHands playerHands = new PlayerHands();
            // Seat 3 looks up the child "PlayAnimChild_3" and is stored at index 2. Transform.Find
            // returns null when no such child exists, and reading .gameObject from it then throws.
            GameObject go = transform.Find("PlayAnimChild_" + pLocalSeatIndex).gameObject;
            // Replaces whatever was stored for this seat without clearing it. Seats missing from
            // the list keep their earlier entries.
            playerHandsArray[pLocalSeatIndex - 1] = playerHands;
            playerHands.InitHands(go, pData.handPrefabName, pData.handType, pLocalSeatIndex);
        }
        // Sent only after every seat in the list has been set up.
        TransMgr.Instance.TransCompleted("HandInit");
    }

    public override void OnReset()
    {
        // The base reset runs on every call, but the hands are cleared only on the first call
        // after InitData.
        base.OnReset();
        if (!hasReset)
        {
            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                PlayerHands playerHands = playerHandsArray[i];
                // A slot stays null for any seat that InitData never set up.
                if (playerHands != null)
                {
                    playerHands.Clear();
                }
            }
            hasReset = true;
        }
    }

    public void ChuPai(HandGesData handGesData)
    {
        // Nothing is checked here, so a seat that has no hands throws NullReferenceException.
        playerHandsArray[handGesData.localSeat - 1].PlayChuPai(handGesData);
    }

    public void UnRegisterAllAnimCallBack(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].UnRegisterAllAnim();
        // The completion is reported only after the unregister call has returned.
        Singleton<TransMgr>.instance.TransCompleted("UnRegisterAllAnimCallBack");
    }

    public void TuiPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayTuiPai(handGesData);
    }

    public void ZhaniaoChuPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayZhaniao(handGesData);
    }

    public void ChaPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayChaPai(handGesData);
    }

    public void HuPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayHuPai(handGesData);
    }

    public void BuFlowers(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayBuFlowers(handGesData);
    }

    public void MoPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayMoPai(handGesData);
    }

    public void GangPai(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayGangPai(handGesData);
    }

    public void BuGang(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayBuGang(handGesData);
    }

    public void HSZPut(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayHSZPut(handGesData);
    }

    public void MaiMa(HandGesData handGesData)
    {
        playerHandsArray[handGesData.localSeat - 1].PlayMaiMa(handGesData);
    }

    public void EndTuiPai(HandGesData handGesData)
    {
        // This method and the four after it do nothing when the seat has no hands.
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            playerHandsArray[handGesData.localSeat - 1].PlayEndTuiPai(handGesData.PosRight, handGesData.PosLeft);
        }
    }

    public void HandDice(HandGesData handGesData)
    {
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            // The dice gesture passes only the right-hand position.
            playerHandsArray[handGesData.localSeat - 1].PlayKaiJi(handGesData.PosRight);
        }
    }

    public void HandHeCha(HandGesData handGesData)
    {
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            playerHandsArray[handGesData.localSeat - 1].PlayHeCha(handGesData);
        }
    }

    public void HandDianZan(HandGesData handGesData)
    {
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            playerHandsArray[handGesData.localSeat - 1].PlayDianZan(handGesData);
        }
    }

    public void HandFenNu(HandGesData handGesData)
    {
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            playerHandsArray[handGesData.localSeat - 1].PlayFenNu(handGesData);
        }
    }

    public void HandCuiPai(HandGesData handGesData)
    {
        if (playerHandsArray[handGesData.localSeat - 1] != null)
        {
            playerHandsArray[handGesData.localSeat - 1].PlayCuiPai(handGesData);
        }
    }




    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        // The mediator is registered under the constant name, so it can be looked up by that name.
        AddMediator(new HandMediator(HandPanelMediatorName, this));
    }


}
