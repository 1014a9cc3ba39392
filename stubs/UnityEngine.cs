// A plain stand-in for the Unity engine, which is the host of the scripts in src/ and cannot run here.
// It holds only the engine members those scripts call, each computing from its input, and beside them
// what the host's part (example/) needs: objects with AddComponent, SendMessage, and settable input,
// frame time, loaded scene, quit request and played sound. It renders nothing and has no physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        // As Unity does, a vector too short to have a direction normalizes to zero.
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public void Normalize() { this = normalized; }
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
            return new Quaternion(n.x, n.y, n.z, MathF.Cos(angle * Mathf.Deg2Rad / 2));
        }
        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, new Vector3(0, 0, 1));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // The rotation whose axes are r, u and f, read off that rotation matrix.
            Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
            return new Quaternion(
                MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 + r.x - u.y - f.z)) / 2, u.z - f.y),
                MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 - r.x + u.y - f.z)) / 2, f.x - r.z),
                MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 - r.x - u.y + f.z)) / 2, r.y - u.x),
                MathF.Sqrt(MathF.Max(0, 1 + r.x + u.y + f.z)) / 2);
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public class Object
    {
        public bool destroyed;
        public static void Destroy(Object obj) { obj.destroyed = true; }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform;
        readonly List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        // Calls the named method, public or not, on each component; as in Unity, an inactive or
        // destroyed object gets no messages.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeSelf || destroyed) return;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { }

    // Nothing here has a parent, so local rotation is the rotation.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
        public void LookAt(Vector3 target, Vector3 up) { rotation = Quaternion.LookRotation(target - position, up); }
    }

    // AddForce waits, as in Unity, for the host's physics step: one fixed step of 0.02 s on mass 1.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, force;
        public void AddForce(Vector3 force) { this.force += force; }
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    // The main camera is the one created last. A perspective camera with a 60 degree vertical field
    // of view over a screen of screenWidth by screenHeight pixels.
    public class Camera : Component
    {
        public const float screenWidth = 1920, screenHeight = 1080;
        public static Camera main;
        public Camera() { main = this; }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * MathF.Tan(30 * Mathf.Deg2Rad);
            Vector3 local = new Vector3((position.x / screenWidth * 2 - 1) * halfHeight * screenWidth / screenHeight,
                (position.y / screenHeight * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public enum KeyCode { Space }

    // Input as the host sets it for the frame: keys held, keys released this frame, axis values.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    // Scenes are not written; the host builds the one named here.
    public static class SceneManager
    {
        public static string loadedScene;
        public static void LoadScene(string sceneName) { loadedScene = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
