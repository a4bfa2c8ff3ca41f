/*
 * Spins the object each frame around every enabled axis at RotateSpeed degrees per second, scaled
 * by frame time; setting aktive to false stops it.
 */
using UnityEngine;

public class NewRotateScript : MonoBehaviour {
	
	/// <summary>
	/// Degrees per second; a negative value turns the other way.
	/// </summary>
	public float RotateSpeed = 30f;
	public bool rotatex = false;
	public bool rotatey = true;
	public bool rotatez =false;
	public bool aktive = true;
	private Renderer ren;
 
	void Start () {
      	
	}


	// Update is called once per frame
	void Update () {
        if (aktive)
        {
            if (this.rotatex)
                transform.Rotate((RotateSpeed * Time.deltaTime), 0, 0);

            if (this.rotatey)
                transform.Rotate(0, (RotateSpeed * Time.deltaTime), 0);

            if (this.rotatez)
                transform.Rotate(0, 0, (RotateSpeed * Time.deltaTime));
        }
	}

}
