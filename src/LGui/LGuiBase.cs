/*
 * Gives UI elements a common MonoBehaviour base that receives Unity EventSystem pointer callbacks
 * and routes them into per-kind LGuiEvent slots held in an array indexed by LGuiEventType
 * constants. The Add* methods fill those slots through doAdd, which creates the array on first use
 * and switches raycasting on for pointer-driven kinds. The class also wraps DOTween calls so every
 * tween it starts targets the cached RectTransform, which lets the DOKill/DOComplete family act on
 * all of them together. It also exposes RectTransform properties, handles destruction and
 * hand-guide reset, and attaches LGuiTweenerInternal preset animations. LGuiCanvas forwards to a
 * serialized Canvas, and LGuiEmpty uses an LGuiEmptyEx graphic as its raycast target and a
 * CanvasGroup for alpha.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace LGui{
    /// <summary>
    /// UI基础组件
    /// </summary>
    public abstract class LGuiBase : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler,IDropHandler
    {
        /// <summary>
        /// Raw hooks that OnPointerDown, OnPointerUp and OnPointerClick run first, before the
        /// m_events null check, so they fire even when no LGuiEvent was ever added.
        /// </summary>
        internal Action<PointerEventData> m_pointDown;//!< 按下回调
        internal Action<PointerEventData> m_pointUp;//!< 抬起回调
        internal Action<PointerEventData> m_pointClick;//!< 点击回调

        /// <summary>
        /// Assigned by SetTweenType and cleared by ResetTween; PlayTween logs an error while this
        /// is null.
        /// </summary>
        LGuiTweenerInternal tweener;//动效器
        TweenType tweenType;//!< 动画类型

        /// <summary>
        /// When true, both OnDestroy and the AddOnClick wrapper call UIHandManager.HandReset once
        /// and then clear the flag, so a second click or the later destroy does not reset again.
        /// </summary>
        private bool isSetHandUI = false;//是否设置手势
        public bool IsSetHandUI
        {
            get { return isSetHandUI; }
            set { isSetHandUI = value; }
        }

        // 动态类型
        [SerializeField] DynamicType dynamicType = DynamicType.None;//!< 动态属性
        public DynamicType GetDynamicType
        {
            get { return dynamicType; }
            set { dynamicType = value; }
        }

        // 自转换的RectTransform
        [SerializeField] RectTransform m_rectTransform;//!< 自身
        /// <summary>
        /// Makes the GetComponent lookup happen only on the first access; afterwards
        /// m_rectTransform is returned as is, even if that lookup gave null. ToSavePrefab clears
        /// both fields so the next access looks it up again.
        /// </summary>
        private bool m_IsGetRectTransform = false;//!< 是否获取rectTransform
        public RectTransform CachedRectTransform { get {
                if(!m_IsGetRectTransform)
                {
                    m_IsGetRectTransform = true;
                    m_rectTransform = GetComponent<RectTransform>();
                }
                return m_rectTransform; } }//!< 返回自身UI组件
        public GameObject GameObject { get { return gameObject; } }
        public GameObject CachedGameObject { get { return gameObject; } }

        // 处理事件
        private LGuiEvent[] m_events = null;//!< 自身点击事件的集合

        // ~~~~~~~~~~~~
        // set 
        // ~~~~~~~~~~~~
        public abstract void SetRaycastTarget(bool flag);//!< 碰撞接收

        /// <summary>
        /// Abstract alpha tween: LGuiCanvas returns null here, while LGuiEmpty tweens its
        /// CanvasGroup alpha.
        /// </summary>
        public abstract Tweener DOAlpha(float endValue, float duration);//!< 透明度动画
        
        /// <summary>
        /// 销毁自己
        /// </summary>
        public void Destroy(){
            // DestroyImmediate runs this component's OnDestroy synchronously, so the hand reset
            // happens between the two hooks; by the time AfterDestroy runs, the Unity object is
            // already gone and its Unity members compare equal to null.
            BeforeDestroy();
            DestroyImmediate(gameObject);
            AfterDestroy();
            m_events = null;
        }

        public void OnDestroy()
        {
            // The reset only happens when the hand manager singleton reports an instance, and only
            // for an element that had isSetHandUI set.
            if (isSetHandUI && !MonoSingleton<UIHandManager>.InstanceIsNull())
            {
                MonoSingleton<UIHandManager>.Instance.HandReset();
                isSetHandUI = false;
            }
        }

        /// <summary>
        /// 延迟销毁
        /// </summary>
        public void LateDestroy()
        {
            // Does not destroy now; it hands this element to LGuiGlobal's clear list instead.
            LGuiGlobal.InsertClearItem(this);
        }

        /// <summary>
        /// 销毁之前
        /// </summary>
        protected virtual void BeforeDestroy(){}

        /// <summary>
        /// 销毁之后
        /// </summary>
        protected virtual void AfterDestroy(){}

        /// <summary>
        /// 销毁子UI
        /// </summary>
        public void DestroyChildren()
        {
            // Always takes child 0, because DestroyImmediate detaches each child at once, so
            // childCount drops by one per pass and the loop ends when it reaches zero. LGuiBase
            // children go through their own Destroy so their hooks run, and other children are
            // destroyed directly.
            while (CachedRectTransform.childCount > 0)
            {
                Transform childTransform = CachedRectTransform.GetChild(0);
                LGuiBase child = childTransform.GetComponent<LGuiBase>();
                if(child != null){
                    child.Destroy();
                }else
                {
                    GameObject.DestroyImmediate(childTransform.gameObject);
                }
            }
        }

        /// <summary>
        /// Last state applied by ActivityChildren. It starts as true, so a first
        /// ActivityChildren(true) returns at once even when some children are inactive.
        /// </summary>
        private bool m_isActivityChildren = true;

        /// <summary>
        /// 激活/隐藏孩子
        /// </summary>
        /// <param name="flag">是否激活</param>
        public void ActivityChildren(bool flag)
        {
            // A repeated call with the same flag is skipped, so children toggled by other code in
            // between are not touched again.
            if(m_isActivityChildren == flag){
                return;
            }
            m_isActivityChildren = flag;
            for (int i = 0; i <= CachedRectTransform.childCount-1; i++)
            {
                CachedRectTransform.GetChild(i).gameObject.SetActive(flag);
            }
        }

        /// <summary>
        /// Stores one LGuiEvent per index. If the slot already holds an object of type T_C it is
        /// reused and Set is called on it again; if the slot is empty, or holds another type (the
        /// `as` cast yields null), a new T_C replaces it. param defaults to -1 for kinds that pass
        /// none.
        /// </summary>
        protected T_C doAdd<T_C>(int index,FEventHandleLGui call, object arg = null, float param = -1) where T_C : LGuiEvent, new()
        {
            if(m_events == null){
                m_events = new LGuiEvent[LGuiEventType.Max];
            }
            T_C ev = m_events[index] as T_C;
            // 如果没有该事件就创建
            if(ev == null){
                ev = new T_C();
                m_events[index] = ev;
            }
            // 添加事件回调
            ev.Set(call,this,arg,param);
            // 点击回调
            if(index != LGuiEventType.LGuiOnTime && index != LGuiEventType.LGuiOnUpdate){
                // Timer and update events need no pointer hits, so only the other kinds turn
                // raycasting on; nothing here ever turns it back off.
                SetRaycastTarget(true);
            }
            return ev;
        }
        public LGuiOnPress AddOnPress(FEventHandleLGui call, object arg = null)
        {
            // The press-style kinds pass 0 as their param.
            return doAdd<LGuiOnPress>(LGuiEventType.LGuiOnPress, call, arg, 0);
        }

        public LGuiOnPressDown AddOnPressDown(FEventHandleLGui call, object arg = null)
        {
            return doAdd<LGuiOnPressDown>(LGuiEventType.LGuiOnPressDown, call, arg, 0);
        }

        public LGuiOnPressUp AddOnPressUp(FEventHandleLGui call, object arg = null)
        {
            return doAdd<LGuiOnPressUp>(LGuiEventType.LGuiOnPressUp, call, arg, 0);
        }

        /// <summary>
        /// Writes the same LGuiOnButton slot as AddScaleButton, so whichever of the two is called
        /// last is the one Set was last applied to; scale travels as the float param.
        /// </summary>
        public LGuiOnButton AddOnButton(FEventHandleLGui call, object arg,float scale)
        {
            return doAdd<LGuiOnButton>(LGuiEventType.LGuiOnButton, call, arg, scale);
        }
        public LGuiOnButton AddScaleButton(FEventHandleLGui call, object arg, float scale)
        {
            return doAdd<LGuiOnButton>(LGuiEventType.LGuiOnButton, call, arg, scale);
        }
        public LGuiOnDrag AddOnDrag(FEventHandleLGui call, object arg)
        {
            // Makes sure a LGuiDragEvent component exists (adding it when absent) and gives it
            // this element through LBase before the drag slot is filled.
            LGuiDragEvent dragEvent = gameObject.GetComponent<LGuiDragEvent>();
            if (dragEvent == null)
            {
                dragEvent = gameObject.AddComponent<LGuiDragEvent>();
            }
            dragEvent.LBase = this;
            return doAdd<LGuiOnDrag>(LGuiEventType.LGuiOnDrag, call, arg);
        }
        public LGuiOnEndDrag AddOnEndDrag(FEventHandleLGui call, object arg)
        {
            return doAdd<LGuiOnEndDrag>(LGuiEventType.LGuiEndDrag, call, arg);
        }
        /// <summary>
        /// The int depth is passed as the float param, so the default of 1 arrives as 1f.
        /// </summary>
        public LGuiOnClickStrike AddOnClickStrike(FEventHandleLGui call, object arg,int strikeDepth = (int)1)
        {
            return doAdd<LGuiOnClickStrike>(LGuiEventType.LGuiOnClickStrike, call, arg, strikeDepth);
        }

        /// <summary>
        /// Wraps the caller's handler in a delegate that runs first; call is appended with +=, so a
        /// null call leaves only the wrapper.
        /// </summary>
        public LGuiOnClick AddOnClick(FEventHandleLGui call = null, object arg = null,BtnAnimType btnAnimType = BtnAnimType.None,ClickType clickType = ClickType.Open,SoundName soundName = SoundName.clickInterface)
        {
            FEventHandleLGui eventHandle = delegate (LGuiBase ReceiveObj, object Arguments, object backArg) {
                // Here, unlike OnDestroy, HandReset is called without checking the singleton
                // first.
                if (isSetHandUI)
                {
                    MonoSingleton<UIHandManager>.Instance.HandReset();
                    isSetHandUI = false;
                }
                // 设置点击音效
                if(clickType == ClickType.Open)
                {
                    MonoSingleton<SoundManager>.Instance.PlaySound(soundName,SoundType.Click, false, true, false);
                }else if(clickType == ClickType.Close)
                {
                    MonoSingleton<SoundManager>.Instance.PlaySound(soundName, SoundType.Click, false, true, false);
                }
                // Sent on every click that goes through this wrapper, whether or not the hand flag
                // was set.
                ApplicationFacade.Instance.SendNotification("HandClickEvent", null, null);
            };
            eventHandle += call;

            // With None and no ButtonAnimItem, nothing is added. With an existing ButtonAnimItem,
            // its type is always overwritten, even with None. A ButtonAnimItem is only added for a
            // type other than None.
            if (btnAnimType!= BtnAnimType.None && gameObject.GetComponent<ButtonAnimItem>() == null)
            {
                gameObject.AddComponent<ButtonAnimItem>().SetBtnAnimType(btnAnimType);
            }
            else if(gameObject.GetComponent<ButtonAnimItem>() != null)
            {
                gameObject.GetComponent<ButtonAnimItem>().SetBtnAnimType(btnAnimType);
            } 
            return doAdd<LGuiOnClick>(LGuiEventType.LGuiOnClick, eventHandle, arg);
        }

        public LGuiNewClick AddNewClick(FEventHandleLGui call, object arg)
        {
            return doAdd<LGuiNewClick>(LGuiEventType.LGuiNewClick, call, arg);
        }

        public LGuiOnDrop AddOnDrop(FEventHandleLGui call, object arg)
        {
            return doAdd<LGuiOnDrop>(LGuiEventType.LGuiOnDrop, call, arg);
        }

        #region 自定义状态更改
        /// <summary>
        /// Runs for both pointer down and up (told apart by arg.isPress) and feeds five slots in a
        /// fixed order, OnButton before OnClick. Nothing is dispatched while this component is
        /// disabled.
        /// </summary>
        private void OnPress(LGuiEventData arg)
        {
            if (!enabled){
                return;
            }
            DoPress(LGuiEventType.LGuiOnPress, arg);
            DoPress(LGuiEventType.LGuiOnClickStrike, arg);
            DoPress(LGuiEventType.LGuiOnButton, arg);
            DoPress(LGuiEventType.LGuiOnClick, arg);
            DoPress(LGuiEventType.LGuiNewClick, arg);
        }

        private void OnPressDown(LGuiEventData arg)
        {
            if (!enabled)
            {
                return;
            }
            DoPressDown(LGuiEventType.LGuiOnPressDown, arg);
        }

        /// <summary>
        /// This helper and DoPressUp, DoPress, DoClick and DoDrop share one rule: they do nothing
        /// when the array was never created, when the slot is empty, or when the event's enabled is
        /// false.
        /// </summary>
        private void DoPressDown(int evType, LGuiEventData arg)
        {
            if (m_events == null)
            {
                return;
            }
            LGuiEvent ev = m_events[evType];
            if (ev == null || !ev.enabled)
            {
                return;
            }
            ev.OnPressDown(arg);
        }

        private void OnPressUp(LGuiEventData arg)
        {
            if (!enabled)
            {
                return;
            }
            DoPressUp(LGuiEventType.LGuiOnPressUp, arg);
        }

        private void DoPressUp(int evType, LGuiEventData arg)
        {
            if (m_events == null)
            {
                return;
            }
            LGuiEvent ev = m_events[evType];
            if (ev == null || !ev.enabled)
            {
                return;
            }
            ev.OnPressUp(arg);
        }

        private void DoPress(int evType, LGuiEventData arg)
        {
            if (m_events == null)
            {
                return;
            }
            LGuiEvent ev = m_events[evType];
            if (ev == null || !ev.enabled)
            {
                return;
            }
            ev.OnPress(arg);
        }

        private void DoClick(int evType, Vector2 pos)
        {
            if (m_events == null)
            {
                return;
            }
            LGuiEvent ev = m_events[evType];
            if (ev == null || !ev.enabled)
            {
                return;
            }
            ev.OnClick(pos);
        }

        /// <summary>
        /// Click order is ClickStrike, OnClick, NewClick, then OnButton, which differs from the
        /// press order in OnPress.
        /// </summary>
        private void OnClick(Vector2 pos)
        {
            if (!enabled)
            {
                return;
            }
            DoClick(LGuiEventType.LGuiOnClickStrike, pos);
            DoClick(LGuiEventType.LGuiOnClick, pos);
            DoClick(LGuiEventType.LGuiNewClick, pos);
            DoClick(LGuiEventType.LGuiOnButton, pos);
        }

        /// <summary>
        /// Indexes m_events without a null check and ignores this component's enabled, so it relies
        /// on the array having been created by doAdd, as AddOnDrag does. It copies the pointer
        /// delta and screen position into a new LGuiDragData.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            LGuiEvent ev = m_events[LGuiEventType.LGuiOnDrag];
            if (ev != null && ev.enabled)
            {
                LGuiDragData args = new LGuiDragData();
                args.delta = eventData.delta;
                args.pos = eventData.position;
                ev.OnDrag(args);
            }
        }

        /// <summary>
        /// Has the same precondition on m_events as OnDrag and reads the slot filled by
        /// AddOnEndDrag.
        /// </summary>
        public void OnEndDrag(Vector2 pos)
        {
        	LGuiEvent ev = m_events[LGuiEventType.LGuiEndDrag];
            if (ev != null && ev.enabled)
            {
            	ev.OnEndDrag(pos);
            }
        }
        
        /// <summary>
        /// The raw hook fires even when no events exist; dispatch then uses the screen position of
        /// the click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(m_pointClick != null)
            {
                m_pointClick(eventData);
            }
            if (m_events == null)
            {
                return;
            }
            OnClick(eventData.position);
        }

        /// <summary>
        /// Converts a screen point into this rect's local space (origin at the pivot) using the UI
        /// root canvas camera.
        /// </summary>
        public Vector2 ScreenPosToLocal(Vector2 screenPos)
        {
            Vector2 pos = Vector2.zero;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPos, UIRoot.Canvas.worldCamera, out pos);

            return pos;
        }

        public Vector2 ScreenPos
        {
            get
            {
                // Projects the rect's world position (its pivot) through the canvas camera and
                // drops the depth component.
                Vector3 screenPos = UIRoot.Canvas.worldCamera.WorldToScreenPoint(CachedRectTransform.position);

                return new Vector2(screenPos.x, screenPos.y);
            }
        }

        private void DoDrop(int evType, PointerEventData eventData)
        {
            if (m_events == null)
            {
                return;
            }
            LGuiEvent ev = m_events[evType];
            if (ev == null || !ev.enabled)
            {
                return;
            }
            ev.OnDrop(eventData.position);
        }

        /// <summary>
        /// A drop reaches the click, strike and button slots as well as the dedicated drop slot,
        /// each receiving only the screen position.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (!enabled)
            {
                return;
            }
            DoDrop(LGuiEventType.LGuiOnClick, eventData);
            DoDrop(LGuiEventType.LGuiOnClickStrike, eventData);
            DoDrop(LGuiEventType.LGuiOnButton, eventData);
            DoDrop(LGuiEventType.LGuiOnDrop, eventData);
        }


        /// <summary>
        /// The down-only slot is fed before the shared press slots, all with isPress set to true.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if(m_pointDown != null)
            {
                m_pointDown(eventData);
            }
            if (m_events == null)
            {
                return;
            }
            LGuiEventData args = new LGuiEventData();
            args.isPress = true;
            args.pos = eventData.position;
            
            OnPressDown(args);
            OnPress(args);
            
        }

        /// <summary>
        /// isDrag comes from eventData.dragging, so press handlers can tell a release after a drag
        /// from a plain tap.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if(m_pointUp != null)
            {
                m_pointUp(eventData);
            }
            if (m_events == null)
            {
                return;
            }
            LGuiEventData args = new LGuiEventData();
            args.isPress = false;
            args.pos = eventData.position;
            args.isDrag = eventData.dragging;
            
            OnPressUp(args);
            OnPress(args);
            
        }
        #endregion
        #region 基础tween动画系列再封装
        // 移动
        public Tweener DOLocalMove(Vector2 endValue, float duration,bool snapping = false)
        {
            // Tweens anchoredPosition, not localPosition. SetTarget to the RectTransform is what
            // lets DOKill and the other wrappers below find this tween.
            Tweener tw = CachedRectTransform.DOAnchorPos(endValue, duration, snapping);
            return tw.SetTarget(CachedRectTransform);        
        }
        // 水平移动
        public Tweener DOLocalMoveX(float endValue, float duration, bool snapping = false)
        {
            Tweener tw = CachedRectTransform.DOAnchorPosX(endValue, duration, snapping);
            return tw.SetTarget(CachedRectTransform);
        }
        // 垂直移动
        public Tweener DOLocalMoveY(float endValue, float duration, bool snapping = false)
        {
            Tweener tw = CachedRectTransform.DOAnchorPosY(endValue, duration, snapping);
            return tw.SetTarget(CachedRectTransform);
        }
        // 自身旋转
        public Tweener DOLocalRotate(Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tw = CachedRectTransform.DOLocalRotate(endValue, duration, mode);
            return tw.SetTarget(CachedRectTransform);
        }
        // SCALE XYZ
        public Tweener DOScale(Vector3 endValue, float duration)
        {
            Tweener tw = CachedRectTransform.DOScale(endValue, duration);
            return tw.SetTarget(CachedRectTransform);
        }
        // SCALE X
        public Tweener DOScaleX(float endValue, float duration)
        {
            Tweener tw = CachedRectTransform.DOScaleX(endValue, duration);
            return tw.SetTarget(CachedRectTransform);
        }
        // SCALE Y
        public Tweener DOScaleY(float endValue, float duration)
        {
            Tweener tw = CachedRectTransform.DOScaleY(endValue, duration);
            return tw.SetTarget(CachedRectTransform);
        }
        // SIZE
        public Tweener DOSize(Vector2 endValue, float duration)
        {
            // Builds a generic getter/setter tween on sizeDelta and targets it at the
            // RectTransform like the other wrappers.
            TweenerCore<Vector2, Vector2, VectorOptions> tw = DOTween.To(() => CachedRectTransform.sizeDelta, x => CachedRectTransform.sizeDelta = x, endValue, duration);
            tw.SetTarget(CachedRectTransform);
            return tw;
        }
        // COMPLETE
        public int DOComplete()
        {
            // These wrappers return DOTween's count of tweens affected among those targeted at
            // this RectTransform.
            return DG.Tweening.DOTween.Complete(CachedRectTransform);
        }
        // KILL
        public int DOKill()
        {
            return DG.Tweening.DOTween.Kill(CachedRectTransform);
        }
        // FLIP
        public int DOFlip()
        {
            return DG.Tweening.DOTween.Flip(CachedRectTransform);
        }
        // GOTO
        public int DOGoto(float to,bool andPlay = false)
        {
            return DG.Tweening.DOTween.Goto(CachedRectTransform,to,andPlay);
        }
        // PAUSE
        public int DOPause()
        {
            return DG.Tweening.DOTween.Pause(CachedRectTransform);
        }
        // PLAY
        public int DOPlay()
        {
            return DG.Tweening.DOTween.Play(CachedRectTransform);
        }
        public int DOPlayBackwards()
        {
            return DG.Tweening.DOTween.PlayBackwards(CachedRectTransform);
        }
        public int DOPlayForward()
        {
            return DG.Tweening.DOTween.PlayForward(CachedRectTransform);
        }
        public int DORestart()
        {
            return DG.Tweening.DOTween.Restart(CachedRectTransform);
        }
        public int DORewind()
        {
            return DG.Tweening.DOTween.Rewind(CachedRectTransform);
        }
        public int DOTogglePause()
        {
            return DG.Tweening.DOTween.TogglePause(CachedRectTransform);
        }
        public void TweenerButtonUp(Vector3 target)
        {
            // Killing first stops a running press-down tween, so the scale-up starts from wherever
            // that tween left the scale.
            DOKill();
            this.DOScale(target, 0.12f);
        }
        public void TweenerButtonDown(float scale = 0.9f)
        {
            // Scales the current x and y, read before the kill, and forces z to 1. For example,
            // (1,1,1) with 0.9 gives (0.9,0.9,1); a second down while an earlier one sits at 0.95
            // gives 0.855.
            Vector3 vec = new Vector3(CachedRectTransform.localScale.x * scale, CachedRectTransform.localScale.y * scale, 1f);
            DOKill();
            this.DOScale(vec, 0.12f);
        }
        #endregion
        #region 基础属性_Tran
        // 自转换到预设之前
        public virtual void ToSavePrefab(){
            // Clears the cached RectTransform and its serialized field, so the next
            // CachedRectTransform access fetches it again.
            m_IsGetRectTransform = false;
            m_rectTransform = null;
        }
        /// <summary>
        /// Does nothing in the base class; LGuiCanvas overrides it to take its sorting from the
        /// root manager.
        /// </summary>
        public virtual void ToModuleInit(LGuiRootMgr rootMgr)
        {
        }

        // 计算world，尺寸
        public virtual Bounds Bounds(){
            // World bounds come from LGuiMathf for the cached RectTransform.
            return LGuiMathf.calculateWorldBounds(CachedRectTransform);
        }

        public Rect Rect { get { return CachedRectTransform.rect; } }

        // 位置
        public Vector2 AnchoredPos
        {
            set { CachedRectTransform.anchoredPosition = value; }
            get { return CachedRectTransform.anchoredPosition; }
        }

        public Vector2 Anchor
        {
            // Write-only: sets anchorMin and anchorMax to the same point, which collapses the
            // anchors to one point.
            set
            {
                CachedRectTransform.anchorMin = value;
                CachedRectTransform.anchorMax = value;
            }
        }
        public Vector2 AnchorMin
        {
            set { CachedRectTransform.anchorMin = value; }
            get { return CachedRectTransform.anchorMin; }
        }

        public Vector2 AnchorMax
        {
            set { CachedRectTransform.anchorMax = value; }
            get { return CachedRectTransform.anchorMax; }
        }

        // 启用
        public bool Activity
        {
            // Reads activeSelf, so it returns true even when a parent is inactive.
            set { gameObject.SetActive(value); }
            get { return gameObject.activeSelf; }
        }

        // 层
        public float Z
        {
            set {
                // anchoredPosition3D is a struct, so it is copied, changed and then written back
                // as a whole.
                Vector3 tmpPos = CachedRectTransform.anchoredPosition3D;
                tmpPos.z = value;
                CachedRectTransform.anchoredPosition3D = tmpPos;
            }
            get { return CachedRectTransform.anchoredPosition3D.z; }
        }

        public Vector2 Pivot
        {
            set { CachedRectTransform.pivot = value; }
            get { return CachedRectTransform.pivot; }
        }

        // 局部旋转
        public Quaternion LocalRot
        {
            set { CachedRectTransform.localRotation = value; }
            get { return CachedRectTransform.localRotation; }
        }
        public Vector3 LocalEulerAngles
        {
            set { CachedRectTransform.localEulerAngles = value; }
            get { return CachedRectTransform.localEulerAngles; } 
        }
        public Vector3 LocalScale
        {
            set { CachedRectTransform.localScale = value; }
            get { return CachedRectTransform.localScale; }
        }

        public virtual Vector2 SizeDelta
        {
            set { CachedRectTransform.sizeDelta = value; }
            get { return CachedRectTransform.sizeDelta; }
        }
        // SetNativeSize
        public virtual void SetNativeSize()
        {
            // The base class falls back to a fixed 100x100 size; subclasses may override this.
            SizeDelta = new Vector2(100, 100);
        }
        // Gray
        public virtual void SetGray(bool isGray){

        }
        #endregion
        #region 动效部分
        /// <summary>
        /// 设置动画播放方式
        /// </summary>
        /// <param name="type"></param>
        public LGuiBase SetTweenType(TweenType type)
        {
            // None leaves any existing tweener untouched. Other types always replace the
            // component, and types not listed below leave jsonName at whatever value the new
            // component starts with. Returns this so calls can be chained.
            if( type == TweenType.None)
            {
                return this;
            }
            if (gameObject.GetComponent<LGuiTweenerInternal>() != null)
            {
                // Destroyed immediately so the following AddComponent does not sit beside the old
                // component, leaving only one LGuiTweenerInternal.
                DestroyImmediate(gameObject.GetComponent<LGuiTweenerInternal>());
            }
            tweener = gameObject.AddComponent<LGuiTweenerInternal>();
            if (type == TweenType.PopUp)
            {
                tweener.jsonName = "Popups";
            }else if(type == TweenType.BombIn)
            {
                tweener.jsonName = "Bomb_In";
            }else if(type == TweenType.ScaleLoop)
            {
                tweener.jsonName = "Scale_Loop";
            }else if(type == TweenType.Tremor_Loop)
            {
                tweener.jsonName = "Tremor_Loop";
            }else if(type == TweenType.Scale2Loop)
            {
                tweener.jsonName = "Scale2_Loop";
            }else if(type == TweenType.AlphaLoop)
            {
                tweener.jsonName = "Alpha_Loop";
            }
            return this;
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        public void PlayTween()
        {
            // SetTweenType must be called before this method, otherwise it only logs.
            if(tweener != null)
            {
                tweener.Show();
            }
            else
            {
                Debug.LogError("tweenr is null pleaseSet");
            }
        }

        /// <summary>
        /// 重置动画
        /// </summary>
        public void ResetTween()
        {
            if(tweener != null)
            {
                // Resets the animation state before removing the component. Afterwards HasTween is
                // false and PlayTween logs an error until SetTweenType is called again.
                tweener.Reset();
                DestroyImmediate(tweener);
                tweener = null;
            }
        }

        public bool HasTween()
        {
            // Reports whether SetTweenType has attached a tweener that ResetTween has not yet
            // removed.
            return tweener != null ? true : false;
        }

        #endregion


    }
    /// <summary>
    /// Forwards the Canvas API to m_Canvas. Nothing here fetches that field, so it must be assigned
    /// in the serialized data before any of these properties are used.
    /// </summary>
    public class LGuiCanvas : LGuiBase
    {
        public int cachedSortingLayerValue{
            get{return m_Canvas.cachedSortingLayerValue;}
        }
        public bool isRootCanvas{
            get{return m_Canvas.isRootCanvas;}
        }
        public bool overridePixelPerfect{
            get{return m_Canvas.overridePixelPerfect;}
            set{m_Canvas.overridePixelPerfect = value;}
        }
        public bool overrideSorting{
            get{return m_Canvas.overrideSorting;}
            set{m_Canvas.overrideSorting = value;}
        }
        public bool pixelPerfect{
            get{return m_Canvas.pixelPerfect;}
            set{m_Canvas.pixelPerfect = value;}
        }
        public Rect pixelRect{
            get{return m_Canvas.pixelRect;}
        }
        public float planeDistance{
            get{return m_Canvas.planeDistance;}
            set{m_Canvas.planeDistance = value;}
        }
        public float referencePixelsPerUnit{
            get{return m_Canvas.referencePixelsPerUnit;}
            set{m_Canvas.referencePixelsPerUnit = value;}
        }
        public RenderMode renderMode{
            get{return m_Canvas.renderMode;}
            set{m_Canvas.renderMode = value;}
        }
        public int renderOrder{
            get{return m_Canvas.renderOrder;}
        }
        public Canvas rootCanvas{
            get{return m_Canvas.rootCanvas;}
        }
        public float scaleFactor{
            get{return m_Canvas.scaleFactor;}
            set{m_Canvas.scaleFactor = value;}
        }
        public int sortingGridNormalizedSize{
            get{return m_Canvas.sortingGridNormalizedSize;}
            set{m_Canvas.sortingGridNormalizedSize = value;}
        }
        public int sortingLayerID{
            get{return m_Canvas.sortingLayerID;}
            set{m_Canvas.sortingLayerID = value;}
        }
        public string sortingLayerName{
            get{return m_Canvas.sortingLayerName;}
            set{m_Canvas.sortingLayerName = value;}
        }
        public int sortingOrder{
            get{return m_Canvas.sortingOrder;}
            set{m_Canvas.sortingOrder = value;}
        }
        public int targetDisplay{
            get{return m_Canvas.targetDisplay;}
            set{m_Canvas.targetDisplay = value;}
        }
        public Camera worldCamera{
            get{return m_Canvas.worldCamera;}
            set{m_Canvas.worldCamera = value;}
        }

        [SerializeField] Canvas m_Canvas;

        /// <summary>
        /// A no-op, so the raycast switch in doAdd has no effect on a canvas.
        /// </summary>
        public override void SetRaycastTarget(bool flag){}

        // 替换canvas事件
        public static void AddWillRenderCanvases(Canvas.WillRenderCanvases callFunc){
            // Static pass-throughs to Canvas.willRenderCanvases; removing works only with the same
            // delegate that was added.
            Canvas.willRenderCanvases += callFunc;
        }
        // 替换canvas事件
        public static void RemoveWillRenderCanvases(Canvas.WillRenderCanvases callFunc){
            Canvas.willRenderCanvases -= callFunc;
        }
        // UI渲染
        public static void ForceUpdateCanvases(){
            Canvas.ForceUpdateCanvases();
        }
        public static Material GetDefaultCanvasMaterial(){
            return Canvas.GetDefaultCanvasMaterial();
        }
        public static Material GetETC1SupportedCanvasMaterial(){
            return Canvas.GetETC1SupportedCanvasMaterial();
        }

        /// <summary>
        /// Returns null, so chaining tween calls on a canvas's DOAlpha result would throw.
        /// </summary>
        public override DG.Tweening.Tweener DOAlpha(float endValue, float duration) {
            return null;
        }

        public override void ToModuleInit(LGuiRootMgr rootMgr)
        {
            // With no root manager the canvas keeps its own sorting; otherwise sorting override is
            // turned on before layer and order are copied from the manager.
            if(rootMgr == null){
                return;
            }
            overrideSorting = true;
            sortingLayerName = rootMgr.mSortingLayerName;
            sortingOrder = rootMgr.mSortingOrder;
        }

        /// <summary>
        /// Toggles only the Canvas component, not the GameObject.
        /// </summary>
        public bool Enable{
            set{m_Canvas.enabled = value;}
            get{return m_Canvas.enabled;}
        }
    }
    
    /// <summary>
    /// A plain element whose hit area is its LGuiEmptyEx and whose fade works through a
    /// CanvasGroup.
    /// </summary>
    public class LGuiEmpty : LGuiBase
    {
        [SerializeField] LGuiEmptyEx m_empty;
        internal LGuiEmptyEx CachedEmpty{get{
                // Unlike CachedRectTransform, this looks the component up again on every access
                // while it is null.
                if(m_empty == null){
                    m_empty = GetComponent<LGuiEmptyEx>();
                }
                return m_empty;
            }}

        public override void SetRaycastTarget(bool flag){
            // Writes raycastTarget only when the value changes.
            if(CachedEmpty.raycastTarget == flag){
                return;
            }
            CachedEmpty.raycastTarget = flag;
        }

        public override void ToSavePrefab()
        {
            base.ToSavePrefab();
            // The saved prefab does not take raycasts until some pointer event is added through
            // doAdd.
            SetRaycastTarget(false);
        }

        CanvasGroup m_canvasGroup = null;
        public CanvasGroup CacheCanvasGroup{get{
            // Gets or adds a CanvasGroup, so merely reading Alpha adds one to the GameObject.
            if(m_canvasGroup == null){
                m_canvasGroup = gameObject.GetComponent<CanvasGroup>();
                if(m_canvasGroup == null){
                    m_canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
            }
            return m_canvasGroup;
        }}

        public float Alpha{
            get{return CacheCanvasGroup.alpha;}
            set{CacheCanvasGroup.alpha = value;}
        }

        public override Tweener DOAlpha(float endValue, float duration) {
            // The alpha tween targets the RectTransform, so DOKill and the other wrappers on this
            // element stop it along with the transform tweens.
            TweenerCore<float, float, FloatOptions> tw = DOTween.To(() => Alpha, x => Alpha = x, endValue, duration);
            tw.SetTarget(CachedRectTransform);
            return tw;
        }
    }


    /// <summary>
    /// A MaskableGraphic with null texture and default material, used by LGuiEmpty as the raycast
    /// target it toggles.
    /// </summary>
    [AddComponentMenu("UI/Empty", 12)]
    public class LGuiEmptyEx : MaskableGraphic
    {
        public override Texture mainTexture { get { return null; } }
        public override Material defaultMaterial { get { return null; } }
    }
}
