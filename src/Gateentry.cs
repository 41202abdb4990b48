/*
 * Plays a gate's starting clip based on atStartOpen and isRight, and toggleGate plays the opposite
 * state.
 */
using UnityEngine;

public class Gateentry : MonoBehaviour {

	Animator gateanim;

	public bool atStartOpen;
	public bool isRight;

	void Start ()
	{	
		this.gateanim = this.gameObject.GetComponent<Animator>();

		if (atStartOpen)
		{
			if (isRight)
			{
				gateanim.Play("openright");
			} else {
				gateanim.Play("openleft");
			}
		} else {
			if (isRight)
			{
				gateanim.Play("close");
			}
			else
			{
				gateanim.Play("closeleft");
			}
		}
	}

	/// <summary>
	/// The clip is chosen from atStartOpen, which this class never changes, so every call plays the
	/// same clip; a right gate that starts open plays close each time.
	/// </summary>
	public void toggleGate()
	{
		if (atStartOpen)
		{
			if (isRight)
			{
				gateanim.Play("close");
			}
			else
			{
				gateanim.Play("closeleft");
			}
		}
		else
		{
			if (isRight)
			{
				gateanim.Play("openright");
			} 
			else 
			{
				gateanim.Play("openleft");
			}
		}
	}
}
