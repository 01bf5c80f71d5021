// Stands in for the NGUI plug-in's UILabel (text) and UISlider: they keep what the scripts set;
// nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour { }
