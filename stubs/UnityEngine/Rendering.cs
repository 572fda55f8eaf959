// Stand-in for UnityEngine's rendering: Camera, Renderer, Material, Shader, Texture2D (real PNG), Sprite, Mesh, Font.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        // The enabled camera tagged MainCamera on an active object, else null.
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public Rect pixelRect { get { float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); } }
        public float aspect => pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f;
        Vector2 Half(float z) { float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; return new Vector2(h * aspect, h); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(l.z);
            return new Vector3(h.x != 0 ? l.x / h.x * 0.5f + 0.5f : 0.5f, h.y != 0 ? l.y / h.y * 0.5f + 0.5f : 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { Vector2 h = Half(v.z); return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * h.x, (v.y - 0.5f) * 2f * h.y, v.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, float> globals = new Dictionary<string, float>();
        public static void SetGlobalFloat(string name, float v) => globals[name] = v;
        public static float GetGlobalFloat(string name) => globals.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Default-Material"; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats); textures = new Dictionary<string, Texture>(source.textures);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string n, Color v) => colors[n] = v;
        public Color GetColor(string n) => colors.TryGetValue(n, out Color v) ? v : Color.white;
        public void SetFloat(string n, float v) => floats[n] = v;
        public void SetTexture(string n, Texture v) => textures[n] = v;
    }

    public class Renderer : Component
    {
        Material[] mats;
        bool owned;
        // A scene's renderer has a material; a bare one gets a placeholder slot.
        Material[] M => mats ??= new[] { new Material((Shader)null) };
        public Material sharedMaterial { get => M.Length > 0 ? M[0] : null; set { if (M.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material material { get { Own(); return sharedMaterial; } set { sharedMaterial = value; owned = true; } }
        public Material[] materials { get { Own(); return (Material[])M.Clone(); } set { mats = (Material[])value.Clone(); owned = true; } }
        void Own()
        {
            if (owned) return;
            mats = M.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
            owned = true;
        }
    }
    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class Mesh : Object
    {
        readonly List<int[]> subs = new List<int[]> { new int[0] };
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public int subMeshCount { get => subs.Count; set { while (subs.Count < value) subs.Add(new int[0]); if (value < subs.Count) subs.RemoveRange(value, subs.Count - value); } }
        /// <summary>
        /// This stub stores the array itself, with no check that the indices fit the vertices and
        /// no bounds update; Unity copies it, rejects out-of-range indices and recalculates bounds
        /// by default.
        /// </summary>
        public void SetTriangles(int[] t, int submesh) => subs[submesh] = t;
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// An empty body here; Unity reorders the mesh data for rendering.
        /// </summary>
        public void Optimize() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class RenderTexture : Texture { }

    public class Texture2D : Texture
    {
        Color[] px;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            px = Enumerable.Repeat(Color.white, width * height).ToArray();
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
        /// <summary>
        /// Does nothing in this stub, so makeNoLongerReadable is ignored and pixels stay readable;
        /// in Unity that flag frees the CPU copy and later pixel reads or encoding fail.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        // Reads "the screen": there is none, so the area is filled with black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }
        public byte[] EncodeToPNG()
        {
            int bpp = format == TextureFormat.RGB24 ? 3 : 4;
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * bpp];
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = px[y * width + x]; int i = 1 + x * bpp;
                        row[i] = c.r; row[i + 1] = c.g; row[i + 2] = c.b; if (bpp == 4) row[i + 3] = c.a;
                    }
                    z.Write(row);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, width); BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
            ihdr[8] = 8; ihdr[9] = (byte)(bpp == 4 ? 6 : 2);
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", data.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length); s.Write(b);
            byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray(); s.Write(td);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in td) { crc ^= x; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            BinaryPrimitives.WriteUInt32BigEndian(b, ~crc); s.Write(b);
        }
    }

    public class Sprite : Object { }

    public class Font : Object { }
}
