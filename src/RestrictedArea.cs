/*
 * Reacts when the car reaches a restricted area. A physical collision shows a fixed notice. The
 * trigger either shows msg once and hides relatedObj, or, when signalDodge is set, costs a life
 * and sets game over once damage runs out without revive.
 */
using UnityEngine;

public class RestrictedArea : MonoBehaviour 
{
	public string msg;
	public GameObject[] relatedObj;
	public bool msgDisplayed;

	public bool signalDodge=false;

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == "Car")
		{
			UIManager.ui.ShowNotificationPanel("That Area Is Restricted.Sorry", false);
			UIManager.ui.instructorFace.sprite = UIManager.ui.happyFace;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(!signalDodge)
		{
			// msgDisplayed makes the message and the hiding happen only on the first car entry.
			if (col.tag == "Car" && !msgDisplayed)
			{	
				msgDisplayed = true;

				for(int i=0;i<relatedObj.Length;i++)
				{
					relatedObj[i].SetActive(false);
				}
				GameManager.gameManager.notificationTime = 5;
				
				UIManager.ui.ShowNotificationPanel(msg,false);
				UIManager.ui.instructorFace.sprite=UIManager.ui.angryFace;
			}
		}
		else
		{
			if(col.tag=="Car")
			{
				// Players who own ComboPurchased take no penalty here.
				if(GameConstants.ComboPurchased)
				{
					return;
				}

				CustomPlayerController.ApplyDamage();
				GameConstants.signaldemage++;
				GameManager.gameManager.notificationTime=1;

				UIManager.ui.ShowNotificationPanel("Breaking the signal will cost you a life!",false);

				UIManager.ui.instructorFace.sprite=UIManager.ui.angryFace;
				UIManager.ui.UpdateDamage();
				
				if(GameManager.gameManager.currentDamage <=0 && !GameConstants.isReviveOn)
				{		
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
				}
			}
		}
	}
}
