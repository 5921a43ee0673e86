using GoogleARCore;
using UnityEngine;

/// <summary>
/// Shows a tracked plane: keeps its object at the plane's centre pose, sized to the plane's extents.
/// </summary>
public class ObjectPlaneVisualizer : MonoBehaviour
{
    private TrackedPlane m_TrackedPlane;

    /// <summary>
    /// Must be called before the first Update, which reads the plane. Calling Update here places
    /// the object at once rather than a frame later.
    /// </summary>
    public void Initialize(TrackedPlane plane)
    {
        m_TrackedPlane = plane;
        Update();
    }

    void Update()
    {
        // The plane stops tracking when it is merged into another.
        if (m_TrackedPlane.TrackingState == TrackingState.Stopped)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = m_TrackedPlane.CenterPose.position;
        transform.rotation = m_TrackedPlane.CenterPose.rotation;
        transform.localScale = new Vector3(m_TrackedPlane.ExtentX, 1, m_TrackedPlane.ExtentZ);
    }
}
