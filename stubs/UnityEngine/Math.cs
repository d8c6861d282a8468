// Stand-in for Unity's Vector3 and Quaternion (Unity is not available here): the math is System.Numerics'.
using System;
using N = System.Numerics;

namespace UnityEngine
{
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

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    }

    public struct Quaternion
    {
        const float degree = MathF.PI / 180;
        N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity turns z degrees around z, then x around x, then y around y
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * degree, x * degree, z * degree));

        /// <summary>
        /// A zero forward gives NaN here, where Unity logs that the viewing vector is zero and
        /// returns identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.y / ((N.Vector3)forward).Length()) / degree, MathF.Atan2(forward.x, forward.z) / degree, 0);

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(MathF.Min(1, MathF.Abs(N.Quaternion.Dot(from.q, to.q)))) / degree;
            return angle == 0 ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, MathF.Min(1, maxDegreesDelta / angle)));
        }

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
    }
}
