// Stand-in for Unity's scene objects and frame loop: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Renderer, Camera and PlayerLoop.RunFrame, which the host calls once a frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones the object with its components into the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject clone = (GameObject)original.MemberwiseClone();
            clone.name += "(Clone)";
            clone.components = original.components.Select(component => (Component)component.MemberwiseClone()).ToList();
            clone.components.ForEach(component => component.gameObject = clone);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.parent = parent;
            SceneManager.objects.Add(clone);
            return clone;
        }

        /// <summary>
        /// Unlike Unity, this stub removes the object at once rather than at the end of the frame,
        /// and a component passed in is not removed.
        /// </summary>
        public static void Destroy(Object obj) => SceneManager.objects.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => GetComponent<Transform>();

        // An asset such as a prefab is made with inScene false: the scene and its frames do not see it.
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                SceneManager.objects.Add(this);
            }
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub also finds inactive objects, which Unity's Find and FindGameObjectsWithTag
        /// skip.
        /// </summary>
        public static GameObject Find(string name) => SceneManager.objects.Find(go => go.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.objects.FindAll(go => go.tag == tag).ToArray();

        // As UnitySendMessage does: calls the method of that name on each script of the object.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Run(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // The delay is not modelled: the call runs at the end of the frame.
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName));

        // Calls a script's method by name; an exception is logged in one line, as in Unity's console.
        internal void Run(string methodName, params object[] args)
        {
            try
            {
                GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (System.Exception e)
            {
                System.Exception error = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.Log($"{error.GetType().Name}: {error.Message} ({GetType().Name}.{methodName})");
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Fixed in this stub, whereas Unity takes the field of view from the camera and the pixel
        /// size from the screen.
        /// </summary>
        private const float FieldOfView = 60, PixelWidth = 1080, PixelHeight = 1920;

        public static Camera main => SceneManager.objects.Find(go => go.tag == "MainCamera")?.GetComponent<Camera>();

        // A pinhole camera: screen pixels from the bottom left, a vertical field of view of 60 degrees.
        public Ray ScreenPointToRay(Vector2 position)
        {
            float perPixel = 2 * System.MathF.Tan(FieldOfView * System.MathF.PI / 360) / PixelHeight;
            var direction = new Vector3((position.x - PixelWidth / 2) * perPixel, (position.y - PixelHeight / 2) * perPixel, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public static class PlayerLoop
    {
        internal static readonly List<(MonoBehaviour, string)> invokes = new List<(MonoBehaviour, string)>();

        // One frame: Start once, then Update, on each enabled script of each active scene object, then the Invokes made during it.
        public static void RunFrame()
        {
            foreach (GameObject go in SceneManager.objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (go.activeSelf && behaviour.enabled && SceneManager.objects.Contains(go))
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            behaviour.Run("Start");
                        }
                        behaviour.Run("Update");
                    }
                }
            }
            var calls = invokes.ToArray();
            invokes.Clear();
            foreach (var (behaviour, methodName) in calls)
            {
                behaviour.Run(methodName);
            }
        }
    }
}
