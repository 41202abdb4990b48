/*
 * Orbit camera that circles the tagged car while the left mouse button is held. It then pulls
 * itself in front of any collider between the car and the camera. Until a car exists, it only
 * searches for one each frame.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
	public Camera mainCamera;

	public float distance = 5f;

	public float xSpeed = 120f;

	public float ySpeed = 120f;

	public float distanceMin = 0.5f;

	public float distanceMax = 15f;

	public Transform player;

	private float x;

	private float y;

	private bool click;

	private float curDist;

	private void Start()
	{
		Vector3 angles = transform.eulerAngles;
		this.x = angles.y;
		this.y = angles.x;
		this.mainCamera = Camera.main;
	}

	private void LateUpdate()
	{
		if (this.player == null)
		{
			GameObject car = GameObject.FindGameObjectWithTag("Car");
			if (car != null)
				this.player = car.transform;
			return;
		}
		if (Input.GetMouseButton(0))
		{
			// Horizontal speed scales with distance, so a farther camera sweeps faster per mouse
			// unit.
			this.x += Input.GetAxis("Mouse X") * this.xSpeed * this.distance * 0.02f;
			this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
			Quaternion rotation = Quaternion.Euler(this.y, this.x, 0f);
			Vector3 offset = new Vector3(0f, 0f, -this.distance);
			Vector3 position = rotation * offset + this.player.position;
			transform.rotation = rotation;
			transform.position = position;
			float pitch = transform.eulerAngles.x;
			if (Input.GetMouseButton(1))
			{
				this.player.eulerAngles = new Vector3(this.mainCamera.transform.eulerAngles.x + pitch, transform.eulerAngles.y, transform.eulerAngles.z);
			}
			if (Input.GetMouseButtonDown(2))
			{
				if (!this.click)
				{
					this.click = true;
					this.curDist = this.distance;
					// x - x - 1 is always -1, so the camera flips to the car's other side one unit
					// out; a second middle click restores the saved distance.
					this.distance = this.distance - this.distance - 1f;
				}
				else
				{
					this.distance = this.curDist;
					this.click = false;
				}
			}
		}
		RaycastHit raycastHit;
		Vector3 toCamera = transform.position - this.player.position;
		float rayLength = this.distance;
		// A negative distance from the middle-click toggle is mirrored so the ray length stays
		// positive; for example, -1 gives 1.
		if (this.distance <= 0f)
		{
			rayLength = -this.distance;
		}
		if (Physics.Raycast(this.player.position, toCamera.normalized, out raycastHit, rayLength))
		{
			transform.position = raycastHit.point;
		}
	}
}
