// Stand-in for Unity's asset types: TextAsset, Sprite, Texture, Material, Shader, Font (not Unity's code).
using System;
using System.Collections.Generic;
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
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public byte[] bytes => data;
        public override string ToString() => text;
    }
}

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Texture : Object
    {
        [SerializeField] protected int m_Width = 1, m_Height = 1;
        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] px;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width; m_Height = height; format = textureFormat; px = new Color32[Math.Max(0, width * height)];
        }
        public Color GetPixel(int x, int y) => px[Math.Clamp(y, 0, m_Height - 1) * m_Width + Math.Clamp(x, 0, m_Width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) px[y * m_Width + x] = c; }
        public Color32[] GetPixels32() => (Color32[])px.Clone();
        public void SetPixels32(Color32[] colors) => Array.Copy(colors, px, Math.Min(colors.Length, px.Length));
        // Nothing is rendered: the screen read back is the camera's clear colour.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color32 bg = Camera.main is Camera c ? (Color32)c.backgroundColor : new Color32(0, 0, 0, 255);
            for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, bg);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        public bool LoadImage(byte[] data) => false;
        public byte[] EncodeToPNG()
        {
            int bpp = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new System.IO.MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_Width; x++) { var c = px[y * m_Width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); if (bpp == 4) raw.WriteByte(c.a); }
            }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new System.IO.MemoryStream();
            o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13]; BE(ihdr, 0, m_Width); BE(ihdr, 4, m_Height); ihdr[8] = 8; ihdr[9] = (byte)(bpp == 3 ? 2 : 6);
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", Array.Empty<byte>());
            return o.ToArray();
        }
        static void BE(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(System.IO.Stream o, string type, byte[] data)
        {
            var head = new byte[8]; BE(head, 0, data.Length); Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            o.Write(head); o.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (var b in head[4..].AsSpan().ToArray().Concat(data)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            var cb = new byte[4]; BE(cb, 0, (int)~crc); o.Write(cb);
        }
    }

    public class Sprite : Object
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(.5f, .5f);
        [SerializeField] float m_PixelsPerUnit = 100;
        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        public Rect textureRect => m_Rect;
        public Vector2 pivot => Vector2.Scale(m_Pivot, m_Rect.size);
        public float pixelsPerUnit => m_PixelsPerUnit;
        public Bounds bounds => new Bounds(Vector2.Scale(new Vector2(.5f, .5f) - m_Pivot, m_Rect.size) / m_PixelsPerUnit, m_Rect.size / m_PixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class Font : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) { if (!ids.TryGetValue(name, out var i)) ids[name] = i = ids.Count + 1; return i; }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        [SerializeField] List<string> keys = new List<string>();
        [SerializeField] List<Vector4> vals = new List<Vector4>();
        [SerializeField] List<Texture> texs = new List<Texture>();
        public Material(Shader shader) { m_Shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { m_Shader = source.m_Shader; keys.AddRange(source.keys); vals.AddRange(source.vals); texs.AddRange(source.texs); name = source.name; }
        internal Material() { }
        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public int renderQueue { get; set; } = 2000;
        int Slot(string n) { var i = keys.IndexOf(n); if (i < 0) { keys.Add(n); vals.Add(default); texs.Add(null); i = keys.Count - 1; } return i; }
        Vector4 Get(string n) { var i = keys.IndexOf(n); return i < 0 ? default : vals[i]; }
        public bool HasProperty(string n) => keys.Contains(n);
        public void SetFloat(string n, float v) => vals[Slot(n)] = new Vector4(v, 0, 0, 0);
        public float GetFloat(string n) => Get(n).x;
        public void SetInt(string n, int v) => SetFloat(n, v);
        public int GetInt(string n) => (int)GetFloat(n);
        public void SetColor(string n, Color c) => vals[Slot(n)] = c;
        public Color GetColor(string n) { var v = Get(n); return new Color(v.x, v.y, v.z, v.w); }
        public void SetVector(string n, Vector4 v) => vals[Slot(n)] = v;
        public Vector4 GetVector(string n) => Get(n);
        public void SetTexture(string n, Texture t) => texs[Slot(n)] = t;
        public Texture GetTexture(string n) { var i = keys.IndexOf(n); return i < 0 ? null : texs[i]; }
        public Color color { get => HasProperty("_Color") ? GetColor("_Color") : Color.white; set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void EnableKeyword(string k) => SetFloat("kw:" + k, 1);
        public void DisableKeyword(string k) => SetFloat("kw:" + k, 0);
        public bool IsKeywordEnabled(string k) => GetFloat("kw:" + k) != 0;
    }
}
