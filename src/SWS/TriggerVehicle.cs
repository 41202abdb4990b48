using UnityEngine;

namespace SWS
{
	/// <summary>
	/// Triggers an AI vehicle movement.
	/// </summary>
	public class TriggerVehicle : MonoBehaviour
	{
		public minimalMove aicar;		// the vehicle AI

		void OnTriggerEnter(Collider col)
		{
			if(col.gameObject.tag == "Car")
			{
				aicar.StartMove();
				this.gameObject.SetActive (false);
			}
		}

	}
}
