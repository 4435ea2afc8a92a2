/*
 * Runs the main-menu scene each frame from the static mode flags isMenu, isShop, isMission and
 * IsSetting together with PlayerPrefs. Update refreshes the cash labels from HighCash, swaps
 * mission buttons with their locked versions by unlock flag, mirrors the sound and music prefs
 * into on/off icons, and handles Escape to move between shop, mission and menu. It then shows or
 * hides the tank models, canvases, banner ad and quit button. Because the flags are static,
 * scripts in other scenes such as GameButtonClick.Next set them before loading scene 0 to choose
 * the view it opens in. Later blocks overwrite SetActive calls made earlier in the same frame, so
 * their order matters.
 */
using UnityEngine;
using UnityEngine.UI;



    public class MenuManager : MonoBehaviour
    {

        public GameObject soundOn;
        public GameObject soundOff;
        public GameObject MusicOn;
        public GameObject MusicOff;

        public GameObject directLight;
       public GameObject Tank1Spec;
        public GameObject MissionButton;
        public GameObject MissionMenu;
        public GameObject MenuButton;
        public GameObject SettingButton;
        public GameObject QuitButton;
        public GameObject LevelButton;
        public GameObject MainTank;
        public GameObject ShopTank1;
        public GameObject ScrollConves;
        public GameObject PlayConves;
       

        /// <summary>
        /// Static, so the values survive scene loads; isMenu starts true.
        /// </summary>
        public static bool isShop;
        public static bool isMenu = true;
        public static bool isMission;
        public static bool IsSetting;

        public GameObject mission2;
        public GameObject mission2ock;
        public GameObject mission3;
        public GameObject mission3ock;
        public Text cash1Text;
        public Text cash2Text;
        /// <summary>
        /// True only when no mode flag is set; MusicMenu reads it to mute the music.
        /// </summary>
        public static bool isQuit;
    

    void Start()
        {

            Time.timeScale = 1;
            // Clearing GameFinish lets MusicMenu play again in this scene.
            PlayerPrefs.SetInt("GameFinish", 0);
            MenuManager.IsSetting = false;
    }
	
	// Update is called once per frame
	void Update () {

        


        cash1Text.text = "" + PlayerPrefs.GetInt("HighCash");
        cash2Text.text = "" + PlayerPrefs.GetInt("HighCash");
        if (isShop)
        {
            
            // Written every frame while the shop flag is set.
            PlayerPrefs.SetInt("EnterShop", 1);

        }

        // Any value other than 1, including a missing key, which reads as 0, shows the locked
        // button.
        if (PlayerPrefs.GetInt("SecondLevel")==1)
        {
            mission2.SetActive(true);
            mission2ock.SetActive(false); 
        }
        else
        {
            mission2.SetActive(false);
            mission2ock.SetActive(true);
        }

        if (PlayerPrefs.GetInt("thirdLevel") == 1)
        {
            mission3.SetActive(true);
            mission3ock.SetActive(false);
        }
        else
        {
            mission3.SetActive(false);
            mission3ock.SetActive(true);
        }
          








            if (MenuManager.IsSetting)
        {
            SettingButton.gameObject.SetActive(true);
        }
        else
        {
            SettingButton.gameObject.SetActive(false);
        }
        // Escape closes the settings panel when it is open.
        if (Input.GetKeyDown(KeyCode.Escape)  && IsSetting)
        {
            Invoke("settingFalse", 0f);
           
        }
        // Values other than 0 or 1 leave both icons as they were.
        if (PlayerPrefs.GetInt("sound") == 0)
            {

                soundOn.gameObject.SetActive(true);
                soundOff.gameObject.SetActive(false);

            }

            else if (PlayerPrefs.GetInt("sound") == 1)
            {

                soundOn.gameObject.SetActive(false);
                soundOff.gameObject.SetActive(true);


            }
            if (PlayerPrefs.GetInt("music") == 0)
            {

                MusicOn.gameObject.SetActive(true);
                MusicOff.gameObject.SetActive(false);


            }
            else if (PlayerPrefs.GetInt("music") == 1)
            {

                MusicOn.gameObject.SetActive(false);
                MusicOff.gameObject.SetActive(true);


            }
           

            // Only toggles on the plain menu, since the shop, mission and settings screens are
            // excluded.
            if (Input.GetKeyDown(KeyCode.Escape) && !(isShop) && !(isMission) && !(IsSetting)) {
                isMenu = !isMenu;
            }

            // From the mission screen, Escape moves to the shop through shopcalled.
            if (Input.GetKeyDown(KeyCode.Escape) && isMission && PlayerPrefs.GetInt("EnterShop") == 0 && !isShop)
            {
                Invoke("shopcalled", 0f);
            }

            // From the shop, Escape returns to the menu and clears EnterShop.
            if (Input.GetKeyDown(KeyCode.Escape) && isShop && !isMission && PlayerPrefs.GetInt("EnterShop") == 1)
            {

                isShop = false;
                isMission = false;
                PlayerPrefs.SetInt("EnterShop", 0);
                isMenu = true;
            }
            // The banner ad is shown or hidden every frame to match isMenu.
            if (isMenu) {
                AdsManager.SharedObject().ShowBanner();
                MenuButton.gameObject.SetActive(true);
               
                ShopTank1.gameObject.SetActive(false);
                MainTank.gameObject.SetActive(true);
            ScrollConves.gameObject.SetActive(false);

            } else { 
			
			      AdsManager.SharedObject().HideBanner();
     	      ShopTank1.gameObject.SetActive(true);
              MainTank.gameObject.SetActive(false);
            PlayConves.gameObject.SetActive(false);
            ScrollConves.gameObject.SetActive(true);
            MenuButton.gameObject.SetActive(false);



        }

            // The quit button appears only when no mode flag is set, e.g. after Escape has toggled
            // isMenu off.
            if (isShop || isMenu ||isMission) {

                   QuitButton.gameObject.SetActive(false);
                isQuit = false;
            } 
			
			else {
			 isQuit = true;
                QuitButton.gameObject.SetActive(true);
            }

			if (isMission) {
                MissionMenu.gameObject.SetActive(true);



            }
			else {
                MissionMenu.gameObject.SetActive(false);
            }

            // Runs after the menu block and sets the tank models again, so its result wins;
            // outside the shop MainTank comes back only when isMenu is true.
            if (isShop) {
			
			Tank1Spec.gameObject.SetActive(true);
			directLight.gameObject.SetActive (true);
			MissionButton.gameObject.SetActive (true);
			MainTank.gameObject.SetActive(false);
            ShopTank1.gameObject.SetActive (true);
			ScrollConves.gameObject.SetActive (true);
			} 
			
			else {

			directLight.gameObject.SetActive(false);
			MissionButton.gameObject.SetActive(false);
			Tank1Spec.gameObject.SetActive(false);
			ScrollConves.gameObject.SetActive (false);
		
                ShopTank1.gameObject.SetActive(false);
              if (isMenu) {
                MainTank.gameObject.SetActive(true);
             }
			}
		

        }

        void settingFalse() {
            IsSetting = false;

        }

    void shopcalled()
    {
        isShop = true;
        PlayerPrefs.SetInt("EnterShop", 1);
        isMenu = false;
        isMission = false;
    }
    
}
