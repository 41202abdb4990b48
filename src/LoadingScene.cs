/*
 * Keeps the loading object alive across the next scene load and removes it three seconds after
 * that load; in normal mode it first starts the car camera and resets the time scale.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        print("Loading added ");
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnLevelWasLoaded(int level)
    {
        Invoke("Destruct", 3.0f);
    }

    public void Destruct()
    {
        if (RALVENIXGameConstants.gameModePF == GameModePF.NORMAL)
        {
            if (Camera.main.GetComponent<CarCameras>() != null) { Camera.main.GetComponent<CarCameras>().StartCam(); }
            Time.timeScale = 1;
        }
        Destroy(gameObject);
    }
}
