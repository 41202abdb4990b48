/*
 * Shows an intro panel only on the first visit. Start checks a per-vehicle PlayerPrefs key and
 * destroys this object if the key exists; otherwise it sets the key so later visits skip the
 * intro. Only the first true flag is checked, in the order firetruck, ambulance, police, swat.
 */
using UnityEngine;

public class CharacterIntro : MonoBehaviour {
	
	public bool isFiretruckIntro;
	public bool isAmbulanceIntro;
	public bool isPoliceIntro;
    public bool isSwatIntro;

	InGameHUD ingameHUD;
	
	// Use this for initialization
	void Start () 
	{
		// Sets time to normal speed so the intro runs even if an earlier screen left the game
		// paused.
		Time.timeScale = 1;

		if (isFiretruckIntro)
		{
			if (PlayerPrefs.HasKey("firetruckIntroSeen"))
			{
				CloseIntro();
			}
			else 
			{
				PlayerPrefs.SetInt("firetruckIntroSeen",1);
			}
		}
		else if (isAmbulanceIntro)
		{
			if (PlayerPrefs.HasKey("ambulanceIntroSeen"))
			{
				CloseIntro();
			}
			else 
			{
				PlayerPrefs.SetInt("ambulanceIntroSeen",1);

			}
		}
		else if (isPoliceIntro)
		{
			if (PlayerPrefs.HasKey("policeIntroSeen"))
			{
				CloseIntro();
			}
			else 
			{
				PlayerPrefs.SetInt("policeIntroSeen",1);
				
			}
		}
        else if (isSwatIntro)
        {
            if (PlayerPrefs.HasKey("swatIntroSeen"))
            {
                CloseIntro();
            }
            else
            {
                PlayerPrefs.SetInt("swatIntroSeen", 1);
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void CloseIntro()
	{
		Destroy(this.gameObject);
	}
}
