/*
 * Menu button handlers for choosing a game mode. Each handler first loads the Loading scene
 * additively, then starts a full load of that mode's scene.
 */
using UnityEngine;

public class Chapters : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Parking()
	{
		Application.LoadLevelAdditive("Loading");
		Application.LoadLevel("Parking Levels");
	}

	public void Racing()
	{
		Application.LoadLevelAdditive("Loading");
		Application.LoadLevel("Racing Levels");
	}

	public void TimeTrial()
	{
		Application.LoadLevelAdditive("Loading");
		Application.LoadLevel("Time Trial");
	}

	public void Settings()
	{
	
	}
}
