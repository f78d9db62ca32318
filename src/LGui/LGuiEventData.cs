using UnityEngine;

namespace LGui
{
    /// <summary>
    /// An LGui event handler: the widget, the argument given when it was added, and the event's own
    /// data (LGuiEventData, LGuiDragData or a position).
    /// </summary>
    public delegate void FEventHandleLGui(LGuiBase ReceiveObj, object Arguments, object backArg);

    /// <summary>
    /// A press or a release: isPress is true on press; isDrag tells whether the pointer was dragged
    /// before the release.
    /// </summary>
    public class LGuiEventData
    {
        public bool isPress;
        public Vector2 pos;
        public bool isDrag;
    }

    /// <summary>
    /// One step of a drag: the pointer's movement since the last step and its position.
    /// </summary>
    public class LGuiDragData
    {
        public Vector2 delta;
        public Vector2 pos;
    }
}
