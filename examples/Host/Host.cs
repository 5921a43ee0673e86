// Does Unity's part for the app: builds the scenes as their scene files would hold them, delivers the
// native app's UnitySendMessage calls, the touches and the device's ARCore status read from standard
// input, runs the frames, and prints the scene after each. One frame a line:
//   OBJECT METHOD MESSAGE | touch X Y [X2 Y2] | move X Y X2 Y2 | move X Y touch X2 Y2 | status STATUS | an empty line
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleARCore;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main()
    {
        // The app starts in the menu, and InitialScripts, which Load builds there, receives the
        // menu's messages.
        Load("Menu");
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine("scene " + SceneManager.loadedScene);
            foreach (GameObject go in SceneManager.objects)
            {
                Renderer renderer = go.GetComponent<Renderer>();
                Console.WriteLine($"  {go.name} {(go.activeSelf ? "active" : "inactive")} at {go.transform.position} scale {go.transform.localScale}" +
                    (renderer == null ? "" : renderer.enabled ? " renderer on" : " renderer off"));
            }
        }
    }

    // One frame of input.
    public static void Step(string line)
    {
        string[] words = line.Split(' ');
        var touches = new List<Touch>();
        switch (words[0])
        {
            case "":
                break;
            case "touch":
            case "move":
                // Each finger takes the phase of the word before it: "move X Y touch X2 Y2" is a second finger landing.
                TouchPhase phase = TouchPhase.Began;
                for (int i = 0; i < words.Length; i++)
                {
                    if (words[i] == "touch" || words[i] == "move")
                    {
                        phase = words[i] == "touch" ? TouchPhase.Began : TouchPhase.Moved;
                    }
                    else
                    {
                        // Each finger is an X Y pair, and ++i uses up the Y, so the loop goes on
                        // at the next word.
                        touches.Add(new Touch { position = new Vector2(float.Parse(words[i]), float.Parse(words[++i])), phase = phase });
                    }
                }
                break;
            case "status":
                Session.Status = Enum.Parse<SessionStatus>(words[1]);
                break;
            default:
                // The message is every word after the method name, joined again with spaces, so
                // "NavigateSceneModel Animal cell" passes "Animal cell". A line for an object not
                // in the scene is dropped.
                GameObject.Find(words[0])?.SendMessage(words[1], string.Join(" ", words.Skip(2)));
                break;
        }
        // Set on every line, empty lines too, so a touch lasts only the frame it was read for.
        Input.touches = touches.ToArray();
        string scene = SceneManager.loadedScene;
        PlayerLoop.RunFrame();
        // LoadScene inside the frame only clears the objects and records the name, and the host
        // builds that scene here.
        if (SceneManager.loadedScene != scene)
        {
            Load(SceneManager.loadedScene);
        }
    }

    // Loads a scene: the menu, or AR_AnimalCell with a new ARCore session that sees one floor plane; other scenes are only recorded.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        if (scene == "Menu")
        {
            new GameObject("InitialScripts").AddComponent<InitialScripts>();
        }
        if (scene != "AR_AnimalCell")
        {
            return;
        }
        // Tagged MainCamera so that Camera.main, which Frame.Raycast uses, finds it. From (0, 1.5,
        // -1.5) looking at the origin, the screen centre (540, 960) meets the floor at (0, 0, 0).
        var camera = new GameObject("First Person Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1.5f, -1.5f);
        camera.transform.LookAt(Vector3.zero, Vector3.up);
        // The prefab and the two models are made outside the scene, as assets that only
        // Instantiate copies into it.
        var planePrefab = new GameObject("TrackedPlaneVisualizer", false) { tag = "plane" };
        planePrefab.AddComponent<Renderer>();
        planePrefab.AddComponent<ObjectPlaneVisualizer>();
        AnimalCell_SC animalCell = new GameObject("AnimalCell_SC").AddComponent<AnimalCell_SC>();
        animalCell.m_firstPersonCamera = camera.AddComponent<Camera>();
        animalCell.m_trackedPlanePrefab = planePrefab;
        animalCell.animalcell = new GameObject("animalcell", false);
        animalCell.animalcell_parts = new GameObject("animalcell_parts", false);
        Session.Status = SessionStatus.Tracking;
        // A new list, so its plane is not yet reported and the next New query gives it. It is 2 by
        // 2 about the origin, so it spans -1 to 1 in x and z.
        Session.Planes = new List<TrackedPlane> { new TrackedPlane { CenterPose = new Pose(Vector3.zero, Quaternion.identity), ExtentX = 2, ExtentZ = 2 } };
    }
}
