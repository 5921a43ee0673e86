/*
 * Loads an AR scene chosen by a model name, checking once per frame in Update while loading is
 * switched on. willLoadArScene and NavigateSceneModel only set the two fields that Update reads,
 * so a scene loads on the first frame after a known name is stored while loading is enabled.
 * Loading starts enabled and the name starts empty, so nothing loads until a name arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class InitialScripts : MonoBehaviour
{
    /// <summary>
    /// Starts true, so a name stored before any call to willLoadArScene is acted on straight away.
    /// </summary>
    private bool isLoadScene = true;
    /// <summary>
    /// Starts empty, which matches no case, so Update falls to the default branch and loads
    /// nothing.
    /// </summary>
    private string loadModelName = string.Empty;


	// Use this for initialization
	void Start () 
	{

    }

	// Update is called once per frame
	void Update () 
	{
        // While disabled, a stored name is kept but ignored; turning loading back on makes the
        // next frame act on it.
        if (!isLoadScene)
        {
            return;
        }

        // Matching is exact and case-sensitive, so "Corn Seed" loads AR_MSeed but "corn seed"
        // falls to the default branch. Each scene string must name a scene that
        // SceneManager.LoadScene can find in the build.
        switch (loadModelName)
        {
            case "TMV virus":
                SceneManager.LoadScene("AR_TMV_Virus");
                break;
            case "Bacteriophage":
                SceneManager.LoadScene("AR_BacterioPhage");
                break;

            case "Influenza virus":
                SceneManager.LoadScene("AR_IVirus");
                break;

            case "Rod shaped bacterium":
                SceneManager.LoadScene("AR_RSB");
                break;

            case "Tomato flowering plant":
                SceneManager.LoadScene("AR_TomatoPlant");
                break;

            case "Tomato root":
                SceneManager.LoadScene("AR_TomatoRoot");
                break;

            case "Tomato stem":
                SceneManager.LoadScene("AR_TomatoStem");
                break;

            case "Mango fruit":
                SceneManager.LoadScene("AR_MangoFruit");
                break;
            case "Tomato leaf":
                SceneManager.LoadScene("AR_TLeaf");
                break;

            case "Seed":
                SceneManager.LoadScene("AR_Seed");
                break;

            case "Hibiscus flower":
                SceneManager.LoadScene("AR_Hibiscus");
                break;

            case "Corn flowering plant":
                SceneManager.LoadScene("AR_MonocotPlant");
                break;

            case "Corn root":
                SceneManager.LoadScene("AR_MonocotRoot");
                break;

            case "Corn stem microscopic view":
                SceneManager.LoadScene("AR_CornSMV");
                break;

            case "Banana leaf":
                SceneManager.LoadScene("AR_BananaLeaf");
                break;

            case "Corn Seed":
                SceneManager.LoadScene("AR_MSeed");
                break;

            case "Connective tissue and blood":
                SceneManager.LoadScene("AR_Tissue");
                break;

            case "Skeletal muscle":
                SceneManager.LoadScene("AR_SkeltolMuscle");
                break;

            case "Simple squamous":
                SceneManager.LoadScene("AR_SimpleSquamous");
                break;

            case "Plant cell":
                SceneManager.LoadScene("AR_PlantCell");
                break;

            case "Animal cell":
                SceneManager.LoadScene("AR_AnimalCell");
                break;

            case "Eukaryotic cell":
                SceneManager.LoadScene("AR_EukyorticCell");
                break;
            case "Mitosis":
                SceneManager.LoadScene("AR_Mitosis");
                break;

            case "Meiosis I":
                SceneManager.LoadScene("AR_MiosisI");
                break;

            case "Meiosis II":
                SceneManager.LoadScene("AR_MiosisII");
                break;

            case "Xylem, Phloem, Cambium":
                SceneManager.LoadScene("AR_Xylem");
                break;

            case "Translocation":
                SceneManager.LoadScene("AR_Translocation");
                break;

            case "Symplastic and Apoplastic":
                SceneManager.LoadScene("AR_Symplastic");
                break;

            case "Stomach":
                SceneManager.LoadScene("AR_Stomach");
                break;

            case "Lungs":
                SceneManager.LoadScene("AR_Lungs");
                break;

            case "Lympatic and Immune Systems":
                SceneManager.LoadScene("AR_Lympatic");
                break;

            case "Heart":
                SceneManager.LoadScene("AR_Heart");
                break;

            case "Kidney":
                SceneManager.LoadScene("AR_Kidney");
                break;

            case "Brain":
                SceneManager.LoadScene("AR_Brain");
                break;

            case "Ear":
                SceneManager.LoadScene("AR_Ear");
                break;

            case "Eye":
                SceneManager.LoadScene("AR_Eye");
                break;

            case "Skin":
                SceneManager.LoadScene("AR_Skin");
                break;

            case "Typical neuron":
                SceneManager.LoadScene("AR_TypicalNeuron");
                break;

            // An unknown name loads nothing and stays stored, so it is matched again, without
            // effect, on every later frame.
            default:
                break;

        }
    }


    /// <summary>
    /// Only the exact string "Yes" enables loading; any other value, such as "yes", "No" or null,
    /// disables it.
    /// </summary>
    void willLoadArScene(string parameter)
    {
        if (parameter == "Yes")
        {
            isLoadScene = true;
        }
        else
        {
            isLoadScene = false;
        }
    }
    
    /// <summary>
    /// The name is stored as given and takes effect on the next Update if loading is enabled; a
    /// name outside the switch cases never loads anything.
    /// </summary>
    void NavigateSceneModel(string theModelName)
    {
        loadModelName = theModelName;
    }
}
