using UnityEngine;

public class ShortLightSkript : MonoBehaviour {

	public static float LightTime = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down 4 per second; at zero every instance hides its renderer and resets the
		// shared time.
		if (LightTime > 0) {
			LightTime -= 4*Time.deltaTime;
			if(LightTime < 0) {
				GetComponent<Renderer>().enabled = false;
				LightTime = 0;
			}
		}
	}
}
