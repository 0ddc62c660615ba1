// Stand-in for UnityEngine's rendering parts (the engine cannot be had): renderers, materials, textures with real pixels, meshes, text meshes, lights, and GL drawing that ReadPixels reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public Material sharedMaterial;
        private Material _instance;
        // What the frame loop last told the scripts: seen or not (OnBecameVisible/Invisible).
        internal bool _seen, _seenBefore;

        // As Unity: the first read makes a copy of the shared material for this renderer alone
        // (a clone made by Instantiate shares the original's until it reads its own).
        public Material material
        {
            get
            {
                if (_instance == null || sharedMaterial != _instance || _instance._owner != this)
                {
                    _instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    _instance._owner = this;
                    sharedMaterial = _instance;
                }
                return _instance;
            }
            set
            {
                sharedMaterial = value;
                _instance = value;
                if (value != null)
                {
                    value._owner = this;
                }
            }
        }

        // Nothing is culled here: a renderer is seen while it is enabled on an active object.
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        // World bounds of the mesh, or of the text of a TextMesh, or a point at the position.
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter != null && filter.sharedMesh != null && filter.sharedMesh.vertices.Length > 0)
                {
                    Vector3[] v = filter.sharedMesh.vertices;
                    Bounds b = new Bounds(transform.TransformPoint(v[0]), Vector3.zero);
                    for (int i = 1; i < v.Length; i++)
                    {
                        b.Encapsulate(transform.TransformPoint(v[i]));
                    }
                    return b;
                }
                TextMesh text = GetComponent<TextMesh>();
                if (text != null)
                {
                    return new Bounds(transform.position, Vector3.Scale(text.Size(), transform.lossyScale));
                }
                return new Bounds(transform.position, Vector3.zero);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
        internal Renderer _owner;
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material()
        {
            shader = Shader.Find("Diffuse");
            _colors["_Color"] = Color.white;
        }

        public Material(Shader shader) : this()
        {
            this.shader = shader;
        }

        // The shader's source text: only its name ("Shader \"Name\" {...") is taken.
        public Material(string contents) : this()
        {
            string[] parts = contents.Split('"');
            shader = Shader.Find(parts.Length > 1 ? parts[1] : contents);
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            shader = source.shader;
            renderQueue = source.renderQueue;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            _colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return _colors.TryGetValue(propertyName, out c) ? c : Color.clear;
        }

        public void SetFloat(string propertyName, float value)
        {
            _floats[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            _textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return _textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode;
        protected int _width = 1;
        protected int _height = 1;

        // As Unity: only a RenderTexture's size can be set.
        public virtual int width
        {
            get { return _width; }
            set { throw new Exception("not implemented"); }
        }

        public virtual int height
        {
            get { return _height; }
            set { throw new Exception("not implemented"); }
        }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        // A blank placeholder is 1x1.
        public Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            Resize(width, height);
        }

        // Fresh pixels are opaque white.
        public bool Resize(int width, int height)
        {
            _width = Math.Max(1, width);
            _height = Math.Max(1, height);
            _pixels = new Color[_width * _height];
            for (int i = 0; i < _pixels.Length; i++)
            {
                _pixels[i] = Color.white;
            }
            return true;
        }

        private int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % width) + width) % width;
                y = ((y % height) + height) % height;
            }
            else
            {
                x = Math.Max(0, Math.Min(x, width - 1));
                y = Math.Max(0, Math.Min(y, height - 1));
            }
            return y * width + x;
        }

        public Color GetPixel(int x, int y)
        {
            return _pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height)
            {
                _pixels[y * width + x] = color;
            }
        }

        // u, v in 0..1 across the texture; texel centres sit at half-texel offsets.
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f;
            float fy = v * height - 0.5f;
            int x = (int)Math.Floor(fx);
            int y = (int)Math.Floor(fy);
            float tx = fx - x;
            float ty = fy - y;
            Color bottom = Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
            Color top = Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        // Copies screen pixels (from GL drawing) into this texture at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sx = (int)Math.Floor(source.x);
            int sy = (int)Math.Floor(source.y);
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    SetPixel(destX + i, destY + j, GL.ScreenPixel(sx + i, sy + j));
                }
            }
        }

        // Images are not decoded: the size is read from a PNG or JPEG header, the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24)
            {
                return false;
            }
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                return Resize(BigEndian(data, 16, 4), BigEndian(data, 20, 4));
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        return Resize(BigEndian(data, i + 7, 2), BigEndian(data, i + 5, 2));
                    }
                    i += 2 + BigEndian(data, i + 2, 2);
                }
            }
            return false;
        }

        private static int BigEndian(byte[] data, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[offset + i];
            }
            return value;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            _width = width;
            _height = height;
        }

        public override int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public override int height
        {
            get { return _height; }
            set { _height = value; }
        }
    }

    // A blank movie lasts 0 seconds, so it stops playing at once.
    public class MovieTexture : Texture
    {
        public float duration;
        private AudioClip _audioClip;
        private bool _playing;
        private float _startTime;

        // The movie's sound: a blank clip named after it.
        public AudioClip audioClip
        {
            get
            {
                if (_audioClip == null)
                {
                    _audioClip = new AudioClip();
                    _audioClip.name = name;
                }
                return _audioClip;
            }
        }

        public bool isPlaying
        {
            get { return _playing && Time.time - _startTime < duration; }
        }

        public void Play()
        {
            if (!isPlaying)
            {
                _startTime = Time.time;
                _playing = true;
            }
        }

        public void Stop()
        {
            _playing = false;
        }
    }

    public class Font : Object
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;

        // No font metrics: a line is 1.6 units high per unit of character size, a character half as wide.
        internal Vector3 Size()
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            float lineHeight = 1.6f * characterSize;
            return new Vector3(longest * lineHeight * 0.5f, lines.Length * lineHeight, 0f);
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        internal MeshFilter _owner;

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            vertices = (Vector3[])source.vertices.Clone();
            normals = (Vector3[])source.normals.Clone();
            uv = (Vector2[])source.uv.Clone();
            triangles = (int[])source.triangles.Clone();
        }

        // Each vertex normal is the normalised sum of the faces that use it.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            normals = n;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private Mesh _instance;

        // As Unity: reading mesh gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (_instance == null || sharedMesh != _instance || _instance._owner != this)
                {
                    _instance = sharedMesh != null ? new Mesh(sharedMesh) : new Mesh();
                    _instance._owner = this;
                    sharedMesh = _instance;
                }
                return _instance;
            }
            set
            {
                sharedMesh = value;
                _instance = value;
                if (value != null)
                {
                    value._owner = this;
                }
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    // Immediate-mode drawing: the triangles drawn since the camera's clear are kept, and a pixel
    // ReadPixels reads is worked out from them (nothing fills the whole screen).
    public static class GL
    {
        public const int QUADS = 7;
        private static UnityEngine.Color _color = UnityEngine.Color.white;
        private static int _mode;
        private static Camera _camera;
        private static readonly List<Vector3> _points = new List<Vector3>();
        private static readonly List<UnityEngine.Color> _colors = new List<UnityEngine.Color>();
        private static readonly List<(Vector3 a, Vector3 b, Vector3 c, UnityEngine.Color color)> _drawn = new List<(Vector3, Vector3, Vector3, UnityEngine.Color)>();
        private static UnityEngine.Color _background = UnityEngine.Color.black;

        static GL()
        {
            // A reset blanks the screen.
            Engine.Resetting += () => Clear(UnityEngine.Color.black);
        }

        public static void Color(UnityEngine.Color c)
        {
            _color = c;
        }

        public static void Begin(int mode)
        {
            _mode = mode;
            _camera = Camera.main;
            _points.Clear();
            _colors.Clear();
        }

        // World points go through the main camera (as Begin found it) to screen pixels.
        public static void Vertex3(float x, float y, float z)
        {
            Vector3 p = new Vector3(x, y, z);
            _points.Add(_camera != null ? _camera.WorldToScreenPoint(p) : p);
            _colors.Add(_color);
        }

        public static void End()
        {
            // Each quad is two triangles.
            for (int i = 0; _mode == QUADS && i + 4 <= _points.Count; i += 4)
            {
                _drawn.Add((_points[i], _points[i + 1], _points[i + 2], _colors[i]));
                _drawn.Add((_points[i], _points[i + 2], _points[i + 3], _colors[i]));
            }
            _points.Clear();
            _colors.Clear();
        }

        // A camera's rendering starts the screen from its background.
        internal static void Clear(UnityEngine.Color background)
        {
            _background = background;
            _drawn.Clear();
        }

        // Outside the screen, or before any camera rendered, pixels are black; inside, the
        // background under the triangles covering the pixel's centre (either winding), blended by
        // alpha in the order drawn.
        internal static UnityEngine.Color ScreenPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= Screen.width || y >= Screen.height)
            {
                return UnityEngine.Color.black;
            }
            UnityEngine.Color pixel = _background;
            Vector3 p = new Vector3(x + 0.5f, y + 0.5f, 0f);
            foreach (var t in _drawn)
            {
                float area = Edge(t.a, t.b, t.c);
                if (area != 0f && Edge(t.b, t.c, p) / area >= 0f && Edge(t.c, t.a, p) / area >= 0f && Edge(t.a, t.b, p) / area >= 0f)
                {
                    pixel = UnityEngine.Color.Lerp(pixel, t.color, t.color.a);
                    pixel.a = 1f;
                }
            }
            return pixel;
        }

        private static float Edge(Vector3 a, Vector3 b, Vector3 p)
        {
            return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
        }
    }

    public static class Graphics
    {
        // Image effects pass the picture through: nothing is drawn here.
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }

        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation)
        {
        }
    }
}
