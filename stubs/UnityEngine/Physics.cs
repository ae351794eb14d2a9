// Stand-in for the Unity engine: cameras, box colliders and ray casts, only the members that the
// scripts in src/ call.
using System;
using System.Linq;

namespace UnityEngine
{
    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class Collider : Behaviour
    {
    }

    public class Collision
    {
    }

    // An axis-aligned box of size around its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;

        internal bool Overlaps(BoxCollider other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y && min.z < other.max.z && other.min.z < max.z;
    }

    public static class Physics
    {
        /// <summary>
        /// Only BoxColliders are tested here, and enter starts at 0, so a box that contains the
        /// ray's origin is hit at distance 0; Unity checks every collider type and does not report
        /// a collider whose inside holds the origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Host.Live<BoxCollider>())
            {
                float[] from = Axes(ray.origin), way = Axes(ray.direction), low = Axes(box.min), high = Axes(box.max);
                float enter = 0, leave = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float a = (low[i] - from[i]) / way[i], b = (high[i] - from[i]) / way[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    leave = Math.Min(leave, Math.Max(a, b));
                }
                if (enter <= leave && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider != null;
        }

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Ray ViewportPointToRay(Vector3 position)
        {
            float reach = MathF.Tan(fieldOfView / 2 / Mathf.Rad2Deg);
            Vector3 view = new Vector3((2 * position.x - 1) * reach * Screen.width / Screen.height, (2 * position.y - 1) * reach, 1);
            Vector3 turn = transform.eulerAngles;
            Vector3 direction = Quaternion.Euler(turn.x, turn.y, turn.z) * view;
            return new Ray(transform.position, direction * (1 / direction.magnitude));
        }
    }
}
