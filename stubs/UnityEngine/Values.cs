// Stand-in for the Unity engine: vectors, maths, randomness, input and logging.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            (float)(minInclusive + (maxInclusive - minInclusive) * (generator.Next() / (double)(int.MaxValue - 1)));

        /// <summary>The upper end excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public enum KeyCode { A, D, E, L, Q, S, W, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>Keys pressed or released in the current frame, set by Engine.Press and Engine.Release.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output in this stub, so a logged line lands among the printed states;
        /// Unity sends it to its own log instead.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }
}
