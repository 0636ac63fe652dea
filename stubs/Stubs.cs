// Stand-ins for the Unity engine, DOTween and the Facebook SDK, which do not run here: only what this
// project calls. Time.Tick plays a frame; FB.Graph holds the Graph API's answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 zero = new Vector3(), one = new Vector3(1, 1, 1);
    }

    public static class Time
    {
        public static float time;
        internal static List<Routine> routines = new List<Routine>();

        public static void Tick(float seconds)
        {
            time += seconds;
            foreach (var r in routines.ToArray())
                if (routines.Remove(r)) r.Step();
        }
    }

    class Routine
    {
        public object owner;
        public string name;
        public IEnumerator body;

        public void Step()
        {
            if (body.Current is WaitForSeconds w && Time.time < w.until || body.MoveNext()) Time.routines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class Object
    {
        public string name;
        // Resources.Load builds a new object each time.
        public static T Instantiate<T>(T original) => original;
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject(string name) { this.name = name; transform = AddComponent<RectTransform>(); }
        /// <summary>
        /// SetActive also logs the new state, which Unity does not.
        /// </summary>
        public void SetActive(bool value) => Debug.Log(name + ((activeSelf = value) ? " shown" : " hidden"));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Call("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal object Call(string method, params object[] args)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
                if (type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo m)
                    return m.Invoke(this, args);
            return null;
        }
    }

    public class Transform : Component
    {
        List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one, localPosition;
        /// <summary>
        /// Unlike Unity, SetParent only appends to the new parent's children and never removes the
        /// transform from an earlier parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        /// <summary>
        /// Find matches direct children by exact name only, while Unity's also takes
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => new Routine { owner = this, body = routine }.Step();
        public void StartCoroutine(string methodName, object value) => new Routine { owner = this, name = methodName, body = (IEnumerator)Call(methodName, value) }.Step();
        public void StopCoroutine(string methodName) => Time.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip name; no sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
    }

    public class AndroidJavaClass
    {
        string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// Logs the call instead of invoking Java, and ignores args.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Debug.Log("CallStatic " + className + "." + methodName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        // The prefab's first GameObject holds the others; a UI Text goes on the one named before it.
        public static T Load<T>(string path) where T : class
        {
            GameObject root = null, last = null;
            foreach (var line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "src/Resources", path + ".prefab")))
            {
                if (line.StartsWith("  m_Name: ") && root != null)
                    (last = new GameObject(line.Substring(10))).transform.SetParent(root.transform);
                else if (line.StartsWith("  m_Name: "))
                    root = last = new GameObject(line.Substring(10));
                if (line.Contains("guid: 5f7201a12d95ffc409449d95f23cf332"))
                    last.AddComponent<UI.Text>();
            }
            return root as T;
        }
    }

    namespace Events
    {
        public delegate void UnityAction();
    }

    namespace SceneManagement
    {
        class SceneManager { }
    }

    namespace UI
    {
        public class Text : Component
        {
            string value;
            /// <summary>
            /// The setter also logs, which Unity's Text does not.
            /// </summary>
            public string text { get => value; set => Debug.Log("Text: " + (this.value = value)); }
        }
    }
}

namespace DG.Tweening
{
    // Tweens end at once: the value is set, and waiting for completion takes one frame.
    public class Tweener
    {
        public void Play() { }
        public object WaitForCompletion() => null;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }
    }
}

namespace Facebook.Unity
{
    public interface IResult
    {
        string RawResult { get; }
        bool Cancelled { get; }
        string Error { get; }
    }

    class Result : IResult
    {
        public string RawResult { get; set; }
        public bool Cancelled => false;
        public string Error { get; set; }
    }

    public delegate void FacebookDelegate(IResult result);
    public enum HttpMethod { GET }

    public static class FB
    {
        public static Dictionary<string, string> Graph = new Dictionary<string, string>();

        /// <summary>
        /// Answers come from Graph instead of the network: a query with no entry throws
        /// KeyNotFoundException, and the callback runs before API returns.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate callback) => callback(new Result { RawResult = Graph[query], Error = (string)JToken.Parse(Graph[query]).SelectToken("error.message") });

        public static void AppRequest(string message, IEnumerable<string> to, object filters, object excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
        {
            Debug.Log(title + " to " + string.Join(",", to));
            // Reports an error only for an empty recipient id; no request dialog opens, and the
            // callback runs at once.
            callback(new Result { Error = to.Contains("") ? "Invalid recipient" : null, RawResult = "{}" });
        }
    }
}

namespace Facebook.MiniJSON
{
    // Objects become Dictionary<string, object> and arrays List<object>.
    public static class Json
    {
        public static object Deserialize(string json) => Value(JToken.Parse(json));

        static object Value(JToken token) =>
            token is JObject o ? o.Properties().ToDictionary(p => p.Name, p => Value(p.Value)) :
            token is JArray a ? a.Select(Value).ToList() : ((JValue)token).Value;
    }
}
