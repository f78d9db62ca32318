/*
 * Leaf node that plays one Animator state and reports Running until the state has played loopCount
 * times. The first Tick starts the state and calls OnPlayFromStart. Each later Tick reads layer
 * 0's normalized time. When that time reaches 1, the node counts one loop and either restarts the
 * state, calling the hook again, or resets, calls OnPlayEnd and returns Success. Abort resets the
 * node too, so the next Tick starts from the beginning.
 */
using UnityEngine;

namespace BehaviorTreeNode
{
    public class PlayAnimationNode : BTNode
    {
        public string stateName;      
        protected Animator animator;     
        protected bool hasPlay;              
        protected int curCount;                 
        /// <summary>
        /// -1 repeats forever. With 2, the first completion sets curCount to 1 and restarts the
        /// state; the second sets it to 2 and returns Success. A value of 0 behaves like 1.
        /// </summary>
        protected int loopCount = 1;            

        public PlayAnimationNode(Animator aAnimator, string aStateName, int aLoopCount = 1)
        {
            animator = aAnimator;
            stateName = aStateName;
            loopCount = aLoopCount;  
        }

        public virtual void OnPlayFromStart() { }

        public virtual void OnPlayEnd() { }

        public override void Reset()
        {
            hasPlay = false;
            curCount = 0;
        }

        public override BTState Tick(object obj = null)
        {
            if (!hasPlay)
            {
                animator.Play(stateName, 0, 0f);
                OnPlayFromStart();
                hasPlay = true;
                return BTState.Running;
            }
            else
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    curCount += 1;
                    if (curCount >= loopCount && loopCount != -1)
                    {
                        // Reset runs before OnPlayEnd, so an override of OnPlayEnd already sees
                        // hasPlay false and curCount 0.
                        Reset();
                        OnPlayEnd();
                        return BTState.Success;
                    }
                    else
                    {
                        animator.Play(stateName, 0, 0f);
                        OnPlayFromStart();
                        return BTState.Running;
                    }
                }
                else
                {
                    return BTState.Running;
                }
            }
        }

        public override BTState Abort()
        {
            base.Abort();
            Reset();

            return BTState.Failure;
        }
    }
}
