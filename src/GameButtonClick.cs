/*
 * Button handlers for the in-game pause, complete and failed dialogs. Most handlers reset
 * Time.timeScale to 1, show the loading image, text and slider, and start an async load of either
 * the current scene or scene 0; Update then copies the load's progress into the slider every
 * frame. The complete handlers also save progress in PlayerPrefs by adding mission cash to
 * HighCash and setting the next level's unlock flag. Other buttons set static flags on
 * control_Manager, DemoScript and MenuManager that other scripts read.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameButtonClick : MonoBehaviour {
	/// <summary>
	/// Set by pauseFunction only when DemoFinish is 1, and cleared by Resume.
	/// </summary>
	public static bool isPause;
    public static bool IsEnter;


    public  GameObject pauseDialog;
	public GameObject CompleteDialog;
    public GameObject FailedDialog;
  
    
	private Animator 	PauseAnimator;
	private Animator 	CompleteAnimator;
    private Animator FailedAnimator;

	public  Slider loadSlider;
	public static bool IsSound = true;
	public static bool IsMusic = true;
	/// <summary>
	/// Null until a handler starts a load, so Update leaves the slider alone until then.
	/// </summary>
	AsyncOperation async;

	
   public GameObject loadingImage;
    public GameObject loadingText;
	// Use this for initialization
	void Start () {
		
		// Time.timeScale is global and survives scene loads, so it is reset here and in each
		// handler before loading.
		Time.timeScale = 1;
		loadingImage.SetActive (false);
        loadingText.SetActive(false);
        IsEnter = false;
        loadSlider.gameObject.SetActive(false);
        PauseAnimator = pauseDialog.GetComponent<Animator>();
		CompleteAnimator = CompleteDialog.GetComponent<Animator>();
        FailedAnimator = FailedDialog.GetComponent<Animator>();
        isPause = false;
		// MenuManager's Escape handling reads EnterShop, so clearing it here starts this scene
		// outside the shop state.
		PlayerPrefs.SetInt ("EnterShop", 0);
		
	}
	// Update is called once per frame
	void Update () {
		if (async != null) {
			loadSlider.value = async.progress;
		}
	}

	public void PauseRestart(){
         Time.timeScale = 1;
        loadSlider.enabled = true;
		loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
		control_Manager.timeScaleZero = false;
		// Reloads the scene that is currently open.
		async = Application.LoadLevelAsync (Application.loadedLevel);
		// Sets the slider right away, before Update's first poll.
		loadSlider.value = async.progress;
	}
	public void CompleteRestart()
	{
        Time.timeScale = 1;
        loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
		control_Manager.timeScaleZero = false;
		async = Application.LoadLevelAsync (Application.loadedLevel);
		loadSlider.value = async.progress;
	}

    public void FailedRestart()
    {
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        control_Manager.timeScaleZero = false;
        async = Application.LoadLevelAsync(Application.loadedLevel);
        loadSlider.value = async.progress;
    }

    void cancel() {
        Time.timeScale = 1;                  
    }
	
	void restartCalled()
	{
       
		Invoke ("cancel", 0f);
		loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        control_Manager.timeScaleZero = false;
		async = Application.LoadLevelAsync (Application.loadedLevel);
		loadSlider.value = async.progress;
		
	}
	
	public void pauseFunction()
	{
        // Pausing is only allowed once the PlayerPrefs flag DemoFinish is 1.
        if (PlayerPrefs.GetInt("DemoFinish") == 1)
        {
            GameButtonClick.isPause = true;
        }


    }
	
	public void Resume()
	{
        
		isPause = false;
		
	}
	
	void ResumeCalled()
	{
		isPause = false;
    }
	
	public void PauseMenu()
	{
        Time.timeScale = 1;
        loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        async = Application.LoadLevelAsync (0);
		loadSlider.value = async.progress;
	}

    public void ComplteMenu()
    {
        Time.timeScale = 1;
        int missionCash = PlayerPrefs.GetInt("totalMissionCash");
        print("missionCash" + missionCash);

        // Cash is added only when the mission's cash is higher than HighCash, and then HighCash
        // becomes their sum; e.g. 300 against 200 gives 500, but 100 against 500 leaves 500.
        if (missionCash > PlayerPrefs.GetInt("HighCash"))
        {
            int total = missionCash + PlayerPrefs.GetInt("HighCash");
            print("total" + total);
            PlayerPrefs.SetInt("HighCash", total);
        }
        // Level 1 unlocks SecondLevel, level 2 thirdLevel and level 3 forthLevel; MenuManager
        // reads the first two to show mission buttons.
        if (Application.loadedLevel == 1)
        {
            PlayerPrefs.SetInt("SecondLevel", 1);
        }
        if (Application.loadedLevel == 2)
        {
            PlayerPrefs.SetInt("thirdLevel", 1);
        }
        if (Application.loadedLevel == 3)
        {
            PlayerPrefs.SetInt("forthLevel", 1);
        }

        loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        async = Application.LoadLevelAsync (0);
		loadSlider.value = async.progress;
	}
    public void FailedMenu()
    {
        Time.timeScale = 1;

        loadingImage.SetActive(true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        async = Application.LoadLevelAsync(0);
        loadSlider.value = async.progress;
    }
    void MenuCalled()
	{
		loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        async = Application.LoadLevelAsync (0);
		loadSlider.value = async.progress;
	}
	
	/// <summary>
	/// Same saving as ComplteMenu, but it also sets MenuManager's static flags so that scene 0
	/// opens in the shop view.
	/// </summary>
	public void Next()
	{
        Time.timeScale = 1;
        int missionCash = PlayerPrefs.GetInt("totalMissionCash");
        print("missionCash" + missionCash);

        if (missionCash > PlayerPrefs.GetInt("HighCash"))
        {
            int total = missionCash + PlayerPrefs.GetInt("HighCash");
            print("total" + total);
            PlayerPrefs.SetInt("HighCash", total);
        }
        if (Application.loadedLevel == 1)
        {
            PlayerPrefs.SetInt("SecondLevel", 1);
        }
        if (Application.loadedLevel == 2)
        {
            PlayerPrefs.SetInt("thirdLevel", 1);
        }
        if (Application.loadedLevel == 3)
        {
            PlayerPrefs.SetInt("forthLevel", 1);
        }
        PlayerPrefs.SetInt ("EnterShop", 0);
		MenuManager.isShop = true;
		MenuManager.isMenu = false;
		MenuManager.isMission = false;
		loadingImage.SetActive (true);
        loadingText.SetActive(true);
        loadSlider.gameObject.SetActive(true);
        async = Application.LoadLevelAsync (0);
		loadSlider.value = async.progress;
	}

	public void Auto()
	{
        

        // After DemoFinish the button simply enables auto control; before it, it only acts at the
        // step where Autotouch3 is the only flag set, then moves on to Scrolltouch4.
        if (PlayerPrefs.GetInt("DemoFinish") == 1)
        {
            
            control_Manager.AutoControl = true;
        }
        else if (DemoScript.Autotouch3 == true && DemoScript.Firetouch5 == false && DemoScript.Scrolltouch4 == false && DemoScript.Zoomtouch2 == false)
        {
            control_Manager.AutoControl = true;
            DemoScript.Scrolltouch4 = true;
            DemoScript.Autotouch3 = false;
        }
    }
    public void NON_Auto()
    {
        // Does nothing until DemoFinish is 1.
        if(PlayerPrefs.GetInt("DemoFinish") == 1)
        {
            print("No button is pressed");
            control_Manager.AutoControl = false;
        }
       
    }
	public void MapON()
	{
		
		control_Manager.MapOnOff = true;
	}
	public void MapOFF()
	{
		
		control_Manager.MapOnOff = false;
	}

}
