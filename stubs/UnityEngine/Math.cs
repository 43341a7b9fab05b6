// Stand-in for the Unity engine's vectors, rotations, colours and random numbers.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    /// <summary>
    /// Equality here is exact per field, == included; Unity's Vector3 == counts very close vectors
    /// as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    /// <summary>
    /// == is exact per field here, where Unity's Quaternion == tolerates tiny differences.
    /// </summary>
    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Turns about z, then x, then y, in degrees
        public static Quaternion Euler(float x, float y, float z) => Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));

        static Quaternion Axis(float Angle, Vector3 a)
        {
            float Sin = MathF.Sin(Angle * MathF.PI / 360);
            return new Quaternion(a.x * Sin, a.y * Sin, a.z * Sin, MathF.Cos(Angle * MathF.PI / 360));
        }

        // Takes the short way; t is clamped to 0..1
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float Sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            return new Quaternion(a.x + (Sign * b.x - a.x) * t, a.y + (Sign * b.y - a.y) * t, a.z + (Sign * b.z - a.z) * t, a.w + (Sign * b.w - a.w) * t).Normalized();
        }

        internal Quaternion Normalized()
        {
            float Length = MathF.Sqrt(x * x + y * y + z * z + w * w);
            return Length < 1e-6f ? identity : new Quaternion(x / Length, y / Length, z / Length, w / Length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Turns a vector
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float Sin(float f) => MathF.Sin(f);
    }

    // One fixed seed, so that a run repeats
    public static class Random
    {
        static System.Random Generator = new System.Random(1);

        public static void InitState(int seed) => Generator = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? Generator.Next(min, max) : min;
        /// <summary>
        /// The result never reaches max, as NextDouble stays below 1; Unity's float Range can
        /// return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);
    }
}
