using UnityEngine;

namespace LGui
{
    public static class LGuiSetPropertyUtility
    {
        /// <summary>
        /// Sets current to value and tells whether it changed.
        /// </summary>
        public static bool SetColor(ref Color current, Color value)
        {
            if (current.r == value.r && current.g == value.g && current.b == value.b && current.a == value.a)
            {
                return false;
            }
            current = value;
            return true;
        }
    }
}
