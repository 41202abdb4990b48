/*
 * Keeps one audio holder alive across scene loads. The first instance becomes aud and persists,
 * any later copy destroys its own GameObject, and UpdateAudio runs once at start.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager aud;
    public AudioClip[] BGAudio;
    public AudioClip honkAudio;
    public AudioClip blipAudio;

    // Use this for initialization
    void Awake()
    {
        if (aud == null)
        {
            DontDestroyOnLoad(gameObject);
            aud = this;
        }
        else if (aud != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        UpdateAudio();
    }
  
	// Update is called once per frame
    void Update()
    {

    }

    public static void UpdateAudio () {
	}
}
