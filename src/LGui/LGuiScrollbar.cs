using UnityEngine.UI;

namespace LGui
{
    /// <summary>
    /// The scrollbar of the LGuiScrollbar prefab that LGuiManager.CreateScrollbar makes.
    /// </summary>
    public class LGuiScrollbar : Scrollbar
    {
    }
}
