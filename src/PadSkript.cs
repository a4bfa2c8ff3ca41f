using UnityEngine;

/// <summary>
/// The paddle: points, lives and balls of the level, the magnet that is its child, and the pause
/// menu on Escape.
/// </summary>
public class PadSkript : MonoBehaviour {

	public static int lives = 3;

	// Update is called once per frame
	void Update () {
		// Opens what MenuBackToGame closes.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Time.timeScale = 0;
			GameObject.Find("PauseMenuWin").GetComponent<Renderer>().enabled = true;
			GameObject.Find("PlaneClear").GetComponent<Renderer>().enabled = true;
			foreach (string meno in new string[] { "DotykBack", "DotykMenu" }) {
				GameObject dotyk = GameObject.Find(meno);
				dotyk.GetComponent<Renderer>().enabled = true;
				dotyk.GetComponent<Collider>().enabled = true;
			}
			Premenne.JePauza = true;
		}
	}

	public void AddPoint(int body) {
		Main.Score_this_level += body;
	}

	public void AddLife() {
		lives += 1;
	}

	/// <summary>
	/// Counts the balls in play, held ones too, after a ball was added.
	/// </summary>
	public void AddBall() {
		Main.Achiv_ballsnum = GameObject.FindGameObjectsWithTag("Lopta").Length + GameObject.FindGameObjectsWithTag("TrapBall").Length;
		Main.AchievController(12);
	}

	public void StartMagnet() {
		Magnet(true);
	}

	public void StopMagnet() {
		Magnet(false);
		SkuskaMagnetu.PustiLopty();
	}

	void Magnet(bool zapnuty) {
		GameObject magnet = GetComponentInChildren<SkuskaMagnetu>().gameObject;
		magnet.GetComponent<Collider>().enabled = zapnuty;
		magnet.GetComponent<Renderer>().enabled = zapnuty;
		Premenne.ZapnutyMagnet = zapnuty;
	}
}
