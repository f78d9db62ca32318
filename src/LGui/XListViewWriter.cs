/*
 * Debug helpers for the event system. One component prints each pointer, drag, selection and
 * navigation callback of the interfaces it implements. The other declares no members at all.
 */
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LGui
{
    /// <summary>
    /// Add this to a GameObject to see which EventSystem callbacks reach it and in what order.
    /// Every handler only prints the event name and the event data's text, and none of them changes
    /// the event.
    /// </summary>
    public class LGuiTestEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler,IPointerUpHandler
      , IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
      , IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
    {
        public void OnBeginDrag(PointerEventData eventData)
        {
            print("OnBeginDrag: " + eventData);
        }

        public void OnCancel(BaseEventData eventData)
        {
            print("OnCancel: " + eventData);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            print("OnDeselect: " + eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            print("OnDrag: " + eventData);
        }

        public void OnDrop(PointerEventData eventData)
        {
            print("OnDrop: " + eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            print("OnEndDrag: " + eventData);
        }

        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            print("OnInitializePotentialDrag: " + eventData);
        }

        public void OnMove(AxisEventData eventData)
        {
            print("OnMove: " + eventData);
        }

        /// <summary>
        /// Also prints clickCount, which tells a single click apart from repeated clicks.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            print("OnPointerClick: " + eventData + ", " + eventData.clickCount);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            print("OnPointerDown: " + eventData);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            print("OnPointerEnter: " + eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            print("OnPointerExit: " + eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            print("OnPointerUp: " + eventData);
        }

        public void OnScroll(PointerEventData eventData)
        {
            print("OnScroll: " + eventData);
        }

        public void OnSelect(BaseEventData eventData)
        {
            print("OnSelect: " + eventData);
        }

        public void OnSubmit(BaseEventData eventData)
        {
            print("OnSubmit: " + eventData);
        }

        public void OnUpdateSelected(BaseEventData eventData)
        {
            print("OnUpdateSelected: " + eventData);
        }
    }

    /// <summary>
    /// Declares no fields or methods, so adding it changes only which components the GameObject
    /// carries.
    /// </summary>
    public class LGuiTmpNode : MonoBehaviour
    {
    }
}
