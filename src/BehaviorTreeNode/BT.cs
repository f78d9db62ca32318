/*
 * Builds behaviour-tree nodes from code or from one config node. Each builder only forwards its
 * arguments to the node's constructor. CreateBTNode maps a config's nodeType string to one of
 * those builders and leaves adding children to its caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorTreeNode
{
    /// <summary>
    /// Makes behaviour-tree nodes, in code or from a node of Config/BehaviorTreeConfig.
    /// </summary>
    public static class BT
    {
        public static RootNode RootNode() { return new RootNode(); }
        public static SequenceNode SequenceNode() { return new SequenceNode(); }
        public static ChooseByStateArgNode ChooseByStateArgNode() { return new ChooseByStateArgNode(); }
        /// <summary>
        /// weight is passed as it stands. The node is built before any children exist, so its
        /// length is not compared with the child count here.
        /// </summary>
        public static RandomChooseNode RandomChooseNode(List<int> weight) { return new RandomChooseNode(weight); }
        /// <summary>
        /// A config that omits the bounds leaves randomMin and randomMax at their field default of
        /// 0.
        /// </summary>
        public static RamdonLoopNode RamdonLoopNode(int min, int max) { return new RamdonLoopNode(min, max); }
        public static WaittingForAvatarNode WaittingForAvatarNode() { return new WaittingForAvatarNode(); }

        public static AvatarAniNode AvatarAniNode(Animator animator, string stateName, int loopCount = 1)
        {
            return new AvatarAniNode(animator, stateName, loopCount);
        }

        public static JxwAnimationNode JxwAnimationNode(Animator animator, string stateName, int loopCount = 1)
        {
            return new JxwAnimationNode(animator, stateName, loopCount);
        }

        /// <summary>
        /// Makes the node named by the config's nodeType, without its children; null for an unknown
        /// type.
        /// </summary>
        public static BTNode CreateBTNode(Animator animator, BTConfigNode config)
        {
            // The match is case-sensitive on the exact class names, including the spellings
            // RamdonLoopNode and WaittingForAvatarNode, so the config text must use them exactly
            // as written here.
            switch (config.nodeType)
            {
                case "RootNode": return RootNode();
                case "SequenceNode": return SequenceNode();
                case "ChooseByStateArgNode": return ChooseByStateArgNode();
                case "RandomChooseNode": return RandomChooseNode(config.weight);
                case "RamdonLoopNode": return RamdonLoopNode(config.randomMin, config.randomMax);
                case "WaittingForAvatarNode": return WaittingForAvatarNode();
                // Only the two animation nodes take the animator. loopCount falls back to 1 from
                // the BTConfigNode field initializer.
                case "AvatarAniNode": return AvatarAniNode(animator, config.stateName, config.loopCount);
                case "JxwAnimationNode": return JxwAnimationNode(animator, config.stateName, config.loopCount);
            }
            // An unknown type is logged and gives null. A caller that adds it as a child gets a
            // NullReferenceException later, because branch nodes tick children[activeChild]
            // without a null check.
            Debug.LogError("unknown behaviour tree node type: " + config.nodeType);
            return null;
        }
    }
}
