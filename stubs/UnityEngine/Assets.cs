// Stand-in for Unity's assets, Resources and AssetBundle: TextAsset from data files and prefabs from view files (Views.cs) under <Game assembly dir>/Resources/, other art as blank placeholders named after the path.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) => data = Encoding.UTF8.GetBytes(text ?? "");
        internal TextAsset(byte[] bytes) => data = bytes;
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }
    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Reads the size from a PNG header; other data leaves the size as it is.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            pixels = null;
            return true;
        }
        public Color32[] GetPixels32() => (Color32[])(pixels ??= new Color32[width * height]).Clone();
        public void SetPixels32(Color32[] colors) => pixels = (Color32[])colors.Clone();
        public void Apply() { }
        // An 8-bit RGBA PNG of the pixels, rows stored top first as PNG wants.
        public byte[] EncodeToPNG()
        {
            var px = pixels ??= new Color32[width * height];
            var raw = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++) { var c = px[y * width + x]; z.Write(new[] { c.r, c.g, c.b, c.a }); }
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            void Chunk(string type, byte[] d)
            {
                var t = Encoding.ASCII.GetBytes(type);
                png.Write(BE((uint)d.Length)); png.Write(t); png.Write(d);
                uint crc = 0xFFFFFFFF;
                foreach (var b in t.Concat(d)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
                png.Write(BE(~crc));
            }
            Chunk("IHDR", BE((uint)width).Concat(BE((uint)height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk("IDAT", raw.ToArray());
            Chunk("IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BE(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
        public Vector4 border;
        public float pixelsPerUnit = 100;
    }
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static void WarmupAllShaders() { }
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        internal Material() { }
        public void SetFloat(string name, float value) { }
        public void SetVector(string name, Vector4 value) { }
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
    }
    public class Mesh : Object { }

    public static class Resources
    {
        static readonly string[] exts = { ".json", ".txt", ".bytes", ".csv", "" };
        internal static TextAsset ReadText(string path)
        {
            foreach (var e in exts)
            {
                string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + e);
                if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        // A data file becomes a TextAsset and a view file a prefab; without either, asked for no type, the path is taken for a prefab (art that is not shipped).
        public static Object Load(string path) => (Object)ReadText(path) ?? Views.Load(path) ?? Placeholder(path, typeof(GameObject));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset)) return ReadText(path);
            if (systemTypeInstance == typeof(Object)) return Load(path);
            if (systemTypeInstance == typeof(GameObject)) return Views.Load(path) ?? Placeholder(path, systemTypeInstance);
            return Placeholder(path, systemTypeInstance);
        }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static Object Placeholder(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject)) return new GameObject(name, true, true);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    // Bundles are not shipped: a bundle file <streamingAssets>/<dir>/<file>.unity3d (the loader lowercases the path) holds the assets of the
    // Resources folder <dir>, matched in any letter case; any other bundle holds the assets at the names asked for.
    public sealed class AssetBundle : Object
    {
        string dir = "";
        public static AssetBundle LoadFromFile(string path)
        {
            var b = new AssetBundle { name = Path.GetFileName(path) };
            string s = Application.streamingAssetsPath + "/";
            if (path.StartsWith(s)) b.dir = ResourceDir(Path.GetDirectoryName(path.Substring(s.Length)));
            return b;
        }
        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle();
        public Object LoadAsset(string name) => Resources.Load(dir + name);
        public Object LoadAsset(string name, Type type) => Resources.Load(dir + name, type);
        public T LoadAsset<T>(string name) where T : Object => Resources.Load<T>(dir + name);
        public void Unload(bool unloadAllLoadedObjects) { }

        // The folder under Resources named by dir in any letter case, as "A/B/" ("" for none).
        static string ResourceDir(string dir)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources"), now = root;
            foreach (var part in dir.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                var hit = Directory.Exists(now) ? Directory.EnumerateDirectories(now).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) : null;
                now = hit ?? Path.Combine(now, part);
            }
            return now == root ? "" : Path.GetRelativePath(root, now).Replace('\\', '/') + "/";
        }
    }
}

namespace UnityEngine.U2D
{
    // An atlas placeholder: each sprite asked for is a blank sprite of that name.
    public class SpriteAtlas : Object
    {
        public int spriteCount => 0;
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
