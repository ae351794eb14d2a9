// Stand-in for the Unity engine: vectors, rotations, colours, rects, Mathf and Time, only the
// members that the scripts in src/ call.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    // Euler angles in degrees, turned about z, then x, then y; positive x tips forward downward.
    public struct Quaternion
    {
        Vector3 angles;

        /// <summary>
        /// Keeps only the three angles, unlike Unity's four-component quaternion, so the result can
        /// only be used to turn a vector.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(x, y, z) };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            (float sin, float cos) = MathF.SinCos(rotation.angles.z / Mathf.Rad2Deg);
            point = new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
            (sin, cos) = MathF.SinCos(rotation.angles.x / Mathf.Rad2Deg);
            point = new Vector3(point.x, point.y * cos - point.z * sin, point.y * sin + point.z * cos);
            (sin, cos) = MathF.SinCos(rotation.angles.y / Mathf.Rad2Deg);
            return new Vector3(point.x * cos + point.z * sin, point.y, point.z * cos - point.x * sin);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Mathf
    {
        internal const float Rad2Deg = (float)(180 / Math.PI);

        internal static float Atan2Deg(float y, float x) => (float)Math.Atan2(y, x) * Rad2Deg;

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        // A critically damped spring towards target, taken the short way round 360, over one
        // Time.deltaTime; velocity carries its speed from frame to frame.
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float gap = ((current - target) % 360 + 540) % 360 - 180;
            float omega = 2 / smoothTime, dt = Time.deltaTime, decay = (float)Math.Exp(-omega * dt);
            float push = currentVelocity + omega * gap;
            currentVelocity = (currentVelocity - omega * push * dt) * decay;
            return current - gap + (gap + push * dt) * decay;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
