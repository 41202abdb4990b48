/*
 * Moves this object over the player's car each frame after movement has run, copying x and z but
 * keeping its own height. Compass mode also copies the car's rotation.
 */
using UnityEngine;

public class CamFollw : MonoBehaviour {

	Transform _target;
    public bool isCompass;

	// Use this for initialization
	void Start () 
    {
        _target = GameManager.gameManager.myCar.transform;

    }

	void LateUpdate () 
    {
        if (!isCompass)
        {
            transform.position = new Vector3(_target.position.x, transform.position.y, _target.position.z);
        }
        else
        {
            transform.position = new Vector3(_target.position.x, transform.position.y, _target.position.z);
           transform.rotation = _target.rotation;

        }
	}
}
