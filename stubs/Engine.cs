// A plain stand-in for the Unity engine, not Unity itself: the frame loop, coroutines, delayed
// destruction and scene loading, and the engine's static services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: scenes are registered by name and built in code, frames are stepped.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
            public bool dead;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double time, fixedTime, now;
        static int frame;
        static string nextScene;

        /// <summary>The length of one frame in seconds (1/50 s unless the host sets another).</summary>
        public static float FrameLength = 0.02f;

        /// <summary>Every object, active or not, depth first in scene order.</summary>
        public static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(Subtree);

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>Clears every object, routine, saved pref and clock, as a fresh start does.</summary>
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Input.touches.Clear();
            time = fixedTime = now = 0;
            frame = 0;
            nextScene = null;
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Random.InitState(1);
            Application.quitCalled = false;
        }

        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, builds the named scene and
        /// wakes what it holds.
        /// </summary>
        public static void Load(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (GameObject root in roots.Where(r => !r.keepOnLoad).ToArray())
            {
                DestroyNow(root);
            }
            Debug.Log("Loaded scene " + scene);
            build();
            foreach (GameObject root in roots.ToArray())
            {
                root.Wake();
            }
        }

        internal static void LoadAtEndOfFrame(string scene)
        {
            nextScene = scene;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameLength);
            for (int i = 0; i < frames && !Application.quitCalled; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: the fixed steps that fit, Update, coroutines, LateUpdate, OnGUI, then the
        /// destruction and scene load that were asked for.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.unscaledDeltaTime = FrameLength;
            double delta = FrameLength * Time.timeScale;
            time += delta;
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                now = fixedTime;
                Time.time = (float)fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }
            now = time;
            Time.time = (float)time;
            Time.deltaTime = (float)delta;
            CallAll("Update");
            Resume();
            CallAll("LateUpdate");
            GUI.labels.Clear();
            CallAll("OnGUI");
            foreach (var entry in doomed.Where(d => d.due <= time + 1e-6).ToArray())
            {
                doomed.Remove(entry);
                DestroyNow(entry.target);
            }
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        static void CallAll(string method)
        {
            var behaviours = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.enabled || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, method);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        public static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Debug.Log(e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutine(IEnumerator body)
        {
            foreach (Routine routine in routines.Where(r => r.body == body))
            {
                routine.dead = true;
            }
        }

        internal static void StopInactiveRoutines()
        {
            foreach (Routine routine in routines.Where(r => !r.owner.gameObject.activeInHierarchy))
            {
                routine.dead = true;
            }
        }

        static void Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routine.dead = true;
                    return;
                }
            }
            catch (Exception e)
            {
                routine.dead = true;
                LogException(e);
                return;
            }
            routine.frame = frame;
            // Any yielded value other than WaitForSeconds, such as another coroutine or
            // WaitForEndOfFrame, waits only one frame here. Unity instead waits for that coroutine
            // to finish or for the end of the frame.
            routine.due = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        static void Resume()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.dead || routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routine.dead = true;
                }
                else if (routine.frame < frame && routine.due <= time + 1e-6)
                {
                    Advance(routine);
                }
            }
            routines.RemoveAll(r => r.dead);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null)
            {
                doomed.Add((target, now + delay));
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                gameObject.transform.Detach();
                foreach (GameObject part in Subtree(gameObject))
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                }
            }
            else
            {
                var component = (Component)target;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Subtree(c.gameObject)));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, while Unity's Time.fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Empty in this stub, so there is no isDone or progress to poll, unlike Unity's
    /// AsyncOperation.
    /// </summary>
    public class AsyncOperation
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends the program when it sees it.</summary>
        public static bool quitCalled;

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the host can choose a size; in Unity Screen.width and height are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The touches of this frame, set by the host.</summary>
        public static readonly List<Touch> touches = new List<Touch>();

        /// <summary>
        /// Settable so the host can move the pointer; Unity's Input.mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>A screen-space canvas: screen and world points are the same.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Always the same instance and never null, unlike Unity's Camera.main, which is null when
        /// no camera is tagged MainCamera.
        /// </summary>
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>What is saved, kept for the life of the process.</summary>
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key) => saved.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => saved.TryGetValue(key, out object value) && value is float f ? f : 0f;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Resources
    {
        /// <summary>Loads Resources/&lt;path&gt;.png shipped beside the build, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Every type but Sprite gives null, and the sprite is a blank one named after the
            // file; Unity loads the asset's real content.
            return typeof(T) == typeof(Sprite) && File.Exists(file) ? (T)(Object)new Sprite(Path.GetFileName(path)) : null;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // Only the number is stored and applyExpensiveChanges is ignored; Unity also applies
            // the level's settings.
            level = Math.Clamp(index, 0, 5);
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Position and style are ignored and nothing is drawn; the text is only recorded,
            // while Unity draws the label.
            labels.Add(text);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays nothing; it remembers what it played last so the host can show it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;

        public void Play()
        {
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadAtEndOfFrame(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // Nothing loads in the background: this stub loads at the end of the frame as
            // LoadScene does, and the returned operation tracks nothing.
            Engine.LoadAtEndOfFrame(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Rendering
{
}

namespace TMPro
{
}
