using UnityEngine;

/// <summary>
/// Shakes the camera while shakeInt is positive and shows or hides the background prefab when
/// podklad changes.
/// </summary>
public class Shake : MonoBehaviour {

	//how much it shakes
	public static float shakeInt = 0;
	//how fast it decreases
	public float decrease = 5;
	//how big the shake is
	public float magnitude = .1f;
	//the shaking itself
	private Quaternion originalRot;
	private Vector3 originalPos;
	private Quaternion changeRot;
	public static bool podklad = false;
	private bool zalpodklad = false;
	public GameObject podkladPrefab;
	private GameObject podkladInstant;
	
	// Use this for initialization
	void Start () {
		originalPos = transform.position;
		originalRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {

		// Acts only when podklad changes, so one instance is created or destroyed per change.
		if (podklad != zalpodklad) {
			zalpodklad = podklad;
						if (podklad) {
								podkladInstant = (GameObject) Instantiate(podkladPrefab, new Vector3(0,0,-1f), Quaternion.identity);
						} else {
								DestroyObject (podkladInstant);
						}
				}

			//Shaking mechanics

			if(shakeInt < 0.0f || Time.timeScale == 0) {
					shakeInt = 0.0f;
					transform.rotation = originalRot;
					transform.position = originalPos;
			}
			if (shakeInt != 0) {
					// shakeInt falls by decrease per second, so 3.0 at a decrease of 5 lasts 0.6
					// s.
					shakeInt -= decrease*Time.deltaTime;
			}
			//Keeps it shaking
			if (shakeInt > 0.0f) {
					changeRot = transform.rotation;
					// The jitter is added straight to quaternion components, so it is kept small
					// by magnitude and shrinks as shakeInt falls.
					changeRot.x += Random.Range(-magnitude*(shakeInt/2.0f), 
					                         magnitude*(shakeInt/2.0f));
					changeRot.y += Random.Range(-magnitude*(shakeInt/2.0f), 
					                         magnitude*(shakeInt/2.0f));
					transform.rotation = changeRot;
			}
	}
}
