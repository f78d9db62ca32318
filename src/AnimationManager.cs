/*
 * Drives a character Animator through a small state machine. Each Play method records m_state and
 * the state name, then starts the clip. FixedUpdate watches normalized time on the base layer to
 * detect when that clip ends or finishes another loop. OnEndPlay picks the next clip from m_state.
 * A change leads to the show clip, and a show leads into an idle loop repeated a random 3 to 6
 * times. After that a random clip plays, and then the idle loop returns. Init must run first,
 * because it fetches the Animator.
 */
using LGui;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager : MonoBehaviour
{
    /// <summary>
    /// Candidate clips for PlayRandom. m_RandomNum is how many leading entries may be drawn.
    /// </summary>
    private string[] m_RandomAnimations = new string[] { "Show01", "Show01" };
    private int m_RandomNum = 2;
    private Animator m_Animator;
    private string m_CurStateName;
    private bool m_IsCallBack = true;
    private float m_NormalizedTime;
    private AnimState m_state;
    private int m_IdleNum;
    private int m_LoopCount = 1;

    public void Init()
    {
        m_Animator = GetComponent<Animator>();
        PlayIdle();
    }

    //出场
    public void PlayShow()
    {
        m_state = AnimState.GroupA_Showing;
        m_CurStateName = "Show01";
        m_IsCallBack = false;
        m_Animator.Play(m_CurStateName);

        // Resets the draw range, so every candidate is eligible again after a show.
        m_RandomNum = m_RandomAnimations.Length;
    }

    public void PlayShow02()
    {
        m_state = AnimState.GroupA_Showing;
        m_CurStateName = "Show02";
        m_IsCallBack = false;
        m_Animator.Play(m_CurStateName);
    }

    //等待状态
    public void PlayIdle()
    {
        m_state = AnimState.Idleing;
        m_CurStateName = "Idle01";
        m_IsCallBack = false;
        m_Animator.CrossFade(m_CurStateName, 0.2f);
    }

    //变身
    public void PlayChange()
    {
        m_state = AnimState.Change;
        m_CurStateName = "Change01";
        m_IsCallBack = false;
        m_Animator.Play(m_CurStateName);
    }

    //Win
    public void PlayWin()
    {
        m_state = AnimState.Win;
        m_CurStateName = "Win";
        m_IsCallBack = false;
        m_Animator.Play(m_CurStateName);
    }

    //A组第二阶段,idle
    void PlayLoopIdle()
    {
        m_state = AnimState.GroupA_Idle;
        m_CurStateName = "Idle01";
        m_IsCallBack = false;
        // A time offset of 0 restarts Idle01 from its beginning, so loop counting starts fresh
        // even if Idle01 was already playing.
        m_Animator.CrossFade(m_CurStateName, 0.2f, -1, 0f);
    }

    //循环次数，从3-6
    void RandomIdleNum()
    {
        System.Random rand = new System.Random();
        // Next() is never negative, so % 4 gives 0 to 3 and the idle count is 3 to 6.
        m_IdleNum = rand.Next() % 4 + 3;
    }

    //A组第三阶段,random
    void PlayRandom()
    {
        m_state = AnimState.GroupA_Random;
        System.Random rand = new System.Random();
        var randNum = rand.Next() % m_RandomNum;
        var value = m_RandomAnimations[randNum];
        // The chosen clip is swapped into the last slot and the range shrinks to Length - 1, so
        // the next draw cannot repeat it. With two entries, drawing index 0 moves that clip to
        // index 1, and the next draw can only take index 0.
        m_RandomAnimations[randNum] = m_RandomAnimations[m_RandomAnimations.Length - 1];
        m_RandomAnimations[m_RandomAnimations.Length - 1] = value;

        m_CurStateName = value;
        m_RandomNum = m_RandomAnimations.Length - 1;
        m_IsCallBack = false;
        m_Animator.CrossFade(m_CurStateName, 0.2f);
    }

    public void OnInteractiveAni(JxwAnimState state)
    {
        PlayShow02();
    }

    public void FixedUpdate()
    {
        if (m_Animator == null || !m_Animator.enabled)
        {
            return;
        }

        AnimatorStateInfo animState = m_Animator.GetCurrentAnimatorStateInfo(0);

        // Acts only when time has moved and the current state is the requested one. A crossfade's
        // outgoing state, or a frame with no progress, triggers nothing.
        if (m_NormalizedTime != animState.normalizedTime && animState.IsName(m_CurStateName))
        {
            m_NormalizedTime = animState.normalizedTime;

            if (m_NormalizedTime < 1)
            {
                // A time below 1 means the clip restarted or a new one began, so loop counting
                // starts over.
                m_LoopCount = 1;
            }

            if (animState.loop)
            {
                // Looping clips report each finished pass. At time 1.02 the count goes to 2 and
                // OnEndPlay receives 1; at 2.01 it receives 2.
                if (m_NormalizedTime >= m_LoopCount)
                {
                    m_LoopCount++;
                    OnEndPlay(m_CurStateName, animState.loop, m_LoopCount - 1);
                }
            }
            else
            {
                // Non-looping clips report only once. Every Play method clears m_IsCallBack, which
                // re-arms the report.
                if (m_NormalizedTime >= 1 && m_IsCallBack == false)
                {
                    m_IsCallBack = true;
                    OnEndPlay(m_CurStateName, animState.loop, m_LoopCount);
                }
            }
        }
    }

    void OnEndPlay(string stateName, bool isLoop, int loopCount)
    {
        switch (m_state)
        {
            case AnimState.Change:
                PlayShow();
                break;
            case AnimState.GroupA_Showing:
                RandomIdleNum();
                PlayLoopIdle();
                break;
            case AnimState.GroupA_Idle:
                {
                    // Stays in the idle loop until the reported loop count reaches m_IdleNum.
                    if (isLoop && m_IdleNum <= loopCount)
                    {
                        PlayRandom();
                    }
                }
                break;
            case AnimState.GroupA_Random:
                RandomIdleNum();
                PlayLoopIdle();
                break;
            case AnimState.GroupA_Show:
            case AnimState.Idleing:
                break;
            case AnimState.Idle:
                PlayIdle();
                break;
        }
    }

    public bool IsInIdle()
    {
        return m_state == AnimState.GroupA_Idle;
    }
}
