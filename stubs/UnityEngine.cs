// Stand-in for the UnityEngine API (with UnityEngine.UI and UnityEngine.SceneManagement): a plain
// engine that keeps one scene of objects and runs their scripts frame by frame for the example,
// which plays the engine's part. It renders nothing, plays no sound and has no physics beyond
// moving a non-kinematic body by its velocity; what the scripts ask of the screen, the speakers
// and the camera is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine side that the example drives: the scene's objects, the frame loop, the
    /// coroutines, the pressed key, the app's pause, trigger messages and scene loading.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>Called with the scene's index once a scene is built.</summary>
        public static Action<int> loaded;
        internal static int sceneToLoad = -1;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;
        static double time;

        /// <summary>Replaces the scene's objects with those that the scene's builder makes.</summary>
        public static void Load(int index)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            scenes[index]();
            if (loaded != null)
            {
                loaded(index);
            }
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab to clone.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            List<GameObject> tree = Tree(prefab);
            objects.RemoveAll(tree.Contains);
            return prefab;
        }

        public static void Press(KeyCode key)
        {
            Input.down = key;
        }

        /// <summary>Sends OnApplicationPause(paused) to the scene's running scripts.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Running().Where(Runs))
            {
                b.Send("OnApplicationPause", paused);
            }
        }

        /// <summary>Sends OnTriggerEnter2D(other) to the target's scripts.</summary>
        public static void Trigger(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                b.Send("OnTriggerEnter2D", other);
            }
        }

        /// <summary>
        /// One frame: Start for new scripts, Update, bodies moved, coroutines resumed, then a
        /// scene that was asked for is loaded.
        /// </summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    // Only Start and Update reach the scripts each frame; Unity also sends
                    // FixedUpdate and LateUpdate.
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in Running())
            {
                if (b.started && Runs(b))
                {
                    b.Send("Update");
                }
            }
            foreach (GameObject o in objects.ToList())
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body != null && !body.isKinematic && o.activeInHierarchy)
                {
                    o.transform.position.x += body.velocity.x * Time.deltaTime;
                    o.transform.position.y += body.velocity.y * Time.deltaTime;
                }
            }
            Resume(false);
            Resume(true);
            Input.down = KeyCode.None;
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
        }

        static List<MonoBehaviour> Running()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (endOfFrame || (c.frame < frameCount && time >= c.until))
                {
                    Advance(c);
                }
            }
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = frameCount;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.until = wait == null ? 0 : time + wait.seconds;
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children)
            {
                tree.AddRange(Tree(child.gameObject));
            }
            return tree;
        }

        /// <summary>
        /// Copies an object, its children and their components; a field that points into the
        /// copied tree points into the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            List<GameObject> tree = Tree(original);
            foreach (GameObject o in tree)
            {
                GameObject copy = (GameObject)o.Copy();
                copies[o] = copy;
                copy.components = o.components.Select(c => (Component)(copies[c] = c.Copy())).ToList();
            }
            foreach (Object copy in copies.Values)
            {
                for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(copy);
                        if (value is Object && copies.ContainsKey((Object)value))
                        {
                            f.SetValue(copy, copies[(Object)value]);
                        }
                    }
                }
            }
            foreach (GameObject o in tree)
            {
                Transform t = ((GameObject)copies[o]).transform;
                t.children = t.children.Select(c => (Transform)copies[c]).ToList();
                objects.Add((GameObject)copies[o]);
            }
            return (GameObject)copies[original];
        }

        internal static void Destroy(GameObject o)
        {
            foreach (GameObject part in Tree(o))
            {
                part.destroyed = true;
                objects.Remove(part);
            }
            o.transform.parent = null;
        }

        /// <summary>A number as the printout shows it.</summary>
        public static string Show(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static Object Live(Object o)
        {
            return (object)o == null || o.destroyed ? null : o;
        }

        /// <summary>As in the engine, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Live(a), Live(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here, and the rotation is ignored; Unity also takes
            // a component, clones its whole object and returns the copy's component.
            GameObject clone = Engine.Clone(original as GameObject);
            clone.name = clone.name + "(Clone)";
            clone.transform.position = position;
            return clone as T;
        }

        /// <summary>Takes a game object out of the scene; any other object is only marked destroyed.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here: the object leaves Engine.objects and equals
            // null right after the call. Unity destroys it only after the current frame's updates.
            if (obj is GameObject)
            {
                Engine.Destroy((GameObject)obj);
            }
            else
            {
                // A destroyed component stays in its object's list, so GetComponent still returns
                // it, though it compares equal to null; Unity removes it from the object.
                obj.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable is ever sent to the new component, unlike Unity, which calls
            // both as a script is added to an active object.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Only the whole name is matched here; Unity also reads a name containing '/' as a
            // path through the hierarchy.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Calls the method on every script of this object and of its children.</summary>
        public void BroadcastMessage(string methodName, object value)
        {
            foreach (GameObject o in Engine.Tree(gameObject).Where(o => o.activeInHierarchy))
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    b.Send(methodName, value);
                }
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a world position that is never derived from the parent, so moving a parent
        /// leaves its children where they are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.routine == routine);
        }

        /// <summary>
        /// Calls the named method if the script has it; an argument is converted to the
        /// parameter's type where it has an implicit conversion to it.
        /// </summary>
        internal void Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length)
            {
                return;
            }
            if (args.Length == 1 && !method.GetParameters()[0].ParameterType.IsInstanceOfType(args[0]))
            {
                args[0] = args[0].GetType().GetMethod("op_Implicit", new[] { args[0].GetType() }).Invoke(null, args);
            }
            method.Invoke(this, args);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal bool endOfFrame;
        internal double until;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode down;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == down;
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // This is always Android here, whatever machine runs the program; Unity reports the
            // platform the game actually runs on.
            get { return RuntimePlatform.Android; }
        }

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            Environment.Exit(0);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    int i = line.LastIndexOf('=');
                    values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Every set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            // System.Random throws when min exceeds max; Unity's Range does not.
            return random.Next(min, max);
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

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 left
        {
            get { return new Vector2(-1, 0); }
        }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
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

        public static Color clear
        {
            get { return new Color(0, 0, 0, 0); }
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        /// <summary>Approximate, as the engine's: so an eased fade ends.</summary>
        public static bool operator ==(Color x, Color y)
        {
            float r = x.r - y.r, g = x.g - y.g, b = x.b - y.b, a = x.a - y.a;
            return r * r + g * g + b * b + a * a < 9.99999944E-11f;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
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

        public static implicit operator Color32(Color c)
        {
            return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        }

        static byte Byte(float f)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, f)) * 255);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public enum TextAnchor
    {
        UpperCenter,
        LowerCenter
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animation : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Animation " + gameObject.name + " plays");
        }

        public bool Play(string animation)
        {
            Console.WriteLine("Animation " + gameObject.name + " plays " + animation);
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Play prints the sound, as a disabled source plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public void Play()
        {
            if (enabled)
            {
                Console.WriteLine("Sound " + gameObject.name + (pitch == 1 ? "" : " at pitch " + Engine.Show(pitch)));
            }
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public void Render()
        {
            Console.WriteLine("Camera " + gameObject.name + " renders");
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public int width, height;

        /// <summary>
        /// The depth argument is ignored, and nothing is allocated for the texture.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>Holds its size only: nothing is drawn.</summary>
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Nothing is copied from RenderTexture.active, unlike Unity's ReadPixels, which reads
        /// those pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public Image image
        {
            // An Image is added when the object has none; Unity's Button returns its target
            // graphic as an Image, which may be null.
            get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene that the example registered under the index replaces this one once the frame ends.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
