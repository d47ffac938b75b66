// Stand-in for Unity's 2D graphics and physics: Sprite, Texture2D (PNG/JPG through StbImage), RenderTexture,
// orthographic Camera (Render fills the target with the background colour: no renderer), SpriteRenderer,
// BoxCollider2D and Physics2D's point test, LayerMask, Resources.Load from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, BGRA32 = 14 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored and no mip levels are made, whereas Unity allocates them when it is
        /// true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color32[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(205, 205, 205, 255);
        }

        /// <summary>
        /// Unity's LoadImage also changes the texture's format, to RGBA32 or ARGB32 for PNG and
        /// RGB24 for JPG. Here format keeps the constructor's value, and GetRawTextureData and
        /// EncodeToPNG go by that value.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = img.Width; height = img.Height;
                pixels = new Color32[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int s = ((height - 1 - y) * width + x) * 4;
                        pixels[y * width + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                    }
                return true;
            }
            catch (Exception)
            {
                width = 8; height = 8; pixels = Enumerable.Repeat(new Color32(255, 0, 255, 255), 64).ToArray();
                return false;
            }
        }

        byte[] TopDown(int comp)
        {
            var data = new byte[width * height * comp];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var p = pixels[(height - 1 - y) * width + x];
                    int d = (y * width + x) * comp;
                    data[d] = p.r; data[d + 1] = p.g; data[d + 2] = p.b;
                    if (comp == 4) data[d + 3] = p.a;
                }
            return data;
        }
        int Components => format == TextureFormat.RGB24 ? 3 : 4;
        public byte[] EncodeToPNG()
        {
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(TopDown(Components), width, height,
                Components == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }
        public byte[] EncodeToJPG(int quality = 75)
        {
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(TopDown(3), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, quality);
            return ms.ToArray();
        }
        /// <summary>
        /// Unity returns the bytes in the texture's own layout, such as A,R,G,B for ARGB32 or one
        /// byte for Alpha8. This stub always writes R, G, B and, for every format but RGB24, A.
        /// </summary>
        public byte[] GetRawTextureData()
        {
            int comp = Components;
            var data = new byte[pixels.Length * comp];
            for (int i = 0; i < pixels.Length; i++)
            {
                var p = pixels[i];
                data[i * comp] = p.r; data[i * comp + 1] = p.g; data[i * comp + 2] = p.b;
                if (comp == 4) data[i * comp + 3] = p.a;
            }
            return data;
        }
        /// <summary>
        /// Coordinates are always clamped here. Unity clamps or repeats them by the texture's wrap
        /// mode, which is Repeat by default.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }

        /// <summary>Copies from RenderTexture.active (or the screen, blank) into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
                    pixels[dy * width + dx] = rt == null ? new Color32(0, 0, 0, 255)
                        : sx < 0 || sy < 0 || sx >= rt.width || sy >= rt.height ? default : rt.pixels[sy * rt.width + sx];
                }
        }
    }

    public sealed class RenderTexture : Texture
    {
        internal Color32[] pixels;
        public static RenderTexture active { get; set; }
        public int depth { get; }
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width; this.height = height; this.depth = depth;
            pixels = new Color32[width * height];
        }
        internal void Fill(Color c) { Color32 p = c; Array.Fill(pixels, p); }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit),
                                           new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
        /// <param name="pivot">normalised, as Unity takes it</param>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public class Material : Object
    {
        /// <summary>
        /// Unity's Material has no public parameterless constructor; it needs a Shader or a
        /// Material to copy.
        /// </summary>
        public Material() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = Array.Empty<byte>();
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        /// <summary>
        /// Unity's material getter gives the renderer its own copy of the shared material. Here the
        /// same stored object comes back every time.
        /// </summary>
        public Material material { get; set; } = new Material();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var b = sprite.bounds; var s = transform.lossyScale;
                // The transform's rotation is ignored, whereas Unity's bounds enclose the rotated
                // sprite.
                return new Bounds(transform.position + Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
            }
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                // Unity's Camera.main takes the first enabled camera tagged MainCamera. This stub
                // matches the object's name "Main Camera" instead.
                foreach (var go in Host.SceneObjects())
                    if (go.name == "Main Camera" && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            return new Vector3((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        public Vector3 WorldToScreenPoint(Vector3 w) { var v = WorldToViewportPoint(w); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }

        /// <summary>No renderer is rebuilt: the target texture is filled with the background colour.</summary>
        public void Render() => targetTexture?.Fill(backgroundColor);
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Blocks"; names[9] = "Props"; names[10] = "Backgrounds"; names[11] = "Specials"; names[12] = "Wires"; names[13] = "Base";
        }
        int mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int i = NameToLayer(n); if (i >= 0) m |= 1 << i; }
            return m;
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Holds(Vector2 p) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        Vector2? sizeField;
        public Vector2 offset { get; set; }
        /// <summary>Its sprite's size, 1x1 without a sprite, unless set.</summary>
        public Vector2 size
        {
            get
            {
                if (sizeField.HasValue) return sizeField.Value;
                var sr = GetComponent<SpriteRenderer>();
                return sr != null && sr.sprite != null ? (Vector2)sr.sprite.bounds.size : Vector2.one;
            }
            set => sizeField = value;
        }
        internal override bool Holds(Vector2 p)
        {
            // The box ignores rotation, whereas Unity's BoxCollider2D turns with its transform.
            var s = transform.lossyScale; var sz = size;
            var c = (Vector2)transform.position + Vector2.Scale(offset, s);
            float hx = Math.Abs(sz.x * s.x) / 2, hy = Math.Abs(sz.y * s.y) / 2;
            return p.x >= c.x - hx && p.x <= c.x + hx && p.y >= c.y - hy && p.y <= c.y + hy;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Only the point test (a zero direction) is modelled: the first enabled box on an active object in the mask that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
        {
            // The default mask of -1 also hits the Ignore Raycast layer, which Unity's default of
            // DefaultRaycastLayers leaves out.
            foreach (var go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.enabled && !col.destroyed && col.Holds(origin))
                        return new RaycastHit2D { collider = col, point = origin };
            }
            return default;
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        /// <summary>
        /// Values are only stored here. Unity's Animator drives state transitions from them.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    /// <summary>Loads from the Resources folder beside the program: sprites from PNGs (32 pixels per unit), text assets from other files.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new();
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out var hit)) return hit;
            Object result = null;
            string png = Path.Combine(Root, path + ".png");
            // Only Sprite, Texture2D, TextAsset and Object are found. Any other type, such as a
            // prefab loaded as GameObject, gives null, where Unity would load it.
            if ((type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Object)) && File.Exists(png))
            {
                var tex = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                tex.LoadImage(File.ReadAllBytes(png));
                result = type == typeof(Texture2D) ? tex : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f), 32);
                result.name = Path.GetFileName(path);
            }
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) result = new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file), text = File.ReadAllText(file) };
            }
            return cache[key] = result;
        }
        public static ResourceRequest LoadAsync(string path)
        {
            var r = new ResourceRequest { asset = path.Length == 0 ? null : Load(path) };
            r.Finish();
            return r;
        }
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, Color> named = new(StringComparer.OrdinalIgnoreCase)
        {
            ["red"] = Color.red, ["cyan"] = Color.cyan, ["blue"] = Color.blue, ["darkblue"] = new Color(0, 0, 160 / 255f),
            ["lightblue"] = new Color(173 / 255f, 216 / 255f, 230 / 255f), ["purple"] = new Color(128 / 255f, 0, 128 / 255f),
            ["yellow"] = new Color(1, 1, 0), ["lime"] = new Color(0, 1, 0), ["fuchsia"] = Color.magenta, ["magenta"] = Color.magenta,
            ["white"] = Color.white, ["silver"] = new Color(192 / 255f, 192 / 255f, 192 / 255f), ["grey"] = new Color(128 / 255f, 128 / 255f, 128 / 255f),
            ["gray"] = new Color(128 / 255f, 128 / 255f, 128 / 255f), ["black"] = Color.black, ["orange"] = new Color(1, 165 / 255f, 0),
            ["brown"] = new Color(165 / 255f, 42 / 255f, 42 / 255f), ["maroon"] = new Color(128 / 255f, 0, 0), ["green"] = new Color(0, 128 / 255f, 0),
            ["olive"] = new Color(128 / 255f, 128 / 255f, 0), ["navy"] = new Color(0, 0, 128 / 255f), ["teal"] = new Color(0, 128 / 255f, 128 / 255f),
            ["aqua"] = Color.cyan,
        };
        /// <summary>#RGB, #RRGGBB, #RGBA, #RRGGBBAA, or a colour name.</summary>
        public static bool TryParseHtmlString(string s, out Color color)
        {
            color = Color.black;
            if (string.IsNullOrEmpty(s)) return false;
            if (s[0] != '#') return named.TryGetValue(s, out color);
            string h = s[1..];
            if (!h.All(Uri.IsHexDigit) || !(h.Length is 3 or 4 or 6 or 8)) return false;
            if (h.Length <= 4) h = string.Concat(h.Select(c => new string(c, 2)));
            if (h.Length == 6) h += "FF";
            byte B(int i) => Convert.ToByte(h.Substring(i, 2), 16);
            color = new Color32(B(0), B(2), B(4), B(6));
            return true;
        }
        public static string ToHtmlStringRGB(Color c) { Color32 p = c; return $"{p.r:X2}{p.g:X2}{p.b:X2}"; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The text is kept in Host.ClipBoard and printed, not written to the system clipboard as
        /// in Unity.
        /// </summary>
        public static string systemCopyBuffer { get => Host.ClipBoard; set { Host.ClipBoard = value ?? ""; Host.Print("Clipboard: " + Host.ClipBoard); } }
    }

    public class TextEditor
    {
        public string text = "";
        /// <summary>
        /// SelectAll does nothing, and Copy takes the whole text, whereas Unity copies only the
        /// selection.
        /// </summary>
        public void SelectAll() { }
        public void Copy() => GUIUtility.systemCopyBuffer = text;
    }
}
