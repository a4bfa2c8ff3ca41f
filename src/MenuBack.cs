/*
 * Menu button that leaves episode selection: on a click while Main.Posuvanie is 0 it hides the
 * scoreboard, calls Zasun on the episode and back buttons with staggered delays, and after half a
 * second calls Vysun on the main menu buttons.
 */
using UnityEngine;
using System.Collections;

public class MenuBack : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Waits 0.5 s so the main buttons return only after the episode buttons have begun to leave.
    /// </summary>
    IEnumerator pauza()
    {
        float TimeOut = 0.5f;
        yield return new WaitForSeconds(TimeOut);

        Posun pos = GameObject.Find("ButtonQuit").GetComponent<Posun>();
        pos.Vysun(0);
        Posun pos2 = GameObject.Find("ButtonSound").GetComponent<Posun>();
        pos2.Vysun(0);
        Posun pos8 = GameObject.Find("ButtonMusic").GetComponent<Posun>();
        pos8.Vysun(0);
        Posun pos6 = GameObject.Find("ButtonNew").GetComponent<Posun>();
        pos6.Vysun(0);
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        if (Main.Posuvanie == 0) { 
            // Setting 2 also keeps MenuStart's pending delay from turning the scoreboard on, since
            // that only changes a value of 0.
            Main.Select_epizodes = 2;
            Posun pos = GameObject.Find("ButtonEpisode1").GetComponent<Posun>();
            pos.Zasun(0.2f);
            Posun pos4 = GameObject.Find("ButtonEpisode3").GetComponent<Posun>();
            pos4.Zasun(0.15f);
            Posun pos2 = GameObject.Find("ButtonEpisode2").GetComponent<Posun>();
            pos2.Zasun(0.01f);
            Posun pos13 = GameObject.Find("ButtonEpisode4").GetComponent<Posun>();
            pos13.Zasun(0.01f);
            StartCoroutine(pauza());
            //schovat
            Posun pos15 = GameObject.Find("ButtonBack").GetComponent<Posun>();
            pos15.Zasun(0.01f);
        }
    }

}
