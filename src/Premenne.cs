/*
 * Holds global game state in static fields and turns bursts of broken bricks into a combo bonus.
 * Tehlaskript.Die fills lastDestroys, ScoreUpAmount and ScoreUpPosition. Here, Update lets
 * lastDestroyTime run, and once 0.5 s pass without a new break, a burst of two or more bricks pays
 * the summed points times the count. The bonus is shown by a spawned scoreUp pop-up, and the
 * counters are reset.
 */
using UnityEngine;

public class Premenne : MonoBehaviour {

		public static bool ZapnutyFireball = false;
		public static bool ZapnutyMagnet = false;
		public static bool JePauza = false;
		public static bool GameEnd = false;
		public static bool LevelEnd = false;
		public static int lastDestroys = 0;
		public static float lastDestroyTime = 0.0f;
		public static Vector3 ScoreUpPosition;
		public static int ScoreUpAmount = 0;
		public GameObject ScoreUp;

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
			if (lastDestroys > 0) {
					lastDestroyTime += Time.deltaTime;
					if (lastDestroyTime >= 0.5f) {
							if (lastDestroys > 1) {
								// Three bricks worth 10, 20 and 30 in one burst give ScoreUpAmount
								// 60 and a bonus of 60 * 3 = 180, shown in style 1.
								int bonus = ScoreUpAmount * lastDestroys;
								GameObject up = Instantiate(ScoreUp, ScoreUpPosition, Quaternion.identity) as GameObject;
								scoreUp code = up.GetComponent<scoreUp>();
								code.DX = 0;
								code.DY = -10;
								// Maps the last break's world position to the pop-up's 1024x768 units
								// with fixed scales of 35 and 40 per world unit.
								code.X = 1024 / 2 + ScoreUpPosition.x * 35f;
								code.Y = 768 / 2 - ScoreUpPosition.y * 40f;
								code.Text = "+ " + bonus.ToString();
								code.Timeout = 2f;
								// The pop-up style depends on the bonus: 2000 and up gives 3, 500
								// to 1999 gives 2, below 500 gives 1.
								code.UseTyp = 3;
								if(bonus < 2000) {
									code.UseTyp = 2;
								}
								if(bonus < 500) {
									code.UseTyp = 1;
								}
									code.init = true;
									PadSkript code2 = GameObject.Find("Padlicka").GetComponent<PadSkript>();
									code2.AddPoint(bonus);
									// It is cleared only when a bonus is paid; after a single
									// break the next Die, seeing lastDestroys 0, overwrites it
									// anyway.
									ScoreUpAmount = 0;
							}

							lastDestroys = 0;
							lastDestroyTime = 0.0f;
					}
			}
		}
}
