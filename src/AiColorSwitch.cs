/*
 * Repaints an AI car on every enable with a random entry of myMaterials. The paint goes into one
 * slot of the body's material list, the matching decal into another slot, and the same paint into
 * chosen slots of the optional door renderers.
 */
using UnityEngine;

public class AiColorSwitch : MonoBehaviour {

    public Renderer body;
    public Material[] myMaterials;
    public Material[] myDecalMaterials;
    public Renderer leftDoor;
    public Renderer rightDoor;
    public int leftDoorMaterilNum;
    public int rightDoorMaterialNum;
    public int myMaterialNumInOrder;
    public int myDecalMaterialNum;
   

    void  OnEnable()
    {
        SwitchColor(Random.Range(0, myMaterials.Length));
    }

    public void SwitchColor(int colorIndex)
    {
        Material[] myNewMat = null;
        if (body.GetComponent<Renderer>() != null && body != null)
        {
            // Renderer.materials hands back an array that must be assigned back for the change to
            // show, hence the copy, edit and reassign steps here and for the doors.
            myNewMat = body.GetComponent<Renderer>().materials;
        }
        if(myNewMat != null)
        {
            myNewMat[myMaterialNumInOrder] = myMaterials[colorIndex];
        }
        
        if(myDecalMaterials.Length > 0)
        {
            // The same colorIndex indexes both arrays, so myDecalMaterials must be ordered like
            // myMaterials.
            myNewMat[myDecalMaterialNum] = myDecalMaterials[colorIndex];
        }
        body.GetComponent<Renderer>().materials = myNewMat;

        if (leftDoor != null)
        {
            Material[] leftDoorMaterials = leftDoor.GetComponent<Renderer>().materials;
            leftDoorMaterials[leftDoorMaterilNum] = myMaterials[colorIndex];
            leftDoor.GetComponent<Renderer>().materials = leftDoorMaterials;
        }
        if (rightDoor != null)
        {
            Material[] rightDoorMaterials = rightDoor.GetComponent<Renderer>().materials;
            rightDoorMaterials[rightDoorMaterialNum] = myMaterials[colorIndex];
            rightDoor.GetComponent<Renderer>().materials = rightDoorMaterials;
        }
    }

}
