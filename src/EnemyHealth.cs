/*
 * Counts an enemy down from four hits, shrinks a health-bar cube in steps, and on the last hit
 * destroys the enemy and its turret with particles and a sound. OnCollisionEnter lowers count for
 * each object named "Bullet_AP", and Update maps count to the bar width. At zero it increments
 * control_Manager.count and schedules DelayDest, which adds to the static counter shared by every
 * instance and sets the static GameFinish once the current level's target is met.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour {
    /// <summary>
    /// Hits remaining, set to 4 in Start; only this value drives the bar and the destruction.
    /// </summary>
    int count;
    public float health;
   
    public Color colorIn;
    Plane[] planes;

    Camera myCamera;
    public Camera zoomCamera;
    Transform myTransform;
  
    public float maxHealth;

  
    public GameObject player;
    float distance; 
    float diameter;
    float angularSize;
    float pixelSize;
    Vector3 scrPos;
    GameObject myCam;

    /// <summary>
    /// Shared by all EnemyHealth instances and reset to 0 by each instance's Start.
    /// </summary>
    public static int counter = 0;

    public GameObject DesrtyParticle;
    public GameObject positiondestroy;

    public GameObject TurretDestroy;

    public GameObject turret;
    public Rigidbody body;

    public AudioClip EnemyDestroy;

    public static bool GameFinish;
    private AudioSource audio;
    void Start() {
        counter = 0;
        count = 4;
        audio = GetComponent<AudioSource>();
        GameFinish = false;
        myCam = GameObject.Find("MainCamera");
        myCamera = Camera.main;
        diameter = 0.5f;
        myTransform = transform;
        health = 50;
    }

    public GameObject healthCube;
    // Update is called once per frame
    void Update() {

        // Width is 0.7 per remaining hit (4 gives 2.8, 1 gives 0.7); at 0 no branch matches, so
        // the bar keeps its last width.
        if (count == 4) {
            healthCube.transform.localScale = new Vector3(2.8f, 0.1721791f, 0.01296145f);
        }
        if(count ==3){
            healthCube.transform.localScale = new Vector3(2.1f, 0.1721791f, 0.01296145f);
        }
        if (count ==2)
        {
            healthCube.transform.localScale = new Vector3(1.4f, 0.1721791f, 0.01296145f);
        }
        if (count ==1)
        {
            healthCube.transform.localScale = new Vector3(0.7f, 0.1721791f, 0.01296145f);
        }
    }

    Rect getRectangle() {

        distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        // Converted from radians to degrees, angularSize is roughly the degrees the 0.5 diameter
        // covers at this distance.
        angularSize = (diameter / distance) * Mathf.Rad2Deg;
        // Fraction of the vertical field of view times screen height, e.g. 0.5 at distance 10 is
        // about 2.86°, which at 60° FOV and 1080 px gives about 51.6, then clamped up to 80.
        pixelSize = angularSize * Screen.height / Camera.main.fieldOfView;
        scrPos = Camera.main.WorldToScreenPoint(transform.position);
        // With the upper bound equal to the value itself, this only enforces a floor of 80 pixels.
        pixelSize = Mathf.Clamp(pixelSize, 80, pixelSize);

        // Y is flipped because screen points start at the bottom-left and GUI rects at the
        // top-left; the width always works out to 50 and the height to 0.
        return new Rect(scrPos.x - pixelSize / 2, Screen.height - scrPos.y - pixelSize / 2, (pixelSize + 50) - pixelSize, 0.0f);
    }



    /// <summary>
    /// Same calculation as getRectangle, measured against zoomCamera.
    /// </summary>
    Rect getZoomRectangle()
    {

        distance = Vector3.Distance(transform.position, zoomCamera.transform.position);
        angularSize = (diameter / distance) * Mathf.Rad2Deg;
        pixelSize = angularSize * Screen.height / zoomCamera.fieldOfView;
        scrPos = zoomCamera.WorldToScreenPoint(transform.position);
        pixelSize = Mathf.Clamp(pixelSize, 80, pixelSize);

        return new Rect(scrPos.x - pixelSize / 2, Screen.height - scrPos.y - pixelSize / 2, (pixelSize + 50) - pixelSize, 0.0f);
    }

   
    void OnCollisionEnter(Collision collider)
    {
       
            // The count > 0 guard stops bullets arriving after the fourth hit from rerunning the
            // destruction.
            if (collider.gameObject.name == "Bullet_AP" && count > 0)
            {
                count--;


                print("player is Firing");

                if (count == 0)
                {

                    control_Manager.count++;
                    Destroy(gameObject, 1.3f);
                    audio.pitch = 1f;
                    audio.PlayOneShot(EnemyDestroy, 10f);
                    Destroy(turret, 0.1f);
                    Instantiate(DesrtyParticle, positiondestroy.transform.position, transform.rotation);
                    GameObject turretParticle = Instantiate(TurretDestroy, body.transform.position, transform.rotation) as GameObject;
                    
                   
                    Destroy(turretParticle, 1.4f);
                   // DelayDest runs at 1.2 s, before this object is destroyed at 1.3 s.
                   Invoke("DelayDest", 1.2f);
                }
            }

        print("player Collide with : " + collider.gameObject.name);
    }

    /// <summary>
    /// Targets are 2 kills on level 1, 4 on level 2, 5 on level 3 and 2 on level 6; on any other
    /// level GameFinish is never set.
    /// </summary>
    void DelayDest() {
        counter++;
        if (Application.loadedLevel == 1 && counter == 2)
        {
            GameFinish = true;
        }
        if (Application.loadedLevel == 2 && counter == 4)
        {
            GameFinish = true;
        }
        if (Application.loadedLevel == 3 && counter == 5)
        {
            GameFinish = true;
        }
        if (Application.loadedLevel == 6 && counter == 2)
        {
            GameFinish = true;
        }
    }
    

    
}
