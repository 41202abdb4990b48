/*
 * Moves the object forward at speed units per second unless the current state hash on layer 0
 * matches a fixed value.
 */
using UnityEngine;
 
public class MoveForward : MonoBehaviour
{
	public float speed;

	private Animator anim;
	private static int walkState = Animator.StringToHash("Base.walk");

	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	void Update ()
	{
		if (anim.GetCurrentAnimatorStateInfo(0).nameHash != 533282942)
		{
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}
	}
	
}
