// Stand-in for the game engine (UnityEngine): AssetBundle. A stand-in bundle is a text file naming
// its assets, one a line (e.g. "assets/sounds/bgm/start_1.ogg"). LoadAsset finds a line by its full
// name or its file name, with or without the extension (ignoring case), and gives a blank object of
// the asked type, or with no type asked of the extension's type (as Resources does), named after the
// file; an unlisted name gives null. As in the engine, a bundle cannot be loaded twice until unloaded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        string source;
        string[] assetNames;
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Open(File.ReadAllBytes(path), Path.GetFullPath(path));
        }

        internal static AssetBundle Open(byte[] data, string source)
        {
            if (loaded.Exists(b => b.source == source))
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var names = new List<string>();
            foreach (string line in TextAsset.Decode(data).Split('\n'))
                if (line.Trim().Length > 0) names.Add(line.Trim());
            var bundle = new AssetBundle { source = source, assetNames = names.ToArray() };
            bundle.name = Path.GetFileName(source);
            loaded.Add(bundle);
            return bundle;
        }

        public string[] GetAllAssetNames() { return (string[])assetNames.Clone(); }

        public bool Contains(string name) { return Find(name) != null; }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            string line = Find(name);
            if (line == null) return null;
            Type given = Resources.AssetType(Path.GetExtension(line), type);
            if (given == null) return null;
            string key = line + "|" + given.FullName;
            Object asset;
            if (assets.TryGetValue(key, out asset) && asset != null) return asset;
            asset = Resources.Blank(given, Path.GetFileNameWithoutExtension(line));
            if (asset != null) assets[key] = asset;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects)
                foreach (Object asset in assets.Values) DestroyImmediate(asset);
            assets.Clear();
        }

        string Find(string name)
        {
            foreach (string line in assetNames)
            {
                if (string.Equals(line, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(line), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(line), name, StringComparison.OrdinalIgnoreCase))
                    return line;
            }
            return null;
        }
    }
}
