/*
 * Keeps a scroll view backed by a LGuiScrollRect cheap to fill, in one of three modes chosen by
 * its init call. Grid mode (ScrollViewInit, or ScrollPageInit for paging) sizes the content for
 * AllNum cells but creates only the cells in and near the viewport through a caller callback. As
 * the view scrolls it destroys cells that leave that window and moves the grid padding so the live
 * cells sit at their true place. Var mode (ScrollVarInit) holds caller-added items of varying size
 * and turns off the children of items far from the viewport. Update runs smooth scrolling, the
 * end-of-drag callback, and showing scrollbars only while the view moves.
 */
namespace LGui {
	using DG.Tweening;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class LGuiScrollView : LGuiBase {
		[SerializeField] LGuiScrollRect m_scrollRect;
		[SerializeField] GridLayoutGroup m_grid;
		[SerializeField] HorizontalLayoutGroup m_hLayout;
		[SerializeField] VerticalLayoutGroup m_vLayout;

		/// <summary>
		/// When true, the scrollbars stay attached and visible: ScrollBarInit and Update skip their
		/// hide/show handling.
		/// </summary>
		public bool m_isViewScrollbar;
		float m_valueChangeTime;

		/// <summary>
		/// Starts true so Update treats the view as released before any drag has begun.
		/// </summary>
		bool m_isEndDrag = true;
		
		internal LGuiScrollRect CachedScrollRect {
			get {
				if (m_scrollRect == null) {
					m_scrollRect = this.gameObject.GetComponent<LGuiScrollRect>();
				}
				return m_scrollRect;
			}
		}

		/// <summary>
		/// Queries the content for the component on every read, so a new CachedContent is picked up
		/// at once; the field only holds the last result.
		/// </summary>
		public GridLayoutGroup CachedGrid {
			get {
				if (this.CachedContent == null) {
					return null;
				}
				m_grid = this.CachedContent.GetComponent<GridLayoutGroup>();
				return m_grid;
			}
		}

		public HorizontalLayoutGroup CachedHLayout {
			get {
				if (this.CachedContent == null) {
					return null;
				}
				m_hLayout = this.CachedContent.GetComponent<HorizontalLayoutGroup>();
				return m_hLayout;
			}
		}

		public VerticalLayoutGroup CachedVLayout {
			get {
				if (this.CachedContent == null) {
					return null;
				}
				m_vLayout = this.CachedContent.GetComponent<VerticalLayoutGroup>();
				return m_vLayout;
			}
		}

		public RectTransform CachedViewRect {
			get {
				return CachedScrollRect.viewport;
			}
		}

		public RectTransform CachedContent {
			get {
				return CachedScrollRect.content;
			}
			set {
				CachedScrollRect.content = value;
			}
		}

		public LGuiBase Content {
			get {
				if (CachedScrollRect.content == null) {
					return null;
				}
				return CachedScrollRect.content.gameObject.GetComponent<LGuiBase>();
			}
		}

		/// <summary>
		/// Item count in grid mode; in var mode it is the cap on kept items taken from
		/// ScrollVarInit's maxNum, enforced only when above 1.
		/// </summary>
		int m_allNum;

		/// <summary>
		/// Setting stores the count, then sizes the content along the scroll axis. Example without
		/// paging: 10 items, 3 columns, cell 100, spacing 10 gives ceil(10/3)=4 rows and
		/// 4*110-10=430. With no grid, or a grid constraint that does not match the axis, only the
		/// count changes.
		/// </summary>
		public int AllNum {
			get {
				return m_allNum;
			}
			set {
				m_allNum = value;

				if (CachedGrid == null) {
					return;
				}
				if (CachedScrollRect.vertical) {
					if (CachedGrid.constraint != GridLayoutGroup.Constraint.FixedColumnCount) {
						Debug.LogError("CachedGrid.constraint != GridLayoutGroup.Constraint.FixedColumnCount");
						return;
					}

					float num = CachedGrid.cellSize.y + CachedGrid.spacing.y;

					// Both branches equal (m_allPage-1)*pageSpan + viewport, so the scroll range
					// is exactly m_allPage-1 page spans, which changePage's (page-1)/(allPage-1)
					// needs. Example: 3 pages of 5 rows at 110, viewport 500: 2*550+500=1600,
					// range 1100.
					if (m_isPage) {
						float viewH = this.CachedViewRect.rect.height;
						float ph = m_pageNum * num;
						if (viewH > ph) {
							this.CachedContent.sizeDelta = new Vector2(this.CachedContent.sizeDelta.x,
								m_allPage * m_pageNum * num + (viewH - ph));
						} else {
							this.CachedContent.sizeDelta = new Vector2(this.CachedContent.sizeDelta.x,
								m_allPage * m_pageNum * num - (ph - viewH));
						}
					} else {
						this.CachedContent.sizeDelta = new Vector2(this.CachedContent.sizeDelta.x, Mathf.CeilToInt((float)m_allNum /
							(float)CachedGrid.constraintCount) * num - CachedGrid.spacing.y);
					}
				} else {
					if (CachedGrid.constraint != GridLayoutGroup.Constraint.FixedRowCount) {
						Debug.LogError("CachedGrid.constraint != GridLayoutGroup.Constraint.FixedRowCount");
						return;
					}

					float num = CachedGrid.cellSize.x + CachedGrid.spacing.x;

					if (m_isPage) {
						float viewW = this.CachedViewRect.rect.width;
						float pW = m_pageNum * num;
						if (viewW > pW) {
							this.CachedContent.sizeDelta = new Vector2(m_allPage * m_pageNum * num + (viewW - pW),
								this.CachedContent.sizeDelta.y);
						} else {
							this.CachedContent.sizeDelta = new Vector2(m_allPage * m_pageNum * num - (pW - viewW),
								this.CachedContent.sizeDelta.y);
						}
					} else {
						this.CachedContent.sizeDelta = new Vector2(Mathf.CeilToInt((float)m_allNum /
							(float)CachedGrid.constraintCount) * num - CachedGrid.spacing.x, this.CachedContent.sizeDelta.y);
					}
				}
				// Rebuilds the created window for the new size, then picks the movement type from
				// it.
				OnValueChange(m_pos);

				ChangeType();
			}
		}
		
		public override void SetRaycastTarget(bool flag) {
		}

		/// <summary>
		/// Dropping the cached references does not harm later use, because each getter fetches its
		/// component again on demand.
		/// </summary>
		public override void ToSavePrefab() {
			base.ToSavePrefab();
			m_scrollRect = null;
			m_grid = null;
			m_hLayout = null;
			m_vLayout = null;
		}

		/// <summary>
		/// Always returns null, so callers that chain tweens must check for null.
		/// </summary>
		public override Tweener DOAlpha(float endValue, float duration) {
			return null;
		}

		public delegate void DragFuncHandle(object obj, Vector2 pos);

		/// <summary>
		/// Start callback runs in OnBeginDrag; the end callback runs from Update once the view is
		/// released and has stopped.
		/// </summary>
		DragFuncHandle m_startFunc;
		DragFuncHandle m_endFunc;
		
		Vector2 m_endPos = Vector2.zero;
		/// <summary>
		/// Registered as the begin-drag listener by ScrollBarInit; the two flags let Update detect
		/// release followed by a stop.
		/// </summary>
		public void OnBeginDrag(Vector2 pos) {
			m_isEndDrag = false;
			m_isBeginDrag = true;
			if (m_startFunc != null)
				m_startFunc(m_Arg, pos);
		}

		bool m_isAutoChangeType = true;
		/// <summary>
		/// Page numbers are 1-based, from 1 to m_allPage.
		/// </summary>
		int m_nowPage = 1;

		/// <summary>
		/// In page mode, picks a page from the release position. val is progress along the scroll,
		/// 0 at the start and 1 at the end; vertical is flipped because a vertical normalized value
		/// of 1 means the top.
		/// </summary>
		public void OnEndDrag(Vector2 pos) {
			m_endPos = pos;
			m_isEndDrag = true;
			if (!m_isPage) {
				return;
			}

			float val;
			if (CachedScrollRect.vertical)
				val = 1 - pos.y;
			else
				val = pos.x;

			// Dragged to or past an end: steps one page back or forward, or snaps to the first or
			// last page when near it.
			if (val <= 0f) {
				if (m_nowPage > 2) {
					PrePage();
					m_isSelectPage = true;
				} else {
					m_nowPage = 1;
					SelectPage(m_nowPage);
					m_isSelectPage = false;
				}
				return;
			} else if (val >= 1f) {
				if (m_allPage - m_nowPage > 1) {
					NextPage();
					m_isSelectPage = true;
				} else {
					m_nowPage = m_allPage;
					SelectPage(m_nowPage);
					m_isSelectPage = false;
				}
				return;
			}

			// Maps progress to a fractional page, and a move of more than 0.4 page turns the page.
			// Example: 5 pages, val 0.65 gives 3.6; from page 3 that is 0.6, so NextPage. A move
			// of more than one page also forces a full rebuild of items.
			float nowAllPos = val * (m_allPage - 1) + 1;
			if (nowAllPos > m_nowPage) {
				if (nowAllPos - m_nowPage > 0.4) {
					bool isFar = nowAllPos - m_nowPage > 1;
					NextPage();
					if (isFar) {
						m_isSelectPage = true;
					}
				} else {
					SelectPage(m_nowPage);
					m_isSelectPage = false;
				}
			} else {
				if (m_nowPage - nowAllPos > 0.4) {
					bool isFar = m_nowPage - nowAllPos > 1;
					PrePage();
					if (isFar) {
						m_isSelectPage = true;
					}
				} else {
					SelectPage(m_nowPage);
					m_isSelectPage = false;
				}
			}
		}

		/// <summary>
		/// Works only for vertical views. posY starts one viewport height above the top of the
		/// view, so items above that point are turned off and one viewport of items above stays on.
		/// Active heights add up to three viewport heights, and items after that are turned off.
		/// Example: viewport 500, offset 1200, items 200 high with no spacing: posY 700 leaves the
		/// first three off and the fourth on. Items without a LayoutElement are not changed.
		/// </summary>
		void VarItemActivity() {
			Rect pRect = this.CachedViewRect.rect;
			Vector2 pos = this.CachedContent.anchoredPosition;

			if (CachedScrollRect.vertical) {
				float posY = pos.y - pRect.height;

				float tH = pRect.height * 3;
				float pH = 0f;
				for (int i = 0, c = m_list.Count; i < c; i++) {
					LGuiBase lgui = m_list[i];
					if (lgui == null) {
						continue;
					}
					bool isActivity = true;
					LayoutElement le = lgui.gameObject.GetComponent<LayoutElement>();
					if (le == null) {
						continue;
					}
					float h = le.preferredHeight;
					if (i + 1 < c) {
						h += this.CachedVLayout.spacing;
					}
					if (posY > 0f) {
						posY -= h;
						if (posY > 0f) {
							isActivity = false;
						}
					}
					if (pH > tH) {
						isActivity = false;
					}
					if (pH < tH && isActivity) {
						pH += h;
					}

					lgui.ActivityChildren(isActivity);
				}
			}
		}

		bool m_isBeginDrag;

		/// <summary>
		/// The end callback fires once: m_isBeginDrag is cleared as soon as velocity reaches zero
		/// after release.
		/// </summary>
		void Update() {
			float time = Time.time;
			bool isBack = false;
			if (m_isBeginDrag && m_isEndDrag) {
				if (CachedScrollRect.velocity == Vector2.zero) {
					isBack = true;
					m_isBeginDrag = false;
				}
			}
			if (isBack && m_endFunc != null) {
				m_endFunc(m_Arg, m_endPos);
			}

			// Smooth scroll in progress: moves linearly from the start value to the target, then
			// snaps to the target and sets the end time back to 0. Example: 0.2 to 0.4 over 0.5 s
			// is at 0.3 after 0.25 s.
			if (m_normalizedTime > 0f) {
				if (time >= m_normalizedTime) {
					if (m_normalizedVSmooth) {
						CachedScrollRect.verticalNormalizedPosition = m_normalizedValue;
					} else {
						CachedScrollRect.horizontalNormalizedPosition = m_normalizedValue;
					}
					m_normalizedTime = 0f;
				} else {
					float per = 1 - (float)(m_normalizedTime - time) / m_normalizedAddTime;
					float now = m_normalizedNow + m_normalizedAdd * per;
					if (m_normalizedVSmooth) {
						CachedScrollRect.verticalNormalizedPosition = now;
					} else {
						CachedScrollRect.horizontalNormalizedPosition = now;
					}
				}
			}

			if (this.m_isViewScrollbar) {
				return;
			}

			// Scrollbars are attached and shown only while a drag is under way or the view is
			// still moving; otherwise they are detached from the rect and hidden.
			bool isActivity = true;
			if (m_isEndDrag && CachedScrollRect.velocity == Vector2.zero) {
				isActivity = false;
			}

			if (this.m_hScrollbar != null) {
				if (CachedScrollRect.horizontalScrollbar == null & isActivity) {
					CachedScrollRect.horizontalScrollbar = this.m_hScrollbar;
					m_hScrollbar.gameObject.SetActive(true);
				} else if (CachedScrollRect.horizontalScrollbar != null && !isActivity) {
					CachedScrollRect.horizontalScrollbar = null;
					m_hScrollbar.gameObject.SetActive(false);
				}
			}

			if (this.m_vScrollbar != null) {
				if (CachedScrollRect.verticalScrollbar == null & isActivity) {
					CachedScrollRect.verticalScrollbar = this.m_vScrollbar;
					m_vScrollbar.gameObject.SetActive(true);
				} else if (CachedScrollRect.verticalScrollbar != null && !isActivity) {
					CachedScrollRect.verticalScrollbar = null;
					m_vScrollbar.gameObject.SetActive(false);
				}
			}
		}

		Vector2 m_pos = Vector2.zero;
		/// <summary>
		/// Rows of cells kept beyond each side of the viewport; GetStartEndIndex multiplies it by
		/// the column or row count.
		/// </summary>
		int m_addNum = 2;

		/// <summary>
		/// Grid mode keeps m_list in index order, with m_list[0] holding m_startIndex, and compares
		/// the new window against the old one so only cells that entered or left it are created or
		/// destroyed.
		/// </summary>
		public void OnValueChange(Vector2 pos) {
			if (m_isText) {
				return;
			}
			if (m_isVar) {
				VarItemActivity();
				return;
			}


			int sIndex, eIndex;

			if (!GetStartEndIndex(out sIndex, out eIndex)) {
				return;
			}

			if (sIndex < 0 || eIndex < 0) {
				return;
			}

			m_pos = pos;

			// Set by page jumps, SetNum and the position setters: destroys every item and creates
			// the whole window again.
			if (m_isSelectPage) {
				if (m_list != null) {
					for (int i = 0, c = m_list.Count; i < c; i++) {
						m_list[i].Destroy();
					}
					m_list.Clear();
				}
				for (int i = sIndex; i <= eIndex; i++) {
					CreateItem(i, true);
				}
				m_isSelectPage = false;
			} else {
				// First build after start: creates the window and returns without calling the drag
				// callback.
				if (m_startIndex == -1 || m_endIndex == -1) {
					for (int i = sIndex; i <= eIndex; i++) {
						CreateItem(i, true);
					}
					m_startIndex = sIndex;
					m_endIndex = eIndex;
					return;
				} else {
					// The window start moved forward, so the front items are dropped, at most all
					// of them. Otherwise the missing lower indices are created in descending
					// order, so each front insert keeps the order.
					int sSp = sIndex - m_startIndex;
					if (sSp > 0) {
						if (sSp > m_list.Count) {
							sSp = m_list.Count;
						}
						for (int i = 0; i < sSp; i++) {
							m_list[i].Destroy();
						}
						m_list.RemoveRange(0, sSp);
					} else {
						for (int i = m_startIndex - 1; i >= sIndex; i--) {
							CreateItem(i, false);
						}
					}

					// The window end moved forward, so new items are appended; otherwise items
					// past the new end are dropped from the tail. When the end is unchanged, zero
					// items are dropped.
					int eSp = eIndex - m_endIndex;
					if (eSp > 0) {
						for (int i = m_endIndex + 1; i <= eIndex; i++) {
							CreateItem(i, true);
						}
					} else {
						int cEsp = eSp * -1;
						for (int i = m_list.Count - 1; i >= (m_list.Count - cEsp); i--) {
							m_list[i].Destroy();
						}
						m_list.RemoveRange(m_list.Count - cEsp, cEsp);
					}
				}
			}
			m_startIndex = sIndex;
			m_endIndex = eIndex;

			// Reports the visible range without the buffer, 1-based.
			if (m_dragFunc != null) {
				m_dragFunc(m_Arg, this.m_viewStartIndex + 1, this.m_viewEndIndex + 1);
			}
		}

		public delegate void DragHandle(object obj, int sIndex, int eIndex);

		DragHandle m_dragFunc;

		/// <summary>
		/// -1 means no window has been built yet.
		/// </summary>
		int m_startIndex = -1;
		int m_endIndex = -1;

		/// <summary>
		/// 0-based clamped range of cells actually in the viewport, without the buffer rows.
		/// </summary>
		int m_viewStartIndex;
		int m_viewEndIndex;

		/// <summary>
		/// Clamps into 0..m_allNum-1; example: with 20 items, -4 gives 0 and 25 gives 19.
		/// </summary>
		int FixStartEndIndex(int index) {
			if (index < 0) {
				index = 0;
			}
			if (index >= m_allNum) {
				index = m_allNum - 1;
			}
			return index;
		}

		/// <summary>
		/// Works out the window of cells to create, and as a side effect sets the grid's leading
		/// padding so the first created cell lays out at its true row. Returns false when there are
		/// no items, parts are missing, or the constraint does not fit the axis.
		/// </summary>
		bool GetStartEndIndex(out int startIndex, out int endIndex) {
			startIndex = 0;
			endIndex = 0;

			if (m_allNum <= 0) {
				return false;
			}

			if (this.CachedViewRect == null) {
				return false;
			}
			if (this.CachedContent == null) {
				return false;
			}
			if (CachedGrid == null) {
				return false;
			}

			Vector2 cPos = this.CachedContent.anchoredPosition;
			Rect pRect = this.CachedViewRect.rect;

			if (CachedScrollRect.vertical) {
				if (CachedGrid.constraint != GridLayoutGroup.Constraint.FixedColumnCount) {
					Debug.LogError("CachedGrid.constraint != GridLayoutGroup.Constraint.FixedColumnCount");
					return false;
				}

				// Example: step 110, offset y 250, 3 columns gives row 2 and sIndex 6; viewport
				// 400 gives ceil(3.64)=4 rows and eIndex 18. With m_addNum 2 the window is 0..24
				// clamped, and padding is 0*110/3=0.
				float num = CachedGrid.cellSize.y + CachedGrid.spacing.y;
				int sIndex = (int)(cPos.y / num) * CachedGrid.constraintCount;
				int pNum = Mathf.CeilToInt(pRect.height / num);
				int eIndex = CachedGrid.constraintCount * pNum + sIndex;


				m_viewStartIndex = FixStartEndIndex(sIndex);
				m_viewEndIndex = FixStartEndIndex(eIndex);

				sIndex = sIndex - CachedGrid.constraintCount * m_addNum;
				eIndex = eIndex + CachedGrid.constraintCount * m_addNum;
				sIndex = FixStartEndIndex(sIndex);
				eIndex = FixStartEndIndex(eIndex);

				startIndex = sIndex;
				endIndex = eIndex;

				CachedGrid.padding.top = (int)(startIndex * num / CachedGrid.constraintCount);
			} else {
				if (CachedGrid.constraint != GridLayoutGroup.Constraint.FixedRowCount) {
					Debug.LogError("CachedGrid.constraint != GridLayoutGroup.Constraint.FixedRowCount");
					return false;
				}

				float num = CachedGrid.cellSize.x + CachedGrid.spacing.x;
				// Scrolling right makes anchoredPosition.x negative, so the column index is
				// flipped to positive.
				int sIndex = (int)(cPos.x / num) * CachedGrid.constraintCount;
				sIndex *= -1;
				int pNum = Mathf.CeilToInt(pRect.width / num);
				int eIndex = CachedGrid.constraintCount * pNum + sIndex;

				m_viewStartIndex = FixStartEndIndex(sIndex);
				m_viewEndIndex = FixStartEndIndex(eIndex);

				sIndex = sIndex - CachedGrid.constraintCount * m_addNum;
				eIndex = eIndex + CachedGrid.constraintCount * m_addNum;
				sIndex = FixStartEndIndex(sIndex);
				eIndex = FixStartEndIndex(eIndex);

				startIndex = sIndex;
				endIndex = eIndex;

				CachedGrid.padding.left = (int)(startIndex * num / CachedGrid.constraintCount);
			}
			return true;
		}
		/// <summary>
		/// Turns on raycasting for the viewport's LGuiBase, if the viewport has one.
		/// </summary>
		void EventInit() {
			if (this.CachedViewRect == null) {
				return;
			}
			var viewObj = this.CachedViewRect.gameObject;
			LGuiBase lgui = viewObj.GetComponent<LGuiBase>();
			if (lgui == null) {
				return;
			}

			lgui.SetRaycastTarget(true);
		}

		bool m_isText = false;

		Scrollbar m_vScrollbar;
		/// <summary>
		/// Scrollbars taken off the rect by ScrollBarInit, kept here so Update can attach them
		/// again while the view moves.
		/// </summary>
		Scrollbar m_hScrollbar;

		/// <summary>
		/// The begin-drag listener is always registered; the scrollbars are then detached and
		/// hidden unless m_isViewScrollbar keeps them.
		/// </summary>
		void ScrollBarInit() {
			var bEvent = new ScrollRect.ScrollRectEvent();
			bEvent.AddListener(OnBeginDrag);
			CachedScrollRect.SetBeginDrag(bEvent);

			if (m_isViewScrollbar) {
				return;
			}

			if (CachedScrollRect.horizontalScrollbar != null) {
				m_hScrollbar = CachedScrollRect.horizontalScrollbar;
				m_hScrollbar.gameObject.SetActive(false);
				CachedScrollRect.horizontalScrollbar = null;
			}
			if (CachedScrollRect.verticalScrollbar != null) {
				m_vScrollbar = CachedScrollRect.verticalScrollbar;
				m_vScrollbar.gameObject.SetActive(false);
				CachedScrollRect.verticalScrollbar = null;
			}
		}

		/// <summary>
		/// Needs an LGuiText on the content. Text mode makes OnValueChange do nothing, so no cells
		/// are created.
		/// </summary>
		public void ScrollTextInit() {
			m_isText = true;

			this.CachedContent.gameObject.GetComponent<LGuiText>().CachedText.raycastTarget = true;
		}

		CreateItemHandle m_createFunc;
		Action<object, int> OnPageChange;
		object m_Arg;

		/// <summary>
		/// The callback, argument and buffer size must be stored before AllNum is set, because its
		/// setter creates the first cells at once.
		/// </summary>
		public void ScrollViewInit(object arg, CreateItemHandle func, int allNum, int extraNum = 4) {
			m_Arg = arg;
			m_createFunc = func;
			m_addNum = extraNum;

			this.AllNum = allNum;
			ScrollBarInit();
			EventInit();
		}

		bool m_isPage = false;
		int m_pageNum;
		int m_allPage;

		/// <summary>
		/// pageNum is raised to the number of whole rows that fit the viewport, and that many
		/// buffer rows are kept on each side. Inertia is off so the drag-end snapping decides where
		/// the view stops. Example: 23 items, 2 columns gives 12 rows; pageNum 5 gives 3 pages.
		/// </summary>
		public int ScrollPageInit(object arg, CreateItemHandle func, int allNum, int pageNum, Action<object, int> changePageFunc = null) {
			m_Arg = arg;
			m_createFunc = func;
			m_pageNum = pageNum;
			CachedScrollRect.inertia = false;

			if (CachedScrollRect.vertical) {
				int tNum = Mathf.FloorToInt(CachedViewRect.rect.height / (CachedGrid.cellSize.y + CachedGrid.spacing.y));
				if (tNum > m_pageNum) {
					m_pageNum = tNum;
				}
			} else {
				int tNum = Mathf.FloorToInt(CachedViewRect.rect.width / (CachedGrid.cellSize.x + CachedGrid.spacing.x));
				if (tNum > m_pageNum) {
					m_pageNum = tNum;
				}
			}
			m_addNum = m_pageNum;

			// Paging state must be set before AllNum, whose setter reads m_isPage, m_pageNum and
			// m_allPage to size the content.
			m_isPage = true;
			m_allPage = Mathf.CeilToInt(Mathf.CeilToInt((float)allNum / (float)CachedGrid.constraintCount) / (float)m_pageNum);
			this.AllNum = allNum;
			OnPageChange = changePageFunc;
			ScrollBarInit();
			EventInit();

			return m_allPage;
		}

		bool m_isVar = false;
		bool m_isAutoPadding = false;
		List<LGuiBase> m_list;
		/// <summary>
		/// Needs a vertical or horizontal layout on the content to match the scroll axis. Clears
		/// the item list and stores maxNum as the item cap.
		/// </summary>
		public void ScrollVarInit(bool isAutoPadding = false, int maxNum = -1) {
			if (this.CachedViewRect == null) {
				Debug.LogError("CachedViewRect == null");
				return;
			}
			if (this.CachedContent == null) {
				Debug.LogError("CachedContent == null");
				return;
			}

			if (CachedScrollRect.vertical) {
				if (CachedVLayout == null) {
					Debug.LogError("v layout == null");
					return;
				}
			} else {
				if (CachedHLayout == null) {
					Debug.LogError("h layout == null");
					return;
				}
			}

			if (m_list == null) {
				m_list = new List<LGuiBase>();
			}
			m_list.Clear();
			m_isAutoPadding = isAutoPadding;
			m_isVar = true;
			m_allNum = maxNum;
			ScrollBarInit();
			EventInit();
		}

		/// <summary>
		/// Updates only an existing LayoutElement; it neither rechecks item activity nor the
		/// movement type.
		/// </summary>
		public void ChangeVarItemSize(LGuiBase varItem, Vector2 size) {
			if (!m_isVar) {
				Debug.LogError("please call ScrollVarInit first!");
				return;
			}

			LayoutElement element = varItem.GetComponent<LayoutElement>();
			if (element == null) {
				return;
			}
			element.preferredWidth = size.x;
			element.preferredHeight = size.y;
		}

		/// <summary>
		/// Appends a caller-made item of the given preferred size to the content.
		/// </summary>
		public void AddVarItem(LGuiBase varItem, Vector2 size) {
			if (!m_isVar) {
				Debug.LogError("please call ScrollVarInit first!");
				return;
			}

			if (this.CachedContent == null) {
				return;
			}

			// Over the cap on a vertical view, the oldest item is destroyed and the content moves
			// up by its height plus spacing, so the remaining items stay where they were on
			// screen.
			if (m_allNum > 1) {
				if (m_list.Count + 1 > m_allNum && CachedScrollRect.vertical) {
					LayoutElement tLE = m_list[0].gameObject.GetComponent<LayoutElement>();
					if (tLE != null) {
						float posY = tLE.preferredHeight + CachedVLayout.spacing;
						this.CachedContent.anchoredPosition -= new Vector2(0, posY);
					}
					m_list[0].Destroy();
					m_list.RemoveAt(0);
				}
			}

			LayoutElement le = varItem.GetComponent<LayoutElement>();
			if (le == null) {
				le = varItem.gameObject.AddComponent<LayoutElement>();
			}
			le.preferredWidth = size.x;
			le.preferredHeight = size.y;

			if (varItem.transform.parent != this.CachedContent) {
				varItem.transform.SetParent(this.CachedContent);
			}

			// Padding is reset and the layout rebuilt at once to measure the natural content size,
			// then the leftover space is padded so short content lies at the bottom or right.
			// Example: viewport 600, content 250 gives top padding 350.
			if (m_isAutoPadding) {
				if (CachedScrollRect.vertical) {
					CachedVLayout.padding.top = 0;
					LayoutRebuilder.ForceRebuildLayoutImmediate(this.CachedContent);
					Rect vRect = CachedViewRect.rect;
					Rect cRect = this.CachedContent.rect;
					if (vRect.height > cRect.height) {
						CachedVLayout.padding.top = (int)(vRect.height - cRect.height);
					}
				} else {
					CachedHLayout.padding.left = 0;
					LayoutRebuilder.ForceRebuildLayoutImmediate(this.CachedContent);
					Rect vRect = CachedViewRect.rect;
					Rect cRect = this.CachedContent.rect;
					if (vRect.width > cRect.width) {
						CachedHLayout.padding.left = (int)(vRect.width - cRect.width);
					}
				}
			}

			m_list.Add(varItem);
			VarItemActivity();
			ChangeType();
		}

		public bool IsAutoChangeType {
			get {
				return m_isAutoChangeType;
			}
			set {
				m_isAutoChangeType = value;
			}
		}

		/// <summary>
		/// Clamped when the content fits inside the viewport so it cannot be pulled; Elastic once
		/// it exceeds the viewport in either dimension.
		/// </summary>
		void ChangeType() {
			if (!IsAutoChangeType) {
				return;
			}
			if (this.CachedContent == null) {
				return;
			}
			if (this.CachedViewRect == null) {
				return;
			}

			CachedScrollRect.movementType = ScrollRect.MovementType.Clamped;
			if (this.CachedContent.rect.height > this.CachedViewRect.rect.height || this.CachedContent.rect.width > this.CachedViewRect.rect.width) {
				CachedScrollRect.movementType = ScrollRect.MovementType.Elastic;
			}
		}

		/// <summary>
		/// Turns the page into a normalized position; example: 5 pages, page 3 gives
		/// (3-1)/(5-1)=0.5. Pages 1 and m_allPage are set directly, so a single page never divides
		/// by zero. Vertical is flipped because a vertical value of 1 means the top.
		/// </summary>
		void changePage() {
			float r;
			if (m_nowPage == 1) {
				r = 0;
			} else if (m_nowPage == m_allPage) {
				r = 1;
			} else {
				r = (float)(m_nowPage - 1) / (float)(m_allPage - 1);
			}

			if (CachedScrollRect.vertical) {
				this.VerticalNormalizedPosition = 1 - r;
			} else {
				this.HorizontalNormalizedPosition = r;
			}

			if (OnPageChange != null) {
				OnPageChange(m_Arg, m_nowPage);
			}
		}

		/// <summary>
		/// The position setter used by changePage raises m_isSelectPage; clearing it afterwards
		/// lets the next OnValueChange update items one step at a time.
		/// </summary>
		public void NextPage() {
			if (!m_isPage) {
				return;
			}
			if (m_nowPage + 1 > m_allPage) {
				return;
			}
			m_nowPage++;
			changePage();

			m_isSelectPage = false;
		}

		public void PrePage() {
			if (!m_isPage) {
				return;
			}
			if (m_nowPage <= 1) {
				return;
			}
			m_nowPage--;
			changePage();

			m_isSelectPage = false;
		}

		/// <summary>
		/// Pages above m_allPage become the last page. The flag stays raised, so the next
		/// OnValueChange rebuilds every item.
		/// </summary>
		public void SelectPage(int page) {
			if (!m_isPage) {
				return;
			}
			if (m_allPage < page) {
				page = m_allPage;
			}

			m_isSelectPage = true;
			m_nowPage = page;
			changePage();
		}

		public void SetCreateFunc(object arg, CreateItemHandle func) {
			m_Arg = arg;
			m_createFunc = func;
		}

		public void SetDragFunc(DragHandle func) {
			m_dragFunc = func;
		}

		public void SetStartDragFunc(DragFuncHandle func) {
			m_startFunc = func;
		}

		public void SetEndDragFunc(DragFuncHandle func) {
			m_endFunc = func;
		}

		public int ViewStartIndex {
			get {
				return m_viewStartIndex + 1;
			}
		}

		public int ViewEndIndex {
			get {
				return m_viewEndIndex + 1;
			}
		}

		bool m_isSelectPage = false;

		/// <summary>
		/// Ignored in var mode. A count of 0 or less destroys the created items but leaves AllNum
		/// and the content size as they were; any other count forces a full rebuild.
		/// </summary>
		public void SetNum(int allNum, int extraNum) {
			if (m_isVar) {
				return;
			}

			if (allNum <= 0) {
				if (m_list != null) {
					for (int i = 0, c = m_list.Count; i < c; i++) {
						m_list[i].Destroy();
					}
					m_list.Clear();
				}
				return;
			}

			m_isSelectPage = true;
			m_addNum = extraNum;
			this.AllNum = allNum;
		}

		/// <summary>
		/// Makes an empty cell under the grid, named after its index, and lets the callback fill it
		/// with a 1-based index. An item added at the front also becomes the first sibling, so the
		/// layout order matches the list order.
		/// </summary>
		LGuiBase CreateItem(int index, bool isEnd) {
			if (m_list == null) {
				m_list = new List<LGuiBase>();
			}

			var obj = LGuiGlobal.Mgr.CreateEmpty(this.CachedGrid.gameObject, "empty" + index.ToString());
			if (m_createFunc != null) {
				m_createFunc(m_Arg, obj, index + 1);
				// A nested scroll view gets this view as its parent.
				var scroll = obj.GetComponentInChildren<LGuiScrollView>();
				if (scroll != null) {
					scroll.SetParentScrollView(this);
				}
			}

			if (isEnd) {
				m_list.Add(obj);
			} else {
				m_list.Insert(0, obj);
				obj.CachedRectTransform.SetAsFirstSibling();
			}

			return obj;
		}

		/// <summary>
		/// Links only views that scroll on different axes, storing the outer rect as m_parent on
		/// this view's rect.
		/// </summary>
		public void SetParentScrollView(LGuiScrollView scroll) {
			if (CachedScrollRect.horizontal && scroll.CachedScrollRect.horizontal) {
				return;
			}
			if (CachedScrollRect.vertical && scroll.CachedScrollRect.vertical) {
				return;
			}

			CachedScrollRect.m_parent = scroll.CachedScrollRect;
		}

		/// <summary>
		/// End time of the smooth scroll; 0 means none is running.
		/// </summary>
		float m_normalizedTime = 0f;
		float m_normalizedValue;
		float m_normalizedAdd;
		float m_normalizedAddTime;
		float m_normalizedNow;

		bool m_normalizedVSmooth;
		/// <summary>
		/// Takes 2.5 s per full range, capped at 1 s; example: 0.1 to 0.3 takes 0.5 s. Update
		/// writes to the rect directly, so m_isSelectPage is not raised.
		/// </summary>
		public void HorizontalNormalizedSmooth(float value) {
			m_normalizedNow = CachedScrollRect.horizontalNormalizedPosition;

			m_normalizedValue = value;
			m_normalizedAdd = value - m_normalizedNow;
			m_normalizedAddTime = Mathf.Abs(m_normalizedAdd) * 2.5f;
			if (m_normalizedAddTime > 1f) {
				m_normalizedAddTime = 1f;
			}
			m_normalizedTime = Time.time + m_normalizedAddTime;
			m_normalizedVSmooth = false;
		}

		public void VerticalNormalizedSmooth(float value) {
			m_normalizedNow = CachedScrollRect.verticalNormalizedPosition;

			m_normalizedValue = value;
			m_normalizedAdd = value - m_normalizedNow;
			m_normalizedAddTime = Mathf.Abs(m_normalizedAdd) * 2.5f;
			if (m_normalizedAddTime > 1f) {
				m_normalizedAddTime = 1f;
			}
			m_normalizedTime = Time.time + m_normalizedAddTime;
			m_normalizedVSmooth = true;
		}

		/// <summary>
		/// Raising m_isSelectPage makes the next OnValueChange rebuild every item, since a set
		/// position may be far from the current window.
		/// </summary>
		public float HorizontalNormalizedPosition {
			get {
				return CachedScrollRect.horizontalNormalizedPosition;
			}
			set {
				m_isSelectPage = true;
				CachedScrollRect.horizontalNormalizedPosition = value;
			}
		}

		public float VerticalNormalizedPosition {
			get {
				return CachedScrollRect.verticalNormalizedPosition;
			}
			set {
				m_isSelectPage = true;
				CachedScrollRect.verticalNormalizedPosition = value;
			}
		}

		public Vector2 NormalizedPosition {
			get {
				return CachedScrollRect.normalizedPosition;
			}
			set {
				m_isSelectPage = true;
				CachedScrollRect.normalizedPosition = value;
			}
		}

		public bool Inertia {
			get {
				return CachedScrollRect.inertia;
			}
			set {
				CachedScrollRect.inertia = value;
			}
		}
		
		/// <summary>
		/// index is 1-based, as passed by CreateItem.
		/// </summary>
		public delegate void CreateItemHandle(object obj, LGuiEmpty parent, int index);
	}
}
