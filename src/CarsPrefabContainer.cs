/*
 * Keeps one car-prefab holder alive across scene loads. Any later copy destroys itself in Awake.
 */
using UnityEngine;

public class CarsPrefabContainer : MonoBehaviour 
{
	public static CarsPrefabContainer instance;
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

}
