/*
 * Pulls the main camera's CarCameras rig closer and lower while this object's trigger overlaps
 * colliders tagged Obstacle, and eases it back once none remain. obstructors counts the
 * overlapping obstacles. An entry while the gate is open snaps distance to the duck value and
 * starts height and pitch coroutines. The exit that brings the count to zero restores the normal
 * values. heightLerp and pitchLerp hold the running coroutines, so each change stops the previous
 * pair before starting a new one, and two loops never push the same value in opposite directions.
 */
using System.Collections;
using UnityEngine;

public class CameraDuck : MonoBehaviour
{
    CarCameras cam;

    int obstructors = 0;

    float duckDistance;
    float duckHeight;
    float duckPitch;

    float normDistance;
    float normHeight;
    float normPitch;

    /// <summary>
    /// Closes for 1.5 s after a duck, so repeated entries do not restart the transition; obstacles
    /// are still counted meanwhile.
    /// </summary>
    bool canChangeCam = true;

    Coroutine heightLerp, pitchLerp;

    public void Start()
    {
        cam = Camera.main.GetComponent<CarCameras>();

        normDistance = 13.33f;
        normHeight = 6.5f;
        normPitch = -4.93f;

        duckDistance = 6.0f;
        duckHeight = 2.5f;
        duckPitch = -1.0f;

        StartCoroutine(OnStart());
    }

    /// <summary>
    /// Waits 0.05 s, then eases the rig from whatever values it currently holds to the normal
    /// framing.
    /// </summary>
    IEnumerator OnStart()
    {
        yield return new WaitForSeconds(0.05f);
        StartCoroutine(LerpDistance(cam.distance, normDistance));
        heightLerp = StartCoroutine(LerpHeight(cam.height, normHeight));
        pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle, normPitch));
    }

    void OnEnable()
    {
        StartCoroutine(OnStart());
    }

    /// <summary>
    /// Unity runs this trigger handler as a coroutine, which lets it reopen the gate after the
    /// wait.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Obstacle")
        {
            obstructors++;
            if (canChangeCam)
            {
                canChangeCam = false;
                cam.distance = duckDistance;
                if (heightLerp != null) StopCoroutine(heightLerp);
                if (pitchLerp != null) StopCoroutine(pitchLerp);
                heightLerp = StartCoroutine(LerpHeight(cam.height, duckHeight));
                pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle, duckPitch));
                yield return new WaitForSeconds(1.5f);
                canChangeCam = true;
            }
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Obstacle")
        {
            // The counter is clamped at zero, so an exit without a matching counted entry cannot
            // drive it negative.
            if (obstructors > 0)
            {
                obstructors--;
            }

            if (obstructors < 1)
            {
                cam.distance = normDistance;
                if (heightLerp != null) StopCoroutine(heightLerp);
                if (pitchLerp != null) StopCoroutine(pitchLerp);
                heightLerp = StartCoroutine(LerpHeight(cam.height, normHeight));
                pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle, normPitch));
            }
        }
    }

    /// <summary>
    /// Moves height in ten equal steps, one every 0.025 s, for about a quarter second; going from
    /// 2.5 to 6.5 the step is 0.4. The loop stops once the value reaches or passes the target, and
    /// nothing runs when from equals to.
    /// </summary>
    public IEnumerator LerpHeight(float from, float to)
    {
        float difference = Mathf.Abs(from - to);
        float step = difference / 10;

        if (to > from)
        {
            while (cam.height < to)
            {
                cam.height += step;
                yield return new WaitForSeconds(0.025f);
            }
        }
        else if (to < from)
        {
            while (cam.height > to)
            {
                cam.height -= step;
                yield return new WaitForSeconds(0.025f);
            }
        }
    }

    public IEnumerator LerpDistance(float from, float to)
    {
        float difference = Mathf.Abs(from - to);
        float step = difference / 10;

        if (to > from)
        {
            while (cam.distance < to)
            {
                cam.distance += step;
                yield return new WaitForSeconds(0.025f);
            }
        }
        else if (to < from)
        {
            while (cam.distance > to)
            {
                cam.distance -= step;
                yield return new WaitForSeconds(0.025f);
            }
        }
    }

    public IEnumerator LerpPitch(float from, float to)
    {
        float difference = Mathf.Abs(from - to);
        float step = difference / 10;

        if (to > from)
        {
            while (cam.pitchAngle < to)
            {
                cam.pitchAngle += step;
                yield return new WaitForSeconds(0.025f);
            }
        }
        else if (to < from)
        {
            while (cam.pitchAngle > to)
            {
                cam.pitchAngle -= step;
                yield return new WaitForSeconds(0.025f);
            }
        }
    }
}
