/*
 * Plays one named animation clip per die, chosen by face value, along with the dice sound. After a
 * 1.8 second timer, it reports Diceing completed and sends SendDiceDone. The clip lookup table is
 * filled in InitPanel, so StartDice needs InitPanel to have run first.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;

public class DicePanel : Panel {
    public const string DicePanelMediatorName = "DicePanelMediator";

    /// <summary>
    /// Maps face values 1 to 6 to clip names. Any other value makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<int, string> myDictionary = new Dictionary<int, string>();
    Animation dice1Ani;
    Animation dice2Ani;
    protected override void InitPanel() {
        myDictionary.Add(1, "one");
        myDictionary.Add(2, "two");
        myDictionary.Add(3, "three");
        myDictionary.Add(4, "four");
        myDictionary.Add(5, "five");
        myDictionary.Add(6, "six");

        dice1Ani = transform.Find("dice1").GetComponent<Animation>();
        dice2Ani = transform.Find("dice2").GetComponent<Animation>();
    }

    public void StartDice(DiceData diceData) {
        int numOne = diceData.diceOne;
        int numTwo = diceData.diceTwo;
        dice1Ani.Play(myDictionary[numOne]);
        dice2Ani.Play(myDictionary[numTwo]);
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.shaizi, SoundType.HumanPai);
        // Completion is signalled only when the 1.8 s timer fires, not when Play returns. The
        // timer is handed to the panel through AddTimer.
        AddTimer(
            Timer.Register(1.8f, () => {
                TransMgr.Instance.TransCompleted("Diceing");
                ApplicationFacade.Instance.SendNotification("SendDiceDone");
            })
            );
    }

    protected override void InitDataAndSetComponentState() {
    }

    protected override void RegisterComponent() {
    }

    protected override void RegisterMediator() {
        AddMediator(new DiceMediator(DicePanelMediatorName, this));
    }
}
