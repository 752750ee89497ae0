/*
 * Stand-in for the Unity engine: the player loop on a simulated clock, message calls found by name,
 * coroutines, scene loading, resources and keyboard input. The host calls Engine.Frame once a frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        internal static double time;
        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, double at)> destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects
        {
            get { return objects; }
        }

        /// <summary>Runs one frame: starts, one fixed step with physics, updates, coroutines, then the end of the frame.</summary>
        public static void Frame()
        {
            frameCount++;
            time += deltaTime;
            RunStarts();
            // Exactly one FixedUpdate and physics step run each frame here, whereas Unity runs as
            // many fixed steps as the elapsed time calls for, which can be none or several.
            SendToAll("FixedUpdate");
            Physics2D.Simulate(deltaTime);
            RunStarts();
            SendToAll("Update");
            Resume(c => c.wait == null || (c.wait is WaitForSeconds && time + 1e-6 >= c.resumeAt));
            foreach (Component component in Live().SelectMany(o => o.components).ToList())
                component.Step(deltaTime);
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var entry in destroyQueue.Where(e => e.at <= time + 1e-6).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.target);
            }
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        private static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending)
                {
                    if (behaviour.started || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                        continue;
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                    Send(behaviour, message);
            }
        }

        /// <summary>Calls a message method by name, private ones included; a script's exception is printed and the frame goes on.</summary>
        internal static void Send(Component target, string message, params object[] arguments)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException, type.Name + "." + message);
            }
        }

        internal static void Error(Exception e, string where)
        {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void Error(string message)
        {
            Console.WriteLine("Error: " + message);
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Run(coroutine);
            return coroutine;
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && ready(coroutine))
                    Run(coroutine);
            }
        }

        /// <summary>Runs a routine up to its next yield; a yielded IEnumerator runs to its end first.</summary>
        private static void Run(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Error(e, coroutine.owner.GetType().Name + " coroutine");
                    coroutines.Remove(coroutine);
                    return;
                }
                if (!coroutines.Contains(coroutine))
                    return;
                if (!moved)
                {
                    coroutine.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.wait = top.Current;
                coroutine.frame = top.Current is WaitForEndOfFrame ? frameCount - 1 : frameCount;
                if (top.Current is WaitForSeconds seconds)
                    coroutine.resumeAt = time + seconds.seconds;
                return;
            }
            coroutines.Remove(coroutine);
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            HashSet<GameObject> stopped = gameObject.SelfAndDescendants().ToHashSet();
            coroutines.RemoveAll(c => stopped.Contains(c.owner.gameObject));
        }

        internal static void Destroy(Object target, float delay)
        {
            destroyQueue.Add((target, time + delay));
        }

        private static void DestroyNow(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                coroutines.RemoveAll(c => c.owner == component);
                return;
            }
            if (target is GameObject gameObject)
            {
                StopCoroutines(gameObject);
                foreach (GameObject part in gameObject.SelfAndDescendants().ToList())
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                    objects.Remove(part);
                }
                gameObject.transform.SetParent(null);
            }
        }

        /// <summary>Destroys every object of the scene, as loading another scene does.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(gameObject);
            destroyQueue.Clear();
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset; a prefab leaves the scene and belongs to none.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                foreach (GameObject part in prefab.SelfAndDescendants())
                    Engine.objects.Remove(part);
            }
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static float scroll;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// Every axis but Mouse ScrollWheel reads 0 in this stub, whereas Unity returns values from
        /// its input settings and throws an ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? scroll : 0f;
        }

        /// <summary>The host presses (true) or releases (false) a key before a frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
                down.Add(key);
            if (!pressed)
                held.Remove(key);
        }

        public static void Scroll(float amount)
        {
            scroll = amount;
        }

        internal static void EndFrame()
        {
            down.Clear();
            scroll = 0f;
        }
    }

    /// <summary>
    /// The stub numbers these keys from 0 in a row, unlike Unity, where Return is 13, Space is 32
    /// and A is 97, and it has far fewer keys.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Scenes are made by the builders that the host registers under their names.</summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene = "";
        private static string pendingScene;

        public static void Register(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Engine.Error("Scene '" + sceneName + "' has no builder and cannot be loaded");
                return;
            }
            pendingScene = sceneName;
        }

        /// <summary>Loads the scene asked for, if any: the host calls it once to load the first scene.</summary>
        public static void LoadPending()
        {
            if (pendingScene == null)
                return;
            Engine.ClearScene();
            activeScene = pendingScene;
            pendingScene = null;
            builders[activeScene]();
        }
    }
}
