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
    public struct Bounds
    {
        public Vector3 size { get; }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;
        public Color(float r, float g, float b) { }
        public Color(float r, float g, float b, float a) { }
        public static Color white { get; }
        public static Color red { get; }
        public static Color green { get; }
    }

    public class Gradient
    {
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { }
    }

    public struct GradientAlphaKey
    {
        public GradientAlphaKey(float alpha, float time) { }
    }

    public struct GradientColorKey
    {
        public GradientColorKey(Color col, float time) { }
    }

    public static class Mathf
    {
        public const float Deg2Rad = default;
        public static float Abs(float f) => default;
        public static int Abs(int v) => default;
        public static float Max(float a, float b) => default;
        public static int Max(int a, int b) => default;
        public static int CeilToInt(float f) => default;
        public static int FloorToInt(float f) => default;
        public static float Cos(float f) => default;
        public static float Lerp(float a, float b, float t) => default;
    }

    public struct Quaternion
    {
        public static Quaternion identity { get; }
        public static Quaternion Euler(float x, float y, float z) => default;
    }

    public static class Random
    {
        public static void InitState(int seed) { }
        public static int Range(int min, int max) => default;
        public static int RandomRange(int min, int max) => default;
    }

    public struct Rect
    {
        public float width { get; }
        public float height { get; }
        public Vector2 size { get; }
    }

    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { }
        public static Vector2 zero { get; }
        public static Vector2 one { get; }
        public float magnitude { get; }
        public static float Angle(Vector2 from, Vector2 to) => default;
        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) => default;
        public static Vector2 operator +(Vector2 a, Vector2 b) => default;
        public static Vector2 operator -(Vector2 a, Vector2 b) => default;
        public static Vector2 operator *(Vector2 a, float d) => default;
        public static bool operator ==(Vector2 a, Vector2 b) => default;
        public static bool operator !=(Vector2 a, Vector2 b) => default;
        public static implicit operator Vector3(Vector2 v) => default;
        public static implicit operator Vector2(Vector3 v) => default;
        public override bool Equals(object o) => default;
        public override int GetHashCode() => default;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { }
        public Vector3(float x, float y) { }
        public static Vector3 zero { get; }
        public static Vector3 one { get; }
        public static Vector3 forward { get; }
        public float magnitude { get; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => default;
        public static Vector3 Project(Vector3 vector, Vector3 onNormal) => default;
        public static Vector3 operator -(Vector3 a, Vector3 b) => default;
        public static Vector3 operator *(float d, Vector3 a) => default;
        public static Vector3 operator *(Vector3 a, float d) => default;
    }
}
