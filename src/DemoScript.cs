using UnityEngine;

/// <summary>
/// The tutorial of a mission scene, taken in four steps: the zoom touch, Auto, the zoom slider at 4
/// and a fire touch. control_Manager and GameButtonClick advance the static steps; pause, Escape,
/// NON_Auto and free firing wait for DemoFinish, which is set once the fire step is taken.
/// </summary>
public class DemoScript : MonoBehaviour {
	public static bool Zoomtouch2;
	public static bool Autotouch3;
	public static bool Scrolltouch4;
	public static bool Firetouch5;

	void Start () {
		// Until the tutorial has been finished once, every mission starts it again at the zoom step.
		if (PlayerPrefs.GetInt("DemoFinish") != 1)
		{
			Zoomtouch2 = true;
			Autotouch3 = false;
			Scrolltouch4 = false;
			Firetouch5 = false;
		}
	}

	void Update () {
		if (Firetouch5 == true && control_Manager.sendFireLink == true)
		{
			PlayerPrefs.SetInt("DemoFinish", 1);
			Firetouch5 = false;
		}
	}
}
