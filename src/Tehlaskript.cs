/*
 * Brick behaviour. Each collision takes a hit point and may swap in the next damage material; at
 * zero the brick flashes a blink material for 0.05 s with its collider off, then dies. During
 * fireball the collider is a trigger, and any trigger entry kills the brick at once and lets it
 * spawn the explosion prefab. Die feeds the combo counters in Premenne, awards points, may spawn a
 * power-up with its tag and sprite cell, and destroys the brick. A brick can also turn gold for a
 * while at random, worth 200 more.
 */
using UnityEngine;
using System.Collections;

public class Tehlaskript : MonoBehaviour {
	/// <summary>
	/// N gives a 1-in-N chance; 1 means every brick drops a power-up.
	/// </summary>
	public int ChanceToPowerUp = 1;		//Chance to spawn a powerup
	public int PowerUpTyp = 0;
	public int pointValue = 1;
	public int hitPoints = 1;
	public GameObject powerPrefab;		//The powerup prefab
	private GameObject atachedPower;
	public bool ToBeChange = false;
	/// <summary>
	/// Used from the end backward: startnum starts at the array length and drops with each
	/// surviving hit.
	/// </summary>
	public Material[] materialToBeChanged;
	//changeable to material
	private int startnum = 0;
	//gold
	public bool UseGold = false;
	public Material materialGold;
	public float durationGold = 5f;
	/// <summary>
	/// Random.Range leaves out its upper bound for ints, so the chance to turn gold is 1 in 9999
	/// per frame.
	/// </summary>
	private int randomGold = 10000;
	private Material zalmat;
	private float currGold = 0f;
	public Material materialBlik;
	//convert to explosive mode when the powerup is used
	public GameObject vybuchPrefab;
	private bool vybuchovat = false;
	private bool jekoniec = false;

	// Use this for initialization
	void Start () {
		numBricks++;
		startnum = materialToBeChanged.Length;
	}
	
	// Update is called once per frame
	void Update () {
			if(UseGold) {
					//gold pointValue
					if(currGold > 0) {
							// Gold lasts durationGold / 0.9 seconds, so 5 gives about 5.6 s. After
							// that the saved material comes back and the 200 bonus is taken off
							// again.
							currGold -= 0.9f*Time.deltaTime;
							if(currGold <= 0) {
								currGold = 0;
								pointValue -= 200;
								gameObject.GetComponent<Renderer>().material = zalmat;
							}
					}
					//make gold
					if(Random.Range(1, randomGold) == 1 && currGold == 0) {
							currGold = durationGold;
							pointValue += 200;
							zalmat = gameObject.GetComponent<Renderer>().material;
							gameObject.GetComponent<Renderer>().material = materialGold;
						}
			}
	}

	void OnCollisionEnter(Collision col)
	{
		hitPoints -= 1;							//Lower hitCounter
		// Materials change only while the brick survives. With 2 materials and 3 hit points, the
		// first hit shows element 1, the second element 0, and the third kills the brick.
		if(hitPoints >= 1 && materialToBeChanged.Length != 0 && ToBeChange) {
			gameObject.GetComponent<Renderer>().material = materialToBeChanged[startnum - 1];
			// Gold, when it ends, gives back this material, not the one before the hit.
			zalmat = materialToBeChanged[startnum - 1];
			startnum -= 1;
		}
		if (hitPoints <= 0){
			//Short Flash
			StartCoroutine("pauza");
		}
	}

	public void StartTrigger() {
		transform.GetComponent<Collider>().isTrigger = true;
		Premenne.ZapnutyFireball = true;
	}

	public void StopTrigger() {
		transform.GetComponent<Collider>().isTrigger = false;
		Premenne.ZapnutyFireball = false;
	}

	IEnumerator pauza() {
		gameObject.GetComponent<Renderer>().material = materialBlik;
		gameObject.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(0.05f);
		Die();
	}

	/// <summary>
	/// Any trigger entry kills the brick at once, without the flash, and marks it to explode.
	/// </summary>
	void OnTriggerEnter(Collider other){
		hitPoints = 0;
		vybuchovat = true;
		Die();
	}

	public void SpawnPowerUp() {
		if(powerPrefab == null) {
			return;
		}
		atachedPower = (GameObject) Instantiate(powerPrefab, transform.position, Quaternion.identity);
		if(atachedPower){
			PowerupSkript code = atachedPower.GetComponent<PowerupSkript>();
			code.pointValue = 15;
			atachedPower.GetComponent<Rigidbody>().position = new Vector3 (transform.position.x, transform.position.y, -0.2f);
			atachedPower.GetComponent<Rigidbody>().AddForce(Random.Range(-100, 100), Random.Range(100, 400), 0);
			int numik = Random.Range(1,11);
			// The roll is 1 to 10. With 3 or more lives, an extra life (9) becomes 8. A fixed
			// PowerUpTyp replaces the roll, including this rule.
			if(PadSkript.lives >= 3 && numik == 9) {
				numik = 8;
			}
			if(PowerUpTyp != 0) {
					numik = PowerUpTyp;
			}
			code.curentCell = numik - 1;
			// Numbers 1 to 9 map to TypPowerUp1 to 9, and 10 maps to TypPowerUpx1.
			if(numik < 10) {
					atachedPower.tag = "TypPowerUp" + numik;
			}
			if(numik > 9) {
					atachedPower.tag = "TypPowerUpx" + (numik - 9);
			}
		}
	}
	
	public void SpawnVybuch() {
		if(vybuchovat) {
			if(vybuchPrefab == null) {
					return;
			}
			Instantiate(vybuchPrefab, transform.position, Quaternion.identity);
			vybuchovat = false;
		}
	}

	public void Die()
	{
		// The first break starts a burst. A break within 0.5 s of the last one extends it and
		// restarts the timer.
		if (Premenne.lastDestroys == 0) {
				Premenne.lastDestroys = 1;
				Premenne.lastDestroyTime = 0.0f;
				Premenne.ScoreUpAmount = pointValue;
				Premenne.ScoreUpPosition = transform.position;
		} else if (Premenne.lastDestroyTime < 0.5f) {
				Premenne.ScoreUpPosition = transform.position;
				Premenne.lastDestroys += 1;
				Premenne.ScoreUpAmount += pointValue;
				Premenne.lastDestroyTime = 0.0f;
		}
				GetComponent<Renderer>().enabled = false;
				SpawnVybuch();
				PadSkript code = GameObject.Find("Padlicka").GetComponent<PadSkript>();
				code.AddPoint(pointValue);

						// Only the first three bricks of a burst can drop a power-up.
						if (Premenne.lastDestroys < 4) {
							if (PowerUpTyp != 0) {
								SpawnPowerUp();
							} else if (Random.Range(1, ChanceToPowerUp + 1) == 1) {
								SpawnPowerUp();
							}
					}

		// Counts live bricks: raised in Start, lowered here.
		numBricks--;
		if(!jekoniec) {
			Destroy(gameObject);
		}
	}
	
	private static int numBricks = 0;
}
