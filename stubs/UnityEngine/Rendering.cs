using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; }
        public bool blocksRaycasts { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Material : Object
    {
        public void SetFloat(string name, float value) { }
        public void SetTexture(string name, Texture value) { }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool IsAlive() => default;
        public void Play() { }
        public void Stop() { }
        public ColorOverLifetimeModule colorOverLifetime { get; }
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
        public Material material { get; set; }
        public int sortingOrder { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; }
        public Bounds bounds { get; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public Vector2 size { get; set; }
    }

    public class TextGenerator
    {
        public int characterCount { get; }
        public UICharInfo[] GetCharactersArray() => default;
        public UILineInfo[] GetLinesArray() => default;
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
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
