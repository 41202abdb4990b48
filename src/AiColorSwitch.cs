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

    public void SwitchColor(int num)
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
            myNewMat[myMaterialNumInOrder] = myMaterials[num];
        }
        
        if(myDecalMaterials.Length > 0)
        {
            // The same num indexes both arrays, so myDecalMaterials must be ordered like
            // myMaterials.
            myNewMat[myDecalMaterialNum] = myDecalMaterials[num];
        }
        body.GetComponent<Renderer>().materials = myNewMat;

        if (leftDoor != null)
        {
            Material[] mat = leftDoor.GetComponent<Renderer>().materials;
            mat[leftDoorMaterilNum] = myMaterials[num];
            leftDoor.GetComponent<Renderer>().materials = mat;
        }
        if (rightDoor != null)
        {
            Material[] mat1 = rightDoor.GetComponent<Renderer>().materials;
            mat1[rightDoorMaterialNum] = myMaterials[num];
            rightDoor.GetComponent<Renderer>().materials = mat1;
        }
    }

}
