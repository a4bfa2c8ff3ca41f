/*
 * Start button of the main menu. Update turns each new touch into a raycast and sends OnMouseDown
 * to the object hit, so touch acts like a mouse click for any collider in the scene. A click while
 * Main.Posuvanie is 0 calls Zasun on the main buttons and Vysun on the episode and back buttons
 * with staggered delays, then after 1.5 s switches the scoreboard on.
 */
using UnityEngine;
using System.Collections;

public class MenuStart : MonoBehaviour {

    // Use this for initialization
    void Start(){

    }

    // Update is called once per frame
    void Update()
    {
        // Code for OnMouseDown on touch devices
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)){
                    // SendMessage with default options logs an error if the hit object has no
                    // OnMouseDown receiver.
                    hit.transform.SendMessage("OnMouseDown");
                }
            }
        }
    }
    
    void OnMouseDown()
    {
        Debug.Log("start" + Main.Posuvanie);
        if (Main.Posuvanie == 0) {
            Main.Select_epizodes = 0;

            Posun pos2 = GameObject.Find("ButtonQuit").GetComponent<Posun>();
            pos2.Zasun(0);
            Posun pos3 = GameObject.Find("ButtonSound").GetComponent<Posun>();
            pos3.Zasun(0.1f);
            Posun pos8 = GameObject.Find("ButtonMusic").GetComponent<Posun>();
            pos8.Zasun(0.1f);
            Posun pos6 = GameObject.Find("ButtonNew").GetComponent<Posun>();
            pos6.Zasun(0.2f);

            Posun pos = GameObject.Find("ButtonEpisode1").GetComponent<Posun>();
            pos.Vysun(0.75f);
            Posun pos4 = GameObject.Find("ButtonEpisode3").GetComponent<Posun>();
            pos4.Vysun(0.8f);
            Posun pos2B = GameObject.Find("ButtonEpisode2").GetComponent<Posun>();
            pos2B.Vysun(1.1f);
            Posun pos13 = GameObject.Find("ButtonEpisode4").GetComponent<Posun>();
            pos13.Vysun(1.1f);

            Posun pos11 = GameObject.Find("ButtonBack").GetComponent<Posun>();
            pos11.Vysun(0.9f);
            StartCoroutine(pauza(1.5f));
        }
    }

    IEnumerator pauza(float p)
    {
        yield return new WaitForSeconds(p);
        // Only a value still at 0 becomes 1, so pressing Back within the 1.5 s, which sets 2,
        // keeps the scoreboard hidden.
        if (Main.Select_epizodes == 0) {
            Main.Select_epizodes = 1;
        }
    }
}
