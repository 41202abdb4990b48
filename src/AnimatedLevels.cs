/*
 * Reveals a level menu one entry at a time. Each enable hides the child objects not named "Image",
 * and a coroutine shows them again every 0.06 seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimatedLevels : MonoBehaviour {
    /// <summary>
    /// The array is fixed at ten slots, so exactly ten such children are expected.
    /// </summary>
    GameObject[] levels = new GameObject[10];

	// Use this for initialization
	void Start () {
	
	}
	
    void OnEnable()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if(t.gameObject.name != "Image")
            {
                levels[i] = t.gameObject;
                t.gameObject.SetActive(false);
                i++;
            }
        }
        StartCoroutine("ActivateLevels");
    }

    IEnumerator ActivateLevels()
    {
        int i = 0;
        while(i < levels.Length)
        {
           yield return new WaitForSeconds(0.06f);
           levels[i].SetActive(true);
           i++;

        }
    }

	void Update () {
	
	}
}
