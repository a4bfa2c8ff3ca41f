using UnityEngine;

/// <summary>
/// The ball's fire effect, a child of the ball, hidden until the fire power-up starts it.
/// </summary>
public class ParticleSkript : MonoBehaviour {

	public void FireStart() {
		GetComponent<Renderer>().enabled = true;
	}
}
