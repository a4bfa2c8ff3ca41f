/*
 * Resume button of the pause screen: restores normal time, clears Shake.podklad and disables the
 * renderers and colliders of the pause overlay, its buttons and the leave-to-menu confirmation.
 */
using UnityEngine;

public class MenuBackToGame : MonoBehaviour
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
        Time.timeScale = 1.0f;
        GameObject Potemnenie = GameObject.Find("PauseMenuWin");
        GameObject DotykMenu = GameObject.Find("DotykMenu");
        GameObject Clear = GameObject.Find("PlaneClear");
        GameObject DotykBack = GameObject.Find("DotykBack");

        Shake.podklad = false;
        Potemnenie.GetComponent<Renderer>().enabled = false;
        Clear.GetComponent<Renderer>().enabled = false;
        DotykBack.GetComponent<Collider>().enabled = false;
        DotykMenu.GetComponent<Collider>().enabled = false;
        DotykBack.GetComponent<Renderer>().enabled = false;
        DotykMenu.GetComponent<Renderer>().enabled = false;

        GameObject NextDotykYes = GameObject.Find("NextDotykYes");
        GameObject NextDotykNo = GameObject.Find("NextDotykNo");
        NextDotykYes.GetComponent<Renderer>().enabled = false;
        NextDotykNo.GetComponent<Renderer>().enabled = false;
        NextDotykYes.GetComponent<Collider>().enabled = false;
        NextDotykNo.GetComponent<Collider>().enabled = false;
        // Toggled rather than set, so this relies on being clicked only while JePauza is true.
        Premenne.JePauza = !Premenne.JePauza;
    }
}
