// Stand-in for the Unity engine (not Unity's code): input, screen, camera, console, data folder,
// PlayerPrefs, Resources, 2D colliders and raycast, renderers, audio (no device: it records what it
// was told to play), the Animator with clip events, and Social.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode { None, Space }

    public static class Input
    {
        internal static bool s_bMouseDown;
        internal static readonly HashSet<KeyCode> s_setKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_bMouseDown; }
        public static bool GetKeyDown(KeyCode key) { return s_setKeys.Contains(key); }

        internal static void Clear() { s_bMouseDown = false; s_setKeys.Clear(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int pWidth, int pHeight, bool fullscreen) { width = pWidth; height = pHeight; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllLive(false))
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                               c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - c.x) / UnitsPerPixel,
                               Screen.height / 2f + (position.y - c.y) / UnitsPerPixel, position.z - c.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";

        public static void OpenURL(string url) { Console.WriteLine("OPEN URL: " + url); }
    }

    /// <summary>Keys kept in a file in the data folder.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_dicValues = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            s_dicValues.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('\t');
                if (i > 0) s_dicValues[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in s_dicValues) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static void SetString(string key, string value) { s_dicValues[key] = value; Save(); }
        public static string GetString(string key) { return s_dicValues.TryGetValue(key, out string v) ? v : string.Empty; }
        public static void DeleteAll() { s_dicValues.Clear(); Save(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return EngineHost.Resource(path); }
        public static T Load<T>(string path) where T : Object { return EngineHost.Resource(path) as T; }
    }

    // ---- assets: named placeholders ----

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public AnimationEvent[] events = new AnimationEvent[0];

        public void AddEvent(AnimationEvent evt)
        {
            List<AnimationEvent> list = new List<AnimationEvent>(events) { evt };
            events = list.ToArray();
        }
    }

    // ---- renderers ----

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public int numPositions;
        private readonly Vector3[] m_arrPositions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { if (index < m_arrPositions.Length) m_arrPositions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class Canvas : Behaviour { }

    // ---- audio ----

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>The last clip this source was told to play, by Play or PlayOneShot.</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play() { isPlaying = clip != null; lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip pClip, float volumeScale) { if (pClip != null) lastPlayed = pClip; }
    }

    /// <summary>
    /// Play(name) switches to the clip of that name among the clips the host gave it (playing the
    /// clip that already plays goes on without a restart); as time passes the clip's events call
    /// their method on the behaviours of this object, and the clip loops.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        public float speed = 1f;
        private AnimationClip m_Current;
        private float m_fTime;

        public void Play(string stateName)
        {
            if (m_Current != null && m_Current.name == stateName) return;
            m_Current = Array.Find(clips, c => c != null && c.name == stateName);
            m_fTime = 0f;
        }

        internal void Advance(float dt)
        {
            if (m_Current == null || m_Current.length <= 0f || !enabled) return;
            float fOld = m_fTime;
            m_fTime += dt * speed;
            for (int k = (int)(fOld / m_Current.length); k * m_Current.length <= m_fTime; k++)
                foreach (AnimationEvent e in m_Current.events)
                {
                    float t = k * m_Current.length + e.time;
                    if (t > fOld && t <= m_fTime)
                        foreach (Component c in gameObject.m_listComponents.ToArray())
                            if (c is MonoBehaviour mb && mb.m_bOnEnabled) EngineHost.Send(mb, e.functionName);
                }
        }
    }

    // ---- 2D physics ----

    public class Collider2D : Behaviour
    {
        private static int s_iNextId;
        internal readonly int m_iId = ++s_iNextId;

        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }

        internal bool Contains(Vector2 p)
        {
            Vector2 d = p - Center;
            if (this is CircleCollider2D c) return d.magnitude <= c.radius;
            Vector2 s = ((BoxCollider2D)this).size;
            return Math.Abs(d.x) <= s.x / 2f && Math.Abs(d.y) <= s.y / 2f;
        }

        /// <summary>Overlap tested in x and y.</summary>
        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb) return Vector2.Distance(a.Center, b.Center) < ca.radius + cb.radius;
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
                return Math.Abs(a.Center.x - b.Center.x) < (ba.size.x + bb.size.x) / 2f
                    && Math.Abs(a.Center.y - b.Center.y) < (ba.size.y + bb.size.y) / 2f;
            CircleCollider2D circle = a as CircleCollider2D ?? (CircleCollider2D)b;
            BoxCollider2D box = a as BoxCollider2D ?? (BoxCollider2D)b;
            Vector2 half = box.size / 2f, c = circle.Center - box.Center;
            Vector2 nearest = new Vector2(Math.Max(-half.x, Math.Min(half.x, c.x)), Math.Max(-half.y, Math.Min(half.y, c.y)));
            return Vector2.Distance(c, nearest) < circle.radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the active collider at the point that is nearest the camera.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = EngineHost.ColliderAt(origin) };
        }
    }

    // ---- social ----

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>A scene load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        /// <summary>Raised once a loaded scene's objects are awake.</summary>
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = null; }

        public static void LoadScene(string sceneName) { EngineHost.s_strPendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = EngineHost.s_strActiveScene }; }
    }
}
