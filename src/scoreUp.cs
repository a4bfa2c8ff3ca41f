/*
 * Shows a floating text label that, once init is set, drifts by DX and DY per second, speeds up
 * 10% every 0.05 s and destroys its GameObject when Timeout runs out. OnGUI draws Text at X, Y in
 * a 1024x768 layout scaled by screen height.
 */
using UnityEngine;

public class scoreUp : MonoBehaviour {

	public GUISkin customSkin1;
	public GUISkin customSkin2;
	public GUISkin customSkin3;

	/// <summary>
	/// Values 1 to 3 pick a skin; any other value keeps the current GUI.skin.
	/// </summary>
	public int UseTyp = 1;

	public string Text = "";
	public float X;
	public float Y;
	public float DX;
	public float DY;
	public float Timeout;
	/// <summary>
	/// Update and OnGUI do nothing until this is true, so set the fields before it.
	/// </summary>
	public bool init = false;
	
	private float accelerate = 0;
	private float animTime = 0;
	private int animSkin = 0;

	float originalWidth = 1024.0f; // define here the original resolution
	float originalHeight = 768.0f; // you used to create the GUI contents 
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (init == false) {return;}

		X = X + (DX * Time.deltaTime);
		Y = Y + (DY * Time.deltaTime);

		accelerate = accelerate + Time.deltaTime;
		// Leftover time carries over: 0.12 s gives two boosts (1.21x) and leaves 0.02 s.
		while (accelerate >= 0.05f) {
			accelerate = accelerate - 0.05f;
			DX = DX * 1.1f;
			DY = DY * 1.1f;
		}

		Timeout = Timeout - Time.deltaTime;
		if (Timeout <= 0) {Destroy(gameObject);}

		animTime = animTime + Time.deltaTime;
		while (animTime >= 0.05f) {
			animTime = animTime - 0.05f;
			if (animSkin == 0) {animSkin = 1;} else {animSkin = 0;}
		}

	}

	void OnGUI() {

		if (init == false) {return;}

		// compute a scale and a translation matrix
		Vector3 scale =  new Vector3(Screen.height / originalHeight,Screen.height / originalHeight,1.0f);
		float realScale = Screen.width / originalWidth;
		Matrix4x4 svMat = GUI.matrix; // save current matrix

		// substitute matrix
		GUI.matrix = Matrix4x4.TRS(new Vector3((realScale - scale.y) / 2.0f * originalWidth , 0, 0), Quaternion.identity, scale);

		// When the time scale is zero, the label is hidden.
		if (Time.timeScale != 0) {
			if (UseTyp == 1) {
				GUI.skin = customSkin1;
			}
			if (UseTyp == 2) {
				GUI.skin = customSkin2;
			}
			if (UseTyp == 3) {
				GUI.skin = customSkin3;
			}

			GUI.Label(new Rect(X, Y, 250, 100), Text);
		}

		// Restoring the matrix keeps later GUI drawing unscaled.
		GUI.matrix = svMat;
	}

}
