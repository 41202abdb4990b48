/*
 * Drives an animated character from traffic AI output and turns contact with objects tagged "Car"
 * into player damage. The AI calls back into this component for steering and throttle, Update
 * passes them to the locomotion helper, and the collision and trigger handlers pin the body and
 * toggle the parent's movement script.
 */
using UnityEngine;
using SWS;

public class PedestrianController : MonoBehaviour
{
	protected Animator animator;
	private float speed = 0.0f;
	public float direction = 0.0f;
	private Locomotion locomotion;

	private Rigidbody body;

	public bool isPedestrian = false;
	private minimalMove parentMove;

	public bool instantGameOver = false;
	private Vector3 lastPos;
	private Rigidbody parentRigid;

	private void Start()
	{
		body = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);

		TSTrafficAI tsAi = GetComponent<TSTrafficAI>();

		// The AI pushes steering, brake and throttle through these delegates; without this wiring
		// speed stays at zero.
		tsAi.OnUpdateAI = OnAIUpdate;
		tsAi.UpdateCarSpeed = UpdateSpeed;

		// Requires a parent transform; parentMove may still come back null and is checked before
		// use.
		parentRigid = transform.parent.GetComponent<Rigidbody>();
		parentMove = transform.parent.GetComponent<minimalMove>();
	}

	void UpdateSpeed(out float carSpeed)
	{
		carSpeed = body.velocity.z;
	}

	void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
	{
		// Net drive kept in 0..1: throttle 0.8 with brake 0.3 gives 0.5, and any brake above
		// throttle gives 0.
		speed = Mathf.Clamp01(throttle - brake);
		direction = steering;
	}

	private void Update()
	{
		if (animator)
		{
			// Replaces any other constraint, including FreezeAll or None set by the collision
			// handlers, on the next frame; mass is left as those handlers set it.
			if (body.constraints != RigidbodyConstraints.FreezeRotation)
			{
				body.constraints = RigidbodyConstraints.FreezeRotation;
			}

			locomotion.Do(speed, 45.0f * direction);
		}

		lastPos = transform.position;
	}

	private void OnCollisionExit(Collision col)
	{
		if (col.gameObject.tag == "Car")
		{
			body.constraints = RigidbodyConstraints.None;
			body.mass = 1;

			if (parentMove != null)
			{
				parentMove.enabled = true;
			}
		} 
	}

	private void OnCollisionEnter(Collision col)
	{
        if (col.gameObject.tag == "Car")
        {
            body.constraints = RigidbodyConstraints.FreezeAll;
            // The large mass keeps the car from shoving the pedestrian; the exit handler restores
            // mass 1.
            body.mass = 100000;

            if (GameConstants.ComboPurchased) return;

            if (GameManager.gameManager == null) return;

            GameManager.gameManager.ignoredRule = true;

            CustomPlayerController.ApplyDamage();
            GameConstants.signaldemage++;
            GameManager.gameManager.notificationTime = 5;

            // Zero damage makes the check below end the game unless revive is on.
            if (instantGameOver)
                GameManager.gameManager.currentDamage = 0;

            UIManager.ui.UpdateDamage();

            if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
            {
                GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
                print("death from here");
            }
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            body.constraints = RigidbodyConstraints.FreezeAll;
            body.mass = 100000;

            if (parentMove != null) parentMove.enabled = false;
        }
    }
}
