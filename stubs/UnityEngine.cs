// Plain stand-in for the Unity engine: what the scripts and example/ call; no physics, rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Unlike Unity, this stub ignores the rotation argument and copies no child objects. Each
        /// component gets a shallow MemberwiseClone, and the new Transform holds only the given
        /// position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position = default, Quaternion rotation = default)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t)
        {
            SceneManager.Later(t, () =>
            {
                obj.destroyed = true;
                SceneManager.objects.Remove(obj as GameObject);
            });
        }

        /// <summary>
        /// Unlike Unity, which skips inactive objects, this stub also returns components on objects
        /// hidden with SetActive(false).
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component => SceneManager.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (value && !activeSelf)
            {
                activeSelf = true;
                SendMessage("OnEnable");
            }
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(behaviour, value == null ? null : new[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
        /// <summary>
        /// Unlike Unity, which calls the method on this behaviour only, the stub sends it to every
        /// behaviour on the object.
        /// </summary>
        public void Invoke(string methodName, float time) => SceneManager.Later(time, () => gameObject.SendMessage(methodName));
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        List<Transform> children = new();

        /// <summary>
        /// Setter only: unlike Unity, it has no getter and never removes the child from its old
        /// parent's list.
        /// </summary>
        public Transform parent { set => value.children.Add(this); }

        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Color
    {
        public static Color grey = new Color(0.5f, 0.5f, 0.5f);
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b);
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Range(hueMin, hueMax) * 6f, s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
            Func<float, float> channel = n =>
            {
                float k = (n + h) % 6f;
                return v - v * s * Math.Max(0f, Math.Min(k, Math.Min(4f - k, 1f)));
            };
            return new Color(channel(5f), channel(3f), channel(1f));
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("play " + clip.name);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory, unlike Unity, which keeps them between runs.
        /// </summary>
        static Dictionary<string, int> ints = new();

        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Input
    {
        public static bool mouseHeld;
        public static float mouseX;

        /// <summary>
        /// Both ignore their argument, unlike Unity: any button reads the same held flag, and any
        /// axis name returns mouseX.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static float GetAxis(string axisName) => mouseX;
    }

    public static class Application
    {
        public static void Quit() => Console.WriteLine("Application: quit");
        public static void OpenURL(string url) => Console.WriteLine("Application: open " + url);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static List<GameObject> objects = new();
        public static Action<int> sceneLoading;
        static List<(float due, Action call)> calls = new();
        static Scene active;
        static float time;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Unlike Unity, where loading completes on a later frame, this stub rebuilds the scene at
        /// once and drops every pending delayed call.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            calls.Clear();
            active.buildIndex = sceneBuildIndex;
            sceneLoading(sceneBuildIndex);
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach ((float due, Action call) later in calls.Where(c => c.due <= time).ToList())
            {
                calls.Remove(later);
                later.call();
            }
            foreach (GameObject o in objects.Where(o => o.activeSelf).ToList())
            {
                o.SendMessage("Update");
            }
        }

        internal static void Later(float delay, Action call) => calls.Add((time + delay, call));
    }
}
