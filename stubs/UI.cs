// Stand-in for Unity's UI (namespace UnityEngine.UI): the Text and Slider that the game's scripts
// set. Nothing is drawn, and a slider's range is not enforced.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
