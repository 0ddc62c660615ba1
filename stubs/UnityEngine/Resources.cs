// Stand-in for UnityEngine's Resources, TextAsset, AssetBundle and WWW (the engine cannot be had): files
// under <dataPath>/Resources, host-registered prefabs, blank placeholders for the missing art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static readonly string[] TextExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        // A registered prefab or asset, else a text file as TextAsset, else (the art is missing) a blank
        // placeholder of the asked type; without a type, nothing.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null && (type == null || type.IsInstanceOfType(prefab)))
                return prefab;
            Object asset;
            if (Engine.Assets.TryGetValue(path, out asset) && asset && (type == null || type.IsInstanceOfType(asset)))
                return asset;
            string key = path + "|" + type;
            Object known;
            if (Loaded.TryGetValue(key, out known) && known)
                return known;
            string name = Path.GetFileName(path);
            string file = TextFile(path);
            Object result = null;
            if (file != null && (type == null || type.IsAssignableFrom(typeof(TextAsset))))
                result = new TextAsset(name, File.ReadAllBytes(file));
            else if (type != null)
                result = Placeholder(type, name);
            if (result != null)
                Loaded[key] = result;
            return result;
        }

        private static string TextFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string ext in TextExtensions)
                if (File.Exists(full + ext))
                    return full + ext;
            return null;
        }

        // A blank asset of one of the stand-ins' art types (a 1x1 texture), named as asked; no
        // placeholder for objects, components or text.
        internal static Object Placeholder(Type type, string name)
        {
            if (type.Assembly != typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract
                || type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type))
                return null;
            var size = type.GetConstructor(new[] { typeof(int), typeof(int) });
            Object o = size != null ? (Object)size.Invoke(new object[] { 1, 1 }) : (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        internal static void Reset()
        {
            Loaded.Clear();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            _bytes = bytes;
        }

        public byte[] bytes { get { return _bytes; } }

        // Decoded as UTF-8 (a byte-order mark is dropped).
        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true))
                    return reader.ReadToEnd();
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    // A stand-in bundle is a text file naming one asset a line.
    public class AssetBundle : Object
    {
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path))
                return null;
            var bundle = new AssetBundle();
            bundle.name = Path.GetFileNameWithoutExtension(path);
            foreach (string line in File.ReadAllLines(path))
                if (line.Trim().Length > 0)
                    bundle._names.Add(line.Trim());
            return bundle;
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        // The listed asset as the asked type (a game object held outside the scene, a blank art
        // placeholder, or a plain Object); null if not listed.
        public Object Load(string name, Type type)
        {
            if (!_names.Contains(name))
                return null;
            string key = name + "|" + type;
            Object o;
            if (_loaded.TryGetValue(key, out o) && o)
                return o;
            if (type == typeof(GameObject))
                o = new GameObject(name, true);
            else if (type == typeof(Object))
                o = new Object { name = name };
            else
                o = Resources.Placeholder(type, name);
            if (o != null)
                _loaded[key] = o;
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in _loaded.Values)
                    Engine.DestroyNow(o);
            _loaded.Clear();
            _destroyed = true;
        }
    }

    // Reads local files only (file:// or a path); it is done at once.
    public sealed class WWW : IDisposable
    {
        private readonly string _path;
        private AssetBundle _bundle;

        public WWW(string url)
        {
            _path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (!File.Exists(_path) && _path.StartsWith("/") && File.Exists(_path.Substring(1)))
                _path = _path.Substring(1);   // "file:///" before a relative data path
            if (!File.Exists(_path))
                error = "Couldn't open file " + _path;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public string error { get; private set; }

        public AssetBundle assetBundle { get { return _bundle ?? (_bundle = error == null ? AssetBundle.CreateFromFile(_path) : null); } }

        public AudioClip GetAudioClip(bool threeD)
        {
            return (AudioClip)Resources.Placeholder(typeof(AudioClip), Path.GetFileNameWithoutExtension(_path));
        }

        public void Dispose()
        {
        }
    }
}
