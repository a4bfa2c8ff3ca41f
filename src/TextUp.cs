/*
 * A floating label spawned by PowerupSkript.TextPowerUp. On its first Update it picks its
 * sprite-sheet cell from curentCell, which the spawner sets right after creating it. Every frame
 * it then stretches, faster in width than in height, and fades its alpha by 0.5 per second,
 * destroying itself once fully transparent, about 2 s from an alpha of 1. The renderer is hidden
 * while Premenne.JePauza is set.
 */
using UnityEngine;

public class TextUp : MonoBehaviour {
	
	public int colCount = 1;
	public int rowCount = 1;
	public int rowNumber = 0;
	public int colNumber = 0;
	public int totalCells = 1;
	public int curentCell = 1;
	/// <summary>
	/// Remembers whether the label is hidden for pause, so the renderer is toggled only when the
	/// flag changes.
	/// </summary>
	private bool pau = false;
	private bool nastavene = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Premenne.JePauza && !pau) {
			pau = true;
			GetComponent<Renderer>().enabled = false;
		} 
		if (!Premenne.JePauza && pau) {
			pau = false;
			GetComponent<Renderer>().enabled = true;
		} 
		// The cell is set in the first Update, not in Start, so it uses the curentCell the spawner
		// assigned.
		if (!nastavene) {
			SetCell();
		}
		Vector3 velkost = transform.localScale;
		velkost.x += 8 * Time.deltaTime;	
		velkost.y += 2 * Time.deltaTime;	
		// Width grows 8 and height 2 per second; growth stops once the height would reach 100.
		if(velkost.y < 100) {
			transform.localScale = velkost;
		}
		Color priehladnost = GetComponent<Renderer>().material.color;
		priehladnost.a -= 0.5f * Time.deltaTime;
		GetComponent<Renderer>().material.color = priehladnost;
		if(priehladnost.a <= 0) {
			Destroy(this.gameObject);
			Debug.Log("text destroied");
		}
	}

	/// <summary>
	/// With colCount 1 and rowCount 4, cell 2 gives size (1, 0.25), u 0, v 2, and offset (0, 0.75 -
	/// 0.5) = (0, 0.25).
	/// </summary>
	void SetCell()
	{
		nastavene = true;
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
}
