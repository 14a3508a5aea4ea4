// Stand-in for the Unity player: the loaded scene, scene loading by name and the frame loop
// (Start, Update, coroutines, deferred Destroy, Time), plus SceneManager, Time and Debug.
// The example and the tests drive it; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneName;
        internal static string pendingScene;
        internal static int frameCount;
        //the loaded scene's objects; one made before the first scene is an asset and is in none
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        //a fresh start: no scenes, no objects, time 0
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            sceneName = null;
            pendingScene = null;
            frameCount = 0;
            destroyQueue.Clear();
            Input.mousePosition = new Vector3(0f, 0f);
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        //destroys every object of the loaded scene and stops its coroutines
        static void Unload()
        {
            foreach (GameObject g in objects.ToArray())
            {
                Kill(g);
            }
            coroutines.Clear();
        }

        internal static void Add(GameObject g)
        {
            if (sceneName != null)
            {
                objects.Add(g);
            }
        }

        internal static GameObject[] Roots()
        {
            return objects.FindAll(g => (object)g.transform.parent == null).ToArray();
        }

        //every object of the loaded scene, depth first
        static List<GameObject> All()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                AddTree(root, all);
            }
            return all;
        }

        static void AddTree(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform child in g.transform.children)
            {
                AddTree(child.gameObject, all);
            }
        }

        internal static List<GameObject> ActiveObjects()
        {
            return All().FindAll(g => g.activeInHierarchy);
        }

        public static void RunFrame()
        {
            if (pendingScene != null)
            {
                Unload();
                sceneName = pendingScene;
                pendingScene = null;
                Console.WriteLine("scene " + sceneName);
                scenes[sceneName]();
            }
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject g in All())
            {
                foreach (Component component in g.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    // Start is called, but Awake and OnEnable never are, unlike Unity. An
                    // IEnumerator Start is invoked without its iterator ever being stepped,
                    // whereas Unity runs it as a coroutine.
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine))
                {
                    // Every coroutine resumes once per frame whatever it yields, WaitForEndOfFrame
                    // included, unlike Unity, which honours the yielded instruction.
                    Step(coroutine.Value);
                }
            }
            foreach (Object obj in destroyQueue.ToArray())
            {
                Kill(obj);
            }
            destroyQueue.Clear();
            frameCount++;
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Kill(Object obj)
        {
            // No OnDisable or OnDestroy is called, and the object's coroutines keep running until
            // the next scene load. Unity calls OnDestroy and stops them.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                foreach (Component component in g.components)
                {
                    component.destroyed = true;
                }
                g.transform.SetParent(null, false);
                objects.Remove(g);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        //calls a method with no arguments by name, private ones too, as Unity does
        internal static object Call(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            IEnumerator routine = Call(owner, method) as IEnumerator;
            if (routine != null)
            {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
                Step(routine);
            }
        }

        static void Step(IEnumerator routine)
        {
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!more)
            {
                coroutines.RemoveAll(c => c.Value == routine);
            }
        }
    }

    public static class Time
    {
        //each frame is 0.02 s
        public static float time
        {
            // Time.time is a fixed 0.02 s per frame, 50 frames a second, unlike Unity, where it
            // follows real elapsed time.
            get { return Engine.frameCount * 0.02f; }
        }
    }

    public static class Debug
    {
        //printed, and the frame goes on
        public static void LogException(Exception exception)
        {
            // Only the type and message are printed, without the stack trace Unity logs.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return Engine.Roots();
        }
    }

    public static class SceneManager
    {
        //at the start of the next frame
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}
