// Stand-in for UnityEngine.Application (Unity engine): scenes registered by the host (EngineLoop.RegisterScene), OpenURL kept in a list.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Fixed at true here; Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static int loadedLevel { get; private set; }
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// Unity opens the URL in the system browser; this stub only logs it and keeps it in
        /// openedURLs.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); openedURLs.Add(url); }

        static int Index(string name) => EngineLoop.scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();
        public static bool CanStreamedLevelBeLoaded(int index) => EngineLoop.scenes.ContainsKey(index);
        public static bool CanStreamedLevelBeLoaded(string name) => Index(name) >= 0;

        public static void LoadLevel(int index) { if (Check(index)) Activate(index); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            if (!Check(index)) return null;
            var op = new AsyncOperation { scene = index };
            EngineLoop.loads.Add(op);
            return op;
        }
        public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(Index(name));

        static bool Check(int index)
        {
            if (CanStreamedLevelBeLoaded(index)) return true;
            Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void Activate(int index)
        {
            foreach (GameObject root in EngineLoop.Roots) if (!root.keepOnLoad) root.DestroyNow();
            loadedLevel = index;
            Object template = Resources.Load(EngineLoop.scenes[index].prefab);
            ((GameObject)Cloner.Clone(template, null, null, template.name)).scene = true;
            EngineLoop.RaiseSceneLoaded(index);
        }

        internal static void Reset() { loadedLevel = 0; openedURLs.Clear(); }
    }
}
