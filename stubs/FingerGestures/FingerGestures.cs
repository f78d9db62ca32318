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
