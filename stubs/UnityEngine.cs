// Stand-in for the UnityEngine members this game calls; the engine itself is not rebuilt.
// A GameObject's scripts get Awake at their first activation, OnEnable and OnDisable when the state changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string _name = "")
        {
            name = _name;
            activeSelf = true;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Awake and OnEnable run here whenever this object's own flag is on, even under a hidden
        /// parent; Unity waits until the object is active in the hierarchy.
        /// </summary>
        public Component AddComponent(Type _type)
        {
            Component c = (Component)Activator.CreateInstance(_type);
            c.gameObject = this;
            components.Add(c);
            if (activeSelf)
            {
                c.Enable();
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only this object's own components hear the change; Unity also wakes or disables the
        /// components of its children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (Component c in components.ToArray())
            {
                if (value) c.Enable();
                else c.Send("OnDisable");
            }
        }

        /// <summary>
        /// A component without the method is skipped silently, whereas Unity's default SendMessage
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                c.Send(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        private bool awoken;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Send(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == 0)
            {
                m.Invoke(this, null);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        // The coroutine runs to its end at once: there is no frame clock for what it yields.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// These are plain fields: setting parent or position changes nothing else, whereas Unity
        /// keeps position, localPosition and the children in step.
        /// </summary>
        public Transform parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    // Clips have no length here: a played clip has ended.
    public class Animation : Component
    {
        public bool Play(string animation)
        {
            return true;
        }

        public bool IsPlaying(string animation)
        {
            return false;
        }
    }

    // No sound device: the source holds what it was told to play.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    }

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

        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        // The host runs frames of one second each.
        public static float deltaTime = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 instead of the real display's size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    // Keys are kept in playerprefs.json in the working directory, so they survive a restart.
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FileName) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        /// <summary>
        /// Every write saves the whole file at once; Unity writes to disk only on Save or on
        /// quitting.
        /// </summary>
        private static void Set(string key, string value)
        {
            if (value == null) Prefs.Remove(key);
            else Prefs[key] = value;
            Save();
        }

        public static void Save() { File.WriteAllText(FileName, JsonConvert.SerializeObject(Prefs)); }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Set(key, null); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    // Loads the files under Resources/ beside the program; the path has no extension.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // The asset is named with the path as asked, such as Theme2/Icon, where Unity names it
            // after the file alone.
            T asset = new T { name = path };
            if (asset is TextAsset text) text.text = File.ReadAllText(file);
            return asset;
        }
    }

    public class WWWForm
    {
        private readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    // Posts the form at once through HttpClient, which honours http_proxy; a failed request leaves data empty.
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string data = string.Empty;

        public WWW(string url, byte[] postData)
        {
            ByteArrayContent content = new ByteArrayContent(postData);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            try
            {
                using (HttpResponseMessage response = client.PostAsync(url, content).Result)
                {
                    data = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                Debug.Log("WWW: " + e.GetBaseException().Message);
            }
        }

        // The response is read and released in the constructor; nothing is left to free.
        public void Dispose()
        {
        }
    }
}
