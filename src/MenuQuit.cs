using UnityEngine;

public class MenuQuit : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        if (Main.Posuvanie == 0) 
        {
            // Stops time first so nothing moves while the app shuts down.
            Time.timeScale = 0;
            Application.Quit();
        }
    }
}
