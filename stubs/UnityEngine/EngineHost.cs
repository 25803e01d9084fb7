// Stand-in for the Unity player loop and scene loader: a plain stand-in that the console host and the
// tests drive. It keeps the loaded scene's objects, calls the scripts' Awake, OnEnable, Start,
// FixedUpdate, Update and OnDisable by reflection with Unity's ordering, resumes coroutines and
// Invoke calls on scaled time, and loads registered scenes at the start of the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Coroutine> invokes = new List<Coroutine>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static string pendingScene;
        static double fixedTime;
        internal static bool building;
        internal static double time;
        internal static int frameCount;
        internal static int loadedLevel;

        /// <summary>Raised with the scene's name once a scene has loaded and its objects have woken.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>A snapshot of the loaded scene's objects, in creation order.</summary>
        public static GameObject[] Objects
        {
            get { return objects.ToArray(); }
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        /// <summary>Ends the loaded scene and sets the clock, the time scale and PlayerPrefs back to a new start.</summary>
        public static void Reset()
        {
            Unload();
            pendingScene = null;
            time = fixedTime = 0;
            frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            keys.Clear();
            PlayerPrefs.DeleteAll();
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        /// <summary>Holds the key down for one frame.</summary>
        public static void Press(KeyCode key, float realSeconds)
        {
            keys.Add(key);
            Frame(realSeconds);
            keys.Remove(key);
        }

        internal static bool IsHeld(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>Runs frames of the given real length for the given real seconds.</summary>
        public static void Run(float seconds, float frame)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
            {
                Frame(frame);
            }
        }

        public static void Frame(float realSeconds)
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            frameCount++;
            // Unity clamps Time.deltaTime to Time.maximumDeltaTime, a third of a second by
            // default. This stub passes the whole real frame length, times the time scale, on to
            // Update, however long the frame is.
            Time.deltaTime = realSeconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            // Like Unity, a slow frame catches up a few physics steps and drops the rest.
            float frameDelta = Time.deltaTime;
            // Unity also bounds the physics backlog by that maximum delta time. This stub keeps at
            // most five fixed steps instead. For example, a 0.5 s frame with 0.02 s steps caps the
            // backlog at 0.1, runs five FixedUpdate calls and drops the rest.
            fixedTime = Math.Min(fixedTime + frameDelta, 5 * Time.fixedDeltaTime);
            while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime * 0.999)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Each("Update");
            foreach (Coroutine invoke in invokes.ToArray())
            {
                if (invoke.owner.destroyed || time >= invoke.resumeAt)
                {
                    invokes.Remove(invoke);
                    if (!invoke.owner.destroyed)
                    {
                        Call(invoke.owner, invoke.method, null);
                    }
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.Destroy(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
        }

        static void Load(string name)
        {
            Unload();
            building = true;
            try
            {
                loadedLevel = scenes[name].Key;
                scenes[name].Value();
            }
            finally
            {
                building = false;
            }
            // Unity fills a scene's fields before any Awake: the objects wake in creation order now.
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
            SceneLoaded?.Invoke(name);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        internal static void Unregister(GameObject go)
        {
            // Unity calls OnDestroy on each destroyed script. This stub never calls it, here or on
            // scene unload; destroyed scripts only get OnDisable through Deactivate.
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Unregister(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            if (behaviour.enabled && !behaviour.live && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Call(behaviour, "OnEnable", null);
            }
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            coroutines.RemoveAll(c => c.owner == behaviour);
            if (behaviour.live)
            {
                behaviour.live = false;
                Call(behaviour, "OnDisable", null);
            }
        }

        /// <summary>Awake (first time) and OnEnable for the object and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && go.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>OnDisable for the object and its children; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Disable(behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent);
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    // MemberwiseClone is shallow, so fields that point at objects inside the
                    // source hierarchy still point at the originals. Unity's Instantiate remaps
                    // such references to the matching objects of the copy.
                    Component clone = (Component)component.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
                    if (clone is MonoBehaviour behaviour)
                    {
                        behaviour.awoken = behaviour.live = behaviour.started = false;
                    }
                    copy.Attach(clone);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frameCount;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested IEnumerator, a Coroutine, WaitForFixedUpdate or WaitForEndOfFrame, resumes it
            // on the next frame after Update. Unity instead waits for the nested routine to
            // finish, for the physics step or for the end of the frame.
            coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new Coroutine { owner = owner, method = methodName, resumeAt = time + delay });
        }

        /// <summary>Calls the named method of the behaviour, public or not, if it has one.</summary>
        internal static object Call(MonoBehaviour behaviour, string methodName, object argument)
        {
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = method.GetParameters().Length;
                    if (method.Name == methodName && (count == 0 || (count == 1 && argument != null)))
                    {
                        try
                        {
                            return method.Invoke(behaviour, count == 0 ? null : new[] { argument });
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                }
            }
            return null;
        }
    }
}
