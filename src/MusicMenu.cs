/*
 * Sets the attached AudioSource to full volume only when the music pref is 0, MenuManager.isQuit
 * is false and the GameFinish pref is 0; otherwise it is silent.
 */
using UnityEngine;

public class MusicMenu : MonoBehaviour {
    public AudioClip impact;
    private AudioSource audio;
    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
        
    }
	
	// Update is called once per frame
	void Update () {
        print("Quit=" + PlayerPrefs.GetInt("music"));
        // A missing key reads as 0, so music plays by default.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            print("Enter");
                if (MenuManager.isQuit == false && PlayerPrefs.GetInt("GameFinish") == 0)
                {
                print("Enter");
                audio.volume = 1;

                }
                else
                {
                    audio.volume = 0;

                }
        }
        else
        {
            audio.volume = 0;
        }  
    }
}
