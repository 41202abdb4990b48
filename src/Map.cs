/*
 * Each frame, moves a minimap camera over the player's vehicle at the camera's own height, and
 * holds the player marker flat at pitch 90 and roll 0 while keeping its yaw.
 */
using UnityEngine;

public class Map : MonoBehaviour
{

    public Transform playerMark;
    public Transform playerCam;
    private Transform player;

    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<VehicleControl>().transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            playerCam.transform.position = new Vector3(player.position.x, playerCam.transform.position.y, player.position.z);
            playerMark.transform.eulerAngles = new Vector3(90, playerMark.transform.eulerAngles.y, 0);
        }
    }
}
