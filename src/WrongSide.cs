/*
 * Warns once when a car enters this trigger with a rotation quaternion y component of zero or
 * more, which is treated as the wrong side. causeDamage applies a life loss unless ComboPurchased
 * is set.
 */
using UnityEngine;

public class WrongSide : MonoBehaviour 
{
	public string msg;
	bool isMsgShowed;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Car" && !isMsgShowed)
		{	
			Debug.Log("local angle of the vehicle"+ col.transform.rotation.y);
			// This reads the quaternion's y component, not an angle; for example, a yaw of 90
			// degrees gives about 0.71.
			if(col.transform.rotation.y < 0)
			{
				Debug.Log("right side");
			}
			else
			{
				Debug.Log("wrong side");
				isMsgShowed = true;

				GameManager.gameManager.notificationTime=2;	
				UIManager.ui.ShowNotificationPanel (msg,false);
				
				UIManager.ui.instructorFace.sprite=UIManager.ui.angryFace;
			}
		}
	}

	void causeDamage()
	{
		if(GameConstants.ComboPurchased)
		{
			return;
		}

		CustomPlayerController.ApplyDamage();
		UIManager.ui.UpdateDamage();

		if(GameManager.gameManager.currentDamage <=0 && !GameConstants.isReviveOn)
		{		
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
		}
	}
}
