/*
 * A magnet surface that catches balls. When a Lopta ball touches this object's own collider, it
 * plays a hit sound (the second clip plus screen shake during fireball) and releases any ball
 * already held. It then freezes the new ball as kinematic, retags it TrapBall, stores its
 * velocity, and shows and enables the object named Dotystart. PustiLopty frees every TrapBall and
 * pushes each one along the stored velocity.
 */
using UnityEngine;

public class SkuskaMagnetu : MonoBehaviour {

	private GameObject trapBall = null;
	/// <summary>
	/// One value shared by all magnets: the velocity of the last caught ball, which every released
	/// ball is pushed along.
	/// </summary>
	public static Vector3 zrychlenie;
	public AudioClip[] blipAudio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision col)
	{
		foreach (ContactPoint contact in col.contacts)
		{
			if (contact.thisCollider == GetComponent<Collider>())
			{
				if(contact.otherCollider.gameObject.tag == "Lopta") {
					if(Premenne.ZapnutyFireball) {
						Shake.shakeInt = 3.0f;
						DeathSkript.GLOBAL_AUDIO_SOURCE.PlayOneShot (blipAudio[1], 1f);
					} else {
						DeathSkript.GLOBAL_AUDIO_SOURCE.PlayOneShot (blipAudio[0], 1f);
					}
					GameObject dotyk = GameObject.Find("Dotystart");
					// Releasing first keeps at most one ball held; the previous TrapBall turns
					// back into a Lopta before the new one is tagged.
					PustiLopty();

					trapBall = contact.otherCollider.gameObject;
					zrychlenie = trapBall.GetComponent<Rigidbody>().velocity;
					trapBall.GetComponent<Rigidbody>().isKinematic = true;
					trapBall.tag = "TrapBall";
					trapBall = null;

					dotyk.GetComponent<Renderer>().enabled = true;
					dotyk.GetComponent<Collider>().enabled = true;
				}

			}
		}
	}

	public static void PustiLopty()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("TrapBall");
		foreach (GameObject item in gameObjects)
		{
			if(item.GetComponent<Rigidbody>().isKinematic) {
				item.GetComponent<Rigidbody>().isKinematic = false;
			}
			item.tag = "Lopta";
			// The force is 50 times the stored velocity: (2, 4, 0) gives (100, 200, 0).
			item.GetComponent<Rigidbody>().AddForce(zrychlenie.x*50, zrychlenie.y*50, zrychlenie.z*50);	
		}
	}
}
