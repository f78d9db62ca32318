/*
 * Plays the character's Animator through a behavior tree chosen by the panel that hosts it. A
 * static constructor fills three lists of animation states. SetTreeType maps a panel name to a
 * tree type, builds that tree from GameConstDataMgr.jxwBTConfig and ticks its root once. After
 * that, Update ticks every frame, and SetBTAnimationArgu swaps in a new target state and ticks
 * straight away. The shown tree builders pass the animator into each animation node, so Awake must
 * run before any tree is built.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 机械王动画自定义状态机
/// </summary>
public class JxwAniBehaviorTree : AniBehaviorTree
{
    /// <summary>
    /// A static constructor runs once, before the type is first used, so all three lists are filled
    /// before any instance reads them.
    /// </summary>
    static JxwAniBehaviorTree()
    {
        // 初始化动画选择数据
        mainAni = new List<JxwAnimState>();
        mainAni.Add(JxwAnimState.Idle);
        mainAni.Add(JxwAnimState.Show01);
        mainAni.Add(JxwAnimState.Show02);
        mainAni.Add(JxwAnimState.Show03);
        mainAni.Add(JxwAnimState.Show04);
        mainAni.Add(JxwAnimState.Show05);
        mainAni.Add(JxwAnimState.Show06);
        mainAni.Add(JxwAnimState.Show07);

        // This list follows the same order as the children of the Mascot tree's choose node, from
        // Idle at index 0 to In at index 8.
        mascotAni = new List<JxwAnimState>();
        mascotAni.Add(JxwAnimState.Idle);
        mascotAni.Add(JxwAnimState.Touch_Mouth);
        mascotAni.Add(JxwAnimState.Touch_Left);
        mascotAni.Add(JxwAnimState.Touch_Fa);
        mascotAni.Add(JxwAnimState.Touch_Right);
        mascotAni.Add(JxwAnimState.Touch_Up);
        mascotAni.Add(JxwAnimState.Gift);
        mascotAni.Add(JxwAnimState.Upgrade);
        mascotAni.Add(JxwAnimState.In);

        // The Loading set has just two states, Idle and Loading.
        loadingAni = new List<JxwAnimState>();
        loadingAni.Add(JxwAnimState.Idle);
        loadingAni.Add(JxwAnimState.Loading);
    }

    /// <summary>
    /// 机械王动画状态数组
    /// </summary>
    /// <value>The main ani.</value>
    public static List<JxwAnimState> mainAni;
    /// <summary>
    /// 机械王动画状态数组
    /// </summary>
    /// <value>The mascot ani.</value>
    public static List<JxwAnimState> mascotAni;
    /// <summary>
    /// 机械王动画状态数组
    /// </summary>
    /// <value>The loading ani.</value>
    public static List<JxwAnimState> loadingAni;

    /// <summary>
    /// This defaults to Mascot. A panel name that SetTreeType does not match keeps the previous
    /// type, or Mascot if no type was ever set.
    /// </summary>
    private JxwBTType jxwBTType = JxwBTType.Mascot;

    /// <summary>
    /// Sets the type of the tree.
    /// </summary>
    /// <param name="panelName">Panel name.</param>
    public void SetTreeType(string panelName)
    {

        // Panel names must match exactly, case included: "MainUI" selects Main, but "mainui"
        // matches no case.
        switch (panelName)
        {
            case "MainUI":
                jxwBTType = JxwBTType.Main;
                break;
            case "UIMascotDailyPanel":
                jxwBTType = JxwBTType.Mascot;
                break;
			case "LoadingUI":
				jxwBTType = JxwBTType.Loading;
				break;
		}
        // The tree is rebuilt on every call, even when the type has not changed.
        InitBtTree();
    }

    /// <summary>
    /// Inits the bt tree.
    /// </summary>
    private void InitBtTree()
    {
        switch (jxwBTType)
        {
            case JxwBTType.Main:
                CreateBtTree(GameConstDataMgr.jxwBTConfig[JxwBTType.Main]);
                break;

            case JxwBTType.Mascot:
                CreateBtTree(GameConstDataMgr.jxwBTConfig[JxwBTType.Mascot]);
                break;

			case JxwBTType.Loading:
				CreateBtTree(GameConstDataMgr.jxwBTConfig[JxwBTType.Loading]);
				break;
		}
        // The new root is ticked once with the current animationArgu, so the tree starts without
        // waiting for the next Update.
        rootNode.Tick(animationArgu);
    }

    /// <summary>
    /// 机械王状态机 for Main
    /// </summary>
    private void JxwMainTree()
    {
        rootNode = BehaviorTreeNode.BT.RootNode();
        // The sequence runs its children in the listed order. WaittingForAvatarNode sits between
        // the Idle that follows Show03 and Show07.
        rootNode.OpenBranch(
            BehaviorTreeNode.BT.SequenceNode().OpenBranch(
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show01.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 4),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show02.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 5),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show03.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 5),
                BehaviorTreeNode.BT.WaittingForAvatarNode(),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show07.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show06.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 5),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show04.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Show05.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 5)
            )
        );
    }

    /// <summary>
    /// 机械王状态机 for Mascot
    /// </summary>
    private void JxwMascotTree()
    {
        rootNode = BehaviorTreeNode.BT.RootNode();
        // The choose node has one child per mascot state, in the same order as mascotAni.
        rootNode.OpenBranch(
            BehaviorTreeNode.BT.ChooseByStateArgNode().OpenBranch(
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Idle.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Touch_Mouth.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Touch_Left.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Touch_Fa.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Touch_Right.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Touch_Up.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Gift.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Upgrade.ToString(), 1),
                BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.In.ToString(), 1)
            )
        );
    }

    /// <summary>
    /// 机械王状态机 for Loading
    /// </summary>
    private void JxwLoadingTree()
    {
        rootNode = BehaviorTreeNode.BT.RootNode();
        // There is no composite node here, only the Loading animation under the root.
        rootNode.OpenBranch(
            BehaviorTreeNode.BT.JxwAnimationNode(animator, JxwAnimState.Loading.ToString(), 1));
    }

    void Awake()
    {
        // 获取动画控件
        this.animator = this.GetComponent<Animator>();
    }

    void Update()
    {
        // The tree advances once per frame while the component is enabled.
        Tick();
    }

    public void SetBTAnimationArgu(string stateName)
    {
        BehaviorTreeNode.BTAnimationArgu argu = new BehaviorTreeNode.BTAnimationArgu();
        argu.stateName = stateName;
        // Only In and Gift force a switch: SetBTAnimationArgu("Gift") sets forceSwitch to true,
        // while "Touch_Up" sets it to false. A null stateName throws on the call to Equals.
        argu.forceSwitch = stateName.Equals(JxwAnimState.In.ToString()) || stateName.Equals(JxwAnimState.Gift.ToString());
        animationArgu = argu;
        // The tree is ticked at once, so the new state applies before the next Update.
        Tick();
    }
}
