/*
 * Opens the leave-to-menu confirmation by enabling the yes and no buttons' renderers and colliders
 * and setting Shake.podklad; MenuBackToMenuNo reverses the same steps.
 */
using UnityEngine;

public class MenuBackToMenu : MonoBehaviour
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
        //Menu YES
        GameObject NextDotykYes = GameObject.Find("NextDotykYes");
        GameObject NextDotykNo = GameObject.Find("NextDotykNo");
        Shake.podklad = true;
        NextDotykYes.GetComponent<Renderer>().enabled = true;
        NextDotykNo.GetComponent<Renderer>().enabled = true;
        NextDotykYes.GetComponent<Collider>().enabled = true;
        NextDotykNo.GetComponent<Collider>().enabled = true;

    }
}
