/*
 * Persistent singleton holding car prefabs and two flags. The first instance survives scene loads,
 * and later duplicates destroy themselves.
 */
using UnityEngine;

public class CarsPrefabContainerBundle : MonoBehaviour 
{
	public static CarsPrefabContainerBundle instance;
	public bool lockedBuild;
	public bool deleteData;

	public GameObject[] allCars;

	void Awake()
	{
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this) 
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
}
