// Stand-in for the Unity engine: vectors, colours, Mathf, Random and AnimationCurve.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString() {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        // Equal within the engine's small tolerance.
        public static bool operator ==(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode() {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString() {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }

        // Halves go to the even number, as the engine does.
        public static int RoundToInt(float f) {
            return (int)Math.Round(f);
        }
    }

    public static class Random {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) {
            rng = new System.Random(seed);
        }

        // min to max − 1; with min above max, max + 1 to min.
        public static int Range(int min, int max) {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return rng.Next(max + 1, min + 1);
        }

        // min to max, both included.
        public static float Range(float min, float max) {
            return min + (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1)) * (max - min);
        }
    }

    public struct Keyframe {
        public float time;
        public float value;

        public Keyframe(float time, float value) {
            this.time = time;
            this.value = value;
        }
    }

    // Straight lines between the keys, held flat outside them.
    public class AnimationCurve {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) {
            this.keys = keys;
        }

        public float Evaluate(float time) {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    // In Unity, keys made from only time and value have zero tangents, so its
                    // curve eases between them instead of following this straight line.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
