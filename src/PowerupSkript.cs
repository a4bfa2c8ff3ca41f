/*
 * Drives a falling power-up pickup. Each frame it spins the object, shows one sprite-sheet cell by
 * setting the material's texture offset and scale, and removes it once it drops below y = -10. On
 * a collision with anything, it applies the effect chosen by its own tag (TypPowerUp1 to 9 or
 * TypPowerUpx1); Tehlaskript.SpawnPowerUp sets that tag and curentCell. Effects act on the paddle
 * found by the name Padlicka and on objects tagged Lopta. Each one raises achievement counters,
 * awards points through PadSkript.AddPoint and spawns a fading label through TextPowerUp, then the
 * pickup destroys itself.
 */
using UnityEngine;

public class PowerupSkript : MonoBehaviour {

	/// <summary>
	/// colCount and rowCount split the texture into a grid; curentCell picks a cell, counted along
	/// each row first.
	/// </summary>
	public int colCount =  8;
	public int rowCount =  1;
	public int rowNumber = 0;
	public int colNumber = 0;
	public int totalCells = 8;
	public int curentCell = 1;
	public int fps = 8;

	public AudioClip[] blipAudio;
	public GameObject textPrefab;
	private GameObject atachedText;
	private GameObject atachedBall;

	private Vector2 offset;
	public int pointValue = 15;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		SetCell();
		transform.Rotate (0, 0, 200*Time.deltaTime);
		if (transform.position.y < -10) {
			Destroy(this.gameObject);
			Debug.Log("powerup destroied");
				}
	}

	/// <summary>
	/// Turns curentCell into a UV offset: column u = cell % colCount, row v = cell / colCount, with
	/// rows counted from the top, hence the subtraction from 1 - size. With the default 8x1 grid
	/// and cell 3: size (0.125, 1), u 3, v 0, offset (0.375, 0).
	/// </summary>
	void SetCell()
	{
				float sizeX = 1.0f / colCount;										
				float sizeY = 1.0f / rowCount;
				Vector2 size = new Vector2 (sizeX, sizeY);
				int u = curentCell % colCount;										
				int v = curentCell / colCount;
				float offsetX = (u + colNumber) * size.x;							
				float offsetY = (1.0f - size.y) - (v + rowNumber) * size.y;
				Vector2 offset = new Vector2 (offsetX, offsetY);										
				GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", offset);
				GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", size);
		}

		/// <summary>
		/// Same mapping as SetCell, but the cell comes from the clock: Time.time * fps, truncated
		/// and wrapped by totalCells, so 8 cells at 8 fps loop once per second. Its parameters hide
		/// the fields of the same names.
		/// </summary>
		void SetSpriteAnimation(int colCount,int rowCount,int rowNumber,int colNumber, int totalCells, int fps)
		{
				int index = (int)(Time.time * fps);																
				index = index % totalCells;										
				float sizeX = 1.0f / colCount;									
				float sizeY = 1.0f / rowCount;
				Vector2 size = new Vector2 (sizeX, sizeY);
				int u = index % colCount;										
				int v = index / colCount;
				float offsetX = (u + colNumber) * size.x;							
				float offsetY = (1.0f - size.y) - (v + rowNumber) * size.y;
				Vector2 offset = new Vector2 (offsetX, offsetY);										
				GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", offset);
				GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", size);
		}

		/// <summary>
		/// Spawns the label prefab, moves it to the fixed point (0, 3, -103), turns it 180 degrees
		/// about y and picks label numik through cell index numik - 1. Does nothing when no prefab
		/// is set.
		/// </summary>
		public void TextPowerUp(int numik){
			if(textPrefab == null) {
				return;
			}
			atachedText = (GameObject) Instantiate(textPrefab, transform.position, Quaternion.identity);
			if(atachedText){
				TextUp code = atachedText.GetComponent<TextUp>();
				atachedText.transform.position = new Vector3(0,3f,-103f);
				atachedText.transform.Rotate(0, 180, 0);
				code.curentCell = numik - 1;
			}
		}
	
	void OnCollisionEnter(Collision col)
	{
		// This reads the pickup's own tag, not the other collider's; each tag matches one branch,
		// so only one effect runs.
		if(tag == "TypPowerUp1") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_padle_big += 1;  Main.AchievController(2);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.StopMagnet();
			code.AddPoint(pointValue);
			GameObject padlicka = GameObject.Find("Padlicka");
			Vector3 wide = padlicka.transform.localScale;
			// The paddle widens by one unit only while the result stays under 10: 9.5 would become
			// 10.5, so the width stays 9.5.
			wide.x += 1f;
			if(wide.x < 10) {
				padlicka.transform.localScale = wide;
			}
			
			TextPowerUp(1);
		}
		if(tag == "TypPowerUp2") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_padle_small += 1;  Main.AchievController(3);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.StopMagnet();
			code.AddPoint(pointValue + 10);
			GameObject padlicka = GameObject.Find("Padlicka");
			Vector3 wide = padlicka.transform.localScale;
			wide.x -= 1f;
			// It shrinks only while the result stays above 1: 1.8 would become 0.8, so that step
			// is refused.
			if(wide.x > 1) {
				padlicka.transform.localScale = wide;
				
			}

			TextPowerUp(8);
		}
		if(tag == "TypPowerUp3") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_small += 1;  Main.AchievController(4);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddPoint(pointValue + 5);
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Lopta");
			foreach (GameObject item in gameObjects)
			{
				Vector3 wide = item.transform.localScale;
				wide.x -= 0.2f;
				wide.y -= 0.2f;
				wide.z -= 0.2f;
				// The whole shrink is skipped for a ball whose x scale would fall to 0.3 or below;
				// from 1.0 the steps go 0.8, 0.6, 0.4, and then stop.
				if(wide.x > 0.3) {
					item.transform.localScale = wide;
				}
			}

			TextPowerUp(2);
		}
		if(tag == "TypPowerUp4") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_big += 1;  Main.AchievController(5);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddPoint(pointValue);
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Lopta");
			foreach (GameObject item in gameObjects)
			{
				Vector3 wide = item.transform.localScale;
				wide.x += 0.2f;
				wide.y += 0.2f;
				wide.z += 0.2f;
				// It grows by 0.2 per axis only while the new x scale stays under 1.2: 0.6 becomes
				// 0.8, but a ball at about 1.0 is left as it is.
				if(wide.x < 1.2) {
					item.transform.localScale = wide;
				}
			}

			TextPowerUp(3);
		}
		if(tag == "TypPowerUp5") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_slow += 1;  Main.AchievController(6);
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Lopta");
			foreach (GameObject item in gameObjects)
			{
				Vector3 zrychlenie = item.GetComponent<Rigidbody>().velocity;
				// A single push against the velocity, 20 times its size, which slows the ball down
				// without capping it. Velocity (5, 3, 0) gets the force (-100, -60, 0).
				item.GetComponent<Rigidbody>().AddForce(-zrychlenie.x*20, -zrychlenie.y*20, -zrychlenie.z*20);										
			}

			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddPoint(pointValue + 5);

			TextPowerUp(8);
		}
		if(tag == "TypPowerUp6") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_speed += 1;  Main.AchievController(7);
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Lopta");
			foreach (GameObject item in gameObjects)
			{
				Vector3 zrychlenie = item.GetComponent<Rigidbody>().velocity;
				// The same push with the sign flipped, so it speeds the ball up along its current
				// direction.
				item.GetComponent<Rigidbody>().AddForce(zrychlenie.x*20, zrychlenie.y*20, zrychlenie.z*20);										
			}
			
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddPoint(pointValue + 5);

			TextPowerUp(8);
		}
		if(tag == "TypPowerUp7") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_double += 1;  Main.AchievController(8);
			// The extra ball is cloned from any existing ball, from one the magnet holds when no
			// ball tagged Lopta is free.
			GameObject lopta = GameObject.FindGameObjectWithTag("Lopta");
			if(lopta == null) {
				lopta = GameObject.FindGameObjectWithTag("TrapBall");
			}
			// The clone appears 0.8 above the pickup. It is made non-kinematic and retagged Lopta
			// because a copy of a held TrapBall would carry that state and tag. It is then
			// launched up and to the right with a fixed force.
			atachedBall = (GameObject) Instantiate(lopta, transform.position + new Vector3 (0, 0.8f,0), Quaternion.identity);
			atachedBall.GetComponent<Rigidbody>().isKinematic = false;
			atachedBall.GetComponent<Rigidbody>().AddForce(300, 300, 0);										
			atachedBall.tag = "Lopta";
			
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddBall();
			code.AddPoint(pointValue);

			TextPowerUp(4);
		}
		if(tag == "TypPowerUp8") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_ball_fire += 1;  Main.AchievController(9);
			// Fireball is switched on only while it is off. Every Lopta and TrapBall gets its
			// particle fire, objects tagged Fakelighty become visible, and each brick tagged tehla
			// becomes a trigger through StartTrigger, which also sets the flag that a second
			// pickup checks.
			if(!Premenne.ZapnutyFireball) {
				GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Lopta");
				foreach (GameObject item in gameObjects)
				{
					ParticleSkript code2 = item.GetComponentInChildren<ParticleSkript>();
					code2.FireStart();
				}

				GameObject[] gameObjects2 = GameObject.FindGameObjectsWithTag("TrapBall");
				foreach (GameObject item in gameObjects2)
				{
					ParticleSkript code2 = item.GetComponentInChildren<ParticleSkript>();
					code2.FireStart();
				}

				GameObject[] gameObjects3 = GameObject.FindGameObjectsWithTag("Fakelighty");
				foreach (GameObject item in gameObjects3)
				{
					item.GetComponent<Renderer>().enabled = true;
				}
				
				GameObject[] gameObjects4 = GameObject.FindGameObjectsWithTag("tehla");
				foreach (GameObject item in gameObjects4)
				{
					Tehlaskript code2 = item.GetComponent<Tehlaskript>();
					code2.StartTrigger();
				}
			}

			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.StopMagnet();
			code.AddPoint(pointValue);
			TextPowerUp(5);
		}
		if(tag == "TypPowerUp9") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_life += 1;  Main.AchievController(10);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.AddLife();
			code.AddPoint(pointValue);
			TextPowerUp(6);
		}
		if(tag == "TypPowerUpx1") {
			Main.Achiv_bonusnum += 1;  Main.AchievController(1);
			Main.Achiv_padle_magnet += 1;  Main.AchievController(11);
			PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
			code.StartMagnet();
			code.AddPoint(pointValue);
			TextPowerUp(7);
		}

		// This runs after whichever branch matched, even when none did, so a pickup never lasts
		// past its first collision.
		Destroy(this.gameObject);		//Destroy the powerup
	}
}
