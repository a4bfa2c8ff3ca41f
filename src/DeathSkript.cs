using UnityEngine;

/// <summary>
/// Holds the effects source that the scripts play through; the level's copy sets it from its own
/// AudioSource.
/// </summary>
public class DeathSkript : MonoBehaviour {

	public static AudioSource GLOBAL_AUDIO_SOURCE;

	// Use this for initialization
	void Start () {
		GLOBAL_AUDIO_SOURCE = GetComponent<AudioSource>();
	}
}
