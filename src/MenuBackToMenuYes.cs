/*
 * Confirms leaving to the menu: resets Main.Posuvanie, closes the confirmation, frees the cursor,
 * restores normal time and loads scene menu1.
 */
using UnityEngine;

public class MenuBackToMenuYes : MonoBehaviour
{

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
        Main.Posuvanie = 0;
        //Menu YES
        Shake.podklad = false;
        GameObject NextDotykYes = GameObject.Find("NextDotykYes");
        GameObject NextDotykNo = GameObject.Find("NextDotykNo");
        NextDotykYes.GetComponent<Renderer>().enabled = false;
        NextDotykNo.GetComponent<Renderer>().enabled = false;
        NextDotykYes.GetComponent<Collider>().enabled = false;
        NextDotykNo.GetComponent<Collider>().enabled = false;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        Time.timeScale = 1.0f;
        Debug.Log("Goto menu1");
        Application.LoadLevel("menu1");
        Debug.Log("Load menu1 end");
        // The pause flag is left alone once the game or level has ended; otherwise it is toggled,
        // as MenuBackToGame does.
        if (!Premenne.GameEnd && !Premenne.LevelEnd)
            Premenne.JePauza = !Premenne.JePauza;
    }
}
