// Stand-in for the Unity engine's rendering: nothing is drawn. Camera (orthographic, fixed scale) converts between
// screen and world points; SpriteRenderer, Material, Sprite and Texture only keep their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        [SerializeField] internal float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        float PixelsPerUnit => Screen.height / (2 * orthographicSize);
        /// <summary>
        /// Unlike Unity, which uses the camera's projection, this ignores the camera's rotation and
        /// treats it as orthographic: with the camera at the origin and orthographicSize 5, a world
        /// unit spans 1080 / 10 = 108 pixels and screen point (960, 540) maps to (0, 0).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
        internal Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    /// <summary>A blank sprite one unit wide, or the size of its rectangle at 100 pixels a unit.</summary>
    public class Sprite : Object
    {
        internal Vector2 size = Vector2.one;
        public Bounds bounds => new Bounds { size = size };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { name = texture.name, size = new Vector2(rect.width, rect.height) / 100 };
    }

    /// <summary>Keeps shader property values by name.</summary>
    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(string name) { this.name = name; }
        /// <summary>
        /// Textures are not copied here, unlike Unity's copy constructor, which copies every
        /// property.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
        public void SetFloat(string property, float value) => floats[property] = value;
        public void SetColor(string property, Color value) => colors[property] = value;
        public void SetTexture(string property, Texture value) => textures[property] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [SerializeField] Material sharedMaterial;
        bool instanced;
        /// <summary>The renderer's own copy of its material, made on first use, as in the engine.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = false; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }
}
