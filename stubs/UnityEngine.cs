// Stand-in for Unity: not the engine, only the members the game's scripts, the example and the
// tests call, so the scripts can run on .NET without it. Host (at the end) is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle; this one returns nothing. As in
        /// Unity, the routine runs to its first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(routine);
        }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (active)
            {
                Host.Enable(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            foreach (Component component in components.ToArray())
            {
                if (value)
                {
                    Host.Enable(component);
                }
                else
                {
                    Host.Send(component, "OnDisable");
                }
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;

        // No renderer here, so there are no bounds or normals to work out.
        public void RecalculateBounds()
        {
        }

        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// This is a plain field that stays null until assigned, unlike Unity's MeshFilter.mesh,
        /// which creates a mesh when none is assigned.
        /// </summary>
        public Mesh mesh;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// There is no art here: a Sprite is a blank placeholder.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error; Unity sends the message to its console and log instead.
        /// </summary>
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class Range : Attribute
    {
        /// <summary>
        /// min and max are dropped; in Unity they only bound the Inspector's slider, so script code
        /// sees no difference.
        /// </summary>
        public Range(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// The host's part, not Unity API: what the engine does around the scripts. The example and
    /// the tests call RunFrame and SetField; the rest serves the classes above.
    /// </summary>
    public static class Host
    {
        static float time;
        static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

        /// <summary>
        /// The host's part: runs one frame of the given length: the pending Starts, then the
        /// coroutines that are due.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            time += seconds;
            List<KeyValuePair<IEnumerator, float>> waiting = coroutines;
            coroutines = new List<KeyValuePair<IEnumerator, float>>();
            MonoBehaviour[] starting = pendingStarts.ToArray();
            pendingStarts.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (KeyValuePair<IEnumerator, float> coroutine in waiting)
            {
                if (coroutine.Value <= time)
                {
                    Resume(coroutine.Key);
                }
                else
                {
                    coroutines.Add(coroutine);
                }
            }
        }

        /// <summary>
        /// The host's part: sets a [SerializeField] field by name, as loading a scene does.
        /// </summary>
        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // Any yield other than WaitForSeconds, null included, resumes on the next frame,
                // as in Unity. Unlike Unity, a yielded nested coroutine or other yield instruction
                // is not waited on.
                coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, wait == null ? time : time + wait.seconds));
            }
        }

        internal static void Enable(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
            if (!behaviour.started && !pendingStarts.Contains(behaviour))
            {
                pendingStarts.Add(behaviour);
            }
        }

        internal static void Send(object target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, null);
            }
        }
    }
}

// StatDisplay has `using UnityEngine.UI;` and uses nothing from it.
namespace UnityEngine.UI
{
}
