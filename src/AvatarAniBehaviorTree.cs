/*
 * Drives the avatar portrait's Animator from a behavior tree that Awake builds from the shared
 * avatar config and Update ticks every frame. SetBTAnimationArgu queues a requested state and
 * ticks at once, so the request takes effect immediately rather than on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorTreeNode;


public class AvatarAniBehaviorTree : AniBehaviorTree
{
	void Awake()
	{
		// Unity calls this Awake instead of the base one, so the Animator is fetched again here.
		// It must be set before CreateBtTree, which hands it to every node.
		animator = GetComponent<Animator>();
		this.CreateBtTree(GameConstDataMgr.avatarBTConfig);
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		Tick();
	}

	/// <summary>
	/// 设置X行为树参数
	/// </summary>
	/// <param name="stateName"></param>
	/// <param name="forceSwitch"></param>
	public void SetBTAnimationArgu(string stateName, bool forceSwitch = false)
	{
		var animationArgu = new BTAnimationArgu();
		animationArgu.stateName = stateName;
		animationArgu.forceSwitch = forceSwitch;
		this.animationArgu = animationArgu;
		// This tick consumes and clears the argument, so the Update tick later in the frame passes
		// null.
		Tick(); // 立刻切换状态
	}

	/// <summary>
	/// 当前avatar立绘是否在idle
	/// </summary>
	/// <returns></returns>
	public bool IsInIdle()
	{
		bool result = false;
		if (this.animator != null)
		{
			AnimatorStateInfo stateinfo = this.animator.GetCurrentAnimatorStateInfo(0);
			if (stateinfo.IsName(AnimStateName.Idle01.ToString()))
			{
				result = true;
			}
		}
		return result;
	}

    private void AvatarBT()
    {
        rootNode = BT.RootNode().OpenBranch(
            BT.ChooseByStateArgNode().OpenBranch(
                BT.SequenceNode().OpenBranch(
                    BT.AvatarAniNode(animator, "Show01"),
                    BT.RamdonLoopNode(2, 6).OpenBranch(BT.AvatarAniNode(animator, "Idle01")),
                    BT.RandomChooseNode(new List<int> { 70,30 }).OpenBranch(BT.AvatarAniNode(animator, "Show01")),
                    BT.RamdonLoopNode(2, 6).OpenBranch(BT.AvatarAniNode(animator, "Idle01"))
                    ),
                BT.AvatarAniNode(animator, "Show02"),
                BT.AvatarAniNode(animator, "Change01"),
                BT.AvatarAniNode(animator, "Win"),
                BT.AvatarAniNode(animator, "Idle01")
            )
        );
    }
}
