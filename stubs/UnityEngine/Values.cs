// Stands in for the Unity engine: the value types (Vector2/3/4, Quaternion, Color), Mathf and Random.
// Plain: the same formulas as Unity (Euler angles applied Z, then X, then Y), only the members the game uses.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float _x, float _y) { x = _x; y = _y; }

        public static Vector2 zero => new Vector2(0f, 0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

        public static float Distance(Vector2 _a, Vector2 _b) => (_a - _b).magnitude;
        public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t) => _a + (_b - _a) * Mathf.Clamp01(_t);

        public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);
        public static Vector2 operator -(Vector2 _a, Vector2 _b) => new Vector2(_a.x - _b.x, _a.y - _b.y);
        public static Vector2 operator *(Vector2 _a, float _d) => new Vector2(_a.x * _d, _a.y * _d);
        public static Vector2 operator /(Vector2 _a, float _d) => new Vector2(_a.x / _d, _a.y / _d);
        public static bool operator ==(Vector2 _a, Vector2 _b) { Vector2 d = _a - _b; return d.x * d.x + d.y * d.y < 1E-10f; }
        public static bool operator !=(Vector2 _a, Vector2 _b) => !(_a == _b);
        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);
        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);

        public override bool Equals(object _o) => _o is Vector2 && this == (Vector2)_o;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 Scale(Vector3 _a, Vector3 _b) => new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z);

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
        public static bool operator ==(Vector3 _a, Vector3 _b) { Vector3 d = _a - _b; return d.x * d.x + d.y * d.y + d.z * d.z < 1E-10f; }
        public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);

        public override bool Equals(object _o) => _o is Vector3 && this == (Vector3)_o;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion AngleAxis(float _angle, Vector3 _axis)
        {
            float m = _axis.magnitude;
            if (m < 1E-06f) return identity;
            double half = _angle * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(half) / m;
            return new Quaternion(_axis.x * s, _axis.y * s, _axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float _x, float _y, float _z) =>
            AngleAxis(_y, Vector3.up) * AngleAxis(_x, new Vector3(1f, 0f, 0f)) * AngleAxis(_z, Vector3.forward);

        public static Quaternion Euler(Vector3 _euler) => Euler(_euler.x, _euler.y, _euler.z);

        public static Quaternion Inverse(Quaternion _q)
        {
            float n = _q.x * _q.x + _q.y * _q.y + _q.z * _q.z + _q.w * _q.w;
            return n < 1E-12f ? identity : new Quaternion(-_q.x / n, -_q.y / n, -_q.z / n, _q.w / n);
        }

        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            double dot = _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w, wa = 1 - _t, wb = _t;
            if (dot < 0) { dot = -dot; wb = -wb; }
            if (dot < 0.9995)
            {
                double th = Math.Acos(dot), s = Math.Sin(th);
                wa = Math.Sin((1 - _t) * th) / s;
                wb = Math.Sign(wb) * Math.Sin(_t * th) / s;
            }
            var r = new Quaternion((float)(wa * _a.x + wb * _b.x), (float)(wa * _a.y + wb * _b.y), (float)(wa * _a.z + wb * _b.z), (float)(wa * _a.w + wb * _b.w));
            float n = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
            return n > 1E-06f ? new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n) : identity;
        }

        public Vector3 eulerAngles
        {
            get
            {
                float sx = Mathf.Clamp(2f * (w * x - y * z), -1f, 1f);
                double ey, ez = 0;
                if (Math.Abs(sx) < 0.99999f)
                {
                    ey = Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                    ez = Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                }
                else ey = Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
                return new Vector3(Deg(Math.Asin(sx)), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double _rad)
        {
            float d = (float)(_rad * Mathf.Rad2Deg) % 360f;
            if (d < 0f) d += 360f;
            return d >= 360f ? 0f : d;
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b) => new Quaternion(
            _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
            _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
            _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
            _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            float x2 = _q.x * 2f, y2 = _q.y * 2f, z2 = _q.z * 2f;
            float xx = _q.x * x2, yy = _q.y * y2, zz = _q.z * z2, xy = _q.x * y2, xz = _q.x * z2, yz = _q.y * z2;
            float wx = _q.w * x2, wy = _q.w * y2, wz = _q.w * z2;
            return new Vector3((1f - (yy + zz)) * _v.x + (xy - wz) * _v.y + (xz + wy) * _v.z,
                               (xy + wz) * _v.x + (1f - (xx + zz)) * _v.y + (yz - wx) * _v.z,
                               (xz - wy) * _v.x + (yz + wx) * _v.y + (1f - (xx + yy)) * _v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
        public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f) { }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);

        public static Color Lerp(Color _a, Color _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
        }

        public static implicit operator Color(Vector4 _v) => new Color(_v.x, _v.y, _v.z, _v.w);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Sin(float _f) => (float)Math.Sin(_f);
        public static float Cos(float _f) => (float)Math.Cos(_f);
        public static float Atan2(float _y, float _x) => (float)Math.Atan2(_y, _x);
        public static float Floor(float _f) => (float)Math.Floor(_f);
        public static float Min(float _a, float _b) => _a < _b ? _a : _b;
        public static int RoundToInt(float _f) => (int)Math.Round(_f);
        public static float Clamp(float _v, float _min, float _max) => _v < _min ? _min : (_v > _max ? _max : _v);
        public static int Clamp(int _v, int _min, int _max) => _v < _min ? _min : (_v > _max ? _max : _v);
        public static float Clamp01(float _v) => Clamp(_v, 0f, 1f);
        public static float Lerp(float _a, float _b, float _t) => _a + (_b - _a) * Clamp01(_t);
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        /// <summary>
        /// This seeds System.Random, so one seed always repeats this stub's own sequence. It does
        /// not give the numbers Unity produces for the same seed.
        /// </summary>
        public static void InitState(int _seed) { s_Rng = new System.Random(_seed); }

        // Unity: the int form excludes max (between max+1 and min when max < min), the float form includes it.
        public static int Range(int _min, int _max) =>
            _max == _min ? _min : (_max > _min ? s_Rng.Next(_min, _max) : _min - s_Rng.Next(0, _min - _max));

        /// <summary>
        /// Next(0x1000001) draws 0 to 16777216 inclusive, so the fraction runs from 0 to 1 in steps
        /// of 2^-24. For example, Range(2f, 4f) with a draw of 8388608 gives 2 + 2 × 0.5 = 3.
        /// </summary>
        public static float Range(float _min, float _max) => _min + (_max - _min) * (s_Rng.Next(0x1000001) / (float)0x1000000);
    }
}
