// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf), on System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 Num => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => Num.Length();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal N.Quaternion Num => new N.Quaternion(x, y, z, w);
        const float Rad = MathF.PI / 180;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        /// <summary>Rotates z degrees about Z, then x about X, then y about Y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

        /// <summary>Faces forward with the world's up kept upright; a zero vector gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A near-zero vector quietly gives identity here; Unity also returns identity for it
            // but logs a message that the viewing vector is zero.
            if (forward.magnitude < 1e-6f) return identity;
            Vector3 f = forward / forward.magnitude;
            return Euler(-MathF.Asin(f.y) / Rad, MathF.Atan2(f.x, f.z) / Rad, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(N.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp(t, 0, 1)));
        public static Quaternion Inverse(Quaternion q) => new Quaternion(N.Quaternion.Inverse(q.Num));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Num * b.Num);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, q.Num));

        /// <summary>Angles in degrees, 0 to 360, in Unity's Z, X, Y order.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }
        static float Deg(float r) => ((r / Rad) % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        /// <summary>Lerps the short way round, so 350 to 10 passes through 0.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180) delta -= 360;
            return a + delta * Clamp(t, 0, 1);
        }
    }
}
