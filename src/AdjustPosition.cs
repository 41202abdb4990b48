/*
 * Lifts the object once, at start, by posy along world Y; X and Z stay unchanged.
 */
using UnityEngine;

public class AdjustPosition : MonoBehaviour
{
    public float posy = 0.15f;
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + posy, transform.position.z);
    }
}
