// Stand-in for the game engine's immediate-mode GUI, its textures and fonts, and the scene's
// visible parts (Light, LineRenderer, ParticleSystem, AudioSource, TextMesh): state only, nothing
// is drawn or heard. What a frame's OnGUI calls draw is kept in a list (Engine.Gui).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public sealed class Item
        {
            public string kind, text;
            public Rect rect;
            public Color color;
            public Texture texture;

            public override string ToString() => kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (texture != null ? " " + texture.name : "");
        }

        internal static readonly List<Item> items = new List<Item>();

        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        static void Draw(string kind, Rect rect, string text, Texture texture) =>
            items.Add(new Item { kind = kind, rect = rect, text = text, texture = texture, color = color });

        public static void Label(Rect position, string text) => Draw("Label", position, text, null);
        public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, null, image);

        // True in the frame Mouse0 goes down inside the rect; GUI y runs down from the top.
        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text, null);
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public class GUISkin
    {
        public Font font;
        public GUIStyle label = new GUIStyle();
    }

    public class GUIStyle
    {
        // A texture's size, or a text's at 8 x 16 px a character.
        public Vector2 CalcSize(GUIContent content) => content.image != null
            ? new Vector2(content.image.width, content.image.height)
            : new Vector2(8 * (content.text?.Length ?? 0), 16);
    }

    public class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Font : Object { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class LineRenderer : Behaviour
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
