using UnityEngine;

/// <summary>
/// The player tank's speedometer. control_Manager switches it off whenever the zoom view is closed
/// or the mission is paused or over.
/// </summary>
public class speedometer : MonoBehaviour {
}
