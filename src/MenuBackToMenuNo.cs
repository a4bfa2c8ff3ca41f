/*
 * Closes the leave-to-menu confirmation opened by MenuBackToMenu, clearing Shake.podklad and
 * hiding its yes and no buttons.
 */
using UnityEngine;

public class MenuBackToMenuNo : MonoBehaviour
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
        Shake.podklad = false;
        GameObject NextDotykYes = GameObject.Find("NextDotykYes");
        GameObject NextDotykNo = GameObject.Find("NextDotykNo");
        // Colliders are disabled as well as renderers so the hidden buttons stop receiving clicks.
        NextDotykYes.GetComponent<Renderer>().enabled = false;
        NextDotykNo.GetComponent<Renderer>().enabled = false;
        NextDotykYes.GetComponent<Collider>().enabled = false;
        NextDotykNo.GetComponent<Collider>().enabled = false;
    }
}
