// Stand-in for the Unity player itself (Unity engine): the calls the host program makes to build scenes and prefabs and to run frames of the player loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> s_toDestroy = new List<Object>();
        static int s_prefabBuilding;
        static List<GameObject> s_sceneBuilding;
        static List<GameObject> s_holding;
        static string s_sceneToLoad;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static string s_activeScene = "";

        public static readonly List<string> OpenedUrls = new List<string>();
        public static event Action<string> SceneLoaded;
        public static event Action<string> LogWritten;

        public static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            s_prefabBuilders[path] = build;
        }

        public static void LoadScene(string name)
        {
            Action build = s_scenes[name];
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.m_parent == null && !go.m_dontDestroy)
                    DestroyNow(go);
            }
            s_activeScene = name;

            var built = new List<GameObject>();
            s_sceneBuilding = built;
            try
            {
                build();
            }
            finally
            {
                s_sceneBuilding = null;
            }
            foreach (GameObject go in built)
                go.m_pending = false;
            foreach (GameObject go in built)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null)
                        RefreshBehaviour(b);
                }
            }
            WriteLine("Scene: " + name);
            if (SceneLoaded != null)
                SceneLoaded(name);
        }

        public static void Frame(float dt = 1f / 30f)
        {
            Time.BeginFrame(dt);
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_isEnabled && !b.m_started && !b.m_destroyed)
                {
                    b.m_started = true;
                    System.Collections.IEnumerator routine = b.Call("Start") as System.Collections.IEnumerator;
                    if (routine != null)
                        b.StartCoroutine(routine);
                }
            }
            while (Time.BeginFixedStep())
            {
                CallStarted("FixedUpdate");
                Physics2D.Step();
                Time.EndFixedStep();
            }
            CallStarted("Update");
            MonoBehaviour.RunInvokes();
            Coroutine.RunFrame();
            CallStarted("LateUpdate");
            Coroutine.RunEndOfFrame();
            // Objects passed to Destroy are removed here only after LateUpdate and the
            // end-of-frame coroutines. In Unity, destruction happens before rendering, so it is
            // done before WaitForEndOfFrame resumes.
            while (s_toDestroy.Count > 0)
            {
                Object[] batch = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            Input.EndFrame();
            if (s_sceneToLoad != null)
            {
                string scene = s_sceneToLoad;
                s_sceneToLoad = null;
                LoadScene(scene);
            }
        }

        static void CallStarted(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_isEnabled && b.m_started && !b.m_destroyed)
                    b.Call(message);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 30f - 0.001f);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.m_parent == null)
                    DestroyNow(go);
            }
            foreach (GameObject prefab in s_prefabs.Values)
                DestroyNow(prefab);
            s_prefabs.Clear();
            s_prefabBuilders.Clear();
            s_scenes.Clear();
            s_toDestroy.Clear();
            s_sceneToLoad = null;
            s_activeScene = "";
            MonoBehaviour.s_invokes.Clear();
            Coroutine.Clear();
            Physics2D.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.ResetCache();
            // Each Reset seeds Random with the same value, so runs repeat their random sequence.
            // Unity seeds the generator from an arbitrary value at startup.
            Random.InitState(5);
            OpenedUrls.Clear();
        }

        public static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.m_destroyed)
                    b.Call(method, args);
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_isEnabled && !b.m_destroyed)
                    b.Call("OnApplicationPause", paused);
            }
        }

        public static void SetMouse(Vector3 screenPosition, bool buttonDown)
        {
            Input.Set(screenPosition, buttonDown);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        internal static void WriteLine(string line)
        {
            Console.WriteLine(line);
            if (LogWritten != null)
                LogWritten(line);
        }

        internal static void RequestScene(string name)
        {
            s_sceneToLoad = name;
        }

        internal static GameObject LoadPrefab(string path)
        {
            GameObject prefab;
            if (s_prefabs.TryGetValue(path, out prefab))
                return prefab;
            Func<GameObject> build;
            if (!s_prefabBuilders.TryGetValue(path, out build))
                return null;
            s_prefabBuilding++;
            try
            {
                prefab = build();
            }
            finally
            {
                s_prefabBuilding--;
            }
            s_prefabs[path] = prefab;
            return prefab;
        }

        // A new GameObject is a prefab asset inside a prefab builder, waits for the end of the scene builder inside
        // one, waits for the end of a copy inside Instantiate, and is live at once otherwise.
        internal static void Register(GameObject go)
        {
            if (s_prefabBuilding > 0)
            {
                go.m_asset = true;
                return;
            }
            s_objects.Add(go);
            List<GameObject> waiting = s_sceneBuilding ?? s_holding;
            if (waiting != null)
            {
                go.m_pending = true;
                waiting.Add(go);
            }
        }

        internal static List<GameObject> BeginHold()
        {
            if (s_prefabBuilding > 0 || s_sceneBuilding != null)
                return null;
            s_holding = new List<GameObject>();
            return s_holding;
        }

        internal static void EndHold(List<GameObject> held, GameObject root)
        {
            if (held == null)
                return;
            s_holding = null;
            foreach (GameObject go in held)
                go.m_pending = false;
            RefreshHierarchy(root);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (go.m_asset)
                return;
            s_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
                s_behaviours.Add(mb);
            Behaviour b = c as Behaviour;
            if (b != null)
                RefreshBehaviour(b);
        }

        // Brings a behaviour's messages in line with its state: Awake the first time its object is active,
        // OnEnable/OnDisable as it becomes enabled-and-active or not; an inactive object's coroutines stop.
        internal static void RefreshBehaviour(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (b.m_destroyed || go.m_asset || go.m_pending)
                return;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && !mb.m_awoken && go.activeInHierarchy)
            {
                mb.m_awoken = true;
                mb.Call("Awake");
                if (b.m_destroyed)
                    return;
            }
            bool active = go.activeInHierarchy;
            bool wanted = b.m_enabled && active;
            if (wanted != b.m_isEnabled)
            {
                b.m_isEnabled = wanted;
                if (mb != null)
                    mb.Call(wanted ? "OnEnable" : "OnDisable");
            }
            if (mb != null && !active)
                Coroutine.StopAll(mb);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                    RefreshBehaviour(b);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                RefreshHierarchy(child.gameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            s_toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            // Destroying a Transform is silently ignored here, while Unity refuses it with an
            // error.
            if (go != null)
                DestroyGameObject(go);
            else if (component is Transform)
                return;
            else if (component != null)
                DestroyComponent(component);
            else
                obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            var all = new List<GameObject>();
            CollectHierarchy(root, all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_isEnabled)
                    {
                        b.m_isEnabled = false;
                        MonoBehaviour mb = b as MonoBehaviour;
                        if (mb != null)
                            mb.Call("OnDisable");
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                        EndBehaviour(mb);
                }
            }
            Transform t = root.transform;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            t.m_parent = null;
            foreach (GameObject go in all)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                    c.m_destroyed = true;
            }
            RemoveDestroyed();
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            MonoBehaviour mb = c as MonoBehaviour;
            if (b != null && b.m_isEnabled)
            {
                b.m_isEnabled = false;
                if (mb != null)
                    mb.Call("OnDisable");
            }
            if (mb != null)
                EndBehaviour(mb);
            c.m_destroyed = true;
            c.gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
            RemoveDestroyed();
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            Coroutine.StopAll(mb);
            MonoBehaviour.s_invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            if (mb.m_awoken)
                mb.Call("OnDestroy");
        }

        static void CollectHierarchy(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.m_children)
                CollectHierarchy(child.gameObject, all);
        }

        static void RemoveDestroyed()
        {
            s_objects.RemoveAll(x => x.m_destroyed);
            s_components.RemoveAll(x => x.m_destroyed);
            s_behaviours.RemoveAll(x => x.m_destroyed);
        }
    }
}
