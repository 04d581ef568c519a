// Stand-in for the Unity engine: maths types (Vector2, Vector3, Quaternion with Unity's ZXY Euler order,
// Color, Mathf, Random).
using System;

namespace UnityEngine
{
    /// <summary>
    /// This stub's Vector3 defines no == or != operator, so comparing two vectors with == does not
    /// compile. Unity's Vector3 defines == and compares within a small tolerance.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3 (float x, float y) : this(x, y, 0f) { }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return Normalize(this); } }

        public void Normalize () { this = Normalize(this); }

        public static Vector3 Normalize (Vector3 v)
        {
            float m = v.magnitude;
            return m > 1e-5f ? v / m : zero;
        }

        public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator * (float d, Vector3 a) { return a * d; }
        public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString () { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator * (float d, Vector2 a) { return a * d; }
        public static Vector2 operator / (Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public override string ToString () { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>Rotation by z, then x, then y degrees about the world axes (Unity's order).</summary>
        public static Quaternion Euler (float x, float y, float z)
        {
            return Axis(0, y) * Axis(1, x) * Axis(2, z);
        }

        public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }

        static Quaternion Axis (int axis, float degrees)
        {
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h), c = (float)Math.Cos(h);
            return axis == 0 ? new Quaternion(0f, s, 0f, c) : axis == 1 ? new Quaternion(s, 0f, 0f, c) : new Quaternion(0f, 0f, s, c);
        }

        public static Quaternion Inverse (Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
        }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        /// <summary>Rotation whose forward (z) is forward and whose up lies in the plane of upwards and forward.</summary>
        public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
        {
            Vector3 z = forward.normalized;
            Vector3 xa = Vector3.Cross(upwards, z);
            // A zero forward returns identity silently in this stub. Unity also returns identity
            // here, but logs a message that the viewing vector is zero.
            if (z.sqrMagnitude < 1e-10f) return identity;
            if (xa.magnitude < 1e-5f) return FromToRotation(Vector3.forward, z);
            Vector3 xv = xa.normalized;
            return FromBasis(xv, Vector3.Cross(z, xv), z);
        }

        public static Quaternion LookRotation (Vector3 forward) { return LookRotation(forward, Vector3.up); }

        public static Quaternion FromToRotation (Vector3 from, Vector3 to)
        {
            from = from.normalized;
            to = to.normalized;
            float d = Vector3.Dot(from, to);
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, from);
                if (axis.magnitude < 1e-5f) axis = Vector3.Cross(Vector3.up, from);
                axis = axis.normalized;
                return new Quaternion(axis.x, axis.y, axis.z, 0f);
            }
            Vector3 c = Vector3.Cross(from, to);
            Quaternion q = new Quaternion(c.x, c.y, c.z, 1f + d);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static Quaternion FromBasis (Vector3 xv, Vector3 yv, Vector3 zv)
        {
            float m00 = xv.x, m10 = xv.y, m20 = xv.z, m01 = yv.x, m11 = yv.y, m21 = yv.z, m02 = zv.x, m12 = zv.y, m22 = zv.z;
            float tr = m00 + m11 + m22, s;
            if (tr > 0f)
            {
                s = (float)Math.Sqrt(tr + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }

        public override string ToString () { return "(" + x.ToString("F3") + ", " + y.ToString("F3") + ", " + z.ToString("F3") + ", " + w.ToString("F3") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color (float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        /// <summary>
        /// Colours compare exactly in this stub. Unity compares them as Vector4 values within a
        /// small tolerance, so two nearly equal colours count as equal in Unity but not here.
        /// </summary>
        public static bool operator == (Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
        public static bool operator != (Color p, Color q) { return !(p == q); }
        public override bool Equals (object o) { return o is Color c && this == c; }
        public override int GetHashCode () { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
        public override string ToString () { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin (float f) { return (float)Math.Sin(f); }
        public static float Cos (float f) { return (float)Math.Cos(f); }
        public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
        public static float Abs (float f) { return Math.Abs(f); }
        public static int Abs (int i) { return Math.Abs(i); }
        public static float Min (float a, float b) { return a < b ? a : b; }
        public static int Min (int a, int b) { return a < b ? a : b; }
        public static float Max (float a, float b) { return a > b ? a : b; }
        public static int Max (int a, int b) { return a > b ? a : b; }
        public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01 (float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int RoundToInt (float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static int FloorToInt (float f) { return (int)Math.Floor(f); }
        public static int CeilToInt (float f) { return (int)Math.Ceiling(f); }
    }

    public static class Random
    {
        /// <summary>
        /// Numbers come from System.Random, so a seed given to InitState yields a different
        /// sequence here than the same seed does in Unity.
        /// </summary>
        static System.Random rng = new System.Random();

        public static void InitState (int seed) { rng = new System.Random(seed); }

        /// <summary>A value in [min, max) ; min when max &lt;= min.</summary>
        public static int Range (int min, int max) { return max <= min ? min : min + (int)(rng.NextDouble() * ((long)max - min)); }

        /// <summary>A value in [min, max], both ends included.</summary>
        public static float Range (float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }

        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
