// Stands in for the Unity engine's UI components (UnityEngine.UI): Slider and Text keep the value
// the scripts set; nothing is drawn.
namespace UnityEngine.UI {

	public class Slider : Behaviour {
		public float value;
	}

	public class Text : Behaviour {
		public string text;
	}
}
