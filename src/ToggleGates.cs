/*
 * Toggles every listed gate when a Car-tagged collider enters this trigger.
 */
using UnityEngine;

public class ToggleGates : MonoBehaviour
{

	public Gateentry[] gates; 

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Car")
		{
			foreach (Gateentry gate in gates)
			{
				gate.toggleGate();
			}
		}
	}


}
