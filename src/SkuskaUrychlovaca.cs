/*
 * A booster surface. Each contact of a Lopta ball with this object's collider plays a sound (the
 * second clip plus screen shake during fireball) and pushes the ball along its own velocity at 40
 * times its size, so (3, -2, 0) gets the force (120, -80, 0).
 */
using UnityEngine;

public class SkuskaUrychlovaca : MonoBehaviour {

	public AudioClip[] blipAudio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		// The push is applied once for each matching contact point, so a collision with several
		// points pushes several times.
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
					
					GameObject lopta = contact.otherCollider.gameObject;
					Vector3 zrychlenie = lopta.GetComponent<Rigidbody>().velocity;
					lopta.GetComponent<Rigidbody>().AddForce(zrychlenie.x*40, zrychlenie.y*40, zrychlenie.z*40);
				} 
			}
		}
	}
}
