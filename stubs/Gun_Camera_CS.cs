// Stand-in for the tank kit's gun camera, a renderer part: only its static Camera_Flag, true while
// the gun sight view is on. Nothing here switches it on.
public class Gun_Camera_CS : UnityEngine.MonoBehaviour
{
	public static bool Camera_Flag;
}
