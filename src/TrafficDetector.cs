/*
 * Detects a car that runs a red signal. A detector with detect set marks the TrafficDetector on
 * its detector object, or on that object's parents, as red when the car passes. A plain detector
 * that is red then takes one point of damage, counts a broken signal and notifies the player. It
 * sets game over when damage reaches zero and revive is off. OnEnable clears the red flag each
 * time the object is enabled.
 */
using UnityEngine;

public class TrafficDetector : MonoBehaviour {

	public string InstructorMsg;

	private bool causedDamage=false;
	[HideInInspector]
	public bool right,left;

	string msg;

	public bool isRed = false;
	public bool detect;

	public GameObject detector;

	string reason = "Don't break the traffic signal!";
	
	void Start () 
	{
		causedDamage=false;

		// The warning wording depends on which companion is selected.
		if(GameManager.gameManager.CompanionSelect.justin)
		{
			msg = "Breaking the signal will cost you a life!";
			
		}
		else
		{
			msg = "Oh no! You lose a life for breaking the signal!";
		}
	}
	
	void OnEnable()
	{
		isRed = false;
	}
	
	void OnTriggerEnter(Collider col)
	{

		if (col.tag == "Car")
		{
			Vector3 fwd = col.gameObject.transform.position - gameObject.transform.position;
			fwd = fwd.normalized;

			if(this.detect)
			{
				this.detector.GetComponentInParent<TrafficDetector>().isRed=true;
			}
			if(isRed)
			{	
				// Detector triggers never deduct damage, and ComboPurchased skips the penalty.
				if(!detect && !GameConstants.ComboPurchased)
				{
					CustomPlayerController cc = GameManager.gameManager.myCar.GetComponent<CustomPlayerController>();
					GameManager.gameManager.currentDamage--;					
					if(GameManager.gameManager.thisLevelNumber==8 && RALVENIXGameConstants.gameModePF==GameModePF.NORMAL)
					{
						UIManager.ui.ShowCustomNotification("You lose health when you break a signal!");
					}

					Profile.SignalsBroken++;

					print("duducted from traffic collider " + col.gameObject.name + " this name " + this.gameObject.name);

					// Resets a stored coin balance that is zero or below back to zero.
					if(Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE,0) <= 0)
					{
						Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,0);
					}
					GameConstants.signaldemage++;
					GameManager.gameManager.notificationTime=1;
					
					UIManager.ui.ShowNotificationPanel(msg,false);

					UIManager.ui.instructorFace.sprite = UIManager.ui.angryFace;
					
					causedDamage=true;
					UIManager.ui.UpdateDamage();
					
					if(GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
					{			
						GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					}
				}

			}
		}
	}
}
