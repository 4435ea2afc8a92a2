/*
 * Keeps player health in a static float that Start resets to 100, lowers it on hits from objects
 * named "Bullet_AP", and plays destruction effects when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCollision : MonoBehaviour {
    public static float playerhealth = 100;
    public AudioClip EnemyDestroy;
    public GameObject DesrtyParticle;
    public GameObject positiondestroy;

    private AudioSource audio;
    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
        playerhealth = 100;
 }
	

	// Update is called once per frame
	void Update () {
       
         
    }
   
     
  void OnCollisionEnter(Collision collider) 
    {
        // Damage is 5 on levels 1 and 2 and 10 on level 3, so 100 reaches exactly 0 after 20 or 10
        // hits; other levels take no damage.
        if (collider.gameObject.name == "Bullet_AP" && playerhealth > 0)
        {
            if (Application.loadedLevel == 1)
            {
                playerhealth = playerhealth - 5;
            }
            if (Application.loadedLevel == 2)
            {
                playerhealth = playerhealth - 5;
            }
            if (Application.loadedLevel == 3)
            {
                playerhealth = playerhealth - 10;
            }
            if (playerhealth == 0)
            {
                audio.pitch = 1f;
                // The explosion sound is played only when the sound pref is 0.
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    
                    audio.PlayOneShot(EnemyDestroy, 10f);
                }
                Instantiate(DesrtyParticle, positiondestroy.transform.position, transform.rotation);
        }
        }
          
        
    }  



}
