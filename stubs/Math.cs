// Stand-in for Unity's math types (Unity is not on these machines): Vector2, Vector3, Quaternion,
// Mathf, Rect and Color, with only the members used. Angles follow Unity's left-handed frame:
// Euler turns about z, then x, then y.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        internal Numerics.Vector3 numerics => new Numerics.Vector3(x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        Numerics.Quaternion value;

        Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        internal static Quaternion AxisAngle(Vector3 axis, float radians) => new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(axis.numerics, radians));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var turned = Numerics.Vector3.Transform(v.numerics, q.value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        /// <summary>Degrees in [0, 360), read back in Euler's order.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var (x, y, z, w) = (value.X, value.Y, value.Z, value.W);
                float pitch = MathF.Asin(Math.Clamp(-2f * (y * z - w * x), -1f, 1f));
                float yaw = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float roll = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        static float Degrees(float radians)
        {
            float degrees = radians * Mathf.Rad2Deg % 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }
    }

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180f;
        internal const float Rad2Deg = 180f / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        /// <summary>Takes the short way across 0/360.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360f + 360f) % 360f;
            if (delta > 180f)
                delta -= 360f;
            return a + delta * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {width:0.00}, {height:0.00})";
    }

    public struct Color
    {
        /// <summary>
        /// Color has no channels here, so black carries no alpha, unlike Unity's Color.black, which
        /// is opaque with alpha 1.
        /// </summary>
        public static Color black => new Color();
    }
}
