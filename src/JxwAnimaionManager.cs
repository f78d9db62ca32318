/*
 * Holds animation state for a model's Animator. On enable it caches the Animator. On disable it
 * cancels the keep-idle timer and clears keepIdle. On destroy it empties the queued animation
 * items.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Avatar;

public class JxwAnimaionManager : MonoBehaviour
{
    private Animator m_Animator;
    private Animator m_JxwAnimator;
    private JxwAnimState m_state;
    private string m_CurStateName;
    /// <summary>
    /// A queue entry that pairs a state with a delay, which is zero when not given.
    /// </summary>
    struct AniamtionItem
    {
        public JxwAnimState state;
        public float delay;
        public AniamtionItem(JxwAnimState aState, float aDelay = 0)
        {
            state = aState;
            delay = aDelay;
        }
    }
    private List<AniamtionItem> animationItems = new List<AniamtionItem>();
    public bool m_isPlayAct = false;
    private bool m_isPlayAuto;
    private int nextPlayIndex;

    private bool keepIdle = false;
    private bool isLoop;
    GameDataProxy gameDataProxy;
    RoleProxy roleProxy;
    Timer keepIdleTimer;
    private void OnEnable()
    {
        m_Animator = GetComponent<Animator>();
    }
    private void OnDisable()
    {
        // The timer may never have been registered, hence the null-conditional call.
        keepIdleTimer?.Cancel();
        keepIdle = false;
    }

    private void OnDestroy()
    {
        animationItems.Clear();
    }
}
