using UnityEngine;

/// <summary>
/// Handles the menu scene's buttons, the counterpart of GameButtonClick. The screens are MenuManager's
/// static flags; sound and music are stored in PlayerPrefs as 0 (on) or 1 (off).
/// </summary>
public class ButtonClick : MonoBehaviour {
	public static bool isPause;

	public void Play()
	{
		MenuManager.isShop = true;
		MenuManager.isMenu = false;
		MenuManager.isMission = false;
	}

	public void Mission()
	{
		MenuManager.isMission = true;
		MenuManager.isShop = false;
		// EnterShop 0 lets MenuManager's Escape go back from the mission list to the shop.
		PlayerPrefs.SetInt("EnterShop", 0);
	}

	public void LoadMission(int level)
	{
		Application.LoadLevelAsync(level);
	}

	public void Setting()
	{
		MenuManager.IsSetting = true;
	}

	public void SoundON()
	{
		PlayerPrefs.SetInt("sound", 0);
	}

	public void SoundOFF()
	{
		PlayerPrefs.SetInt("sound", 1);
	}

	public void MusicON()
	{
		PlayerPrefs.SetInt("music", 0);
	}

	public void MusicOFF()
	{
		PlayerPrefs.SetInt("music", 1);
	}

	public void Quit()
	{
		Application.Quit();
	}
}
