using UnityEngine.UI;

namespace MangaMng
{
    /// <summary>
    /// The scrollbar of the LGuiScrollbar prefab that LGuiManager.CreateScrollbar makes.
    /// </summary>
    public class LGuiScrollbar : Scrollbar
    {
    }
}
