// Stand-in for the Unity engine: a plain replacement that lets the game's scripts run outside Unity.
// Values, time, input, assets, rendering and sound components, reduced to what the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        // Equal within 1e-5, as Unity compares vectors.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return Distance(a, b) < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        // The factor is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Unscale(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Returns a value with no components, whereas Unity's identity is the rotation (0, 0, 0,
        /// 1).
        /// </summary>
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public static Color green
        {
            get { return new Color(0, 1, 0); }
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public static bool operator ==(Color x, Color y)
        {
            return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Color c && this == c;
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Matrix4x4
    {
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        // The top is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    // Frames are counted by the stand-in, not read off a clock: time and deltaTime are scaled by
    // timeScale, realtimeSinceStartup is not.
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }

        public static void LogException(Exception exception)
        {
            Engine.LogException(exception);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // The folder in the environment variable PERSISTENT_DATA_PATH when it is set.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Engine.Reachability; }
        }

        /// <summary>
        /// Only sets Engine.QuitRequested and closes nothing, unlike Unity, where Quit shuts the
        /// player down.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// True whenever the key is in pressed, not tied to one frame as in Unity, where GetKeyDown
        /// is true only in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        internal static void Reset()
        {
            pressed.Clear();
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }

    // An orthographic camera over a screen of 711 by 400 pixels.
    public class Camera : Behaviour
    {
        public float orthographicSize = 7.5f;
        public float pixelWidth = 711;
        public float pixelHeight = 400;

        /// <summary>
        /// Gives the first active object in Engine.SceneObjects that has a Camera, whereas Unity
        /// picks the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.SceneObjects)
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (camera != null && obj.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel
        {
            get { return 2 * orthographicSize / pixelHeight; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + pixelWidth / 2,
                               (position.y - eye.y) / UnitsPerPixel + pixelHeight / 2, position.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - pixelWidth / 2) * UnitsPerPixel + eye.x,
                               (position.y - pixelHeight / 2) * UnitsPerPixel + eye.y, position.z + eye.z);
        }
    }

    public class GUIStyle
    {
    }

    // Immediate-mode GUI: nothing draws it in the stand-in, so no button is ever clicked.
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Box(Rect position, string text)
        {
        }
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Assets are not shipped: each load gives a blank placeholder named by its path, the same one
    // for the same path.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        // Paths are separated by '/'; one with a backslash finds nothing, as on a device.
        public static Object Load(string path, Type type)
        {
            if (path.Contains("\\"))
            {
                return null;
            }
            string key = type.FullName + ":" + path;
            if (!_loaded.TryGetValue(key, out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = path;
                _loaded[key] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        internal static void Clear()
        {
            _loaded.Clear();
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, so a copied renderer shares its source's Material, whereas Unity's
        /// material getter gives each renderer its own instance.
        /// </summary>
        public Material material;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            material = ((Renderer)original).material;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            base.CopyFrom(original, map);
            sprite = ((SpriteRenderer)original).sprite;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public int fontSize;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            TextMesh source = (TextMesh)original;
            text = source.text;
            color = source.color;
            fontSize = source.fontSize;
        }
    }

    // Plays nothing aloud: each clip played is added to Engine.Played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null)
            {
                Engine.Played.Add((loop ? "music: " : "sound: ") + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
    }
}
