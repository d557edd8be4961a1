// Stand-in for UnityEngine.Resources (Unity engine): loads Resources/<path>.txt as TextAsset, Resources/<path>.json as a prefab template and Resources/<path>.png (blank placeholder art) as a Sprite.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".json"))
                o = Prefab.Load(File.ReadAllText(file + ".json"), root => cache[path] = root);
            else if (File.Exists(file + ".txt"))
                o = cache[path] = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            else if (File.Exists(file + ".png"))
                o = cache[path] = new Sprite { name = Path.GetFileName(path) };
            return o;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
