// Stand-in for the rest of the Unity engine that the project calls: Input and Touch (the host sets
// the touches of a frame), SceneManager, Application, Debug, the Android Java bridge, and UnityEngine.UI.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public delegate void AndroidJavaRunnable();

    // Each Java call is logged with its arguments; a runnable handed to it runs at once.
    public class AndroidJavaObject
    {
        private readonly string m_Name;

        public AndroidJavaObject(string name)
        {
            m_Name = name;
        }

        public void Call(string methodName, params object[] args) => Java<object>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Java<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Java<T>(fieldName, null);

        private T Java<T>(string member, object[] args)
        {
            Debug.Log(m_Name + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
            foreach (AndroidJavaRunnable runnable in (args ?? new object[0]).OfType<AndroidJavaRunnable>())
            {
                runnable();
            }
            return (T)(object)new AndroidJavaObject(m_Name + "." + member);
        }

        public override string ToString() => m_Name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string loadedScene;

        // Ends the scene's objects and records the scene's name; the host builds the new scene.
        public static void LoadScene(string sceneName)
        {
            // Unlike Unity, which completes a load in the next frame, this stub removes the
            // objects at once.
            objects.Clear();
            loadedScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    internal class Empty
    {
    }
}
