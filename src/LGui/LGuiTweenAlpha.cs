using UnityEngine;

namespace LGui
{
    /// <summary>
    /// The alpha tween a widget carries in its prefab (the table chat finds it on its history).
    /// </summary>
    public class LGuiTweenAlpha : MonoBehaviour
    {
    }
}
