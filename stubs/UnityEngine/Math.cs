// A stand-in for the engine, not the engine: the vector and rotation math that the scripts call,
// handed to System.Numerics. Axes are left-handed: +X right, +Y up, +Z forward.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction with public fields, so a script can set one axis.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        internal Num.Vector3 numerics => new Num.Vector3(x, y, z);

        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>
    /// A rotation, held as a System.Numerics quaternion.
    /// </summary>
    public struct Quaternion
    {
        const float Deg2Rad = MathF.PI / 180f;

        internal Num.Quaternion value;

        internal Quaternion(Num.Quaternion value) { this.value = value; }

        internal static Quaternion identity => new Quaternion(Num.Quaternion.Identity);

        /// <summary>
        /// Degrees about Z first, then X, then Y.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(euler.y * Deg2Rad, euler.x * Deg2Rad, euler.z * Deg2Rad));

        public static Quaternion AngleAxis(float degrees, Vector3 axis) =>
            new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.numerics), degrees * Deg2Rad));

        /// <summary>
        /// Blends the shorter way round, t clamped to 0..1, and normalizes the result.
        /// </summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Num.Quaternion.Lerp(a.value, b.value, Mathf.Clamp(t, 0f, 1f)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) =>
            Vector3.From(Num.Vector3.Transform(point.numerics, rotation.value));

        /// <summary>
        /// The inverse of Euler, each angle wrapped to 0..360.
        /// </summary>
        internal Vector3 eulerAngles
        {
            get
            {
                var q = value;
                return new Vector3(
                    Wrap(MathF.Asin(Mathf.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f))),
                    Wrap(MathF.Atan2(2f * (q.X * q.Z + q.W * q.Y), 1f - 2f * (q.X * q.X + q.Y * q.Y))),
                    Wrap(MathF.Atan2(2f * (q.X * q.Y + q.W * q.Z), 1f - 2f * (q.X * q.X + q.Z * q.Z))));
            }
        }

        static float Wrap(float radians)
        {
            var degrees = radians / Deg2Rad % 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// The shortest turn from current to target, in -180..180 degrees.
        /// </summary>
        public static float DeltaAngle(float current, float target)
        {
            var delta = (target - current) % 360f;
            return delta > 180f ? delta - 360f : delta < -180f ? delta + 360f : delta;
        }
    }
}
