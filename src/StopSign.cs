using UnityEngine;

/*
 * A stop sign; CorrectEntryForStop marks it when the car comes in from the wrong side.
 */
public class StopSign : MonoBehaviour
{
    public bool collidedWithWrongSide;
}
