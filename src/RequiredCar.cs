using UnityEngine;

/*
 * The "car required" popup: while it shows, the back button closes it.
 */
public class RequiredCar : MonoBehaviour
{
    void OnEnable()
    {
        RALVENIXGameConstants.carRequired = true;
    }

    public void HideCarReqPopUp()
    {
        RALVENIXGameConstants.carRequired = false;
        gameObject.SetActive(false);
    }
}
