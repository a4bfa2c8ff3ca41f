/*
 * Slides an object from a start position to an end position and back, on x, y or both. Vysun
 * starts the move toward End and Zasun the move back to Start, either at once or after a delay run
 * as a coroutine that also plays a blip sound. Update moves each axis a step every frame and stops
 * it at its target. A move started through a coroutine raises Main.Posuvanie by one, and Update
 * lowers it again once both axes have stopped.
 */
using UnityEngine;
using System.Collections;

public class Posun : MonoBehaviour {

	/// <summary>
	/// 0 while idle, 1 or 2 once a delayed move out or back has begun; a nonzero value means this
	/// object has counted itself into Main.Posuvanie.
	/// </summary>
	private int StavPosunu = 0;
	public float Startx;
	public float Starty;
	public bool MoveOnStart = true;
	public float PauseLength = 0.1f;
	public float Speed = 20f;
	public float Endx;
	public float Endy;
	public bool XAxeMove;
	public bool YAxeMove;
	public AudioClip[] blipAudio;
	/// <summary>
	/// Per-axis command read by Update: 0 stopped, 1 toward End, 2 toward Start. Each axis clears
	/// its own value when it arrives.
	/// </summary>
	private int posuvatkox = 0;
	private int posuvatkoy = 0;

	void Start(){
		if (MoveOnStart) {
				StartCoroutine ("pauza", 0f);
		}
		// An axis that doesn't move takes its start coordinate from the current position, so the
		// assignment below leaves it where it is.
		if (!XAxeMove) {
				Startx = transform.position.x;
		}
		if (!YAxeMove) {
				Starty = transform.position.y;
		}
		transform.position = new Vector3 (Startx, Starty, transform.position.z);
	}

	IEnumerator pauza(float p) {
		if (StavPosunu == 0) {
			Main.Posuvanie++;
		}
		// A delay of 0 means PauseLength, so MoveOnStart waits PauseLength before moving.
		if (p == 0) {
			p = PauseLength;
		}
		yield return new WaitForSeconds(p);
		posuvatkox = 1;
		posuvatkoy = 1;
		StavPosunu = 1;
		if (blipAudio.Length != 0 && Main.SETTING_Sound) {
			DeathSkript.GLOBAL_AUDIO_SOURCE.PlayOneShot (blipAudio[0], 1f);
		}
	}

	IEnumerator pauza2(float p) {
		if (StavPosunu == 0) {
			Main.Posuvanie++;
		}
		yield return new WaitForSeconds(p);
		posuvatkox = 2;
		posuvatkoy = 2;
		StavPosunu = 2;
		if (blipAudio.Length > 1 && Main.SETTING_Sound) {
			DeathSkript.GLOBAL_AUDIO_SOURCE.PlayOneShot (blipAudio[1], 1f);
		}
	}

	/// <summary>
	/// A nonzero delay goes through the coroutine; zero starts the move at once, with no sound and
	/// without touching StavPosunu or Main.Posuvanie.
	/// </summary>
	public void Vysun(float p) {
		if (p != 0) {
						StartCoroutine ("pauza", p);
				} else {
						posuvatkox = 1;
						posuvatkoy = 1;
				}
	}

	public void Zasun(float p) {
		if (p != 0) {
						StartCoroutine ("pauza2", p);
				} else {
						posuvatkox = 2;
						posuvatkoy = 2;
				}
	}

	void Update() {
		if (posuvatkoy == 1) {
			if (transform.position.y < Endy && YAxeMove) {
					transform.Translate (0, Speed * Time.deltaTime, 0);
					// An overshoot is pulled back onto Endy in the same frame: y 4.9, Speed 20 and
					// a frame of 0.02 s step to 5.3, which is clamped to 5.
					if (transform.position.y > Endy) {
							transform.position = new Vector3 (transform.position.x, Endy, transform.position.z);
							posuvatkoy = 0;
					}
			} else {
					posuvatkoy = 0;					
			}
		}
		if (posuvatkox == 1) {
			if (transform.position.x > Endx && XAxeMove) {
					transform.Translate (Speed * Time.deltaTime, 0, 0);
				if (transform.position.x < Endx) {
						transform.position = new Vector3 (Endx, transform.position.y, transform.position.z);
						posuvatkox = 0;
				}
			} else {
					posuvatkox = 0;					
			}
		}
		if (posuvatkoy == 2) {
			if (transform.position.y > Starty && YAxeMove) {
					transform.Translate (0, -1f * Speed * Time.deltaTime, 0);
					if (transform.position.y < Starty) {
							transform.position = new Vector3 (transform.position.x, Starty, transform.position.z);
							posuvatkoy = 0;
					}
			} else {
					posuvatkoy = 0;					
			}
		}
		if (posuvatkox == 2) {
			if (transform.position.x < Startx && XAxeMove) {
					transform.Translate (-1f * Speed * Time.deltaTime, 0, 0);
				if (transform.position.x > Startx) {
						transform.position = new Vector3 (Startx, transform.position.y, transform.position.z);
						posuvatkox = 0;
				}
			} else {
					posuvatkox = 0;					
			}
		}
		// Pairs with the increment in pauza and pauza2, so the counter drops once for each counted
		// move, and only after both axes are idle.
		if (posuvatkox == 0 && posuvatkoy == 0 && StavPosunu != 0) {
			Main.Posuvanie--;
			StavPosunu = 0;
		}
	}

}
