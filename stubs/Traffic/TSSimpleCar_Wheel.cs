// Stand-in for a wheel of the TS traffic kit's simple car (TSSimpleCar_Wheel): its suspension
// compression and the force an anti-roll bar (TSAntiRollBar) puts on it. No physics is computed, so
// nothing here changes compression; a host may set it.
using UnityEngine;

public class TSSimpleCar_Wheel : MonoBehaviour
{
	public float compression;
	public float AntiRollBarForce;
}
