/*
 * Base for branch nodes that run one child at a time, with a subclass's SelectorRule choosing the
 * index. Each Tick first ticks the current child. With no argument, it only continues that child
 * and drops back to index 0 once the child stops running. With an argument, a running child is cut
 * short only if it is child 0 or the argument sets forceSwitch. A child that has finished is
 * always replaced by the new selection.
 */
using UnityEngine;

namespace BehaviorTreeNode
{
    public abstract class ChooseNode : BranchNode
    {
        protected abstract int SelectorRule(object obj);

        protected virtual BTState UpdateActiveChild(int selectIndex)
        {
            activeChild = selectIndex;
            // The chosen child is ticked in the same call, after the previous one was already
            // ticked above. The new child's state is what Tick returns.
            return children[activeChild].Tick();
        }

        public override BTState Tick(object obj = null)
        {
            BTState hasFinishChildState = children[activeChild].Tick();

            if (obj == null)
            {
                if (hasFinishChildState == BTState.Running)
                {
                    return hasFinishChildState;
                }
                else
                {
                    activeChild = 0;
                    return hasFinishChildState;
                }

            }

            int newIndex = SelectorRule(obj);
            if (hasFinishChildState == BTState.Running)
            {
                BTBaseArgu baseArgu = obj as BTBaseArgu;
                // Child 0 acts as an interruptible default. Any other running child keeps playing
                // unless forceSwitch is set.
                if (activeChild == 0 || (baseArgu != null && baseArgu.forceSwitch))
                {
                    children[activeChild].Abort();
                    return UpdateActiveChild(newIndex);
                }
                else
                {
                    return hasFinishChildState;
                }
            }

            return UpdateActiveChild(newIndex);
        }

    }
}
