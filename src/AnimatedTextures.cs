/*
 * Scrolls the main texture continuously by setting its offset to speed times elapsed game time
 * each frame, on this renderer's own material instance.
 */
using UnityEngine;

public class AnimatedTextures : MonoBehaviour {

    public float uvAnimationSpeedX = 1.0f; // Horizontal animation speed
    public float uvAnimationSpeedY = 1.0f; // Vertical animation speed

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 newOffset = new Vector2(uvAnimationSpeedX * Time.time, uvAnimationSpeedY * Time.time);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", newOffset);
	}
}
