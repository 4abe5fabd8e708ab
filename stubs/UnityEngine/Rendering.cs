// Stand-in for Unity's rendering and 2D pieces: renderers, sprites and textures (blank named placeholders with
// a size), materials that keep the values set on them, Animator, ParticleSystem, 2D colliders, Canvas,
// CanvasGroup, TextMesh and the text generator behind UI Text. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animator : Behaviour
    {
        // Nothing animates.
        public void Play(string stateName) { }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var value) ? value : 0; }
        // Nothing draws, so a texture set on a material is not kept.
        public void SetTexture(string name, Texture value) { }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Alive from Play for `duration` seconds of game time, or until Stop. As with Unity's default playOnAwake, it
    // plays when its object comes live (instantiated, activated, or loaded with its scene).
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float playedAt = float.NegativeInfinity;

        public bool IsAlive() => Time.time < playedAt + duration;
        public void Play() { playedAt = Time.time; }
        public void Stop() { playedAt = float.NegativeInfinity; }
        // Nothing draws, so the colour set here is not kept.
        public ColorOverLifetimeModule colorOverLifetime => default;
        public struct ColorOverLifetimeModule
        {
            public MinMaxGradient color { get; set; }
        }
        public struct MinMaxGradient
        {
            public static implicit operator MinMaxGradient(Gradient gradient) => default;
        }
    }

    public class Renderer : Component
    {
        Material m_Material;
        // Each renderer has its own material, made on first use, as Unity's Renderer.material gives.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
        public int sortingOrder { get; set; }
    }

    // A blank placeholder: a texture of 100 x 100 pixels shown at 100 pixels a unit.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
            texture = new Texture2D(100, 100) { name = name };
        }
        public Texture2D texture { get; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(texture.width / 100f, texture.height / 100f, 0));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    // Lays out a Text as one line of monospace characters, each half the font size wide, from the origin.
    public class TextGenerator
    {
        readonly Text text;
        internal TextGenerator(Text text) { this.text = text; }

        public int characterCount => text.text.Length;

        public UICharInfo[] GetCharactersArray()
        {
            var characters = new UICharInfo[characterCount];
            for (int i = 0; i < characters.Length; i++)
                characters[i] = new UICharInfo { cursorPos = new Vector2(i * text.fontSize / 2f, 0) };
            return characters;
        }

        public UILineInfo[] GetLinesArray() => new[] { new UILineInfo { height = text.fontSize } };
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
    }

    public struct UILineInfo
    {
        public float height;
    }
}
