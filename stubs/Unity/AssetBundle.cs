// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A bundle of assets loaded from a file. The stand-in's bundle file lists its asset names, one per
    /// line; the bundle hands out one named object per listed asset.
    /// </summary>
    public partial class AssetBundle
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

        public string name;
        public string path;
        readonly Dictionary<string, object> assets = new Dictionary<string, object>();
        readonly HashSet<string> assetNames;

        AssetBundle(string path)
        {
            this.path = path;
            name = Path.GetFileName(path);
            assetNames = new HashSet<string>(File.ReadAllLines(path));
        }

        /// <summary>The bundle at path (the same object when loaded twice), or null when there is no such file.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !File.Exists(path))
                return null;
            string full = Path.GetFullPath(path);
            if (!loaded.TryGetValue(full, out AssetBundle bundle))
            {
                bundle = new AssetBundle(full);
                loaded[full] = bundle;
            }
            return bundle;
        }

        /// <summary>The listed asset of that name (a Shader named after it, without its extension); null for an unlisted name or another kind of asset.</summary>
        public T LoadAsset<T>(string name) where T : class
        {
            string key = typeof(T).FullName + ":" + name;
            if (!assets.TryGetValue(key, out object asset))
            {
                if (!assetNames.Contains(name))
                    return null;
                if (typeof(T) == typeof(Shader))
                    asset = new Shader(Path.GetFileNameWithoutExtension(name));
                if (asset == null)
                    return null;
                assets[key] = asset;
            }
            return asset as T;
        }
    }
}
