using UnityEngine;

public class FireSound : MonoBehaviour {
    public AudioClip impact;
    private AudioSource audio;
    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
        
    }
	
	// Update is called once per frame
	void Update () {
        // A "sound" value of 0 means sound is on; any other value mutes. The volume is re-read
        // every frame, so a changed setting takes effect at once.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            audio.volume = 1;
        }
        else
        {
            audio.volume = 0;
        }
    }
}
