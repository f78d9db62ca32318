// Stand-in for the FingerGestures asset: the raycaster, detectors and recognizer as components whose handlers can be raised, and their event data.
using System;
using UnityEngine;

public class ScreenRaycaster : MonoBehaviour
{
    public Camera[] Cameras;
    public bool UsePhysics2D;
}

public class FingerDownEvent { public GameObject Selection; public Vector2 Position; }
public class FingerUpEvent { public GameObject Selection; public Vector2 Position; }
public class DragGesture { public GameObject Selection; public Vector2 Position; }

public class FingerDownDetector : MonoBehaviour { public Action<FingerDownEvent> OnFingerDown; }
public class FingerUpDetector : MonoBehaviour { public Action<FingerUpEvent> OnFingerUp; }
public class DragRecognizer : MonoBehaviour
{
    public bool IsExclusive;
    public Action<DragGesture> OnGesture;
}

// The touch input that the asset reads: a tap (finger down, then up) reaches every live detector with the touched object as the raycast selection.
public static class FingerTouch
{
    public static void Tap(GameObject selection, Vector2 position)
    {
        foreach (var d in UnityEngine.Object.FindObjectsOfType<FingerDownDetector>()) d.OnFingerDown?.Invoke(new FingerDownEvent { Selection = selection, Position = position });
        foreach (var d in UnityEngine.Object.FindObjectsOfType<FingerUpDetector>()) d.OnFingerUp?.Invoke(new FingerUpEvent { Selection = selection, Position = position });
    }
}
