/*
 * Keeps one persistent manager that holds per-level vehicle and timing tables and loads each level
 * as a base environment scene plus a level scene added on top. Level scenes are named from the
 * game mode and level number: Level_1_, Level_2_ and Level_3_ for normal, challenge and
 * special-ops modes. StartNextLevel instead adds a level by build index. Most paths pick one of
 * two environment variants at random, and callers reach the manager through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelDataManager : MonoBehaviour
{
    #region Interactivity/Static variables

    public static LevelDataManager instance = null;

    [HideInInspector]
    public int[] levelBGScene;

    /// <summary>
    /// Level numbers after which StartNextLevel returns to scene 0 instead of loading the next
    /// level; this array must be assigned before that call, because its Length is read.
    /// </summary>
    [HideInInspector]
    public int[] levelsToRedirectToChapterSelect;
    [HideInInspector]
    public RALVENIXGameConstants.AllVehicleTypes[] trainingLevelsVehicles;
    [HideInInspector]
    public RALVENIXGameConstants.AllVehicleTypes[] missionsLevelsVehicles;
    [HideInInspector]
    public RALVENIXGameConstants.AllVehicleTypes[] specialOpsLevelsVehicles;



    public static int currentLevelNumber;

    [HideInInspector]
    public static int[] specialOpsTimes1Star;

    [HideInInspector]
    public static int[] specilaOpsTimes2Star;

    [HideInInspector]
    public static int[] specialOpsTimes3Star;

    #endregion

    /// <summary>
    /// The first manager survives scene loads and becomes instance; any later copy, for example one
    /// from reloading its scene, destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        // The tables are filled in Start, so another object reading them in its Awake, before this
        // Start runs, finds them null.
        specialOpsTimes1Star = new int[]
        {
            60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60
        };
        specialOpsTimes1Star = new int[]
        {
            60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60
        };
        // One entry per level index, 20 in all. Training and missions give five levels to each
        // vehicle type in the order fire truck, ambulance, police car, SWAT.
        trainingLevelsVehicles = new RALVENIXGameConstants.AllVehicleTypes[]
        {
            RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK,
            RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK,
            RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE,
            RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR,
            RALVENIXGameConstants.AllVehicleTypes.SWAT,RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT,
            
        }; 
        missionsLevelsVehicles = new RALVENIXGameConstants.AllVehicleTypes[]
        {
            RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK,
            RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK,
            RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE,
            RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR,
            RALVENIXGameConstants.AllVehicleTypes.SWAT,RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT,

        };

        // Special ops mixes vehicle types from level to level instead of grouping them.
        specialOpsLevelsVehicles = new RALVENIXGameConstants.AllVehicleTypes[]
        {
            RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR,
            RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR,
            RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR, 
            RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.AMBULANCE, RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK, RALVENIXGameConstants.AllVehicleTypes.SWAT, RALVENIXGameConstants.AllVehicleTypes.SWAT 
        };
    }



   

    //Restart the current level

    public void RestartLevel(int levelNum)
    {
        // Integer Random.Range excludes the max, so this yields 0 or 1 and picks either
        // environment variant with equal chance.
        int randomScenario = Random.Range(0, 2);


        // Challenge and special ops use the road-sign environments; any other mode value uses the
        // training ground.
        if ((RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE) || (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS))
        {
            if (randomScenario == 0)
            {
                SceneManager.LoadScene("roadsigns_dusk");
            }
            else
            {
                SceneManager.LoadScene("roadsigns");
            }
        }
        else
        {
            if (randomScenario == 0)
            {
                SceneManager.LoadScene("Training_Ground_Day");
            }
            else
            {
                SceneManager.LoadScene("Training_Ground_Evening");
            }
        }
        // The base scene is requested first in Single mode, which replaces the loaded scenes, and
        // then the level is added; reversing the order would unload the level. Example: challenge
        // mode with levelNum 4 adds Level_2_4. A mode other than these three adds no level.
        if (RALVENIXGameConstants.gameModePF == GameModePF.NORMAL)
        {
            SceneManager.LoadScene("Level_1_" + levelNum, LoadSceneMode.Additive);
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            SceneManager.LoadScene("Level_2_" + levelNum, LoadSceneMode.Additive);
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            SceneManager.LoadScene("Level_3_" + levelNum, LoadSceneMode.Additive);
        }
    }

    /// <summary>
    /// Uses the same two-scene pattern for free drive: a random road-sign environment, then
    /// Level_free added on top.
    /// </summary>
    public void RestartFreeDrive()
    {
        int randomScenario = Random.Range(0, 2);
        if (randomScenario == 0)
        {
            SceneManager.LoadScene("roadsigns");
        }
        else
        {
            SceneManager.LoadScene("roadsigns_dusk");
        }
        SceneManager.LoadScene("Level_free", LoadSceneMode.Additive);
    }

    /// <summary>
    /// Loads the same scenes as RestartLevel but with the default environment variant, after a 0.1
    /// s wait during which the additively loaded Loading scene stays loaded.
    /// </summary>
    IEnumerator StartSceneCo(string levelno)
    {
        int tempRandomLevel = Random.Range(0, 1);

        yield return new WaitForSeconds(0.1f);

        if ((RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE) || (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS))
        {
            SceneManager.LoadScene("roadsigns");
        }
        else
        {
            SceneManager.LoadScene("Training_Ground_Day");
        }

        
        if (RALVENIXGameConstants.gameModePF == GameModePF.NORMAL)
        {
            SceneManager.LoadScene("Level_1_" + levelno, LoadSceneMode.Additive);
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            SceneManager.LoadScene("Level_2_" + levelno, LoadSceneMode.Additive);
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            SceneManager.LoadScene("Level_3_" + levelno, LoadSceneMode.Additive);
        }
    }

    /// <summary>
    /// The Loading scene is added over the current one, and StartSceneCo's Single-mode load later
    /// replaces it. The coroutine is started by name, so it receives the level number as a string.
    /// </summary>
    public void LoadNextLevel(int levelNum)
    {
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        StartCoroutine("StartSceneCo", levelNum.ToString());
    }

    /// <summary>
    /// Scans the redirect list linearly. A match sends the player to mode select in build index 0;
    /// otherwise the next level is loaded over a random road-sign environment.
    /// </summary>
    public void StartNextLevel(int level)
    {
        bool redirect = false;

        for (int i = 0; i < levelsToRedirectToChapterSelect.Length; i++)
        {
            if (level == levelsToRedirectToChapterSelect[i])
            {
                redirect = true;
            }
        }

        if (redirect)
        {
            GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
            SceneManager.LoadScene(0);
        }
        else
        {
            int randomScenario = Random.Range(0, 2);
            if (randomScenario == 0)
            {
                StartCoroutine(StartLevelDelayed(level, "roadsigns"));
            }
            else
            {
                StartCoroutine(StartLevelDelayed(level, "roadsigns_dusk"));
            }
        }
    }

    /// <summary>
    /// Here level is a build index, not part of a scene name. After a 0.01 s wait the environment
    /// is loaded by name, and the level is then added on top.
    /// </summary>
    IEnumerator StartLevelDelayed(int level,string scenario)
    {
        yield return new WaitForSeconds(0.01f);
        Application.LoadLevel(scenario);
        Application.LoadLevelAdditive(level);
    }
}
