// Stand-in for the FingerGestures plug-in: a TapRecognizer sends OnTap(TapGesture) to its object
// when the screen is tapped. Only the members the scripts use.
using UnityEngine;

public class TapGesture { }

public class TapRecognizer : MonoBehaviour
{
	/// <summary>A tap on the screen, as the touch input gives it.</summary>
	public void Tap() => gameObject.SendMessage("OnTap", new TapGesture());
}
