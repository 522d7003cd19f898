// Stand-in for the Unity engine (UnityEngine): plain rendering objects. Nothing is drawn; the values
// are kept so that the host can show them. A plain replacement written for this project; it is not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    /// <summary>Blank art: a sprite is its name.</summary>
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            ints = new Dictionary<string, int>(source.ints);
            textures = new Dictionary<string, Texture>(source.textures);
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetInt(string name, int value) { ints[name] = value; }
        public int GetInt(string name) { return ints.TryGetValue(name, out int value) ? value : 0; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture value) ? value : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera in the scene.</summary>
        public static Camera main { get { return (Camera)Engine.FindAll(typeof(Camera)).FirstOrDefault(); } }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
}
