using UnityEngine;

/// <summary>
/// The on and off look of the sound and music buttons.
/// </summary>
public class AnimButton : MonoBehaviour {

	public Material materialOn;
	public Material materialOff;

	public void Bon() {
		GetComponent<Renderer>().material = materialOn;
	}

	public void Boff() {
		GetComponent<Renderer>().material = materialOff;
	}
}
