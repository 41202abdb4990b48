using UnityEngine;

/*
 * Marks the "stars required" label beside the rate-us button, which RateUsButton hides with it.
 */
public class StarsRequired : MonoBehaviour
{
}
