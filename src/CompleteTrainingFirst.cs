using UnityEngine;

/*
 * The "complete training first" popup: while it shows, the back button closes it.
 */
public class CompleteTrainingFirst : MonoBehaviour
{
    void OnEnable()
    {
        RALVENIXGameConstants.CompleteTrainingFirst = true;
    }

    public void CloseCompleteTraining()
    {
        RALVENIXGameConstants.CompleteTrainingFirst = false;
        gameObject.SetActive(false);
    }
}
