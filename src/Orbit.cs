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

	public Orbit()
	{
	}

	private void Start()
	{
		Vector3 vector3 = transform.eulerAngles;
		this.x = vector3.y;
		this.y = vector3.x;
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
			this.x += Input.GetAxis("Mouse X") * this.xSpeed * this.distance * 0.02f;
			this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
			Quaternion quaternion = Quaternion.Euler(this.y, this.x, 0f);
			Vector3 vector3 = new Vector3(0f, 0f, -this.distance);
			Vector3 position = quaternion * vector3 + this.player.position;
			transform.rotation = quaternion;
			transform.position = position;
			float single = transform.eulerAngles.x;
			if (Input.GetMouseButton(1))
			{
				this.player.eulerAngles = new Vector3(this.mainCamera.transform.eulerAngles.x + single, transform.eulerAngles.y, transform.eulerAngles.z);
			}
			if (Input.GetMouseButtonDown(2))
			{
				if (!this.click)
				{
					this.click = true;
					this.curDist = this.distance;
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
		Vector3 vector31 = transform.position - this.player.position;
		float single1 = this.distance;
		if (this.distance <= 0f)
		{
			single1 = -this.distance;
		}
		if (Physics.Raycast(this.player.position, vector31.normalized, out raycastHit, single1))
		{
			transform.position = raycastHit.point;
		}
	}
}
