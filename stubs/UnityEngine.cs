// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: only the members that the
// scripts in src/, the start and the tests call, and a player loop of its own that does the Unity
// player's part (runs Awake, Start, Update, invokes, coroutines and LateUpdate frame by frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>
    /// AddComponent adds the required component first when the GameObject lacks it.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A destroyed GameObject stops at once and leaves the scene, with its children, at the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.MarkDestroyed();
            }
        }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Copies the GameObject and its components with their field values; the copy starts on the
        /// next frame.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.Attach(clone);
            }
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent require in typeof(T).GetCustomAttributes<RequireComponent>())
            {
                if (!components.Any(require.requiredComponent.IsInstanceOfType))
                {
                    Attach((Component)Activator.CreateInstance(require.requiredComponent));
                }
            }
            return (T)Attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeSelf && !o.destroyed);
        }

        /// <summary>
        /// Calls the method of that name on every script of this GameObject, as a UI button or an
        /// animation event does: with value as its argument, or with none when value is null.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                foreach (MethodInfo method in behaviour.GetType().GetMethods(PlayerLoop.flags))
                {
                    if (method.Name == methodName && method.GetParameters().Length == (value == null ? 0 : 1))
                    {
                        PlayerLoop.Call(behaviour, method, value == null ? null : new[] { value });
                        received = true;
                    }
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls the parameterless method of that name, private ones too, after time seconds and then
        /// every repeatRate seconds, from the next frame on.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, PlayerLoop.flags, Type.EmptyTypes);
            PlayerLoop.Schedule(this, Repeat(method, Time.time + time, repeatRate));
        }

        IEnumerator Repeat(MethodInfo method, float next, float repeatRate)
        {
            for (; ; next += repeatRate)
            {
                do
                {
                    yield return null;
                }
                while (Time.time < next - PlayerLoop.epsilon);
                PlayerLoop.Call(this, method);
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Schedule(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting it makes this a child of the new parent and keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }
    }

    public static class Random
    {
        /// <summary>
        /// From minInclusive up to, not including, maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// Game time of the player loop: one frame is 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in a file under the user's config folder, as Unity does on Linux, so a later run sees what
    /// an earlier one saved.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "prefs");
        static readonly Dictionary<string, int> prefs = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int loadedLevel { get; internal set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Debug.Log("LoadLevel " + index);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
    }

    public class Light : Component
    {
        public float range = 10f;
    }

    public class Renderer : Component
    {
        Material assigned;

        /// <summary>
        /// A renderer without a material gets one when it is read.
        /// </summary>
        public Material material
        {
            get { return assigned ??= new Material(); }
            set { assigned = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
        public Texture mainTexture;
    }

    public class Texture : Object { }

    /// <summary>
    /// Plays, and emits, until duration seconds have passed since Play; Simulate(t) stops it at t.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        float startTime, simulated;
        bool played;

        public bool isPlaying { get { return played && Time.time - startTime < duration; } }
        public bool isEmitting { get { return isPlaying; } }

        public void Play()
        {
            startTime = Time.time - simulated;
            simulated = 0f;
            played = true;
        }

        public void Simulate(float t)
        {
            simulated = t;
            played = false;
        }
    }

    public enum FFTWindow { Blackman }

    public class YieldInstruction
    {
        internal float seconds;
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The player loop has no time scale, so real time is game time here.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    /// <summary>
    /// The stand-in's own player loop. Frame() advances game time by 1/60 s and runs, in order: Awake
    /// then Start of the scripts added since the last frame, Update, the due invokes, coroutines and
    /// SDK callbacks, LateUpdate, and then removes destroyed GameObjects. Clear() empties the scene.
    /// </summary>
    public static class PlayerLoop
    {
        public const float frameRate = 60f;
        internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal const float epsilon = 0.0001f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float due;
            public bool done;
        }

        public static void Frame()
        {
            Time.time = ++frameCount / frameRate;
            List<MonoBehaviour> starting = Behaviours(false);
            starting.ForEach(behaviour => Call(behaviour, "Awake"));
            foreach (MonoBehaviour behaviour in starting)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Behaviours(true).ForEach(behaviour => Call(behaviour, "Update"));
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.done && frameCount > routine.frame && Time.time >= routine.due - epsilon && !Stopped(routine))
                {
                    Resume(routine);
                }
            }
            Behaviours(true).ForEach(behaviour => Call(behaviour, "LateUpdate"));
            foreach (GameObject gone in objects.Where(o => o.destroyed).ToList())
            {
                gone.transform.parent = null;
                objects.Remove(gone);
            }
            routines.RemoveAll(routine => routine.done || Stopped(routine));
        }

        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            frameCount = 0;
            Time.time = 0f;
            Application.loadedLevel = 0;
        }

        /// <summary>
        /// Sets a field as Unity's loader does from a scene file, private [SerializeField] ones too.
        /// </summary>
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            target.GetType().GetField(field, flags).SetValue(target, value);
            return target;
        }

        /// <summary>
        /// Runs the callback on the next frame, as an SDK calls back later.
        /// </summary>
        internal static void Later(Action callback)
        {
            Schedule(null, Once(callback));
        }

        static IEnumerator Once(Action callback)
        {
            yield return null;
            callback();
        }

        /// <summary>
        /// Runs the routine up to its first yield now, then on later frames when its wait is over.
        /// </summary>
        internal static void Schedule(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            routine.done = !routine.steps.MoveNext();
            routine.frame = frameCount;
            routine.due = Time.time + ((routine.steps.Current as YieldInstruction)?.seconds ?? 0f);
        }

        static bool Stopped(Routine routine)
        {
            return routine.owner != null && routine.owner.gameObject.destroyed;
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(behaviour => behaviour.started == started && !behaviour.gameObject.destroyed).ToList();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            Call(behaviour, behaviour.GetType().GetMethod(method, flags, Type.EmptyTypes));
        }

        internal static void Call(MonoBehaviour behaviour, MethodInfo method, object[] args = null)
        {
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
