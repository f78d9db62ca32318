using System.Collections.Generic;

namespace BehaviorTreeNode
{
    /// <summary>
    /// One node of a tree in Config/BehaviorTreeConfig, as GameConstDataMgr reads it; BT.CreateBTNode
    /// makes the node from it. weight holds the children's weights for a RandomChooseNode.
    /// </summary>
    public class BTConfigNode
    {
        public string nodeType;
        public string stateName;
        public int loopCount = 1;
        public int randomMin;
        public int randomMax;
        public List<BTConfigNode> childern = new List<BTConfigNode>();
        public List<int> weight = new List<int>();
    }

    /// <summary>
    /// The argument a tree gets with one tick. forceSwitch lets it interrupt a running child.
    /// </summary>
    public class BTBaseArgu
    {
        public bool forceSwitch;
    }

    /// <summary>
    /// Asks the tree to play the animation state stateName.
    /// </summary>
    public class BTAnimationArgu : BTBaseArgu
    {
        public string stateName;
    }
}
