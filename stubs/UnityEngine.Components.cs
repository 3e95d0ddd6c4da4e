// Stand-in for the Unity engine (UnityEngine): the components, values and services that the game's
// scripts call. Renderers, text, sounds, animations and gizmos write what they would show to standard
// output. Input.Touch and Input.PressKey are the stand-in's own: they set this frame's input.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        /// <summary>
        /// The getter returns the stored material itself; Unity's renderer.material gives the
        /// renderer its own copy on first access.
        /// </summary>
        public Material material { get; set; }
        public string sortingLayerName { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        private string shown;

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                Console.WriteLine("[text] " + name + ": " + value);
            }
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Any name plays and true comes back; Unity returns false when the animation can't be
        /// played.
        /// </summary>
        public bool Play(string animation)
        {
            Console.WriteLine("[animation] " + name + ": " + animation);
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class Texture2D : Object
    {
    }

    /// <summary>An orthographic camera on a portrait screen of 1080 x 1920 pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth { get { return 1080; } }
        public int pixelHeight { get { return 1920; } }

        private float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - pixelWidth / 2f) * UnitsPerPixel, at.y + (point.y - pixelHeight / 2f) * UnitsPerPixel, at.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3((point.x - at.x) / UnitsPerPixel + pixelWidth / 2f, (point.y - at.y) / UnitsPerPixel + pixelHeight / 2f, point.z - at.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; set; }
    }

    public enum KeyCode
    {
        I,
        O
    }

    public static class Input
    {
        private static KeyCode? key;
        private static bool touched;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode code)
        {
            return key == code;
        }

        /// <summary>
        /// Only button 0 can read as pressed; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && touched;
        }

        /// <summary>A key pressed in the next frame.</summary>
        public static void PressKey(KeyCode code)
        {
            key = code;
        }

        /// <summary>A touch at a screen point in the next frame.</summary>
        public static void Touch(Vector3 screenPoint)
        {
            touched = true;
            mousePosition = screenPoint;
        }

        internal static void Clear()
        {
            key = null;
            touched = false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>An integer from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Colors here are names only, and the default Color prints as white; Unity's default Color is
    /// all zeros and prints its RGBA values.
    /// </summary>
    public struct Color
    {
        private readonly string colorName;

        private Color(string colorName)
        {
            this.colorName = colorName;
        }

        public static Color yellow { get { return new Color("yellow"); } }
        public static Color black { get { return new Color("black"); } }
        public static Color red { get { return new Color("red"); } }
        public static Color gray { get { return new Color("gray"); } }

        public override string ToString()
        {
            return colorName ?? "white";
        }
    }

    /// <summary>The editor's scene-view drawing: each shape is written to standard output.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("[gizmo] " + color + " line " + from + " " + to);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.WriteLine("[gizmo] " + color + " sphere " + center + " " + radius.ToString(CultureInfo.InvariantCulture));
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("[gizmo] " + color + " cube " + center + " " + size);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            if (listeners != null) listeners();
        }
    }
}

namespace UnityEngine.UI
{
    // The scripts name this namespace in a using line and use nothing from it.
    internal static class NamespaceHolder
    {
    }
}
