// Stands in for the Unity engine: vectors, rotations, matrices, Mathf, Random and Color, as Unity
// documents them (left-handed, y up, Euler angles in degrees applied z, then x, then y).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }

        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }

        public Vector2 normalized
        {
            get
            {
                Vector2 v = this;
                v.Normalize();
                return v;
            }
        }

        public void Normalize()
        {
            float m = magnitude;
            this = m > 1e-5f ? this / m : zero;
        }

        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }

        public Vector3 normalized
        {
            get
            {
                Vector3 v = this;
                v.Normalize();
                return v;
            }
        }

        public void Normalize()
        {
            float m = magnitude;
            this = m > 1e-5f ? this / m : zero;
        }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad / 2;
            float s = MathF.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Matrix4x4 m = Matrix4x4.Rotate(this);
                float ex, ey, ez;
                if (MathF.Abs(m.m12) > 0.99999f)
                {
                    // 万向节锁：x 为 ±90 度时 z 记为 0
                    ex = m.m12 < 0 ? 90 : -90;
                    ey = MathF.Atan2(-m.m20, m.m00) * Mathf.Rad2Deg;
                    ez = 0;
                }
                else
                {
                    ex = MathF.Asin(-m.m12) * Mathf.Rad2Deg;
                    ey = MathF.Atan2(m.m02, m.m22) * Mathf.Rad2Deg;
                    ez = MathF.Atan2(m.m10, m.m11) * Mathf.Rad2Deg;
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }

        static float Wrap(float degrees)
        {
            degrees %= 360;
            if (degrees < 0)
            {
                degrees += 360;
            }
            return degrees >= 360 ? 0 : degrees;
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(upwards, f).normalized;
            if (f.sqrMagnitude == 0 || r.sqrMagnitude == 0)
            {
                return identity;
            }
            Vector3 u = Vector3.Cross(f, r);
            Matrix4x4 m = Matrix4x4.identity;
            m.m00 = r.x; m.m10 = r.y; m.m20 = r.z;
            m.m01 = u.x; m.m11 = u.y; m.m21 = u.z;
            m.m02 = f.x; m.m12 = f.y; m.m22 = f.z;
            return m.rotation;
        }

        internal Quaternion normalized
        {
            get
            {
                float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
                return n > 0 ? new Quaternion(x / n, y / n, z / n, w / n) : identity;
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return Matrix4x4.Rotate(q).MultiplyVector(v);
        }
    }

    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public static Matrix4x4 identity
        {
            get { return FromRows(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        }

        float[] Rows()
        {
            return new float[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
        }

        static Matrix4x4 FromRows(float[] a)
        {
            return new Matrix4x4
            {
                m00 = a[0], m01 = a[1], m02 = a[2], m03 = a[3],
                m10 = a[4], m11 = a[5], m12 = a[6], m13 = a[7],
                m20 = a[8], m21 = a[9], m22 = a[10], m23 = a[11],
                m30 = a[12], m31 = a[13], m32 = a[14], m33 = a[15],
            };
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            q = q.normalized;
            Matrix4x4 m = identity;
            m.m00 = 1 - 2 * (q.y * q.y + q.z * q.z);
            m.m01 = 2 * (q.x * q.y - q.w * q.z);
            m.m02 = 2 * (q.x * q.z + q.w * q.y);
            m.m10 = 2 * (q.x * q.y + q.w * q.z);
            m.m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
            m.m12 = 2 * (q.y * q.z - q.w * q.x);
            m.m20 = 2 * (q.x * q.z - q.w * q.y);
            m.m21 = 2 * (q.y * q.z + q.w * q.x);
            m.m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
            return m;
        }

        /// <summary>
        /// The rotation held in the upper 3x3 part.
        /// </summary>
        public Quaternion rotation
        {
            get
            {
                float trace = m00 + m11 + m22;
                Quaternion q;
                if (trace > 0)
                {
                    float s = MathF.Sqrt(trace + 1) * 2;
                    q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
                }
                else if (m00 > m11 && m00 > m22)
                {
                    float s = MathF.Sqrt(1 + m00 - m11 - m22) * 2;
                    q = new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
                }
                else if (m11 > m22)
                {
                    float s = MathF.Sqrt(1 + m11 - m00 - m22) * 2;
                    q = new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
                }
                else
                {
                    float s = MathF.Sqrt(1 + m22 - m00 - m11) * 2;
                    q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s);
                }
                return q.normalized;
            }
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }

        public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            float[] a = lhs.Rows(), b = rhs.Rows(), r = new float[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
                    }
                }
            }
            return FromRows(r);
        }

        /// <summary>
        /// Gauss-Jordan elimination; a singular matrix gives the zero matrix.
        /// </summary>
        public Matrix4x4 inverse
        {
            get
            {
                float[] a = Rows(), r = identity.Rows();
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int i = c + 1; i < 4; i++)
                    {
                        if (MathF.Abs(a[i * 4 + c]) > MathF.Abs(a[p * 4 + c]))
                        {
                            p = i;
                        }
                    }
                    if (a[p * 4 + c] == 0)
                    {
                        return new Matrix4x4();
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        (a[c * 4 + j], a[p * 4 + j]) = (a[p * 4 + j], a[c * 4 + j]);
                        (r[c * 4 + j], r[p * 4 + j]) = (r[p * 4 + j], r[c * 4 + j]);
                    }
                    float d = a[c * 4 + c];
                    for (int j = 0; j < 4; j++)
                    {
                        a[c * 4 + j] /= d;
                        r[c * 4 + j] /= d;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        float f = a[i * 4 + c];
                        if (i == c || f == 0)
                        {
                            continue;
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            a[i * 4 + j] -= f * a[c * 4 + j];
                            r[i * 4 + j] -= f * r[c * 4 + j];
                        }
                    }
                }
                return FromRows(r);
            }
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) { return MathF.Sin(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Abs(float f) { return MathF.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
    }

    public static class Random
    {
        // 固定种子，同样的输入得到同样的一局
        static readonly System.Random generator = new System.Random(0);

        /// <summary>
        /// Unity documents Random.value as including 1.0, but NextDouble here stays below 1, so
        /// this value never returns 1.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = value * 2 - 1;
                float angle = value * 2 * MathF.PI;
                float r = MathF.Sqrt(1 - z * z);
                return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
    }
}
