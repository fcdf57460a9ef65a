// A plain stand-in for the Unity engine: vectors, rotations, rays and the other value types.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// No == is declared, so comparisons go through a struct's exact field-by-field Equals; Unity's
    /// Vector3 also has an == that passes very small differences.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        readonly N.Quaternion q;

        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(q));

        // Turns about z, then x, then y, in degrees; a positive y turns +z toward +x.
        public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);

        static Quaternion About(float x, float y, float z, float degrees) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(new N.Vector3(x, y, z), degrees / Mathf.Rad2Deg));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Acos(float f) => MathF.Acos(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        // Either order of the bounds gives a value between them.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>
    /// Only three colours exist and none of their parts can be read, unlike Unity's Color with its
    /// float channels.
    /// </summary>
    public struct Color
    {
        readonly int rgb;

        Color(int rgb) => this.rgb = rgb;

        public static Color red => new Color(0xff0000);
        public static Color green => new Color(0x00ff00);
        public static Color blue => new Color(0x0000ff);
    }

    public static class Debug
    {
        // There is no renderer, so nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            enter = along == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / along;
            return along != 0 && enter > 0;
        }
    }
}
