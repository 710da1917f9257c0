// Stands in for the Unity engine: the frame loop, time, input, logging, resources and scenes.
// Engine is the stand-in's own door for the start and the tests: they register the scenes and
// prefabs that the Unity editor would have saved, say what input is held and run frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Length of every frame, in seconds.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object obj, double at)>();
        internal static bool buildingAsset;
        internal static int frameCount;

        static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int sceneIndex = -1;
        internal static int? sceneToLoad;

        /// <summary>
        /// Buttons and axes held down during the frames that follow: a button counts as down when
        /// its value is not 0.
        /// </summary>
        public static readonly Dictionary<string, float> Held = new Dictionary<string, float>();

        /// <summary>
        /// Adds a scene, or replaces the one of that name; the build index is the order of adding.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0)
            {
                scenes.Add((name, build));
            }
            else
            {
                scenes[i] = (name, build);
            }
        }

        /// <summary>
        /// Adds a prefab that Resources.Load gives for that path; it is built once, outside every
        /// scene.
        /// </summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
            assets.Remove(path);
        }

        internal static GameObject Prefab(string path)
        {
            if (!assets.TryGetValue(path, out GameObject prefab) && prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                buildingAsset = true;
                try
                {
                    assets[path] = prefab = build();
                }
                finally
                {
                    buildingAsset = false;
                }
            }
            return prefab;
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].name : null;
        }

        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0)
            {
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            return i;
        }

        public static void Load(string name)
        {
            Load(SceneIndex(name));
        }

        /// <summary>
        /// Loads a scene at once: every object of the scene before is destroyed first.
        /// </summary>
        public static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            destroys.Clear();
            sceneIndex = index;
            scenes[index].build();
        }

        /// <summary>
        /// One frame: Start for new behaviours, Update, coroutines, LateUpdate, then the destroys
        /// that are due and a scene load that was asked for.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.timeAsDouble = frameCount * 0.02;
            Input.Next(Held);

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Run(behaviours, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!Live(co.owner))
                {
                    coroutines.Remove(co);
                }
                else if (co.frame < frameCount && co.resumeAt <= Time.timeAsDouble + 1e-9)
                {
                    Resume(co);
                }
            }
            Run(behaviours, "LateUpdate");

            foreach (var d in destroys.ToArray())
            {
                if (d.at <= Time.timeAsDouble + 1e-9)
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }
            }
            if (sceneToLoad.HasValue)
            {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                Load(index);
            }
        }

        static void Run(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && b.started)
                {
                    Send(b, message);
                }
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return b && b.gameObject && b.gameObject.activeInHierarchy;
        }

        static void Kill(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Calls the message method the behaviour declares, whatever its access, or one of its
        /// base classes; an exception is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.frame = frameCount;
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.timeAsDouble + w.seconds : 0;
        }
    }

    public static class Time
    {
        internal static double timeAsDouble;

        public static float time { get { return (float)timeAsDouble; } }

        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Input
    {
        static Dictionary<string, float> now = new Dictionary<string, float>();
        static Dictionary<string, float> before = new Dictionary<string, float>();

        internal static void Next(Dictionary<string, float> held)
        {
            before = now;
            now = new Dictionary<string, float>(held);
        }

        static float Value(Dictionary<string, float> values, string name)
        {
            return values.TryGetValue(name, out float v) ? v : 0;
        }

        public static float GetAxis(string axisName) { return Value(now, axisName); }

        public static bool GetButton(string buttonName) { return Value(now, buttonName) != 0; }

        public static bool GetButtonDown(string buttonName)
        {
            return Value(now, buttonName) != 0 && Value(before, buttonName) == 0;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return Value(now, buttonName) == 0 && Value(before, buttonName) != 0;
        }

        public static string[] GetJoystickNames() { return new string[0]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Engine.Prefab(path) as T;
        }
    }
}
