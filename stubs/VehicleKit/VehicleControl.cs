// Stand-in for the vehicle kit's car controller (VehicleControl), written from how src/ calls it.
// The engine stand-in computes no physics, so this does it plainly: each FixedUpdate the controlled car
// (active) turns its pedals (accelInput and brakeInput, 0..1, which the HUD sets) into a forward speed:
// the accelerator drives toward the top speed (80 km/h times speedMultiplier), the brake slows by
// carSetting.brakePower km/h a second and reverses once stopped, no pedal rolls to a stop. steer
// (CarSteer, -1..1) turns the car by up to carSetting.maxSteerAngle. The velocity is kept in the
// Rigidbody and the transform is moved by it; speed is km/h, motorRPM follows speed. Blinker lights
// flash while their blinker is on. UpdateDistance hands the metres driven since the last call to Profile.
using UnityEngine;

[System.Serializable]
public class CarSetting
{
	public float brakePower = 40f;
	public float maxSteerAngle = 25f;
}

public class VehicleControl : MonoBehaviour
{
	const float TopSpeed = 80f, ReverseSpeed = 20f, MotorPower = 20f, Rolling = 5f;	// km/h, km/h per second
	const float WheelBase = 2.5f, IdleRPM = 600f, MaxRPM = 2000f;

	public bool active = true;
	public CarSetting carSetting = new CarSetting();
	public float speedMultiplier = 1f;
	public float accelInput;
	public float brakeInput;
	public float steer;
	public float speed;
	public float motorRPM;
	public GameObject[] leftBlinker = new GameObject[0];
	public GameObject[] rightBlinker = new GameObject[0];
	public bool isLeftBlinkerOn;
	public bool isRightBlinkerOn;

	Rigidbody body;
	float distance;

	void Awake()
	{
		body = GetComponent<Rigidbody>();
	}

	public void CarSteer(float value)
	{
		steer = Mathf.Clamp(value, -1f, 1f);
	}

	public void StartLeftBlinker(bool on)
	{
		isLeftBlinkerOn = on;
	}

	public void StartRightBlinker(bool on)
	{
		isRightBlinkerOn = on;
	}

	public void UpdateDistance()
	{
		if (Profile.profile != null)
			Profile.profile.UpdateDistance((int)distance);
		distance = 0f;
	}

	void FixedUpdate()
	{
		if (body.isKinematic)
			return;
		float dt = Time.deltaTime;
		float kmh = Vector3.Dot(body.velocity, transform.forward) * 3.6f;
		float accel = active ? accelInput : 0f;
		float brake = active ? brakeInput : 0f;

		if (accel > 0f)
			kmh = Mathf.MoveTowards(kmh, TopSpeed * speedMultiplier, MotorPower * accel * dt);
		if (brake > 0f)
			kmh = kmh > 0.5f ? Mathf.MoveTowards(kmh, 0f, carSetting.brakePower * brake * dt) : Mathf.MoveTowards(kmh, -ReverseSpeed, MotorPower * brake * dt);
		if (accel <= 0f && brake <= 0f)
			kmh = Mathf.MoveTowards(kmh, 0f, Rolling * dt);

		// Small-angle bicycle model: yaw rate in degrees a second = metres a second * wheel angle / wheel base.
		transform.Rotate(0f, kmh / 3.6f * steer * carSetting.maxSteerAngle / WheelBase * dt, 0f);
		body.velocity = transform.forward * (kmh / 3.6f);
		transform.position += body.velocity * dt;

		speed = Mathf.Abs(kmh);
		motorRPM = IdleRPM + (MaxRPM - IdleRPM) * Mathf.Clamp01(speed / TopSpeed);
		distance += speed / 3.6f * dt;
	}

	void Update()
	{
		bool lit = Time.time % 1f < 0.5f;
		foreach (GameObject light in leftBlinker)
			light.SetActive(isLeftBlinkerOn && lit);
		foreach (GameObject light in rightBlinker)
			light.SetActive(isRightBlinkerOn && lit);
	}
}
