using UnityEngine;

public class ControlMusic : MonoBehaviour 
{
	void Awake()
	{
		UpdateVolume ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void UpdateVolume()
	{
		GetComponent<AudioSource>().volume = RALVENIXGameConstants.music / 6f;
	}
}
