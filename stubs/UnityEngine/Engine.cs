// Stands in for the Unity engine: the frame loop, scenes, time, the application and its input, as
// the game's scripts use them. The host (example/) registers the scenes' builders and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static Scene activeScene;
        internal static int? sceneToLoad;
        internal static int frameCount;

        // The host's builder creates the scene's objects when the scene with this build index loads.
        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        // Prefabs are kept outside the scene: neither Find nor the frame loop sees them.
        public static void KeepOutside(GameObject prefab)
        {
            foreach (GameObject part in prefab.Descendants())
                objects.Remove(part);
        }

        // A fresh engine: no objects, no scene, time and input as at the start.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            activeScene = default;
            sceneToLoad = null;
            frameCount = 0;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            Input.mousePosition = default;
            Input.button = false;
            EventSystems.EventSystem.current.pointerOverUI = false;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            Application.hasQuit = false;
        }

        public static void Frame()
        {
            int? load = sceneToLoad;
            sceneToLoad = null;
            if (load is int index && scenes.TryGetValue(index, out var scene))
            {
                foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                    Object.Destroy(root);
                activeScene = new Scene { name = scene.name, buildIndex = index };
                scene.build();
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                    behaviour.Call("OnLevelWasLoaded", index);
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour && behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            Each("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                coroutine.Step();
            coroutines.RemoveAll(coroutine => coroutine.done);
            Each("LateUpdate");
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
                body.Move();
            foreach (Animator animator in Active<Animator>())
                animator.Advance();
            Input.Clear();
            Time.time += Time.deltaTime;
            frameCount++;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                if (behaviour && behaviour.enabled && behaviour.started && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call(message);
        }

        static List<T> Active<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
    }

    public static class Resources
    {
        // Every such component in the scene, on active and inactive objects.
        public static T[] FindObjectsOfTypeAll<T>() => Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public static class Time
    {
        internal static float time;

        public static float timeScale = 1f;

        public static float deltaTime => timeScale / 60f;

        public static float fixedDeltaTime => 0.02f;
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, OSXPlayer, Android, IPhonePlayer, WP8Player }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { English, Portuguese, Russian }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        // Set by Quit: the host stops.
        public static bool hasQuit;

        // A browser is a host: the address is printed.
        public static void OpenURL(string url) => Debug.Log("open URL: " + url);

        public static void Quit() => hasQuit = true;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    // The host sets this frame's input before it runs the frame; the frame clears what lasts one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool button, buttonDown, buttonUp;
        public static KeyCode keyDown;
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButton(int button) => Input.button;

        public static bool GetMouseButtonDown(int button) => buttonDown;

        public static bool GetMouseButtonUp(int button) => buttonUp;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        internal static void Clear()
        {
            buttonDown = buttonUp = false;
            keyDown = KeyCode.None;
            touches.Clear();
        }
    }

    // Stands in for the network: it sends nothing. It is done one frame after it is made, while the
    // device is reachable, and never otherwise.
    public class Ping
    {
        readonly int madeInFrame = Engine.frameCount;

        public Ping(string address)
        {
        }

        public bool isDone => Application.internetReachability != NetworkReachability.NotReachable && Engine.frameCount > madeInFrame;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Takes effect at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
