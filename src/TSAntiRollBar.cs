/*
 * Each physics step gives the two wheels equal and opposite forces, scaled from their compression
 * difference by coefficient.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour
{
	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	public float  coefficient = 6000f;

	private void FixedUpdate ()
	{
		float force = (wheel1.compression - wheel2.compression) * coefficient;

		wheel1.AntiRollBarForce		=  force;
		wheel2.AntiRollBarForce		=  -force;
	}
}
