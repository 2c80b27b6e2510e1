// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts, the example and the tests call. Engine, Input.SetKey/SetAxis, Application.quitRequested
// and openedURLs are not Unity's: they step frames, report contacts, set the device's input and keep
// what the application was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The object leaves the live objects at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are marked here. Any other object, a Component included, is left as
            // it is, unlike Unity, which removes the component.
            if (obj is GameObject go)
            {
                go.destroyed = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        internal bool Active => activeSelf && (transform.parent == null || transform.parent.gameObject.Active);

        internal bool Gone => destroyed || (transform.parent != null && transform.parent.gameObject.Gone);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : class
        {
            // The Transform is not among the components, so GetComponent<Transform>() gives null
            // here, unlike Unity, which returns the transform.
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.Active);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.Active);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public sealed class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only an offset from the parent: rotation and scale, which Unity applies, don't exist
            // here.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a message propagates and ends the Step here, unlike Unity, which
            // logs it and goes on.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>
    /// Not Unity's: the engine's own loop, which the start and the tests drive.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<Routine> routines = new List<Routine>();
        static double clock;
        static int frame;

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int frame;
            internal double until;
        }

        /// <summary>
        /// Forgets every object, routine, input, request and loaded scene, as a new player would.
        /// </summary>
        public static void Reset()
        {
            Clear();
            touching.Clear();
            Time.timeScale = 1f;
            Input.touches = new Touch[0];
            Input.held.Clear();
            Input.released.Clear();
            Input.axes.Clear();
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.quitRequested = false;
            Application.openedURLs.Clear();
            Advertisement.initialized = false;
            SceneManager.Reset();
        }

        /// <summary>
        /// One frame of deltaTime seconds: Awake and Start, FixedUpdate and physics while time runs,
        /// Update, coroutines; then destroyed objects leave and requested scenes load.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            float scaled = deltaTime * Time.timeScale;
            clock += scaled;
            // Awake waits for the next Step here, unlike Unity, which calls it as the object is
            // created or its scene loads.
            List<MonoBehaviour> waking = Behaviours().Where(b => !b.started).ToList();
            foreach (MonoBehaviour b in waking)
            {
                b.Send("Awake");
            }
            foreach (MonoBehaviour b in waking)
            {
                b.started = true;
                b.Send("Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and physics run once per Step here; Unity runs them on a fixed 0.02
                // s timestep, zero or more times a frame.
                Send("FixedUpdate");
                foreach (GameObject go in objects.Where(o => o.Active))
                {
                    foreach (Rigidbody2D rb in go.components.OfType<Rigidbody2D>())
                    {
                        // Velocity alone moves bodies: there is no gravity and no collision here,
                        // unlike Unity's physics.
                        rb.transform.position += new Vector3(rb.velocity.x * scaled, rb.velocity.y * scaled, 0f);
                    }
                }
            }
            Send("Update");
            foreach (Routine r in routines.Where(r => r.frame < frame && clock >= r.until).ToList())
            {
                Resume(r);
            }
            objects.RemoveAll(o => o.Gone);
            routines.RemoveAll(r => r.owner.gameObject.Gone);
            touching.Clear();
            Input.released.Clear();
            SceneManager.LoadRequested();
        }

        /// <summary>
        /// Reports that a and b touch: every collider of the one touches every collider of the other
        /// until the frame ends, and both sides get OnCollisionEnter2D.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            foreach (Collider2D ca in a.components.OfType<Collider2D>())
            {
                foreach (Collider2D cb in b.components.OfType<Collider2D>())
                {
                    touching.Add((ca, cb));
                    touching.Add((cb, ca));
                }
            }
            Collide(a, b);
            Collide(b, a);
        }

        static void Collide(GameObject self, GameObject other)
        {
            // Messages go to both sides whether or not they have colliders or bodies, unlike
            // Unity, which needs colliders on both and a Rigidbody2D on one.
            foreach (MonoBehaviour b in self.components.OfType<MonoBehaviour>().ToList())
            {
                if (self.Active)
                {
                    b.Send("OnCollisionEnter2D", new Collision2D { gameObject = other });
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.Active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (b.gameObject.Active)
                {
                    b.Send(message);
                }
            }
        }

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (r.body.MoveNext())
            {
                r.frame = frame;
                r.until = clock + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
                routines.Add(r);
            }
        }

        internal static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;

        /// <summary>
        /// A force over Unity's fixed step of 0.02 s on a mass of 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        }
    }

    public class Collider2D : Component
    {
        public bool IsTouching(Collider2D collider)
        {
            return Engine.touching.Contains((this, collider));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
    }

    public sealed class CircleCollider2D : Collider2D
    {
    }

    public sealed class PolygonCollider2D : Collider2D
    {
    }

    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Round(float f) => MathF.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode
    {
        Escape,
        U
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        /// <summary>
        /// Not Unity's: presses or releases a key; a release is seen by GetKeyUp in the next frame.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else if (held.Remove(key))
            {
                released.Add(key);
            }
        }

        /// <summary>
        /// Not Unity's: sets an axis as a device would.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool quitRequested;
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// No operating system to hand to: the request is logged and kept.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            openedURLs.Add(url);
        }
    }
}
