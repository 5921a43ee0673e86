using System.Collections.Generic;
using GoogleARCore;
using UnityEngine;
using UnityEngine.UI;

#if UNITY_EDITOR
// Set up touch input propagation while using Instant Preview in the editor.
using TouchInput = GoogleARCore.InstantPreviewInput;
#else
using TouchInput = UnityEngine.Input;
#endif

public class AnimalCell_SC : MonoBehaviour
{
    /// <summary>
    /// The first-person camera being used to render the passthrough camera image (i.e. AR background).
    /// </summary>
    public Camera m_firstPersonCamera;

    /// <summary>
    /// A prefab used to visualize each newly tracked plane.
    /// </summary>
    public GameObject m_trackedPlanePrefab;

    private bool m_IsQuitting = false;
    private float initialFingersDistance;
    private Vector3 initialScale;

    //prefabs
    public GameObject animalcell;
    public GameObject animalcell_parts;
    Touch touch;
    Vector3 pos;
    bool zoomEnabled;


    List<TrackedPlane> m_NewPlanes = new List<TrackedPlane>();
    float scaleStep;

    GameObject arObjects;
    GameObject arObjectsParts;



    string showParts = "false";
    string sureDelete = string.Empty;
    string modelname = string.Empty;
    string planeEnabled = "false";

    void Start()
    {
       
    }

    void Update()
    {
        _QuitOnConnectionErrors();

        if (planeEnabled == "true")
        {
            Session.GetTrackables<TrackedPlane>(m_NewPlanes, TrackableQueryFilter.New);

            for (int i = 0; i < m_NewPlanes.Count; i++)
            {
                GameObject planeObject = UnityEngine.Object.Instantiate(m_trackedPlanePrefab, Vector3.zero, Quaternion.identity,
                    transform);
                planeObject.GetComponent<ObjectPlaneVisualizer>().Initialize(m_NewPlanes[i]);
            }

            if (Input.touchCount > 0)
            {
                touch = TouchInput.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    if (zoomEnabled)
                    {

                    }
                    else
                    {
                        TrackableHit hit;
                        TrackableHitFlags raycastFilter = TrackableHitFlags.PlaneWithinPolygon |
                        TrackableHitFlags.FeaturePointWithSurfaceNormal;

                        if (Frame.Raycast(touch.position.x, touch.position.y, raycastFilter, out hit))
                        {
                            var anchor = hit.Trackable.CreateAnchor(hit.Pose);

                            switch (modelname)
                            {
                                case "animalcell":
                                    if (arObjects != null || arObjectsParts != null)
                                    {
                                        UnityEngine.Object.Destroy(arObjects);
                                        UnityEngine.Object.Destroy(arObjectsParts);
                                    }
                                    arObjects = Instantiate(animalcell, hit.Pose.position, hit.Pose.rotation);
                                    arObjectsParts = Instantiate(animalcell_parts, hit.Pose.position, hit.Pose.rotation);
                                    break;
                                default:
                                    break;
                            }

                            // Make game object a child of the anchor.
                            if ((hit.Flags & TrackableHitFlags.PlaneWithinPolygon) != TrackableHitFlags.None)
                            {
                                Vector3 cameraPositionSameY = m_firstPersonCamera.transform.position;
                                cameraPositionSameY.y = hit.Pose.position.y;
                                arObjectsParts.transform.LookAt(cameraPositionSameY, arObjectsParts.transform.up);
                            }

                            arObjectsParts.transform.parent = anchor.transform;

                            if ((hit.Flags & TrackableHitFlags.PlaneWithinPolygon) != TrackableHitFlags.None)
                            {
                                Vector3 cameraPositionSameY = m_firstPersonCamera.transform.position;
                                cameraPositionSameY.y = hit.Pose.position.y;
                                arObjects.transform.LookAt(cameraPositionSameY, arObjects.transform.up);
                            }

                            arObjects.transform.parent = anchor.transform;

                            if (showParts == "true")
                            {
                                arObjects.SetActive(false);
                                arObjectsParts.SetActive(true);
                            }
                            else
                            {
                                arObjectsParts.SetActive(false);
                                arObjects.SetActive(true);
                            }
                        }
                    }
                }
            }
            if (Input.touchCount == 2 && zoomEnabled && arObjects != null)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began) // happens only on the first call
                {
                    initialFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    if (showParts == "true")
                    {
                        initialScale = arObjectsParts.transform.localScale;
                    }
                    else
                    {
                        initialScale = arObjects.transform.localScale;
                    }
                }
                else
                {
                    var currentFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    var scaleFactor = currentFingersDistance / initialFingersDistance;
                    if (showParts == "true")
                    {
                        arObjectsParts.transform.localScale = initialScale * scaleFactor;
                    }
                    else
                    {
                        arObjects.transform.localScale = initialScale * scaleFactor;
                    }
                }
            }

            if (showParts == "true" && arObjects != null)
            {
                arObjects.SetActive(false);
                arObjectsParts.SetActive(true);
            }
            else if (arObjects != null)
            {
                arObjectsParts.SetActive(false);
                arObjects.SetActive(true);
            }

            if (sureDelete == "Yes")
            {
                if (arObjects != null)
                {
                    UnityEngine.Object.Destroy(arObjects);
                }

                if (arObjectsParts != null)
                {
                    UnityEngine.Object.Destroy(arObjectsParts);
                }
                sureDelete = string.Empty;
            }

            if (scaleStep != 0 && arObjects != null)
            {
                arObjects.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
                arObjectsParts.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
            }
        }
        else
        {
            OnTogglePlanes(false);
            Plane plane = new Plane(Vector3.up, transform.position);

            if (Input.touchCount > 0)
            {
                touch = TouchInput.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    if (zoomEnabled)
                    {

                    }
                    else
                    {
                        Ray raycast = m_firstPersonCamera.ScreenPointToRay(Input.GetTouch(0).position);

                        float min = 0;
                        if(plane.Raycast(raycast, out min))
                        {
                            pos = raycast.GetPoint(min);
                        }

                        var pose = new Pose(pos, transform.rotation);
                        var anchor = Session.CreateAnchor(pose);

                        switch (modelname)
                        {
                            case "animalcell":
                                if (arObjects != null || arObjectsParts != null)
                                {
                                    UnityEngine.Object.Destroy(arObjects);
                                    UnityEngine.Object.Destroy(arObjectsParts);
                                }
                                arObjects = Instantiate(animalcell, pose.position, pose.rotation);
                                arObjectsParts = Instantiate(animalcell_parts, pose.position, pose.rotation);
                                break;
                            default:
                                break;
                        }

                        Vector3 cameraPositionSameY = m_firstPersonCamera.transform.position;
                        cameraPositionSameY.y = pose.position.y;
                        arObjects.transform.LookAt(cameraPositionSameY, arObjects.transform.up);

                        arObjects.transform.parent = anchor.transform;

                        arObjectsParts.transform.LookAt(cameraPositionSameY, arObjectsParts.transform.up);

                        arObjectsParts.transform.parent = anchor.transform;

                        if (showParts == "true")
                        {
                            arObjects.SetActive(false);
                            arObjectsParts.SetActive(true);
                        }
                        else
                        {
                            arObjectsParts.SetActive(false);
                            arObjects.SetActive(true);
                        }
                    }
                }
            }
            if (Input.touchCount == 2 && zoomEnabled && arObjects != null)
            {
                if (touch.phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began) // happens only on the first call
                {
                    initialFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    if (showParts == "true")
                    {
                        initialScale = arObjectsParts.transform.localScale;
                    }
                    else
                    {
                        initialScale = arObjects.transform.localScale;
                    }
                }
                else
                {
                    var currentFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    var scaleFactor = currentFingersDistance / initialFingersDistance;
                    if (showParts == "true")
                    {
                        arObjectsParts.transform.localScale = initialScale * scaleFactor;
                    }
                    else
                    {
                        arObjects.transform.localScale = initialScale * scaleFactor;
                    }
                }
            }

            if (showParts == "true" && arObjects != null)
            {
                arObjects.SetActive(false);
                arObjectsParts.SetActive(true);
            }
            else if (arObjects != null)
            {
                arObjectsParts.SetActive(false);
                arObjects.SetActive(true);
            }

            if (sureDelete == "Yes")
            {
                if (arObjects != null)
                {
                    UnityEngine.Object.Destroy(arObjects);
                }

                if (arObjectsParts != null)
                {
                    UnityEngine.Object.Destroy(arObjectsParts);
                }
                sureDelete = string.Empty;
            }

            if (scaleStep != 0 && arObjects != null)
            {
                arObjects.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
                arObjectsParts.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
            }
        }
    }

    /// <summary>
    /// Quit the application if there was a connection error for the ARCore session.
    /// </summary>
    private void _QuitOnConnectionErrors()
    {
        // Do nothing if the application is already quitting.
        if (m_IsQuitting)
        {
            return;
        }

        // Quit if ARCore was unable to connect and give Unity some time for the toast to appear.
        if (Session.Status == SessionStatus.ErrorPermissionNotGranted)
        {
            _ShowAndroidToastMessage("Camera permission is needed to run this application.");
            m_IsQuitting = true;
            Invoke("_DoQuit", 0.5f);
        }
        else if (Session.Status.IsError())
        {
            _ShowAndroidToastMessage("ARCore encountered a problem connecting.  Please start the app again.");
            m_IsQuitting = true;
            Invoke("_DoQuit", 0.5f);
        }
    }

    /// <summary>
    /// Actually quit the application.
    /// </summary>
    private void _DoQuit()
    {
        Application.Quit();
    }

    private static void _ShowAndroidToastMessage(string message)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        if (unityActivity != null)
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity,
                    message, 0);
                toastObject.Call("show");
            }));
        }
    }

    public void OnTogglePlanes(bool flag)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("plane");

        foreach(GameObject go in gos)
        {
            Renderer renderer = go.GetComponent<Renderer>();
            ObjectPlaneVisualizer visualizerCS = go.GetComponent<ObjectPlaneVisualizer>();

            renderer.enabled = flag;
            visualizerCS.enabled = flag;
        }
    }

    void ChangeModel(string getModelname)
    {
        modelname = getModelname;
    }

    void ShowParts(string show)
    {
        showParts = show;
    }

    void DeleteObject(string willDelete)
    {
        sureDelete = willDelete;
    }

    void ZoomObject(string zoomEnable)
    {
        if (zoomEnable.Equals("Yes"))
        {
            zoomEnabled = true;
        }
        else
        {
            zoomEnabled = false;
        }
    }

    void EnablePlane(string WillEnablePlane)
    {
        planeEnabled = WillEnablePlane;
    }

    void ChangeScale(string scale)
    {
        scaleStep = float.Parse(scale);
    }
}
