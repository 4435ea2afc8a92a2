/*
 * Runs the tank level's heads-up display and game state from one per-frame loop. Update reads
 * static flags owned by other scripts (player health, enemy game finish, pause, tutorial steps)
 * plus PlayerPrefs, then shows or hides UI objects, freezes or restores Time.timeScale, fills in
 * the reward texts and turns screen touches into static signals such as sendFireLink,
 * sendZoomLink, checkValue and closestLink. Start must run first: it resets every static flag and
 * builds the touch rectangles and the slider reference that Update relies on. Delayed Invoke calls
 * (GameOver, PlayerDeactive, over) set the end-of-game flags, and Update reacts to them on later
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class control_Manager : MonoBehaviour {

	public GameObject missioncomplete;
	public GameObject PauseDialog;
	public GameObject MissionFailed;
	public GameObject pauseButton;
	public GameObject reloadTexture;
	public GameObject zoombutton;
	public GameObject AutoButton;
	public GameObject NonAutoButton;
	public GameObject MapbuttonOn;
	public GameObject MapbuttonOFF;
	public GameObject firebutton2;
	public GameObject joy;
	public GameObject JoyRotate;
	public GameObject joybgd;
	public Radar map;
	public Radar mp2;

	public static bool fireload;
	private Texture firebutton;
	private Texture loadtexture;
	private float loadingtime;
	private Rect firerect;
	/// <summary>
	/// Fire-button touch area. It is tested against the raw touch.position, whose origin is
	/// bottom-left, so a y of 5% of the height sits near the bottom of the screen. It differs from
	/// MobileTouchPosition only by the case of one letter.
	/// </summary>
	public static Rect MobiletouchPosition;
	private Texture fireReload;
	private Rect reloadRect;
	private bool reloadTime;
	private Slider vSlider;
	private bool reloadCannon;
	public static bool sendFireLink;
	public static bool sendZoomLink;
	private Texture zoomButton;
	/// <summary>
	/// Drawn by OnGUI in GUI coordinates (origin top-left). It is slightly smaller than
	/// MobileTouchPosition, which is 0.08 by 0.05 of the screen width, so the touch area is a
	/// little larger than the drawn icon.
	/// </summary>
	public static Rect zoomRect;
	/// <summary>
	/// Zoom-button touch area in the same top-left coordinates as zoomRect, which is why the zoom
	/// touch loop flips each touch's y before testing.
	/// </summary>
	public static Rect MobileTouchPosition;
	public GameObject zoomScroll;
	public GameObject zoomImage;
	Slider zScroll;
	/// <summary>
	/// Zoom level copied from the zoom slider, set only when the slider sits exactly on 1, 2, 3 or
	/// 4. Between those values it keeps its last one.
	/// </summary>
	public static int checkValue;
	public GameObject pTank;
	speedometer spMeter;
	public GameObject dMeter;
	private Texture reset;
	private Rect resetRect;
	private Rect resetTouch;
	public static bool resetLink;
	public GameObject Player;
	public static Vector3 posOf;
	public GameObject closest;
	public static GameObject closestLink;
	/// <summary>
	/// Toggled by a touch in resetTouch or by the "g" key. Switching it on runs findClosest once.
	/// </summary>
	public static bool switchBtn;
	private Texture reset2;
	private Rect resetRect2;
	private Rect resetTouch2;
	/// <summary>
	/// While true and the fight is still going, findClosest runs every frame and the JoyRotate
	/// control is hidden.
	/// </summary>
	public static bool AutoControl;
	/// <summary>
	/// Set true only by GameOver, which shows the mission-complete panel. While it is true the
	/// reward texts are computed and the game stays frozen.
	/// </summary>
	public static bool gameFailed;
	/// <summary>
	/// Set true by over(), which runs after player health reaches exactly 0. While it is true the
	/// MissionFailed panel is shown.
	/// </summary>
	public static bool game_helath_Ovr;
	public GameObject player;
	public GameObject player2;
	public GameObject ZoomCamera;
	public static bool MapOnOff=true;
	public Text MissionText;

	public static bool timeScaleZero;
	private int CounterMinus;
	private bool istrue;
	public GameObject enemy1;
	public GameObject enemy2;
	public Text MissionTankReward;
	public Text MissionReward;
	public Text totalMissionReward;
	/// <summary>
	/// Multiplied by 200 for the tank-destroy reward. Start resets it to 0 for each level.
	/// </summary>
	public static int count;
	private int levelReward;
	public static int totalGameCash;
	private int totalMission;

	public static bool StopTank;

    // Ads /////////////
    public bool AdsLead;
    public bool AdsHyzap;
    public bool AdsInter;
    //////////////////////
    public GameObject P1;
    public GameObject P2;
    public GameObject P3;

    /// <summary>
    /// Gates the fire touch. It is cleared while the reload slider refills, so touches cannot fire
    /// again until the slider reaches full.
    /// </summary>
    public bool isMobiletouchPosition = true;
    public Text tipText;
    public int RandomNum;

    /// <summary>
    /// Static fields keep their values across scene loads, so every static flag that Update reads
    /// is reset here before the first frame of a new level.
    /// </summary>
    void Start () {
        AdsLead = false;
        AdsHyzap = false;
        AdsInter = false;
		StopTank = false;
		game_helath_Ovr = false;
		istrue = true;
        count = 0;
		MapOnOff = true;
		game_helath_Ovr = false;
		gameFailed = false;
		timeScaleZero = false;
		AutoControl = false;
		switchBtn = false;
		GameButtonClick.isPause = false;
		checkValue = 0;
		zoomImage.SetActive(false);
		zoomScroll.SetActive(false);
		sendZoomLink = false;
		sendFireLink = false;
        isMobiletouchPosition = true;
		reloadCannon = false;
		reloadTime = true;
		loadingtime = Time.time;
		fireload = false;
		/////////////FireButton/////////////////
		firebutton = (Texture) Resources.Load("tankfire");
		// Width and height both use Screen.width, so the rectangle stays square on any aspect
		// ratio.
		firerect = new Rect(Screen.width*0.78f,Screen.height*0.70f,Screen.width*0.15f,Screen.width*0.15f);
		MobiletouchPosition = new Rect(Screen.width*0.78f,Screen.height*0.05f,Screen.width*0.16f,Screen.width*0.16f);
		//////////////FireSlider//////////////
		fireReload = (Texture)Resources.Load("FireButton");
		reloadRect = new Rect(Screen.width*0.78f,Screen.height*0.70f,Screen.width*0.15f,Screen.width*0.15f);
		// Needs an active object named "Slider" in the scene, because GameObject.Find skips
		// inactive objects. Without it, the fire and reload code in Update throws on vSlider.
		vSlider = GameObject.Find("Slider").GetComponent<Slider>();
		//////////Zoom Button ////////////
		zoomButton =(Texture) Resources.Load("binocular");
		zoomRect = new Rect(Screen.width*0.7f,Screen.height*0.005f,Screen.width*0.07f,Screen.width*0.04f);
		MobileTouchPosition = new Rect(Screen.width*0.7f,Screen.height*0.005f,Screen.width*0.08f,Screen.width*0.05f);

		dMeter.SetActive(false);
		spMeter = pTank.GetComponent<speedometer>();
	}
	/// <summary>
	/// The zoom icon is drawn only while the player is alive, the mission is not over and the game
	/// is not paused.
	/// </summary>
	void OnGUI(){
		if(PlayerCollision.playerhealth>0 && gameFailed==false && GameButtonClick.isPause==false){
			GUI.DrawTexture (zoomRect,zoomButton);
		}
		if(switchBtn==false){
		}
		else if(switchBtn==true){
		}
	}
	/// <summary>
	/// Invoked one second after Escape unpauses, and clears the pause flag a second time.
	/// </summary>
	void EscapeCalled(){
		GameButtonClick.isPause = false;
	}
	void ScaleZero(){
		if(istrue==true)
			istrue = false;
	}
	/// <summary>
	/// Later blocks override earlier ones within the same frame. For example, MissionText is
	/// written and then cleared in one pass when health is exactly 0. Reordering the blocks changes
	/// what is shown.
	/// </summary>
	void Update () {
        print("Random=" + RandomNum);
        // Only the values 1 and 2 switch between P1 and P2. Any other value leaves both objects as
        // they were.
        if(PlayerPrefs.GetInt("ActivePlayer")==1)
        {
            P1.SetActive(true);
            P2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("ActivePlayer") == 2)
        {
            P1.SetActive(false);
            P2.SetActive(true);
        }
        print("highCash="+PlayerPrefs.GetInt("HighCash"));
        if(gameFailed==true){
            
            // Each destroyed tank pays 200 on top of a fixed per-level reward. For example, 3
            // tanks on level 2 give 600 + 7000 = 7600. For levels outside 1 to 4, levelReward
            // keeps whatever value it already held.
            int tankReward = count * 200;
            if (Application.loadedLevel == 1)
            {
                levelReward = 5000;
            }
            if (Application.loadedLevel == 2)
            {
                levelReward = 7000;
            }
            if (Application.loadedLevel == 3)
            {
                levelReward = 9000;
            }
            if (Application.loadedLevel == 4)
            {
                levelReward = 12000;
            }
            MissionTankReward.text = "Tank Destroy Reward : 200*" + count.ToString() + "$ =" + tankReward.ToString() + "$";
            MissionReward.text = "Mission Reward: " + levelReward.ToString() + "$";
            totalMission = tankReward + levelReward;
            totalMissionReward.text = "Total Reward: " + totalMission + "$";
            totalGameCash = totalMission;
            // Written to PlayerPrefs on every frame while the mission-complete state holds, so the
            // stored value always matches the displayed total.
            PlayerPrefs.SetInt("totalMissionCash", totalMission);
        }
        else{
            MissionTankReward.text = null;
            MissionReward.text = null;
            totalMissionReward.text = null;
        }

        // GameFinish is 0 only during live play. Both touch loops below check it, so taps do
        // nothing while any end or pause state holds.
        if (game_helath_Ovr == false && gameFailed == false && GameButtonClick.isPause == false)
            PlayerPrefs.SetInt("GameFinish", 0);
        else
            PlayerPrefs.SetInt("GameFinish", 1);
        // Shows destroyed tanks against the level target, for levels 1 to 3 only. On level 4 the
        // text keeps whatever it held. The test is >= 0 while the next one is <= 0, so at health 0
        // both run and the clearing wins.
        if (PlayerCollision.playerhealth >= 0 && gameFailed == false && GameButtonClick.isPause == false)
        {
            if (Application.loadedLevel == 1)
                MissionText.text = "Tank: " + EnemyHealth.counter.ToString() + "/2";
            if (Application.loadedLevel == 2)
                MissionText.text = "Tank: " + EnemyHealth.counter.ToString() + "/4";
            if (Application.loadedLevel == 3)
                MissionText.text = "Tank: " + EnemyHealth.counter.ToString() + "/5";
        }
        if (PlayerCollision.playerhealth <= 0 || gameFailed == true || GameButtonClick.isPause == true)
            MissionText.text = null;
        if (ButtonClick.isPause == true)
            MissionText.text = null;

        // Escape toggles pause only after the tutorial is finished (DemoFinish is 1), while the
        // player is alive and the mission is not over.
        if (Input.GetKeyDown(KeyCode.Escape) && PlayerCollision.playerhealth > 0 && gameFailed == false && PlayerPrefs.GetInt("DemoFinish")==1)
        {
            
        print ("Escape Pressed");
        if (GameButtonClick.isPause == true)
        {
            GameButtonClick.isPause = false;
            print ("Gtrue");
            Invoke("EscapeCalled", 1f);
        }
        else
        {
            GameButtonClick.isPause = true;
            print ("fale");
        }
        }

        // Because this runs every frame while GameFinish is true, GameOver is queued repeatedly.
        // The AdsLead flag keeps the ad from showing more than once.
        if (EnemyHealth.GameFinish == true)
        {
            Invoke("GameOver", 1.5f);

        }
        else
        {
            AdsManager.SharedObject().HideLeadboltInterstitial();
            AdsLead = false; 
        }
        // Fires only on health exactly 0. The tanks are hidden after 1.5 s and the failed state is
        // set after 2 s.
        if (PlayerCollision.playerhealth == 0)
        {
            Invoke("PlayerDeactive", 1.5f);
            Invoke("over",2f);
        }
        else
        { 
            AdsManager.SharedObject().HideAdmobInterstitial();
            AdsInter = false; }

        if (AutoControl == true && PlayerCollision.playerhealth > 0 && EnemyHealth.GameFinish==false)
        {
            JoyRotate.gameObject.SetActive(false);
            // auto target
            findClosest();
        }
        else
        {
            JoyRotate.gameObject.SetActive(true);
            closestLink = null;
        }


        // Freezes the game and hides all controls whenever a pause or end state holds. Invoke
        // delays run on scaled time, so calls queued while timeScale is 0 wait until the else
        // branch below sets it back to 1.
        if (game_helath_Ovr == true || gameFailed == true || GameButtonClick.isPause == true)
        {
            AdsManager.SharedObject().ShowBanner();
            Time.timeScale = 0;
            Invoke("ScaleZero", 1f);
            map.enabled = false;
            mp2.enabled = false;
            MapbuttonOn.gameObject.SetActive(false);
            MapbuttonOFF.gameObject.SetActive(false);

            AutoButton.gameObject.SetActive(false);
            NonAutoButton.gameObject.SetActive(false);
             
            pauseButton.gameObject.SetActive(false);

				joy.gameObject.SetActive (false);
				joybgd.gameObject.SetActive (false);
				reloadTexture.gameObject.SetActive (false);
				firebutton2.gameObject.SetActive (false);
				zoomImage.SetActive(false);
				zoomScroll.SetActive(false);
			spMeter.enabled = false;
			dMeter.SetActive(false);
        }
        else
        {
            // Only one of the two map buttons is visible at a time. It offers the opposite of the
            // map's current state, and both radar components follow MapOnOff.
            if (MapOnOff == true)
            {
                MapbuttonOn.gameObject.SetActive(false);
                MapbuttonOFF.gameObject.SetActive(true);
                map.enabled = true;
                mp2.enabled = true;
            }
            else
            {
                MapbuttonOn.gameObject.SetActive(true);
                MapbuttonOFF.gameObject.SetActive(false);
                map.enabled = false;
                mp2.enabled = false;
            }
            if (AutoControl == true)
            {
                NonAutoButton.gameObject.SetActive(true);
                AutoButton.gameObject.SetActive(false);
            }
            else
            {
                NonAutoButton.gameObject.SetActive(false);
                AutoButton.gameObject.SetActive(true);
            }
            AdsManager.SharedObject().HideBanner();

            joy.gameObject.SetActive(true);
            joybgd.gameObject.SetActive(true);

            reloadTexture.gameObject.SetActive(true);
            pauseButton.gameObject.SetActive(true);
            firebutton2.gameObject.SetActive(true);

            timeScaleZero = false;
            istrue = true;
            // Restored every unpaused frame. This is what lets queued Invoke calls, such as
            // EscapeCalled, fire.
            Time.timeScale = 1;

            enemy2.SetActive(true);
            enemy1.SetActive(true);
        }
        if (game_helath_Ovr == true)
		{
            MissionFailed.gameObject.SetActive(true);
        }else{
            MissionFailed.gameObject.SetActive(false);
        }

        if (GameButtonClick.isPause == true)
        {
            // The AdsHyzap guard makes the ad request and the tip text happen once per pause, not
            // every frame. Random.Range with int bounds excludes the upper bound, so RandomNum is
            // 1, 2 or 3.
            if (AdsHyzap == false)
            {
                AdsManager.SharedObject().ShowHeyzapInterstitial();

                RandomNum = Random.Range(1, 4);
                if (RandomNum == 1)
                    tipText.text = "Use Auto Focus aim to Locate the position of Tank";
                if (RandomNum == 2)
                    tipText.text = "Aim Proper then Fire else tank will take time to reload Cannon.";
                if (RandomNum == 3)
                    tipText.text = "Keep on Moving the Tank. Don't Stick to one Place.";
                AdsHyzap = true;


            }
            AdsManager.SharedObject().HideHeyzapInterstitial();
            PauseDialog.gameObject.SetActive(true);

        }
        else
        {
            AdsHyzap = false;
            tipText.text = null;
            PauseDialog.gameObject.SetActive(false);
        }


        //---------------fire button touch----------------//
        if (isMobiletouchPosition == true && PlayerPrefs.GetInt("GameFinish") == 0)
        {
            for (int ix = 0; ix < Input.touchCount; ++ix)
            {
                Touch touch = Input.GetTouch(ix);


                if (MobiletouchPosition.Contains(touch.position))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (PlayerPrefs.GetInt("DemoFinish") == 1)
                        {
                            sendFireLink = true;
                            vSlider.value = 0;
                            // Firing empties the reload slider and starts the refill below.
                            reloadCannon = true;
                        }
                        else
                        {
                            if (DemoScript.Firetouch5 == true)
                            {
                                DemoScript.Firetouch5 = true;
                                DemoScript.Scrolltouch4 = false;
                                sendFireLink = true;
                                vSlider.value = 0;
                                reloadCannon = true;
                            }
                        }
                    }
                }
            }
        }
        // The slider refills at 0.43 per second and snaps to 1 at 0.93. From 0 that takes about
        // 0.93 / 0.43 ≈ 2.2 s, during which fire touches are ignored.
        if (reloadCannon == true)
        {
            isMobiletouchPosition = false;
            reloadTime = false;
            if (vSlider.value < 1)
            {
                vSlider.value = vSlider.value + 0.43f * Time.deltaTime;
                if (vSlider.value >= 0.93)
                {
                    vSlider.value = 1;
                    reloadCannon = false;
                    isMobiletouchPosition = true;
                }
            }
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector3 touchPos = touch.position;
            // Flips y from bottom-left to top-left so the touch matches MobileTouchPosition.
            touchPos.y = Screen.height - touchPos.y;


            if (MobileTouchPosition.Contains(touchPos) && PlayerPrefs.GetInt("GameFinish") == 0)
                if (touch.phase == TouchPhase.Began)
                {
                    if (PlayerPrefs.GetInt("DemoFinish") == 1)
                    {
                        sendZoomLink = true;
                    }
                    else { 
                    // During the tutorial, zoom works only at the zoom step. Tapping it advances
                    // the tutorial to the auto step.
                    if (DemoScript.Zoomtouch2 == true && DemoScript.Autotouch3 == false)
                    {
                        sendZoomLink = true;
                        DemoScript.Zoomtouch2 = false;
                        DemoScript.Autotouch3 = true;

                    }
                }
            }
        }
        //-----------------zoom button set---------------------//
        if (sendZoomLink == true || Gun_Camera_CS.Camera_Flag == true)
        {
            if (PlayerCollision.playerhealth > 0 && gameFailed == false && GameButtonClick.isPause==false)
            {
                zoomImage.SetActive(true);
                if (PlayerPrefs.GetInt("DemoFinish") == 1)
                    zoomScroll.SetActive(true);
                else
                {
                    if (DemoScript.Scrolltouch4 == true)
                    {
                        zoomScroll.SetActive(true);
                        Invoke("ScrollCalled", 2f);
                    }
                }

                zScroll = zoomScroll.GetComponent<Slider>();
                if (zScroll.value == 1)
                {
                    checkValue = 1;
                }
                if (zScroll.value == 2)
                {
                    checkValue = 2;
                }
                if (zScroll.value == 3)
                {
                    checkValue = 3;
                }
                // During the tutorial, reaching the top zoom level unlocks the fire step and ends
                // the scroll step.
                if (zScroll.value == 4)
                {
                    checkValue = 4;
                    DemoScript.Firetouch5 = true;
                    DemoScript.Scrolltouch4 = false;
                }

            }
        }
        else{
            // Hides the zoom UI and the meters only during live play, so pause and end states keep
            // the hiding done earlier in this frame.
            if ((sendZoomLink == false && PlayerCollision.playerhealth > 0 && gameFailed == false && GameButtonClick.isPause == false))
            {
                zoomScroll.SetActive(false);
                zoomImage.SetActive(false);
                spMeter.enabled = false;
                dMeter.SetActive(false);
            }
        }


        for (int i = 0; i < Input.touchCount; i++)
        {
            
            Touch touch = Input.GetTouch(i); 


            if (resetTouch.Contains(touch.position))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Same toggle as the "g" key below. Turning the switch on picks a target once
                    // through findClosest.
                    if (switchBtn == false)
                    {
                        findClosest();
                        switchBtn = true;
                    }
                    else if (switchBtn == true)
                    {
                        switchBtn = false;
                    }
                }
            }
        }
        if (Input.GetKeyDown("g"))
        {
            if (switchBtn == false)
            {
                findClosest();
                switchBtn = true;
                print ("false");
            }
            else if (switchBtn == true)
            {
                switchBtn = false;
                print ("true");
            }
        }

	}
	void ScrollCalled(){
	}

	void ZoomCalled(){
	}

	/// <summary>
	/// Queued while the enemies are finished. The player tanks stay visible if the gun camera is
	/// active. Setting gameFailed makes the next Update freeze time and fill in the reward texts.
	/// </summary>
	void GameOver(){
        if (Gun_Camera_CS.Camera_Flag == false)
        {
            player.gameObject.SetActive(false);
            player2.gameObject.SetActive(false);
        }
        if (AdsLead == false)
        {
            AdsManager.SharedObject().ShowLeadboltInterstitial();
            AdsLead = true;
        }
        missioncomplete.gameObject.SetActive (true);
         gameFailed = true;
        }
    void PlayerDeactive()
    {
        if (Gun_Camera_CS.Camera_Flag == false)
        {
            player.gameObject.SetActive(false);
            player2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Runs 2 s after health hits 0. It requests the AdMob interstitial once and sets the failed
    /// state, which Update turns into the MissionFailed panel and a frozen game.
    /// </summary>
    void over()
    {
        if (AdsInter == false)
        {
            AdsManager.SharedObject().ShowAdmobInterstitial();
            AdsInter = true;
        }
        game_helath_Ovr = true;
    }
	/// <summary>
	/// Squared distances are compared to avoid a square root; the ordering is the same. An object
	/// tagged "PlayerP" must exist for playerTank. closest is null when no "enemy" object is found, and
	/// closestLink is only written when one is found.
	/// </summary>
	void findClosest(){
        // UnityEngine.Object converts to bool as true while the object exists, so the search runs
        // if either player tank is still present.
        if (player.gameObject || player2.gameObject)
        {
            GameObject[] locators = GameObject.FindGameObjectsWithTag("enemy");
            GameObject playerTank = GameObject.FindGameObjectWithTag("PlayerP");
            closest = null;
            float distance = Mathf.Infinity;
            Vector3 position = playerTank.transform.position;
            foreach (GameObject go in locators)
            {
                Vector3 diff = (go.transform.position - position);
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                    // Updated on every improvement, so after the loop it holds the nearest enemy.
                    // The strict < keeps the first one found when two enemies are at equal
                    // distance.
                    closestLink = closest;
                }
            }
        }
	}

}
