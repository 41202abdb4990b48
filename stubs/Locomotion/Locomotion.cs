// Stand-in for the locomotion helper of an animated-character kit (Locomotion), written from how src/
// calls it: Do hands a walk speed and turn direction to the Animator's "Speed" and "Direction" floats.
using UnityEngine;

public class Locomotion
{
	Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
