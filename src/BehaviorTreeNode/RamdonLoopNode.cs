/*
 * Branch node that repeats its active child and resets it after each finish. It reports Success
 * once the number of finishes reaches a loop count. That count is drawn again on every Tick, so
 * the stop point is decided at each finish rather than fixed up front.
 */
using UnityEngine;

namespace BehaviorTreeNode
{
    public class RamdonLoopNode : BranchNode
    {
        protected int curCount = 0;            
        protected int min;                      
        protected int max;                      

        public RamdonLoopNode(int aMin,int aMax)
        {
            min = aMin;
            max = aMax;
        }

        public override void Reset()
        {
            base.Reset();
            curCount = 0;
        }

        protected virtual int RandomLoopCount()
        {
            // Integer Random.Range excludes max: min 2 and max 5 give 2, 3 or 4, and min equal to
            // max returns min.
            return UnityEngine.Random.Range(min, max);
        }

        public override BTState Tick(object obj = null)
        {
            int loopCount = RandomLoopCount();
            BTState curState = children[activeChild].Tick();

            if (curState != BTState.Running)
            {
                curCount += 1;
                children[activeChild].Reset();

                // For example, after the 3rd finish curCount is 3; the node stops if this Tick
                // drew 3 or less and keeps looping otherwise.
                if (curCount >= loopCount)
                {
                    return BTState.Success;
                }
                else
                {
                    return BTState.Running;
                }
            }

            return curState;
        }
    }
}
