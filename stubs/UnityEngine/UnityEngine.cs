// A plain stand-in for the Unity engine, the host of the scripts: only the members they call,
// plus the scene list, frames, touches and UnitySendMessage that the host example needs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject original works here. A component gives null at the cast and then
        /// throws on its name, unlike Unity, which clones that component's whole object.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = original as GameObject;
            var copy = new GameObject(g.name + "(Clone)") { tag = g.tag };
            copy.transform.SetPositionAndRotation(position, rotation);
            foreach (var c in g.components)
            {
                var b = (Component)c.MemberwiseClone();
                b.gameObject = copy;
                copy.components.Add(b);
            }
            Scene.objects.Add(copy);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once, unlike Unity, which destroys it after the
            // current Update loop. A component passed here removes nothing, where Unity would
            // remove that component.
            Scene.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Scene.objects.Find(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Scene.objects.Find(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        // Calls the method, private ones too, on each of the object's behaviours.
        public void SendMessage(string method, object value = null)
        {
            bool got = false;
            foreach (var c in components.ToArray())
            {
                got |= Scene.Call(c, method, value);
            }
            if (!got)
            {
                Console.Error.WriteLine($"SendMessage {method} has no receiver on {name}");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    // The scene that the host lays out, its frames and the native app's messages.
    public static class Scene
    {
        public static List<GameObject> objects = new List<GameObject>();
        static HashSet<Component> started = new HashSet<Component>();

        // Start once for a behaviour new to the scene, then Update on each; errors are logged.
        public static void Frame()
        {
            foreach (var g in objects.ToArray())
            {
                foreach (var b in g.components.ToArray())
                {
                    if (started.Add(b))
                    {
                        Log(() => Call(b, "Start"));
                    }
                    Log(() => Call(b, "Update"));
                }
            }
        }

        public static void UnitySendMessage(string obj, string method, string msg)
        {
            Log(() => GameObject.Find(obj).SendMessage(method, msg));
        }

        internal static bool Call(Component c, string method, object value = null)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            return m != null;
        }

        static void Log(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                e = e.GetBaseException();
                Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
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

        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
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

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = Mathf.Deg2Rad / 2;
            float cx = MathF.Cos(x * h), sx = MathF.Sin(x * h);
            float cy = MathF.Cos(y * h), sy = MathF.Sin(y * h);
            float cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
            return new Quaternion
            {
                x = sx * cy * cz + cx * sy * sz,
                y = cx * sy * cz - sx * cy * sz,
                z = cx * cy * sz - sx * sy * cz,
                w = cx * cy * cz + sx * sy * sz
            };
        }

        public Vector3 eulerAngles
        {
            set { this = Euler(value.x, value.y, value.z); }
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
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
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    // The touches that the host sets for a frame.
    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }
}
