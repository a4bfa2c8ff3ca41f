using UnityEngine;

public class ShortLightSkript : MonoBehaviour {

	public static float LightTime = 0;
	// Time.time of the frame whose countdown step is taken, so the shared time drains once a frame.
	static float odpocitane = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down 4 per second, however many instances there are; below zero every instance
		// hides its renderer, and the next frame resets the shared time.
		if (LightTime > 0 && odpocitane != Time.time) {
			odpocitane = Time.time;
			LightTime -= 4*Time.deltaTime;
		}
		if(LightTime < 0) {
			GetComponent<Renderer>().enabled = false;
			if(odpocitane != Time.time) {
				LightTime = 0;
			}
		}
	}
}
