/*
 * Builds a scene with Host.Load, runs frames through Host.Step, and checks the static scene the
 * scripts leave: objects, transforms, flags and logged lines. Loading clears SceneManager.objects,
 * and loading AR_AnimalCell also resets Session.Status and Session.Planes to one 2 by 2 floor at
 * the origin, while Application.hasQuit survives loads. Positions are compared rounded to two
 * decimals.
 */
using System;
using System.IO;
using System.Linq;
using GoogleARCore;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine, the session and the scene are static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the scripts, run through the example's scenes and frames, one input line a frame.
public class JobTests
{
    static GameObject Find(string name) => SceneManager.objects.Find(go => go.name == name);
    /// <summary>
    /// Placed models are clones, since Host.Load makes the animalcell and animalcell_parts prefabs
    /// outside the scene; null means nothing has been placed.
    /// </summary>
    static GameObject Cell => Find("animalcell(Clone)");
    static GameObject Parts => Find("animalcell_parts(Clone)");
    /// <summary>
    /// Each placement appends an Anchor object, so Last gives the newest; it throws when nothing
    /// has been placed.
    /// </summary>
    static Transform LastAnchor => SceneManager.objects.Last(go => go.name == "Anchor").transform;

    static void Run(params string[] lines) => Array.ForEach(lines, Host.Step);

    static void AssertNear(float x, float y, float z, Vector3 actual) => Assert.Equal((x, y, z), (MathF.Round(actual.x, 2), MathF.Round(actual.y, 2), MathF.Round(actual.z, 2)));

    /// <summary>
    /// Captures Debug.Log output, such as the stub's logged Java calls and MonoBehaviour.Run's
    /// one-line exceptions; Console stays redirected afterwards.
    /// </summary>
    static string Logged(params string[] lines)
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Run(lines);
        return log.ToString();
    }

    /// <summary>
    /// The camera at (0, 1.5, -1.5) looks at the origin, so a tap at the screen centre places the
    /// cell at (0, 0, 0).
    /// </summary>
    static void PlaceCell()
    {
        Host.Load("AR_AnimalCell");
        Run("AnimalCell_SC ChangeModel animalcell", "touch 540 960");
    }

    [Fact]
    public void NavigateSceneModelLoadsTheModelsSceneWhileNotHeldBack()
    {
        Host.Load("Menu");
        Run("InitialScripts NavigateSceneModel Unknown model", "");
        Assert.Equal("Menu", SceneManager.loadedScene);
        Run("InitialScripts willLoadArScene No", "InitialScripts NavigateSceneModel Heart", "");
        Assert.Equal("Menu", SceneManager.loadedScene);
        // Yes alone lets the Heart scene, held back above, load.
        Run("InitialScripts willLoadArScene Yes");
        Assert.Equal("AR_Heart", SceneManager.loadedScene);
        Host.Load("Menu");
        Run("InitialScripts NavigateSceneModel Animal cell");
        Assert.NotNull(Find("AnimalCell_SC"));
    }

    [Fact]
    public void TapPlacesTheCellOnTheFloorFacingTheCamera()
    {
        Host.Load("AR_AnimalCell");
        Run("touch 540 960");
        Assert.Null(Cell);
        Run("AnimalCell_SC ChangeModel animalcell", "touch 540 960");
        AssertNear(0, 0, 0, Cell.transform.position);
        AssertNear(0, 0, -1, Cell.transform.rotation * new Vector3(0, 0, 1));
        Assert.Same(LastAnchor, Cell.transform.parent);
        Assert.Same(LastAnchor, Parts.transform.parent);
        Assert.True(Cell.activeSelf);
        Assert.False(Parts.activeSelf);
        Run("touch 700 1100");
        Assert.Single(SceneManager.objects, go => go.name == "animalcell(Clone)");
        // Traced: 160 and 140 pixels off centre, at about 0.0006 per pixel, give the ray direction
        // (0.096, -0.648, 0.767); it meets the floor after 2.32 lengths, at x 0.22 and z -1.5 +
        // 1.78 = 0.28.
        AssertNear(0.22f, 0, 0.28f, Cell.transform.position);
    }

    [Fact]
    public void TapOnATrackedPlanePlacesTheCellThereAndOffEveryPlaneNothing()
    {
        Host.Load("AR_AnimalCell");
        Run("AnimalCell_SC ChangeModel animalcell", "AnimalCell_SC EnablePlane true");
        Session.Planes.Add(new TrackedPlane { CenterPose = new Pose(new Vector3(5, 0, 5), Quaternion.identity), ExtentX = 1, ExtentZ = 1 });
        // This ray meets y = 0 near (0, 0, 3.9), outside the floor's half extent of 1 and the
        // added plane's x range of 4.5 to 5.5, so no cell appears.
        Run("touch 540 1900");
        Assert.Equal(2, SceneManager.objects.Count(go => go.name == "TrackedPlaneVisualizer(Clone)"));
        Assert.Null(Cell);
        Run("touch 600 1000", "", "");
        AssertNear(0.08f, 0, 0.07f, Cell.transform.position);
        Assert.Same(LastAnchor, Cell.transform.parent);
        AssertNear(1, 1, 1, Cell.transform.localScale);
    }

    [Fact]
    public void PlaneVisualizerFollowsItsPlaneAndGoesWhenItStopsTracking()
    {
        Host.Load("AR_AnimalCell");
        Run("AnimalCell_SC EnablePlane true");
        GameObject visualizer = Find("TrackedPlaneVisualizer(Clone)");
        TrackedPlane floor = Session.Planes[0];
        floor.CenterPose.position = new Vector3(1, 0, 2);
        floor.ExtentX = 3;
        Run("");
        AssertNear(1, 0, 2, visualizer.transform.position);
        // Scale is (ExtentX, 1, ExtentZ), with ExtentX now 3.
        AssertNear(3, 1, 2, visualizer.transform.localScale);
        floor.TrackingState = TrackingState.Stopped;
        Run("");
        Assert.DoesNotContain(visualizer, SceneManager.objects);
    }

    [Fact]
    public void ShowPartsSwapsTheWholeModelForItsParts()
    {
        PlaceCell();
        Run("AnimalCell_SC ShowParts true");
        Assert.False(Cell.activeSelf);
        Assert.True(Parts.activeSelf);
        Run("AnimalCell_SC ShowParts false");
        Assert.True(Cell.activeSelf);
        Assert.False(Parts.activeSelf);
    }

    [Fact]
    public void PinchScalesTheShownModelAndATapNoLongerPlaces()
    {
        PlaceCell();
        // While zooming, the tap leaves the cell at the origin, and fingers going from 200 to 400
        // pixels apart double the shown cell's scale; the hidden parts keep 1.
        Run("AnimalCell_SC ZoomObject Yes", "touch 700 1100", "touch 400 960 600 960", "move 300 960 700 960");
        AssertNear(0, 0, 0, Cell.transform.position);
        AssertNear(2, 2, 2, Cell.transform.localScale);
        AssertNear(1, 1, 1, Parts.transform.localScale);
        Run("AnimalCell_SC ZoomObject No", "move 300 960 900 960");
        AssertNear(2, 2, 2, Cell.transform.localScale);
        // The second finger lands while the first moves, then going from 300 to 600 pixels apart
        // doubles 2 to 4; with plane detection on, 200 to 400 gives 8.
        Run("AnimalCell_SC ZoomObject Yes", "touch 400 960", "move 400 960 touch 700 960", "move 400 960 1000 960");
        AssertNear(4, 4, 4, Cell.transform.localScale);
        Run("AnimalCell_SC EnablePlane true", "touch 400 960", "move 400 960 touch 600 960", "move 400 960 800 960");
        AssertNear(8, 8, 8, Cell.transform.localScale);
    }

    [Fact]
    public void ChangeScaleGrowsBothModelsEachFrameUntilZero()
    {
        PlaceCell();
        // One frame at 0.5 brings both models to 2; at 0 the next frame leaves them there.
        Run("AnimalCell_SC ChangeScale 0.5", "");
        AssertNear(2, 2, 2, Cell.transform.localScale);
        AssertNear(2, 2, 2, Parts.transform.localScale);
        Run("AnimalCell_SC ChangeScale 0", "");
        AssertNear(2, 2, 2, Cell.transform.localScale);
    }

    [Fact]
    public void DeleteObjectDestroysBothModels()
    {
        Host.Load("AR_AnimalCell");
        // Nothing is placed yet; MonoBehaviour.Run logs a thrown exception by its type name, so
        // that word in the log means a script threw.
        string log = Logged("AnimalCell_SC ShowParts true", "AnimalCell_SC ZoomObject Yes", "AnimalCell_SC ChangeScale 0.5",
            "touch 400 960 600 960", "AnimalCell_SC EnablePlane true", "touch 400 960 600 960", "AnimalCell_SC DeleteObject Yes",
            "AnimalCell_SC EnablePlane false", "AnimalCell_SC ZoomObject No", "AnimalCell_SC ChangeModel animalcell", "touch 540 960");
        Assert.DoesNotContain("Exception", log);
        Assert.NotNull(Cell);
        PlaceCell();
        Run("AnimalCell_SC DeleteObject Yes");
        Assert.Null(Cell);
        Assert.Null(Parts);
    }

    [Fact]
    public void PlanesAreHiddenWhilePlaneDetectionIsOff()
    {
        Host.Load("AR_AnimalCell");
        Run("AnimalCell_SC EnablePlane true", "AnimalCell_SC EnablePlane false");
        GameObject plane = Find("TrackedPlaneVisualizer(Clone)");
        Assert.False(plane.GetComponent<Renderer>().enabled);
        Assert.False(plane.GetComponent<ObjectPlaneVisualizer>().enabled);
        // Called directly, so the flags change without a frame.
        Find("AnimalCell_SC").GetComponent<AnimalCell_SC>().OnTogglePlanes(true);
        Assert.True(plane.GetComponent<Renderer>().enabled);
        Assert.True(plane.GetComponent<ObjectPlaneVisualizer>().enabled);
    }

    [Theory]
    [InlineData("ErrorPermissionNotGranted", "Camera permission is needed to run this application.")]
    [InlineData("FatalError", "ARCore encountered a problem connecting.  Please start the app again.")]
    public void ConnectionErrorShowsAToastAndQuits(string status, string toast)
    {
        Host.Load("AR_AnimalCell");
        Application.hasQuit = false;
        Run("");
        Assert.False(Application.hasQuit);
        string log = Logged("status " + status);
        // The logged line joins the Java object's name, the member and the arguments, the first
        // being the activity object that GetStatic named.
        Assert.Contains("android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity, " + toast, log);
        Assert.True(Application.hasQuit);
    }
}
