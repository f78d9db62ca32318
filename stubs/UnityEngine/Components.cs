// Stand-in for Unity's value-holding components (Camera, Canvas, audio, animation, renderers, colliders): they keep their values and render, play or simulate nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { foreach (Camera c in Object.FindObjectsOfType(typeof(Camera))) if (c.gameObject.tag == "MainCamera") return c; return null; } }
        public float orthographicSize = 5, fieldOfView = 60, farClipPlane = 1000;
        public bool orthographic, allowMSAA = true;
        // Screen space here is the camera's local x/y in pixels, centred on the screen.
        public Vector3 WorldToScreenPoint(Vector3 p) { var l = transform.InverseTransformPoint(p); return new Vector3(l.x + Screen.width / 2f, l.y + Screen.height / 2f, l.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.TransformPoint(new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z));
        /// <summary>
        /// The ray starts at the screen point and runs along the camera's forward axis; Unity's
        /// perspective rays spread out from the camera's position.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
    }

    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();
        public static event WillRenderCanvases willRenderCanvases;
        internal static void Render() => willRenderCanvases?.Invoke();
        public static void ForceUpdateCanvases() => Render();
        public static Material GetDefaultCanvasMaterial() => new Material { name = "Default UI Material" };
        public static Material GetETC1SupportedCanvasMaterial() => new Material { name = "ETC1 Supported UI Material" };
        public RenderMode renderMode;
        public Camera worldCamera;
        public bool overrideSorting, pixelPerfect, overridePixelPerfect;
        public int sortingOrder, sortingLayerID, targetDisplay, renderOrder, cachedSortingLayerValue;
        public string sortingLayerName = "Default";
        public float scaleFactor = 1, referencePixelsPerUnit = 100, planeDistance = 100;
        public int sortingGridNormalizedSize = 10;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        public bool isRootCanvas => rootCanvas == this;
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
    }

    public sealed class CanvasGroup : Behaviour { public float alpha = 1; }

    public sealed class AudioClip : Object
    {
        float[] data = new float[0];
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public int samples => data.Length / Math.Max(1, channels);
        public float length => frequency > 0 ? (float)samples / frequency : 0;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) => Create(name, lengthSamples, channels, frequency, stream);
        /// <summary>
        /// Reading or writing past the clip's end gives zeros or drops the samples here, where
        /// Unity wraps round to the clip's start.
        /// </summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++) { int j = offsetSamples * channels + i; buffer[i] = j >= 0 && j < data.Length ? data[j] : 0; }
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++) { int j = offsetSamples * channels + i; if (j >= 0 && j < data.Length) data[j] = buffer[i]; }
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing plays, so isPlaying stays true until Stop; in Unity it turns false once a clip
        /// that does not loop reaches its end.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public sealed class Microphone
    {
        public static string[] devices => new string[0];
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => null;
        public static void End(string deviceName) { }
        public static bool IsRecording(string deviceName) => false;
        public static int GetPosition(string deviceName) => 0;
    }

    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
        // Each glyph advances half the size, a full size for wide (CJK) characters.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int s = size > 0 ? size : 14;
            // Always reports the character as found, where Unity returns false for one not yet put
            // into the font texture.
            info = new CharacterInfo { index = ch, size = s, advance = ch > 0x2E80 ? s : (s + 1) / 2 };
            return true;
        }
    }
    public struct CharacterInfo { public int index, size, advance; public FontStyle style; }

    public struct AnimatorStateInfo
    {
        internal int hash; internal float time;
        public float normalizedTime => time;
        public bool loop => false;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
    }
    // Plays nothing: a state played counts as finished (normalizedTime 1).
    public sealed class Animator : Behaviour
    {
        AnimatorStateInfo state;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Uses string.GetHashCode, which .NET randomizes per process, so these hashes match
        /// neither Unity's fixed ones nor those of another run.
        /// </summary>
        public static int StringToHash(string name) => name?.GetHashCode() ?? 0;
        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer, float normalizedTime = 0) => state = new AnimatorStateInfo { hash = StringToHash(stateName), time = 1 };
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }
    public sealed class AnimationClip : Object { public float length; }
    public sealed class AnimationState { public string name; public float normalizedTime; }
    public sealed class Animation : Behaviour
    {
        public bool isPlaying => false;
        /// <summary>
        /// A new state on each lookup, for any name, so a normalizedTime set on it is lost; Unity
        /// returns the clip's live state and setting it moves playback.
        /// </summary>
        public AnimationState this[string name] => new AnimationState { name = name };
        // The clip art is not there: a clip of one second that has ended as soon as it is played.
        public AnimationClip GetClip(string name) => new AnimationClip { name = name, length = 1 };
        public bool Play() => true;
        public bool Play(string animation) => true;
    }

    public class Renderer : Component
    {
        // The art is not there: a renderer starts with a blank material, as one from a scene or prefab has its own.
        public Material sharedMaterial = new Material();
        /// <summary>
        /// Hands back the shared material itself, so a change reaches every holder of it; Unity's
        /// getter gives this renderer its own copy on first use.
        /// </summary>
        public Material material { get => sharedMaterial ??= new Material(); set => sharedMaterial = value; }
        public Material[] sharedMaterials { get => sharedMaterial == null ? new Material[0] : new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public bool enabled = true, receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class TextMesh : Component { public string text; }
    public class Collider : Component { }
    public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public sealed class ParticleSystem : Component { }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
    public static class ScreenCapture { public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height); }
    public class ScriptableObject : Object { }

    public struct RaycastHit { public Collider collider; public Vector3 point; public float distance; }
    public static class Physics { public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; } }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
    public static class QualitySettings { public static int antiAliasing; }
    public static class RenderSettings { public static Material skybox; }
    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => new Plane[6];
    }
    public static class ColorUtility
    {
        // Parses #RGB, #RGBA, #RRGGBB, #RRGGBBAA and a few colour names.
        public static bool TryParseHtmlString(string s, out Color color)
        {
            color = default;
            if (string.IsNullOrEmpty(s)) return false;
            if (s[0] != '#')
            {
                // Only these names are known; Unity also takes others, such as cyan or orange.
                switch (s.ToLowerInvariant())
                {
                    case "red": color = Color.red; return true;
                    case "green": color = Color.green; return true;
                    case "blue": color = Color.blue; return true;
                    case "white": color = Color.white; return true;
                    case "black": color = Color.black; return true;
                    case "yellow": color = Color.yellow; return true;
                    case "grey": case "gray": color = Color.grey; return true;
                    default: return false;
                }
            }
            string h = s.Substring(1);
            if (h.Length == 3 || h.Length == 4) { var b = ""; foreach (var ch in h) b += new string(ch, 2); h = b; }
            if ((h.Length != 6 && h.Length != 8) || !uint.TryParse(h, System.Globalization.NumberStyles.HexNumber, null, out uint v)) return false;
            if (h.Length == 6) v = v << 8 | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public sealed class GUIStyleState { public Color textColor; public Texture2D background; }
    public sealed class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }
    public static class GUILayout
    {
        public sealed class GUILayoutOption { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public int tangentMode;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) : this(time, value) { this.inTangent = inTangent; this.outTangent = outTangent; }
    }
    [Serializable]
    public sealed class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) => this.keys = keys ?? new Keyframe[0];
        // Linear between keys, held flat outside them.
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Tangents play no part here; Unity bends each span by them, so values between
                    // keys match only where the tangents make the span straight.
                    return b.time > a.time ? Mathf.LerpUnclamped(a.value, b.value, (t - a.time) / (b.time - a.time)) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long usedHeapSizeLong => GC.GetTotalMemory(false);
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => GC.GetGCMemoryInfo().TotalCommittedBytes;
    }
}
