// Stand-in for the ARCore SDK and the device's tracking: the session (its status and the planes that
// the device sees, both set by the host), anchors, and raycasts from Camera.main onto the tracked planes.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleARCore
{
    public enum SessionStatus
    {
        Tracking,
        ErrorPermissionNotGranted,
        FatalError
    }

    public static class SessionStatusExtensions
    {
        public static bool IsError(this SessionStatus status) => status != SessionStatus.Tracking;
    }

    public enum TrackingState
    {
        Tracking,
        Stopped
    }

    public enum TrackableQueryFilter
    {
        New,
        All
    }

    [System.Flags]
    public enum TrackableHitFlags
    {
        None = 0,
        PlaneWithinPolygon = 1,
        FeaturePointWithSurfaceNormal = 2
    }

    public class Anchor : MonoBehaviour
    {
    }

    public abstract class Trackable
    {
        public Anchor CreateAnchor(Pose pose) => Session.CreateAnchor(pose);
    }

    // A plane that the device sees: ExtentX and ExtentZ are its whole width and depth about CenterPose.
    public class TrackedPlane : Trackable
    {
        public Pose CenterPose;
        public float ExtentX, ExtentZ;
        public TrackingState TrackingState;
        internal bool m_Reported;
    }

    public struct TrackableHit
    {
        public Pose Pose;
        public TrackableHitFlags Flags;
        public Trackable Trackable;
    }

    public static class Session
    {
        public static SessionStatus Status;
        public static List<TrackedPlane> Planes = new List<TrackedPlane>();

        // New gives each plane once, the first time that it is asked for.
        public static void GetTrackables<T>(List<T> trackables, TrackableQueryFilter filter) where T : Trackable
        {
            trackables.Clear();
            foreach (TrackedPlane plane in Planes)
            {
                if (filter == TrackableQueryFilter.All || !plane.m_Reported)
                {
                    trackables.Add(plane as T);
                }
                plane.m_Reported |= filter == TrackableQueryFilter.New;
            }
        }

        public static Anchor CreateAnchor(Pose pose)
        {
            Anchor anchor = new GameObject("Anchor").AddComponent<Anchor>();
            anchor.transform.position = pose.position;
            anchor.transform.rotation = pose.rotation;
            return anchor;
        }
    }

    public static class Frame
    {
        // The nearest tracked plane that the ray through the screen point meets within its extents.
        public static bool Raycast(float x, float y, TrackableHitFlags filter, out TrackableHit hitResult)
        {
            Ray ray = Camera.main.ScreenPointToRay(new Vector2(x, y));
            hitResult = new TrackableHit();
            float nearest = float.MaxValue;
            foreach (TrackedPlane plane in Session.Planes)
            {
                Quaternion rotation = plane.CenterPose.rotation;
                if ((filter & TrackableHitFlags.PlaneWithinPolygon) != 0 && plane.TrackingState == TrackingState.Tracking &&
                    new Plane(rotation * Vector3.up, plane.CenterPose.position).Raycast(ray, out float distance) && distance < nearest)
                {
                    Vector3 offset = ray.GetPoint(distance) - plane.CenterPose.position;
                    if (System.Math.Abs(Vector3.Dot(offset, rotation * new Vector3(1, 0, 0))) <= plane.ExtentX / 2 &&
                        System.Math.Abs(Vector3.Dot(offset, rotation * new Vector3(0, 0, 1))) <= plane.ExtentZ / 2)
                    {
                        nearest = distance;
                        hitResult = new TrackableHit { Pose = new Pose(ray.GetPoint(distance), rotation), Flags = TrackableHitFlags.PlaneWithinPolygon, Trackable = plane };
                    }
                }
            }
            return hitResult.Trackable != null;
        }
    }
}
