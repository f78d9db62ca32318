/*
 * Animation node for JxwAnimState states. Each time a play starts, it sends "OnPlayAnimation" with
 * the state. It then sends "RefreshJxwMsg" with a type code: 1 for Show01, 2 for states listed in
 * JxwAniBehaviorTree.mainAni, and 0 otherwise (including NULL). For Show07 it also asks the
 * avatar's behaviour tree to play Show02. Finally it restarts the same state on a second Animator
 * found under the node's own Animator.
 */
using UnityEngine;
using System;

namespace BehaviorTreeNode
{
    public class JxwAnimationNode : PlayAnimationNode
    {
        private Animator hatAnimator;
        private JxwAnimState aniState;
        RoleProxy roleProxy = null;

        public JxwAnimationNode(Animator aAnimator, string aStateName, int aLoopCount = 1) :
            base(aAnimator, aStateName, aLoopCount)
        {
            // Enum.Parse is case-sensitive here and throws if aStateName is not a JxwAnimState
            // member, so every state name given to this node must match one exactly.
            aniState = (JxwAnimState)(Enum.Parse(typeof(JxwAnimState), aStateName));
        }

        private void Interactive()
        {
            if (aniState == JxwAnimState.Show07)
            {
                roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
                if (roleProxy.GetData.isPrefabExist)
                {
                    AvatarAniBehaviorTree aniTree = roleProxy.GetData.GetAvatarAniBehaviorTree();
                    if (aniTree != null)
                    {
                        // Runs only when the role prefab exists and the avatar tree is available;
                        // otherwise the Show07 play has no effect on the avatar.
                        aniTree.SetBTAnimationArgu(AnimStateName.Show02.ToString(), true);
                    }
                }
            }
        }

        public override void OnPlayFromStart()
        {
            base.OnPlayFromStart();

            int type = 0;
            if (aniState != JxwAnimState.NULL)
            {
                ApplicationFacade.Instance.SendNotification("OnPlayAnimation", aniState);
                if (aniState == JxwAnimState.Show01)
                {
                    type = 1;
                }
                else if (JxwAniBehaviorTree.mainAni.Contains(aniState))
                {
                    type = 2;
                }

                Interactive();
            }
            ApplicationFacade.Instance.SendNotification("RefreshJxwMsg", type);

            if (hatAnimator == null)
            {
                // GetComponentsInChildren also returns the Animator on the object itself, listed
                // first, so index 1 is the first Animator beneath it. The result is cached; while
                // no second Animator is found, the search repeats on every start.
                Animator[] animSequence = this.animator.GetComponentsInChildren<Animator>();
                if (animSequence != null && animSequence.Length > 1)
                {
                    hatAnimator = animSequence[1];
                }
            }

            if(hatAnimator != null)
            {
                // Restarts the second Animator on layer 0 at time 0 with the same state name, so
                // both Animators begin the state together.
                hatAnimator.Play(stateName, 0, 0f);
            }

            base.OnPlayFromStart();
        }
    }
}
