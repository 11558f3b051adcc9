// Stand-in for the game engine (UnityEngine): Texture, Texture2D, RenderTexture, Sprite and Font (pixels held in memory, nothing drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        internal int w, h;
        Color[] pixels;
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;

        public int width { get { return w; } }
        public int height { get { return h; } }

        // Row-major from the bottom row, as the engine orders pixels; made on first use.
        internal Color[] Pixels
        {
            get { if (pixels == null || pixels.Length != w * h) pixels = new Color[w * h]; return pixels; }
            set { pixels = value; }
        }

        internal bool HasPixels { get { return pixels != null && pixels.Length == w * h; } }

        internal void Fill(Color c)
        {
            Color[] p = Pixels;
            for (int i = 0; i < p.Length; i++) p[i] = c;
        }
    }

    public class Texture2D : Texture
    {
        byte[] loaded;
        public TextureFormat format = TextureFormat.RGBA32;

        public Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
        /// <summary>
        /// mipChain and linear are ignored here: no mip levels or colour space are kept, where the
        /// engine builds a mip chain and marks the texture linear.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h) Pixels[y * w + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0) return default(Color);
            if (wrapMode == TextureWrapMode.Repeat) { x = (x % w + w) % w; y = (y % h + h) % h; }
            else { x = Mathf.Clamp(x, 0, w - 1); y = Mathf.Clamp(y, 0, h - 1); }
            return HasPixels ? Pixels[y * w + x] : default(Color);
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != w * h) { Debug.LogError("Texture2D.SetPixels: size of data to be filled was larger than the size of data available"); return; }
            Pixels = (Color[])colors.Clone();
        }

        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }

        /// <summary>
        /// Empty: the engine sends the changed pixels to the graphics card here. Nothing is drawn
        /// in this stub, so pixels set with SetPixel or SetPixels are already all there is.
        /// </summary>
        public void Apply() { }

        // Copies from RenderTexture.active (the screen, which shows nothing here, when none) into this texture at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture src = RenderTexture.active;
            int sx = (int)source.x, sy = (int)source.y, sw = (int)source.width, sh = (int)source.height;
            Color[] dst = Pixels;
            for (int y = 0; y < sh; y++)
                for (int x = 0; x < sw; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx < 0 || ty < 0 || tx >= w || ty >= h) continue;
                    int px = sx + x, py = sy + y;
                    bool inside = src != null && src.HasPixels && px >= 0 && py >= 0 && px < src.w && py < src.h;
                    dst[ty * w + tx] = inside ? src.Pixels[py * src.w + px] : Color.black;
                }
        }

        // Keeps the bytes; the size is read from a PNG or JPEG header (the pixels stay blank).
        public bool LoadImage(byte[] data)
        {
            loaded = data;
            int iw, ih;
            // On data it cannot read, the engine also makes the texture 8 by 8 and returns false,
            // but fills it with its error image; here it is left blank.
            if (!ImageSize(data, out iw, out ih)) { w = 8; h = 8; Pixels = null; return false; }
            w = iw; h = ih; Pixels = null;
            return true;
        }

        static bool ImageSize(byte[] d, out int iw, out int ih)
        {
            iw = ih = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                iw = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                ih = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            for (int i = 2; i + 8 < d.Length;)
            {
                if (d[i] != 0xFF) { i++; continue; }
                int marker = d[i + 1], len = d[i + 2] << 8 | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    ih = d[i + 5] << 8 | d[i + 6];
                    iw = d[i + 7] << 8 | d[i + 8];
                    return true;
                }
                i += 2 + len;
            }
            return false;
        }

        // A PNG (8-bit RGBA) of the pixels.
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            Color[] p = Pixels;
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = p[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            PutInt(ihdr, 0, w); PutInt(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static uint[] crcTable;

        static void Chunk(Stream s, string type, byte[] data)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            var head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            PutInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();
        public static RenderTexture active;
        public int depth;
        public RenderTextureFormat format = RenderTextureFormat.ARGB32;

        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            for (int i = 0; i < pool.Count; i++)
            {
                RenderTexture rt = pool[i];
                if (rt.w == width && rt.h == height && rt.depth == depthBuffer && rt.format == format) { pool.RemoveAt(i); return rt; }
            }
            return new RenderTexture(width, height, depthBuffer, format);
        }

        /// <summary>
        /// Empty: the engine frees the texture's memory and its contents are lost, while here the
        /// pixels stay and can still be read.
        /// </summary>
        public void Release() { }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            // The pool never shrinks here, where the engine destroys temporaries left unused for a
            // few frames. A texture handed back keeps its pixels and is given out again to the
            // next request with the same size, depth and format.
            if (temp != null && !pool.Contains(temp)) pool.Add(temp);
        }

        public void MarkRestoreExpected() { }
    }

    public sealed class Sprite : Object
    {
        Texture2D tex;
        Rect area;
        Vector2 pivotPixels;
        float ppu = 100f;

        public Sprite() { }

        public Texture2D texture { get { return tex; } }
        public Rect rect { get { return area; } }
        public Vector2 pivot { get { return pivotPixels; } }
        public float pixelsPerUnit { get { return ppu; } }

        // Local bounds in world units: the rect scaled by pixelsPerUnit, around the pivot.
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(area.width / ppu, area.height / ppu, 0.2f);
                Vector3 center = new Vector3((area.width * 0.5f - pivotPixels.x) / ppu, (area.height * 0.5f - pivotPixels.y) / ppu, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            var s = new Sprite();
            s.tex = texture;
            s.area = rect;
            s.pivotPixels = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.ppu = pixelsPerUnit;
            return s;
        }
    }

    public class Font : Object
    {
        public Font() { }
    }
}
