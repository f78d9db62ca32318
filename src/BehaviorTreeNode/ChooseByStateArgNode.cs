/*
 * Picks the child whose PlayAnimationNode stateName equals the argument's stateName, taking the
 * first match in list order. If the argument is not a BTAnimationArgu, or no child matches, it
 * falls back to child 0.
 */
using System;
using UnityEngine;

namespace BehaviorTreeNode
{
    public class ChooseByStateArgNode : ChooseNode
    {
        protected override int SelectorRule(object obj)
        {
            BTAnimationArgu argu = obj as BTAnimationArgu;

            if (argu != null)
            {
                string checkStateName = argu.stateName;
                for (int i = 0; i < children.Count; i++)
                {
                    PlayAnimationNode node = children[i] as PlayAnimationNode;
                    if (node != null && node.stateName.Equals(checkStateName))
                    {
                        return i;
                    }
                }
            }

            return 0;
        }
    }

}
