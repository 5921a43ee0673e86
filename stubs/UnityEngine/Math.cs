// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Ray, Plane, Pose, RaycastHit):
// only the members that the project, the example and the stand-ins call, carried by System.Numerics.
namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's vector, rotation, ray and plane math with plain float fields, turning to
    /// System.Numerics for rotations.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) => System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        internal System.Numerics.Vector3 ToNumerics() => new System.Numerics.Vector3(x, y, z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private System.Numerics.Quaternion m_Value;

        public static Quaternion identity => new Quaternion { m_Value = System.Numerics.Quaternion.Identity };

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var f = System.Numerics.Vector3.Normalize(forward.ToNumerics());
            var r = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(upwards.ToNumerics(), f));
            var u = System.Numerics.Vector3.Cross(f, r);
            var rows = new System.Numerics.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion { m_Value = System.Numerics.Quaternion.CreateFromRotationMatrix(rows) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = System.Numerics.Vector3.Transform(point.ToNumerics(), rotation.m_Value);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        /// <summary>
        /// Unity's Ray constructor normalizes direction, but this stub keeps it as given, so
        /// GetPoint and Plane.Raycast measure distance in lengths of that direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        private Vector3 m_Normal, m_Point;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal;
            m_Point = inPoint;
        }

        // Where the ray meets the plane, in lengths of its direction; false when it runs alongside or away.
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, m_Normal);
            enter = along == 0 ? 0 : Vector3.Dot(m_Point - ray.origin, m_Normal) / along;
            return enter > 0;
        }
    }

    public struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;

        public Pose(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public struct RaycastHit
    {
    }
}
