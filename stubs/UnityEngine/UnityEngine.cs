// stands in for the Unity engine: only what Assets/Scripts and the host call
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;
        public static Vector2 zero;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public enum KeyCode
    {
        Space,
        Escape,
        R
    }

    public enum RigidbodyConstraints2D
    {
        None,
        FreezeRotation,
        FreezeAll
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class GameObject
    {
        public Transform transform;
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject()
        {
            // The Transform made here gets a null transform field, since the object's transform is
            // only assigned after AddComponent returns; in Unity a Transform's transform is
            // itself.
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.transform = transform;
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool begun;
        internal string repeating;
        internal float due;
        internal float rate;

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeating = methodName;
            due = Time.time + time;
            rate = repeatRate;
        }
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector2 force)
        {
            velocity.x += force.x / mass * Time.deltaTime;
            velocity.y += force.y / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        internal Collider2D touching;

        internal bool Holds(Vector3 point)
        {
            return Math.Abs(point.x - transform.position.x) <= 0.5f && Math.Abs(point.y - transform.position.y) <= 0.5f;
        }
    }

    public class Camera
    {
        public static Camera main = new Camera();

        /// <summary>
        /// Returns the position unchanged, so screen and world coordinates coincide here; Unity
        /// maps screen pixels into world space through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 seconds per frame; in Unity deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButton;
        public static KeyCode? keyDown;
        internal static bool held;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }

        /// <summary>
        /// The button argument is ignored, so every button reads the same state; Unity checks the
        /// given button.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return mouseButton;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return held && !mouseButton;
        }

        public static bool anyKey
        {
            get { return keyDown != null || mouseButton; }
        }
    }

    public static class Application
    {
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (GameObject obj in objects.ToArray())
            {
                foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>())
                {
                    if (obj.activeSelf)
                    {
                        if (!script.begun)
                        {
                            script.begun = true;
                            Send(script, "Start");
                        }
                        Send(script, "Update");
                    }
                    if (script.repeating != null && Time.time >= script.due)
                    {
                        script.due += script.rate;
                        Send(script, script.repeating);
                    }
                }
            }
            foreach (GameObject obj in objects.Where(o => o.activeSelf))
            {
                Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
                if (body != null && body.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    obj.transform.position.x += body.velocity.x * Time.deltaTime;
                    obj.transform.position.y += body.velocity.y * Time.deltaTime;
                    body.velocity.x *= 1 - body.drag * Time.deltaTime;
                    body.velocity.y *= 1 - body.drag * Time.deltaTime;
                }
                Collider2D box = obj.GetComponent<Collider2D>();
                if (box != null && !box.isTrigger && Input.mouseButton && !Input.held && box.Holds(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
                {
                    SendAll(obj, "OnMouseDown");
                }
                if (box != null && box.isTrigger)
                {
                    // Only the last body found inside gets OnTriggerStay2D, and no
                    // OnTriggerEnter2D is sent; Unity reports each overlapping collider and sends
                    // enter events.
                    Collider2D inside = objects.Where(o => o.activeSelf && o.GetComponent<Rigidbody2D>() != null && box.Holds(o.transform.position)).Select(o => o.GetComponent<Collider2D>()).LastOrDefault();
                    if (inside != null)
                    {
                        SendAll(obj, "OnTriggerStay2D", inside);
                    }
                    else if (box.touching != null)
                    {
                        SendAll(obj, "OnTriggerExit2D", box.touching);
                    }
                    box.touching = inside;
                }
            }
            Input.held = Input.mouseButton;
            Input.keyDown = null;
        }

        internal static void Send(Component target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        static void SendAll(GameObject obj, string name, params object[] args)
        {
            foreach (Component component in obj.components)
            {
                Send(component, name, args);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class InputField : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string current;

        /// <summary>
        /// Swaps the objects at once, within the call; Unity finishes a LoadScene in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.objects.RemoveAll(obj => !obj.kept);
            current = sceneName;
            scenes[sceneName]();
        }
    }
}
