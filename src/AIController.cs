/*
 * Drives an AI car along an SWS.bezierMove path, turning the front wheels to match heading changes
 * and varying the path speed value. A coroutine winds the speed limit down from ten times its
 * cruise value. After two seconds, AIControl runs timesPerSecond times a second, comparing heading
 * and position with the previous call.
 */
using UnityEngine;
using System.Collections;

public class AIController : MonoBehaviour {

	Transform AICar;
	float highTime;
	float lastHeading;
	float headingDif;
	float correctionFactor;
	float correctedBearing;
	Vector3 lastPosition;
	float positionDif;
	float wheelDir;
	float setWheelDir;
	float lastWheelDir;
	Animation[] wheelAnims;
	
	public Transform[] wheels;
	public float initialAccelerationMultiplier = 1.0f;
	public float acceleration = 0.4f;
	public float brakePower = 0.4f;
	public float differenceFactor = 3;
	public float timesPerSecond = 30;
	public float time;

    SWS.bezierMove carPath;

	
	void Start () {
       
        carPath = GetComponent<SWS.bezierMove>();
        
		highTime = time * differenceFactor*10;
		carPath.ChangeSpeed(highTime);
		AICar = transform;
		lastHeading = AICar.localEulerAngles.y;
		lastPosition = AICar.position;
		wheelAnims = AICar.GetComponentsInChildren<Animation>();
		StartCoroutine(changeHighTime());
		// correctionFactor keeps per-second rates as at 30 calls a second: at 60 calls it is 2, so
		// the bearing, acceleration and brake steps halve.
		float calltime = 1 / timesPerSecond;
		correctionFactor = timesPerSecond / 30;
		correctedBearing = 1.5f / correctionFactor;
		acceleration = acceleration / correctionFactor;
		brakePower = brakePower / correctionFactor;
		InvokeRepeating("AIControl", 2, calltime);
	}
	
	IEnumerator changeHighTime () {
		// This runs before the divisions in Start, since StartCoroutine executes up to the first
		// yield. With time 1, differenceFactor 3 and acceleration 0.4, the factor is 1.4, so
		// highTime falls from 30 to 2.84 in seven 0.05 s steps and is then set to 3.
		float aFactor = 1 + acceleration * initialAccelerationMultiplier;
		while (highTime > time * differenceFactor) {
			yield return new WaitForSeconds(0.05f);
			highTime = highTime / aFactor;
			carPath.ChangeSpeed(Mathf.Clamp(carPath.speed - acceleration * initialAccelerationMultiplier, time, highTime));
		}
		highTime = time * differenceFactor;
	}
	
	void AIControl () {
		
		headingDif = Mathf.DeltaAngle(lastHeading, AICar.localEulerAngles.y);
		positionDif = (AICar.position - lastPosition).magnitude;
		// Turns of 0.8 degrees or more per call add into wheelDir, capped at ±30. Smaller turns
		// shrink it by a third each call, and it snaps to 0 only once it is below 0.3 and the
		// heading is almost steady.
		if (Mathf.Abs(headingDif) >= .8f) {
			wheelDir = Mathf.Clamp(wheelDir + headingDif / correctionFactor, -30, 30);
			
		} else if (Mathf.Abs(headingDif) <= 0.8f && Mathf.Abs(wheelDir) > .3f) {
			wheelDir = wheelDir / 1.5f; 	
		} else if (Mathf.Abs(headingDif) <= 0.2f) {
			wheelDir = 0;
			
		}
		
	
		
		
		
		lastWheelDir = setWheelDir;
		// The shown angle follows wheelDir in correctedBearing steps, only while the two differ by
		// 2 degrees or more.
		if (Mathf.Abs(wheelDir - setWheelDir) >= 2) {
			setWheelDir = wheelDir > setWheelDir ? setWheelDir + correctedBearing : setWheelDir - correctedBearing;
		}
		for (int i = 0; i < wheels.Length; i++) {
			// Only the first two wheels steer, and wheels must line up index by index with the
			// Animation components found in Start.
			wheels[i].localEulerAngles = new Vector3(0, i < 2 ? setWheelDir : 0, 0);
			wheelAnims[i].GetComponent<Animation>()["WheelRotate"].speed = 40f *correctionFactor * positionDif;
			Debug.Log("Position dif: " + positionDif + " Speed: " + wheelAnims[0].GetComponent<Animation>()["WheelRotate"].speed + " Correction factor: " + correctionFactor);
		}
		
		// While steering past 10 degrees and not widening, brakePower is added to the speed value;
		// otherwise acceleration is subtracted. The result is always clamped between time and
		// highTime.
		if (Mathf.Abs(setWheelDir) > 10 && Mathf.Abs(lastWheelDir) - Mathf.Abs(setWheelDir) >= 0) {
			carPath.ChangeSpeed(Mathf.Clamp(carPath.speed + brakePower, time, highTime));
			
		} else {
			carPath.ChangeSpeed(Mathf.Clamp(carPath.speed - acceleration, time, highTime));
			
		}
		
		lastHeading = AICar.localEulerAngles.y;
		lastPosition = AICar.position;
	}
}
