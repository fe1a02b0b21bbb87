// Stand-in for the game engine (UnityEngine): only the members that the scripts in src/ and the start
// in example/ call. The host registers scene builders and steps frames; objects, messages, 2D physics,
// animators and UI events run here in their plainest form, and what a player would see or hear of the
// host is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

#pragma warning disable CS0660, CS0661 // == compares as the engine does

namespace UnityEngine.Analytics { }

namespace UnityEngine
{
    // The host's part: scene builders, the objects, and the frame loop.
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new();
        public static readonly List<GameObject> Objects = new();
        public static bool Quitting;
        internal static float GameTime;
        internal static string PendingLevel;
        internal static readonly HashSet<MonoBehaviour> Awoken = new();
        internal static readonly List<Invocation> Invokes = new();
        internal static readonly List<(GameObject G, float Due)> Destroys = new();
        static readonly HashSet<MonoBehaviour> Started = new();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new();
        static bool Building;

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal class Invocation { public MonoBehaviour B; public string Name; public float Next, Rate; }

        // Drops every object and all frame state, as a new run of the program.
        public static void Reset()
        {
            Objects.Clear(); Awoken.Clear(); Started.Clear(); Invokes.Clear(); Destroys.Clear();
            Physics2D.Touching.Clear();
            (GameTime, PendingLevel, Quitting, Time.timeScale) = (0, null, false, 1);
            Input.touches = new Touch[0];
        }

        public static bool Live(GameObject g) => !g.destroyed && g.activeInHierarchy && !g.transform.root.gameObject.isPrefab;

        internal static bool Runs(MonoBehaviour b) => b.enabled && Live(b.gameObject);

        internal static IEnumerable<T> Components<T>() => Objects.Where(Live).SelectMany(g => g.components).OfType<T>();

        // Destroys all but the objects kept by DontDestroyOnLoad, then builds the scene.
        public static void Load(string name)
        {
            PendingLevel = null;
            foreach (var g in Objects.ToArray())
                if (!g.transform.root.gameObject.kept) Remove(g);
            Application.loadedLevelName = name;
            Building = true;
            Scenes[name]();
            Building = false;
            Wake();
        }

        // One frame: Start, FixedUpdate and physics, Update, due invokes, animators, LateUpdate, then
        // destroys and a pending scene load.
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            GameTime += Time.deltaTime;
            foreach (var b in Components<MonoBehaviour>().ToArray())
                if (Runs(b) && Started.Add(b)) Call(b, "Start");
            // FixedUpdate and the physics step run once a frame with deltaTime, and not at all
            // while timeScale is 0. Unity runs them on their own fixed timestep, as many times as
            // the elapsed time needs.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var i in Invokes.ToArray())
                for (; i.B && i.Next <= GameTime; i.Next += i.Rate)
                    if (Runs(i.B)) Call(i.B, i.Name);
            Invokes.RemoveAll(i => !i.B);
            foreach (var a in Components<Animator>().Where(a => a.enabled).ToArray()) a.Step();
            Each("LateUpdate");
            foreach (var d in Destroys.Where(d => d.Due <= GameTime).ToArray())
            {
                Destroys.Remove(d);
                Remove(d.G);
            }
            if (PendingLevel != null) Load(PendingLevel);
        }

        static void Each(string message)
        {
            foreach (var b in Components<MonoBehaviour>().ToArray())
                if (Runs(b) && Started.Contains(b)) Call(b, message);
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (Runs(b)) Call(b, message, arg);
        }

        // Calls a message found by name, public or not, with no parameter or one.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!Methods.TryGetValue(key, out var m))
                Methods[key] = m = b.GetType().GetMethod(name, Members);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        // Awake and OnEnable for the behaviours that have become live.
        internal static void Wake()
        {
            if (Building) return;
            foreach (var b in Components<MonoBehaviour>().ToArray())
                if (Live(b.gameObject) && Awoken.Add(b))
                {
                    Call(b, "Awake");
                    if (Runs(b)) Call(b, "OnEnable");
                }
        }

        static void Remove(GameObject g)
        {
            if (g is null || g.destroyed) return;
            g.destroyed = true;
            foreach (var c in g.Children().ToArray()) Remove(c);
            Objects.Remove(g);
        }

        // Copies an object with its children and components; fields that pointed into the copied tree
        // point at the copies.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            Clone(original, map);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                        f.SetValue(o, Mapped(f.GetValue(o), map));
            var copy = (GameObject)map[original];
            copy.name += "(Clone)";
            copy.transform.parent = null;
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Wake();
            return copy;
        }

        static void Clone(GameObject g, Dictionary<object, object> map)
        {
            var children = g.Children().ToArray();
            var c = (GameObject)g.Clone();
            c.isPrefab = false;
            map[g] = c;
            Objects.Add(c);
            c.components = g.components.Select(k => (Component)(map[k] = k.Clone())).ToList();
            foreach (var child in children) Clone(child, map);
        }

        static object Mapped(object v, Dictionary<object, object> map)
        {
            if (v != null && map.TryGetValue(v, out var n)) return n;
            if (v is Object[] a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) b.SetValue(Mapped(a[i], map), i);
                return b;
            }
            if (v is UnityEventBase e)
                return e.Copy(d => d.Target != null && map.TryGetValue(d.Target, out var t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
            return v;
        }
    }

    public class Object
    {
        internal virtual bool Gone => false;
        static bool Null(Object o) => o is null || o.Gone;
        public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Null(o);
        internal Object Clone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied here; a component as original gives a null reference.
            // Unity copies the component's object and returns the component on the copy.
            var t = (original as GameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Copy(original as GameObject, position, rotation) as T;
        /// <summary>
        /// Takes only GameObjects, while Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.Destroys.Add((obj, Engine.GameTime + t));
        public static void DontDestroyOnLoad(GameObject target) => target.transform.root.gameObject.kept = true;
        public static T FindObjectOfType<T>() where T : Component => Engine.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool isStatic;
        // A template (prefab): kept outside the scene until copied.
        public bool isPrefab;
        internal bool destroyed, kept;
        bool active = true;
        internal List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.Objects.Add(this);
        }
        internal override bool Gone => destroyed;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; no Awake, OnEnable or OnDisable runs. In Unity, activating or
        /// deactivating an object sends those messages.
        /// </summary>
        public void SetActive(bool value) => active = value;
        internal IEnumerable<GameObject> Children() => Engine.Objects.Where(o => ReferenceEquals(o.transform.parent, transform));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform) components[0] = c;
            else components.Add(c);
            Engine.Wake();
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? Children().Where(Engine.Live).Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c is not null);
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => Engine.Live(o) && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Gone => gameObject.Gone;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                // Turning a behaviour off sends no OnDisable, unlike Unity. Turning it on sends
                // OnEnable only to a behaviour that has already had Awake and that runs.
                bool turnedOn = value && !on;
                on = value;
                if (turnedOn && this is MonoBehaviour m && Engine.Awoken.Contains(m) && Engine.Runs(m)) Engine.Call(m, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invokes.Add(new Engine.Invocation { B = this, Name = methodName, Next = Engine.GameTime + time, Rate = repeatRate });
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        /// <summary>
        /// A plain field, so assigning it keeps the local values and moves the world position.
        /// Unity's parent property keeps the world position, as SetParent does here.
        /// </summary>
        public Transform parent;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent is null ? value : parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Transform root => parent is null ? this : parent.root;
        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform p)
        {
            var world = position;
            parent = p;
            position = world;
        }
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(localScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class RectTransformUtility { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new(0, 0);
        public static Vector2 left => new(-1, 0);
        public static Vector2 down => new(0, -1);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
        }
        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new(0, 0, 0, 1);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            var a = axis.normalized * MathF.Sin(half);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
        }
        // Degrees, applied about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        // Turns the forward axis onto the given direction.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var axis = Vector3.Cross(Vector3.forward, forward);
            float angle = MathF.Acos(Mathf.Clamp(forward.normalized.z, -1, 1)) * 180 / MathF.PI;
            return AngleAxis(angle, axis.sqrMagnitude > 0 ? axis : Vector3.up);
        }
        public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new(1, 0, 0);
        public static Color green => new(0, 1, 0);
        public static Color yellow => new(1, 0.92f, 0.016f);
        public static Color white => new(1, 1, 1);
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random Generator = new System.Random();
        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, unlike Unity, which reports the real window.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Set by the host: the fingers that the following frames see.
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static void LoadLevel(string name) => Engine.PendingLevel = name;
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.Quitting = true;
        }
        /// <summary>
        /// Prints the URL instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in a file of key=value lines, named by the PLAYERPREFS setting.
    public static class PlayerPrefs
    {
        public static string FileName = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, string> Load() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();
        /// <summary>
        /// Each set reads and rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, object value)
        {
            var prefs = Load();
            prefs[key] = value.ToString();
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
        public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Load().TryGetValue(key, out var v) ? float.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
    }

    // Hands each call to the active platform.
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Returns the first live Camera whatever its tag or enabled state. Unity takes the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        /// <summary>
        /// Maps the screen linearly onto a box around the camera, as if it were orthographic and
        /// unrotated, and ignores any projection or rotation. At 1280x720 with size 5, the point
        /// (1280, 360, 10) from a camera at (0, 0, -10) maps to (8.89, 0, 0).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the object's name instead of playing a clip, unlike Unity.
        /// </summary>
        public void Play() => Console.WriteLine("Sound played: " + gameObject.name);
    }

    public class LineRenderer : Behaviour
    {
        /// <summary>
        /// An empty body: the position is dropped, unlike Unity, which moves the line's vertex.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class SpriteRenderer : Behaviour { }

    public struct AnimatorStateInfo
    {
        internal string Name;
        public bool IsName(string name) => name == Name;
    }

    // The host gives each trigger its state, and a state the scale its animation ends at.
    public class Animator : Behaviour
    {
        public Dictionary<string, string> Triggers = new();
        public Dictionary<string, Vector3> EndScales = new();
        string State = "";
        public void SetTrigger(string name)
        {
            if (Triggers.TryGetValue(name, out var state)) State = state;
        }
        /// <summary>
        /// layerIndex is ignored. There is a single state, set by the last trigger found in
        /// Triggers.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { Name = State };
        internal void Step()
        {
            if (EndScales.TryGetValue(State, out var scale))
                transform.localScale = Vector3.MoveTowards(transform.localScale, scale, Time.deltaTime);
        }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Adds the force straight to the velocity, which matches an impulse on a body of mass 1.
        /// No mass is kept here.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
        internal override Vector2 Half => new(size.x * Mathf.Abs(transform.localScale.x) / 2, size.y * Mathf.Abs(transform.localScale.y) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Mathf.Abs(transform.localScale.x);
    }

    // With no connected body, pulls the anchor (local to its body) toward connectedAnchor (a world point).
    public class SpringJoint2D : Behaviour
    {
        public Vector2 anchor, connectedAnchor;
    }

    public class Collision2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new(0, -9.81f);
        const float Stiffness = 100, Damping = 20, Friction = 0.8f, ContactOffset = 0.01f;
        internal static HashSet<(Collider2D, Collider2D)> Touching = new();

        // With a zero direction: the enabled collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => Distance(c, origin, Vector2.zero, 0) <= 0) };

        static Collider2D[] Colliders() => Engine.Components<Collider2D>().Where(c => c.enabled).ToArray();

        // Gap between a collider and a box of half extents grown by a radius (a point, box or circle).
        static float Distance(Collider2D a, Vector2 centre, Vector2 half, float radius)
        {
            Vector2 d = (Vector2)a.transform.position - centre;
            float x = Math.Max(Math.Abs(d.x) - a.Half.x - half.x, 0), y = Math.Max(Math.Abs(d.y) - a.Half.y - half.y, 0);
            return MathF.Sqrt(x * x + y * y) - a.Radius - radius;
        }

        static float Distance(Collider2D a, Collider2D b) => Distance(a, b.transform.position, b.Half, b.Radius);

        internal static void Step(float dt)
        {
            // Far less than Unity's solver. Every body gets gravity with no mass or drag, and only
            // solid colliders without a Rigidbody2D stop a body. Bodies pass through each other
            // and only report contact.
            var ground = Colliders().Where(c => !c.isTrigger && !c.attachedRigidbody).ToArray();
            foreach (var body in Engine.Components<Rigidbody2D>().ToArray())
            {
                body.velocity += gravity * dt;
                var joint = body.GetComponent<SpringJoint2D>();
                if (joint && joint.enabled)
                    body.velocity += ((joint.connectedAnchor - (Vector2)body.transform.TransformPoint(joint.anchor)) * Stiffness - body.velocity * Damping) * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                // A solid body that sinks into the ground rests on its top.
                foreach (var c in body.GetComponents<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                    foreach (var g in ground.Where(g => Distance(c, g) <= 0))
                    {
                        var p = body.transform.position;
                        // The body is always lifted onto the top, even when it meets the ground
                        // from the side. A 1 by 1 box on the scene's ground, whose top is at y -4,
                        // rests at y -3.5.
                        p.y = g.transform.position.y + g.Half.y + g.Radius + c.Half.y + c.Radius;
                        body.transform.position = p;
                        body.velocity = new Vector2(body.velocity.x * Friction, Math.Max(body.velocity.y, 0));
                    }
            }
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if (!ReferenceEquals(all[i].gameObject, all[j].gameObject) && Distance(all[i], all[j]) <= ContactOffset)
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Where(p => !Touching.Contains(p)).ToArray())
                Report(a, b, true);
            foreach (var (a, b) in Touching.Where(p => !now.Contains(p) && p.Item1.enabled && p.Item2.enabled && Engine.Live(p.Item1.gameObject) && Engine.Live(p.Item2.gameObject)).ToArray())
                Report(a, b, false);
            Touching = now;
        }

        /// <summary>
        /// Contacts come from shape overlap alone, so pairs with no Rigidbody2D also get messages.
        /// Collision2D carries no data, and there is no OnCollisionExit2D or Stay message, all
        /// unlike Unity.
        /// </summary>
        static void Report(Collider2D a, Collider2D b, bool enter)
        {
            if (a.isTrigger || b.isTrigger)
            {
                var message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
            else if (enter)
            {
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D());
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D());
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.Events
{
    public class UnityEventBase
    {
        internal List<Delegate> Calls = new();
        internal UnityEventBase Copy(Func<Delegate, Delegate> rebind)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.Calls = Calls.Select(rebind).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(Action call) => Calls.Add(call);
        public void Invoke()
        {
            foreach (Action call in Calls.ToArray()) call();
        }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        public void AddListener(Action<T> call) => Calls.Add(call);
        public void Invoke(T value)
        {
            foreach (Action<T> call in Calls.ToArray()) call(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    // The host clicks it; the listeners run while it is interactable.
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new();
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new();
        public float value
        {
            get => current;
            set
            {
                // There is no minValue or maxValue, so any value is kept as set. Unity's Slider
                // clamps to 0 to 1 by default.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
