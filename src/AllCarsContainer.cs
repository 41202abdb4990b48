/*
 * Singleton that lines every selectable car up on the first car's position and rotation during
 * Awake. Each car is raised by its per-index height offset so all of them sit at one display
 * point.
 */
using UnityEngine;

public class AllCarsContainer : MonoBehaviour {

    public static AllCarsContainer instance;

    public GameObject[] allCars;

    //belirli bir arabanın  pozisyonunda O noktasıindayken offset ini belirlemek lazım.
    //burda da araçlar ınspectorden seçiliyor çıkması için. Araba seçmek için kullandık.
    [HideInInspector]
    public float[] positionOffsets;

    void Awake()
    {
        instance = this;
        transform.localScale = Vector3.one;
        // There is one entry per car, in order, so there can be at most eleven cars; for example,
        // car 2 sits 0.13 above car 0.
        positionOffsets = new float[] { 0, 0, 0.13f, 0.11f, 0, 0, 0, 0, 0.13f, 0, 0 };

        for (int i = 0; i < allCars.Length; i++)
        {
            allCars[i].transform.position = new Vector3(allCars[0].transform.position.x,allCars[0].transform.position.y + positionOffsets[i], allCars[0].transform.position.z);
            allCars[i].transform.localEulerAngles = allCars[0].transform.localEulerAngles;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
