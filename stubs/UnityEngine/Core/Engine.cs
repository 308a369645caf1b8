// Stand-in helper (not Unity API): the player's frame loop, object registry and lifecycle, for the host and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        internal static int s_AssetMode;

        public static event Action<string> Log;

        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
            set { Application.persistentDataPath = value; }
        }

        public static float FrameSeconds { get; set; } = 1f / 30f;

        public static bool QuitRequested { get; private set; }

        public static int FrameCount
        {
            get { return Time.frameCount; }
        }

        internal static bool InFrame { get; private set; }

        public static List<GameObject> Roots
        {
            get { return s_Objects.Where(g => g.m_Transform.m_Parent == null).ToList(); }
        }

        /// <summary>
        /// Every live object and its components are marked destroyed before the lists are cleared,
        /// so references still held by tests read as destroyed.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in s_Objects)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_ToDestroy.Clear();
            s_AssetMode = 0;
            Scheduler.Reset();
            SceneManager.Reset();
            Resources.Forget();
            PlayerPrefs.Forget();
            InputState.Reset();
            Time.timeScale = 1f;
            ResetTime();
            QuitRequested = false;
        }

        private static void ResetTime()
        {
            Time.frameCount = 0;
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.unscaledDeltaTime = FrameSeconds;
            Time.deltaTime = FrameSeconds * Time.timeScale;
        }

        internal static void WriteLog(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
        }

        public static void LoadFirstScene(string name)
        {
            SceneManager.CreateScene(name, LoadSceneMode.Single);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; ++i)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// The small subtraction keeps float error from adding a frame: 1 second at 1/30 gives
        /// ceil(29.9999) = 30 frames, not 31.
        /// </summary>
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameSeconds - 1e-4));
        }

        /// <summary>
        /// Advances the clocks by one FrameSeconds step, with time scaled by timeScale. It then
        /// runs, in order: scene operations, Start, Update, Scheduler.Resume(false) and RunInvokes,
        /// LateUpdate, Scheduler.Resume(true), pending destroys and InputState.EndFrame. No
        /// FixedUpdate is sent, unlike Unity.
        /// </summary>
        public static void RunFrame()
        {
            InFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameSeconds;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.unscaledTime += FrameSeconds;
            Time.time += Time.deltaTime;
            SceneManager.CompleteOperations();
            // The copies let messages add or remove behaviours mid-pass; a behaviour added now
            // starts next frame.
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Messages.Call(b, "Start");
                }
            }
            CallOnStarted("Update");
            Scheduler.Resume(false);
            Scheduler.RunInvokes();
            CallOnStarted("LateUpdate");
            Scheduler.Resume(true);
            DestroyPending();
            InputState.EndFrame();
            InFrame = false;
        }

        private static void CallOnStarted(string message)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Messages.Call(b, message);
                }
            }
        }

        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            if (QuitRequested)
            {
                return;
            }
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        private static void SendToAll(string message, object arg)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Messages.Call(b, message, arg, arg != null);
                }
            }
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in Roots)
            {
                if (root.name == parts[0] && root.activeInHierarchy)
                {
                    if (parts.Length == 1)
                    {
                        return root;
                    }
                    Transform t = FindActive(root.transform, parts[1]);
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        // A path part "Name#N" picks the N-th (from 0) active child of that name (and no other), for children named alike.
        private static Transform FindActive(Transform t, string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            int hash = parts[0].LastIndexOf('#');
            int skip;
            if (hash < 1 || !int.TryParse(parts[0].Substring(hash + 1), out skip))
            {
                skip = -1;
                hash = parts[0].Length;
            }
            foreach (Transform c in t.m_Children)
            {
                // Skip counts down only on active children of that name. For Item#2 under Item,
                // inactive Item, Item, Item, the fourth child is taken.
                if (c.gameObject.name == parts[0].Substring(0, hash) && c.gameObject.activeInHierarchy && (skip < 0 || skip-- == 0))
                {
                    Transform found = parts.Length == 1 ? c : FindActive(c, parts[1]);
                    if (found != null || hash < parts[0].Length)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        internal static GameObject FindByName(string name)
        {
            if (name.Contains("/"))
            {
                return Find(name);
            }
            return s_Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // Text lines of the active hierarchy under root: name, component types, and stand-in states (Text, Button...).
        public static List<string> Dump(GameObject root)
        {
            var lines = new List<string>();
            Dump(root, 0, lines);
            return lines;
        }

        private static void Dump(GameObject go, int depth, List<string> lines)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            string line = new string(' ', depth * 2) + go.name;
            var parts = new List<string>();
            var states = new List<string>();
            foreach (Component c in go.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                parts.Add(c.GetType().Name);
                MethodInfo m = c.GetType().GetMethod("ToString", Type.EmptyTypes);
                if (Placeholders.IsStandIn(m.DeclaringType) && m.DeclaringType != typeof(Object))
                {
                    states.Add(c.ToString());
                }
            }
            if (parts.Count > 0)
            {
                line += " [" + string.Join(", ", parts) + "]";
            }
            if (states.Count > 0)
            {
                line += " " + string.Join("; ", states);
            }
            lines.Add(line);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                Dump(child.gameObject, depth + 1, lines);
            }
        }

        internal static void Register(GameObject go)
        {
            // While s_AssetMode is above zero, new objects are marked as assets and left out of
            // the registry. They then get no frame messages and never show up in Find, and
            // RegisterComponent skips their behaviours.
            if (s_AssetMode > 0)
            {
                go.m_IsAsset = true;
                return;
            }
            go.m_Scene = SceneManager.NewObjectScene;
            s_Objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            var b = c as Behaviour;
            if (b != null && !c.m_GameObject.m_IsAsset)
            {
                s_Behaviours.Add(b);
            }
        }

        internal static void MoveToScene(GameObject go, int scene)
        {
            go.m_Scene = scene;
            foreach (Transform c in go.m_Transform.m_Children)
            {
                MoveToScene(c.m_GameObject, scene);
            }
        }

        internal static IEnumerable<GameObject> Live
        {
            get { return s_Objects; }
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in s_Objects)
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    found.Add(g);
                }
                foreach (Component c in g.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        found.Add(c);
                    }
                }
            }
            // A typed array lets callers cast the result to, say, Camera[].
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; ++i)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        // Runs change (which may alter active flags or parents) and then raises Awake/OnEnable/OnDisable where
        // the object's hierarchy became active or inactive.
        internal static void ChangeActivation(GameObject root, Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            Collect(root, before);
            change();
            foreach (KeyValuePair<GameObject, bool> pair in before)
            {
                GameObject go = pair.Key;
                bool now = go.activeInHierarchy;
                if (now == pair.Value || go.m_Destroyed)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (now)
                    {
                        // This is rechecked because an earlier component's Awake or OnEnable may
                        // have deactivated the object.
                        if (go.activeInHierarchy)
                        {
                            Activate(c);
                        }
                    }
                    else
                    {
                        var b = c as Behaviour;
                        if (b != null)
                        {
                            Disable(b, true);
                        }
                    }
                }
            }
        }

        private static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            foreach (Transform c in go.m_Transform.m_Children)
            {
                Collect(c.m_GameObject, list);
            }
        }

        internal static void Activate(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Messages.Call(c, "Awake");
            }
            var b = c as Behaviour;
            if (b != null && b.m_Enabled && c.m_GameObject.activeInHierarchy)
            {
                Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.m_OnEnableCalled && !b.m_Destroyed)
            {
                b.m_OnEnableCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b, bool stopCoroutines)
        {
            if (b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Messages.Call(b, "OnDisable");
            }
            var mb = b as MonoBehaviour;
            if (stopCoroutines && mb != null)
            {
                Scheduler.StopAll(mb);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!s_ToDestroy.Contains(obj))
            {
                s_ToDestroy.Add(obj);
            }
        }

        private static void DestroyPending()
        {
            // OnDestroy handlers may schedule more destroys; looping until the list is empty
            // finishes them in this frame.
            while (s_ToDestroy.Count > 0)
            {
                Object[] batch = s_ToDestroy.ToArray();
                s_ToDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            var comp = obj as Component;
            if (go != null)
            {
                // Deactivating first sends OnDisable across the tree before any OnDestroy.
                if (go.activeInHierarchy)
                {
                    ChangeActivation(go, () => go.m_Suspended = true);
                }
                Transform parent = go.m_Transform.m_Parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.m_Transform);
                }
                DestroyTree(go);
            }
            else if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (comp != null)
            {
                var b = comp as Behaviour;
                if (b != null)
                {
                    Disable(b, true);
                }
                comp.m_GameObject.m_Components.Remove(comp);
                DestroyComponent(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                DestroyTree(child.m_GameObject);
            }
        }

        private static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Scheduler.StopAll(mb);
                Scheduler.CancelInvokes(mb);
            }
            if (c.m_Awoken)
            {
                Messages.Call(c, "OnDestroy");
            }
            c.m_Destroyed = true;
            var b = c as Behaviour;
            if (b != null)
            {
                s_Behaviours.Remove(b);
            }
        }
    }
}
