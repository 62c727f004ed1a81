// Stand-in for Unity's asset types: TextAsset, Sprite, Texture2D, Material, Shader, Font (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() => data = Array.Empty<byte>();
        internal TextAsset(byte[] bytes) => data = bytes;
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public override string ToString() => text;
    }
}

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Texture2D : Object
    {
        [SerializeField] int m_Width = 1, m_Height = 1;
        Color32[] px;
        public TextureFormat format { get; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width; m_Height = height; format = textureFormat; px = new Color32[Math.Max(0, width * height)];
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) px[y * m_Width + x] = c; }
        // Nothing is rendered: the screen read back is the camera's clear colour.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color32 bg = Camera.main is Camera c ? (Color32)c.backgroundColor : new Color32(0, 0, 0, 255);
            for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, bg);
        }
        public void Apply() { }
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
        // Every sprite sits on a texture; a placeholder sprite gets one of its own size and name.
        public Texture2D texture => m_Texture ??= new Texture2D((int)m_Rect.width, (int)m_Rect.height, TextureFormat.RGBA32, false) { name = name };
        public Rect rect => m_Rect;
        public Bounds bounds => new Bounds(Vector2.Scale(new Vector2(.5f, .5f) - m_Pivot, m_Rect.size) / m_PixelsPerUnit, m_Rect.size / m_PixelsPerUnit);
    }

    public class Font : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [SerializeField] List<string> keys = new List<string>();
        [SerializeField] List<float> vals = new List<float>();
        public Material(Shader shader) => name = shader?.name ?? "";
        internal Material() { }
        public void SetFloat(string n, float v) { var i = keys.IndexOf(n); if (i < 0) { keys.Add(n); vals.Add(v); } else vals[i] = v; }
    }
}
