/*
 * In the editor, while not playing, draws a blue outline around every MaskableGraphic in the scene
 * that is a raycast target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LGui
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public class LGuiRoot : MonoBehaviour
    {
        /// <summary>
        /// Shared buffer reused for each graphic's corners.
        /// </summary>
        static Vector3[] fourCorners = new Vector3[4];
        void OnDrawGizmos()
        {
            if (Application.isPlaying)
                return;
            foreach (var mask in FindObjectsOfType<MaskableGraphic>())
            {
                if (mask.raycastTarget)
                {
                    (mask.transform as RectTransform).GetWorldCorners(fourCorners);
                    Gizmos.color = Color.blue;
                    for (int i = 0; i < 4; i++)
                    {
                        // The modulo wraps the last corner back to the first, closing the
                        // rectangle.
                        Gizmos.DrawLine(fourCorners[i], fourCorners[(i + 1) % 4]);
                    }
                }
            }
        }
    }
}
