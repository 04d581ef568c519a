// Stand-in for the Unity engine: scene management. The host registers each scene by name and build
// index with the code that builds it; loads happen at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        /// <summary>False while the scene is being unloaded, its objects destroyed.</summary>
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        class Entry
        {
            public string name;
            public int index;
            public Action build;
        }

        static readonly List<Entry> scenes = new List<Entry>();
        static readonly List<AsyncOperation> waiting = new List<AsyncOperation>();
        static Entry pending;
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static void Register (string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(e => e.name == name || e.index == buildIndex);
            scenes.Add(new Entry { name = name, index = buildIndex, build = build });
        }

        public static Scene GetActiveScene () { return active; }

        public static void LoadScene (string sceneName) { Request(scenes.Find(e => e.name == sceneName), sceneName); }

        public static void LoadScene (int sceneBuildIndex) { Request(scenes.Find(e => e.index == sceneBuildIndex), "#" + sceneBuildIndex); }

        /// <summary>
        /// The load runs in one step at the end of the frame, at the same point as LoadScene, and
        /// the operation only becomes done then. Unity loads asynchronously in the background and
        /// can take several frames to do so.
        /// </summary>
        public static AsyncOperation LoadSceneAsync (string sceneName) { LoadScene(sceneName); return Wait(); }

        public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) { LoadScene(sceneBuildIndex); return Wait(); }

        static AsyncOperation Wait ()
        {
            AsyncOperation op = new AsyncOperation();
            if (pending != null) waiting.Add(op);
            return op;
        }

        static void Request (Entry e, string what)
        {
            if (e == null) Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
            else pending = e;
        }

        internal static void Clear ()
        {
            scenes.Clear();
            waiting.Clear();
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
        }

        /// <summary>Does the pending load: destroys what is not kept, builds the new scene, then wakes its objects.</summary>
        internal static void Perform ()
        {
            if (pending == null) return;
            Entry e = pending;
            pending = null;
            active.isLoaded = false;
            // Objects that OnDestroy spawns during the unload go too.
            for (int pass = 0; pass < 4; pass++)
            {
                bool any = false;
                foreach (GameObject g in Engine.objects.ToArray())
                {
                    if (g.destroyed || g.asset || g.dontDestroy || g.transform.parent != null) continue;
                    Object.Destroy(g);
                    any = true;
                }
                Engine.ProcessDestroys();
                if (!any) break;
            }
            UI.Selectable.current = null;
            active = new Scene { name = e.name, buildIndex = e.index, isLoaded = true };
            Engine.SceneLoadFrame = Engine.FrameCount;
            List<GameObject> built = new List<GameObject>();
            Engine.building = built;
            try
            {
                e.build();
            }
            finally
            {
                Engine.building = null;
            }
            foreach (AsyncOperation op in waiting) op.isDone = true;
            waiting.Clear();
            Engine.FinishBuild(built);
        }
    }
}
