using UnityEngine;

public class ControlSFX : MonoBehaviour {
	void Awake()
	{
		UpdateVolume ();
		GetComponent<AudioSource> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void UpdateVolume()
	{
		GetComponent<AudioSource>().volume = RALVENIXGameConstants.sfx / 6f;
	}
}
