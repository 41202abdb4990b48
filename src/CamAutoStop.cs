/*
 * Stops the object's Animator by playing its Empty state five seconds after start, and again five
 * seconds after StartIenumeratoe is called.
 */
using UnityEngine;
using System.Collections;

public class CamAutoStop : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Invoke("Stop", 5);
    }

    void Stop()
    {
        CancelInvoke("Stop");
if(GetComponent<Animator>() !=null)
{GetComponent<Animator>().Play("Empty");
	}
		
    }

    public void StartIenumeratoe()
    {
        StartCoroutine("stopenim");

    }

    IEnumerator stopenim()
    {
        yield return new WaitForSeconds(5);
        GetComponent<Animator>().Play("Empty");
    }
}
