using UnityEngine;

/// <summary>
/// Side wall that nudges balls so they do not stay stuck bouncing on one axis.
/// </summary>
public class StenaSkript : MonoBehaviour {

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
					// The nudge is always zero or positive on X and Y, at most 10.
					contact.otherCollider.GetComponent<Rigidbody>().AddForce(Random.Range(0f, 10f), Random.Range(0f, 10f), 0);
				} 

			}
		}
	}
}
