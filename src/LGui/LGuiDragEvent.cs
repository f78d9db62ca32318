/*
 * Forwards Unity drag callbacks on this GameObject to an LGuiBase, passing the full pointer data
 * while dragging and only the screen position when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace LGui
{   
    public class LGuiDragEvent :MonoBehaviour,IDragHandler,IEndDragHandler
    {
        public LGuiBase m_lbase;


        /// <summary>
        /// Fetches the LGuiBase on this GameObject when none was assigned and caches it in m_lbase.
        /// </summary>
        public LGuiBase LBase
        {
            get
            {
                if (m_lbase == null)
                {
                    m_lbase = this.gameObject.GetComponent<LGuiBase>();
                }
                return m_lbase;
            }
            set
            {
                m_lbase = value;
            }
        }
       

        public  void OnDrag(PointerEventData eventData)
        {
            LBase.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            LBase.OnEndDrag(eventData.position);
        }

 

    }
}
