/*
 * Drives an Animator through the states Idle, Full and Open. Each Play method fetches the Animator
 * if it isn't cached, records the state and its name, and starts that state at once with
 * Animator.Play. Init caches the Animator and starts Idle. OnEndPlay replays whichever state was
 * recorded last.
 */
using UnityEngine;
using Avatar;

public class JubaopenAnimationManager : MonoBehaviour
{
    /// <summary>
    /// NULL marks no state, and OnEndPlay does nothing for it.
    /// </summary>
    public enum JubaopenAnimState
    {
        NULL,
        Idle,
        Full,
        Open,
    }

    private Animator m_Animator;
    private string m_CurStateName;
    private float m_NormalizedTime;
    private JubaopenAnimState m_state;
    private bool m_IsCallBack = true;
    private int m_LoopCount = 1;
    private int m_IdleNum = 0;
    public void Init()
    {
        m_Animator = GetComponent<Animator>();
    

        PlayIdle();
    }

    /// <summary>
    /// 播放动画状态，无过渡
    /// </summary>
    public void PlayIdle()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }


        m_state = JubaopenAnimState.Idle;

        m_CurStateName = "Idle";

        m_IsCallBack = false;

        // Animator.Play switches straight to the named state without a crossfade.
        m_Animator.Play(m_CurStateName);

    }

    public void PlayOpen()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }


        m_state = JubaopenAnimState.Open;

        m_CurStateName = "Open";

        m_IsCallBack = false;

        m_Animator.Play(m_CurStateName);

    }

    public void PlayFull()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }


        m_state = JubaopenAnimState.Full;

        m_CurStateName = "Full";

        m_IsCallBack = false;

        m_Animator.Play(m_CurStateName);

    }

    /// <summary>
    /// Ignores its arguments and restarts the recorded state, so a call at the end of a clip
    /// repeats that clip.
    /// </summary>
    private void OnEndPlay(string stateName, bool isLoop, int loopCount)

    {

        switch (m_state)
        {
            case JubaopenAnimState.Open:
                PlayOpen();
                break;
            case JubaopenAnimState.Idle:
                PlayIdle();
                break;
            case JubaopenAnimState.Full:
                PlayFull();
                break;
            default:
                break;
        }
    }
}
