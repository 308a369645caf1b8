// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is one root object named like the scene carrying the
// MonoBehaviour of that class name (filled with placeholders, then Resources/Scenes/<name>.json); loads finish next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, string> s_Scenes = new Dictionary<int, string>();
        private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        private static int s_NextHandle;
        private static int s_Active;
        private static int s_Building;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static int NewObjectScene
        {
            get { return s_Building != 0 ? s_Building : s_Active; }
        }

        internal static string NameOf(int handle)
        {
            string name;
            return s_Scenes.TryGetValue(handle, out name) ? name : null;
        }

        internal static void Reset()
        {
            s_Scenes.Clear();
            s_Operations.Clear();
            s_Active = 0;
            s_Building = 0;
            activeSceneChanged = null;
        }

        /// <summary>
        /// Unity returns null and logs an error for a scene it cannot load; this stub always queues
        /// the load, and a name with no matching class still gets its root object, with an error
        /// logged.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Enqueue(() => CreateScene(sceneName, mode));
        }

        /// <summary>
        /// An unknown name maps to handle 0 and still yields an operation that does nothing, where
        /// Unity returns null for an invalid scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Enqueue(() => Unload(GetSceneByName(sceneName).m_Handle));
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(s_Scenes.FirstOrDefault(p => p.Value == name).Key);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            SetActive(scene.m_Handle);
            return true;
        }

        private static AsyncOperation Enqueue(Action work)
        {
            var op = new AsyncOperation { m_Work = work, m_StartFrame = Time.frameCount };
            s_Operations.Add(op);
            return op;
        }

        internal static void CompleteOperations()
        {
            foreach (AsyncOperation op in s_Operations.ToArray())
            {
                if (op.m_StartFrame < Time.frameCount)
                {
                    s_Operations.Remove(op);
                    try
                    {
                        op.Complete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        private static void SetActive(int handle)
        {
            if (handle == s_Active)
            {
                return;
            }
            int previous = s_Active;
            s_Active = handle;
            RaiseChanged(previous, handle);
        }

        private static void RaiseChanged(int previous, int handle)
        {
            UnityAction<Scene, Scene> changed = activeSceneChanged;
            try
            {
                if (changed != null)
                {
                    changed(new Scene(previous), new Scene(handle));
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void CreateScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (int old in s_Scenes.Keys.ToArray())
                {
                    Unload(old);
                }
            }
            int handle = ++s_NextHandle;
            s_Scenes[handle] = name;
            bool becomesActive = s_Active == 0;
            GameObject root;
            s_Building = handle;
            try
            {
                root = new GameObject(name);
                root.m_Suspended = true;
                Type bind = JsonSpec.FindType(name, typeof(MonoBehaviour));
                if (bind != null)
                {
                    Placeholders.Fill(root.AddComponent(bind));
                }
                else
                {
                    Debug.LogError("No MonoBehaviour class named " + name + " for the scene");
                }
                JsonSpec.ApplyFile(root, "Scenes/" + name);
            }
            finally
            {
                s_Building = 0;
            }
            if (becomesActive)
            {
                s_Active = handle;
            }
            Engine.ChangeActivation(root, () => root.m_Suspended = false);
            if (becomesActive)
            {
                RaiseChanged(0, handle);
            }
        }

        private static void Unload(int handle)
        {
            if (!s_Scenes.ContainsKey(handle))
            {
                return;
            }
            foreach (GameObject root in new Scene(handle).GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
            s_Scenes.Remove(handle);
            if (s_Active == handle)
            {
                SetActive(s_Scenes.Keys.FirstOrDefault());
            }
        }
    }
}
