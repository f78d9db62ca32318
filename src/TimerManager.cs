using UnityEngine;

namespace Net
{
    /// <summary>
    /// Drives Timer on the frame loop. The starter adds it to the launch object; if a timer is
    /// registered before that, Ensure makes a hidden one that lives across scenes.
    /// </summary>
    public class TimerManager : MonoBehaviour
    {
        static TimerManager instance;

        internal static void Ensure()
        {
            if (instance != null) return;
            var obj = new GameObject("TimerManager");
            DontDestroyOnLoad(obj);
            obj.AddComponent<TimerManager>();
        }

        void Awake()
        {
            if (instance == null) instance = this;
        }

        void Update()
        {
            if (instance == this) Timer.UpdateAll();
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
