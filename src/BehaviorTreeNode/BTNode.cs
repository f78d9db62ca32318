using System.Collections.Generic;

namespace BehaviorTreeNode
{
    /// <summary>
    /// A behaviour-tree node. Its parent ticks it once a frame; it answers Running until it ends in
    /// Success or Failure.
    /// </summary>
    public abstract class BTNode
    {
        public abstract BTState Tick(object obj = null);

        /// <summary>
        /// Puts the node back to its start, so the next tick begins it again.
        /// </summary>
        public virtual void Reset() { }

        /// <summary>
        /// Stops the node while it runs, because its parent switches away from it.
        /// </summary>
        public virtual BTState Abort()
        {
            return BTState.Failure;
        }
    }

    /// <summary>
    /// A node with children, of which activeChild is the one being run.
    /// </summary>
    public abstract class BranchNode : BTNode
    {
        public List<BTNode> children = new List<BTNode>();
        public int activeChild;

        public BranchNode OpenBranch(params BTNode[] nodes)
        {
            children.AddRange(nodes);
            return this;
        }

        public override void Reset()
        {
            activeChild = 0;
            foreach (var child in children)
            {
                child.Reset();
            }
        }

        public override BTState Abort()
        {
            children[activeChild].Abort();
            Reset();
            return BTState.Failure;
        }
    }

    /// <summary>
    /// The top of a tree: passes the frame's argument to its child.
    /// </summary>
    public class RootNode : BranchNode
    {
        public new RootNode OpenBranch(params BTNode[] nodes)
        {
            base.OpenBranch(nodes);
            return this;
        }

        public override BTState Tick(object obj = null)
        {
            return children[activeChild].Tick(obj);
        }
    }

    /// <summary>
    /// Runs its children one after another. It succeeds when the last one does, fails as soon as one
    /// fails, and then starts over from the first.
    /// </summary>
    public class SequenceNode : BranchNode
    {
        public override BTState Tick(object obj = null)
        {
            BTState state = children[activeChild].Tick();
            if (state == BTState.Running)
            {
                return state;
            }
            if (state == BTState.Success && ++activeChild < children.Count)
            {
                return BTState.Running;
            }
            Reset();
            return state;
        }
    }

    /// <summary>
    /// Waits until WaittingCheck is true, then succeeds.
    /// </summary>
    public abstract class WaittingNode : BTNode
    {
        public abstract bool WaittingCheck();

        public override BTState Tick(object obj = null)
        {
            return WaittingCheck() ? BTState.Success : BTState.Running;
        }
    }
}
