/*
 * Shows a single guide-finger effect over a target LGui element and moves it between targets.
 * TweenHand2Target reparents the hand next to the target's lower-right edge and pushes it back
 * inside the target when its tip would fall outside. A priority gate rejects requests below the
 * current priority. HandReset hides the hand, returns it to this manager and drops the priority to
 * Bottom. isReset records whether a hand is currently shown, and IsPlayingTween reports the
 * opposite.
 */
using DG.Tweening;
using LGui;
using UnityEngine;

//指引手 管理器
public class UIHandManager : MonoSingleton<UIHandManager>
{
    /// <summary>
    /// 手指优先级 顶层 > 中层 > 底层（首次登陆的高优先级提示作用）
    /// </summary>
    public enum HandPriority
    {
        /// <summary>
        /// Enum order matters: TweenHand2Target compares values, so Bottom &lt; Center &lt; Top.
        /// </summary>
        Bottom, //底层
        Center, //中间层
        Top, //顶层
    }

    /// <summary>Sorting layer names the hand is put on.</summary>
    public static class UINameDef
    {
        public const string UI = "UI";
    }

    private LGuiRootMgr uiHand;
    private GameObject mObj;
    //指引手 是否已重置
    private bool isReset;
    //指引手 当前选择的目标（UGui按钮）targetRect
    private LGuiBase mTarget;
    //手指偏移（手指图片包含手指间隙留白，此偏移靠调整手指位置来减小留白）
    private Vector3 deltaHandEdgePosi = new(-28.7f, 35.4f);

    //动画移动偏移
    private Vector3 animMoveDelta = new (-23.2f, 14.6f);

    private Vector3 HandEdgeStartPosi; //手指 边缘（端点） 起始 位置
    private Vector3 HandEdgeEndPosi; //手指 边缘（端点） 结束 位置
    //记录当前的优先级
    private HandPriority currentPriority = HandPriority.Bottom;

    protected override void Init()
    {
        base.Init();
        if (uiHand == null)
        {
            // The module is created only once; mObj is the finger effect child that is shown and
            // hidden.
            uiHand = LGuiGlobal.Mgr.CreateModule(gameObject, "M_hand");
            mObj = uiHand.transform.Find("Fx_Teach_Finger").gameObject;
        }
    }

    #region 指引手指 核心功能
    /// <summary>
    /// 方法：指引手重置（上一个指引完成引导的重置）
    /// </summary>
    public void HandReset()
    {
        // Priority is lowered even when the hand is already reset, so any later request is
        // accepted.
        this.currentPriority = HandPriority.Bottom;
        // The isReset guard makes repeated resets cheap and avoids touching a target that was
        // already released.
        if (!isReset && !MonoSingleton<UIHandManager>.InstanceIsNull() && uiHand != null)
        {
            if (mTarget != null)
            {
                mTarget.IsSetHandUI = false;
            }

            isReset = true; //手指位置还原标记
            mObj.gameObject.SetActive(false);
            uiHand.transform.SetParent(transform, false);
            uiHand.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 切换手指到目标位置
    /// </summary>
    /// <param name="target">目标 ugui按钮</param>
    /// <param name="offset">手指偏移</param>
    public void TweenHand2Target(LGuiBase target, string sortLayer, HandPriority handPriority = HandPriority.Bottom, int fxOder = 804, Vector3 offset = default, Transform parent = null)
    {
            //null或者优先级低则return
        if (target == null || uiHand == null || (handPriority < this.currentPriority)) return;

        // The reset here releases the previous target and resets priority before the new values
        // are set.
        HandReset();
        //赋值当前的优先级
        currentPriority = handPriority;
        //手指位置还原标记
        isReset = false;
        //目标
        mTarget = target;
        mTarget.IsSetHandUI = true;
        //目标矩形区域
        mObj.gameObject.SetActive(true);
        // Half width right and half height down from the target's local position; for a centred
        // pivot this is the target's lower-right corner.
        float width = mTarget.Rect.size.x;
        float height = mTarget.Rect.size.y;
        if (parent != null)
        {
            // With an explicit parent, the point is turned into world space and kept while
            // reparenting. offset and the clamp below are not applied in this case.
            var pos = target.transform.parent.GetComponent<RectTransform>().TransformPoint(target.transform.localPosition + new Vector3(width / 2, -height / 2));
            uiHand.transform.position = pos;
            uiHand.transform.SetParent(parent, true);
        }
        else
        {
            //指引手 设置到目标目标 局部坐标
            uiHand.transform.SetParent(mTarget.transform.parent, false);
            uiHand.transform.localPosition = mTarget.transform.localPosition + new Vector3(width / 2, -height / 2) + offset;
            // Reparenting to the target while keeping world position makes the hand follow the
            // target afterwards.
            uiHand.transform.SetParent(mTarget.transform, true);
        }

        if (parent == null)
        {
            //手指边缘在目标的位置
            HandEdgeStartPosi = uiHand.transform.localPosition + deltaHandEdgePosi;
            HandEdgeEndPosi = HandEdgeStartPosi + animMoveDelta; //(以_左上角为原点作为坐标系)  目标位置手指端点位置
            //考虑边缘位置是否需要放到屏幕内
            if (!(HandEdgeEndPosi.x >= 0 && HandEdgeEndPosi.y <= 0))
                uiHand.transform.localPosition = new Vector3((uiHand.transform.localPosition.x - HandEdgeEndPosi.x), (uiHand.transform.localPosition.y - HandEdgeEndPosi.y), uiHand.transform.localPosition.z); //放到屏幕内
        }
        Singleton<UIManager>.instance.SetFxOrder(mObj, fxOder, sortLayer);
    }

    public bool IsPlayingTween()
    {
        // isReset starts false, so this also returns true before any hand has been shown.
        return !isReset;
    }
    #endregion

    public override void Dispose()
    {
    }
}
