// Stand-in for Unity's rendering, audio, particle, animation and asset components. Nothing is drawn or heard:
// what would be is kept for the player's `show`, and a sound prints one line.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]

namespace UnityEngine
{
    /// <summary>A named blank placeholder for a picture.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here and later listed by the player's show, while Unity's Animator
        /// changes only parameters its controller defines.
        /// </summary>
        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        internal IEnumerable<KeyValuePair<string, bool>> bools { get { return m_Bools; } }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>PlayOneShot prints `sound NAME`; isPlaying holds for the clip's length of game time.</summary>
    public class AudioSource : Behaviour
    {
        private double m_PlayingUntil = -1;

        public bool isPlaying { get { return Engine.s_Time < m_PlayingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
            m_PlayingUntil = Math.Max(m_PlayingUntil, Engine.s_Time + clip.length);
        }
    }

    /// <summary>Plays from the moment it wakes for duration seconds of game time.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        [NonSerialized] private double m_WokenAt;

        public bool isPlaying { get { return m_Awoken && Engine.s_Time < m_WokenAt + duration; } }

        internal override void OnWake() { m_WokenAt = Engine.s_Time; }
    }

    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset(string text) { m_Text = text; }

        public string text { get { return m_Text; } }
    }

    /// <summary>Orthographic, half-height 10 world units, at the origin.</summary>
    public class Camera : Behaviour
    {
        private const float HalfHeight = 10f;

        public float aspect = 0.6f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The scene's camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                // The first camera found is returned whatever its tag, unlike Unity, which returns
                // the first enabled camera tagged MainCamera.
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3((p.x / Screen.width - 0.5f) * 2 * HalfHeight * aspect, (p.y / Screen.height - 0.5f) * 2 * HalfHeight, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3((p.x / (2 * HalfHeight * aspect) + 0.5f) * Screen.width, (p.y / (2 * HalfHeight) + 0.5f) * Screen.height, p.z);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 600 by 1000 pixels here, while Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 600; } }
        public static int height { get { return 1000; } }
        public static int sleepTimeout { get; set; } = -2;
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>Set by the player for each frame through Engine; Down and Up last one frame.</summary>
    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static bool s_Down, s_Held, s_Up;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        /// <summary>
        /// Any button name but Fire1 gives false here, unlike Unity, which throws for a button not
        /// set up in the input manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && s_Down; }
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && s_Held; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && s_Up; }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
    }

    public static class Application
    {
        /// <summary>Ends the player after the current frame.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run only.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { s_Values[key] = value; }
        public static void DeleteAll() { s_Values.Clear(); }
    }
}
