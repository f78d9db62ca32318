/*
 * Builds a tree of animation nodes for this object's Animator from a nested config and ticks its
 * root, passing a pending argument to one tick only.
 */
using UnityEngine;
using BehaviorTreeNode;

public class AniBehaviorTree : MonoBehaviour
{

	protected RootNode rootNode;
	protected Animator animator;

	protected BTAnimationArgu animationArgu; // X行为树每帧参数

	void Awake()
	{
		animator = GetComponent<Animator>();
	}
	// Use this for initialization
	void Start()
	{
		
	}
	
	protected void CreateBtTree(BTConfigNode configNode)
	{
		rootNode = CreateBtNode(configNode) as RootNode;
	}

	protected BTNode CreateBtNode(BTConfigNode configNode)
	{
		var node = BT.CreateBTNode(animator, configNode);
		// Children are built depth-first before they are attached, so any config node with
		// children must create a branch node.
		if (configNode.childern.Count > 0)
		{
			BTNode[] children = new BTNode[configNode.childern.Count];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = CreateBtNode(configNode.childern[i]);
			}
			(node as BranchNode).OpenBranch(children);
		}
		return node;
	}

    protected void Tick()
    {
        if (animationArgu == null)
        {
            rootNode.Tick(null);
        }
        else
        {
            rootNode.Tick(animationArgu);
            animationArgu = null;
        }
    }
}
