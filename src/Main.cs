/*
 * Keeps the game's shared state in static fields: sound and music settings, per-episode scores,
 * the highest unlocked episode, per-run achievement counters and 24 achievement flags. Start
 * restores settings, scores and flags from PlayerPrefs, binds the object's two audio sources and
 * starts a coroutine that fetches best scores by posting a web form. Update finishes Steam setup
 * once SteamManager reports ready and fades the music in, while OnGUI draws the scoreboard
 * whenever Select_epizodes is 1. Gameplay code calls AchievController, which unlocks through
 * achivSet; that saves the flags as bits of one int and forwards named achievements to Steam.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Steamworks;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    //STEAM

    static public bool STEAM_Initialized = false;
    static public string STEAM_Nick = string.Empty;
    static public AppId_t STEAM_AppID;
    bool wwwDone = false;

    /// <summary>
    /// Held in static fields so the callback registrations made in Update stay referenced for as
    /// long as the program runs.
    /// </summary>
    protected static Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected static Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Reached after a StoreStats upload completes; a max progress of 0 is logged as a full unlock,
    /// anything else as a progress update.
    /// </summary>
    void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if (pCallback.m_nGameID == (ulong)STEAM_AppID)
        {
            if (pCallback.m_nMaxProgress == 0)
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }

    /// <summary>
    /// Answer to the RequestCurrentStats call made in Update; it only logs whether the stats
    /// arrived.
    /// </summary>
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        if (pCallback.m_nGameID == (ulong)STEAM_AppID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)
            {
                Debug.Log("Steam: RequestStats - success\n");
            }
            else
            {
                Debug.Log("Steam: RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }


    ////////////////////

    public static int Posuvanie = 0;
    /// <summary>
    /// Sound and music are loaded from PlayerPrefs in Start; Tilt is forced to false there.
    /// </summary>
    public static bool SETTING_Sound = true;
    public static bool SETTING_Music = true;
    public static bool SETTING_Tilt = false;

    //score
    public static int SCORE_Episode1 = 0;
    /// <summary>
    /// Episodes 1 to 4 are loaded in Start from keys SCORE_E1 to SCORE_E4; the best scores below
    /// come from the server reply instead.
    /// </summary>
    public static int SCORE_Episode2 = 0;
    public static int SCORE_Episode3 = 0;
    public static int SCORE_Episode4 = 0;
    public static int SCORE_Episode5 = 0;

    public static int SCORE_BEST_Episode1 = 0;
    public static int SCORE_BEST_Episode2 = 0;
    public static int SCORE_BEST_Episode3 = 0;
    public static int SCORE_BEST_Episode4 = 0;
    public static int SCORE_BEST_Episode5 = 0;
    /// <summary>
    /// Highest playable episode, starting at 1; OnGUI shows the row for episode n only when this is
    /// at least n.
    /// </summary>
    public static int UNLOCK_Episode = 1;

    public static int Episode_played = 1;
    /// <summary>
    /// 0 while the episode buttons slide in, 1 once MenuStart's delay ends, 2 after MenuBack; OnGUI
    /// draws only at 1.
    /// </summary>
    public static int Select_epizodes = 0;
    public static int Score_this_level = 0;
    public static int Lives_this_level = 0;
    /// <summary>
    /// These event counters are reset to 0 in every Start, so the thresholds in AchievController
    /// count within one run, not across saves.
    /// </summary>
    public static int Achiv_bonusnum = 0;
    public static int Achiv_padle_big = 0;
    public static int Achiv_padle_small = 0;
    public static int Achiv_padle_magnet = 0;
    public static int Achiv_ball_big = 0;
    public static int Achiv_ball_small = 0;
    public static int Achiv_ball_slow = 0;
    public static int Achiv_ball_speed = 0;
    public static int Achiv_ball_double = 0;
    public static int Achiv_ball_fire = 0;
    public static int Achiv_life = 0;
    public static int Achiv_ballsnum = 0;

    public static bool isMac = false;
    public static bool isMobile = false;

    /// <summary>
    /// First AudioSource on this object, bound in Start; Update starts, stops and fades it.
    /// </summary>
    private AudioSource audioMusic;

    //global score effects

    public GUISkin scoreboardSkin;
    public Texture TexBanner;

    //ACHIVMENTS
    public static bool[] achievs_done = new bool[24];

    /// <summary>
    /// num indexes the 24-entry achievs_done, so it must be 0 to 23 or the access throws. The flag
    /// check makes repeat calls do nothing, so saving and the Steam call happen once per
    /// achievement; the flag is saved locally before, and regardless of, the Steam branch.
    /// </summary>
    public static void achivSet(int num)
    {
        if (achievs_done[num] == false)
        {
            achievs_done[num] = true;
            SaveAchiev();
            Debug.Log("GetAchiev: " + num);

            if (SteamManager.Initialized)
            {
                string achievName = SteamAchievName(num);
                Debug.Log("Steam achiev name: " + achievName);
                // Indices without a Steam name are kept only in the local flags.
                if (achievName != string.Empty)
                {
                    // SetAchievement marks it in the Steam client and StoreStats uploads it; the
                    // result comes back through OnAchievementStored.
                    SteamUserStats.SetAchievement(achievName);
                    Debug.Log("StoreStats()");
                    SteamUserStats.StoreStats();
                }
            }
        }
    }

    /// <summary>
    /// Maps achievement indices 1 to 21 to Steam API names; 0 and anything above 21 return empty.
    /// </summary>
    private static string SteamAchievName (int idx)
    {
        switch(idx)
        {
            case 1: return "01_Bonusman";
            case 2: return "02_Big_Paddler";
            case 3: return "03_Small_Paddler";
            case 4: return "04_Small_Balls";
            case 5: return "05_Big_Balls";
            case 6: return "06_Slow_Balls";
            case 7: return "07_High_Speed";
            case 8: return "08_Splitting_Ball";
            case 9: return "09_Ball_On_Fire";
            case 10: return "10_Feeling_Alive";
            case 11: return "11_Magnetoman";
            case 12: return "12_4_Balls_At_Once";
            case 13: return "13_6_Balls_At_Once";
            case 14: return "14_Episode_2";
            case 15: return "15_Episode_3";
            case 16: return "16_Episode_4";
            case 17: return "17_Level_1_End";
            case 18: return "18_Levels_1_10_End";
            case 19: return "19_Levels_2_10_End";
            case 20: return "20_Levels_3_10_End";
            case 21: return "21_Levels_4_10_End";
        }
        return string.Empty;
    }

    /// <summary>
    /// achivnum is an event code, not always the achievement index. Codes 1 to 11 unlock the same
    /// index once the matching counter is strictly above its threshold, so the 11th big-paddle
    /// event unlocks 2 and Achiv_bonusnum needs 101. Code 12 can unlock two at once: with
    /// Achiv_ballsnum at 6 both achivSet(12) and achivSet(13) run. Codes 14 to 18 unlock 17 to 21
    /// unconditionally; other codes do nothing.
    /// </summary>
    public static void AchievController (int achivnum)
    {
        if (achivnum == 1 && Achiv_bonusnum > 100) { achivSet(1); }
        if (achivnum == 2 && Achiv_padle_big > 10) { achivSet(2); }
        if (achivnum == 3 && Achiv_padle_small > 10) { achivSet(3); }
        if (achivnum == 4 && Achiv_ball_small > 10) { achivSet(4); }
        if (achivnum == 5 && Achiv_ball_big > 10) { achivSet(5); }
        if (achivnum == 6 && Achiv_ball_slow > 10) { achivSet(6); }
        if (achivnum == 7 && Achiv_ball_speed > 10) { achivSet(7); }
        if (achivnum == 8 && Achiv_ball_double > 10) { achivSet(8); }
        if (achivnum == 9 && Achiv_ball_fire > 10) { achivSet(9); }
        if (achivnum == 10 && Achiv_life > 10) { achivSet(10); }
        if (achivnum == 11 && Achiv_padle_magnet > 10) { achivSet(11); }
        if (achivnum == 12)
        {
            if (Achiv_ballsnum >= 4) { achivSet(12); }
            if (Achiv_ballsnum >= 6) { achivSet(13); }
        }
        if (achivnum == 13)
        {
            // Only the current value counts: if Start raised UNLOCK_Episode from 1 straight to 4,
            // code 13 grants 16 but not 14 or 15.
            if (UNLOCK_Episode == 2) { achivSet(14);}
            if (UNLOCK_Episode == 3) { achivSet(15);}
            if (UNLOCK_Episode == 4) { achivSet(16);}
        }
        if (achivnum == 14)
        {
            achivSet(17);
        }
        if (achivnum == 15)
        {
            achivSet(18);
        }
        if (achivnum == 16)
        {
            achivSet(19);
        }
        if (achivnum == 17)
        {
            achivSet(20);
        }
        if (achivnum == 18)
        {
            achivSet(21);
        }

    }

    //NO SLEEP
    void Start()
    {
        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //Achievs
        Achiv_bonusnum = 0;
        Achiv_padle_big = 0;
        Achiv_padle_small = 0;
        Achiv_padle_magnet = 0;
        Achiv_ball_big = 0;
        Achiv_ball_small = 0;
        Achiv_ball_slow = 0;
        Achiv_ball_speed = 0;
        Achiv_ball_double = 0;
        Achiv_ball_fire = 0;
        Achiv_life = 0;
        Achiv_ballsnum = 0;
        // Counters are cleared first because LoadAchiev restores only the flags.
        LoadAchiev();

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Needs at least two AudioSource components in this order: index 0 is the music, index 1
        // becomes the shared effects source in DeathSkript; fewer throws IndexOutOfRangeException.
        AudioSource[] Src = GetComponents<AudioSource>();
        audioMusic = Src[0];
        // Starting silent lets Update fade the music in.
        audioMusic.volume = 0;
        DeathSkript.GLOBAL_AUDIO_SOURCE = Src[1];

        UNLOCK_Episode = PlayerPrefs.GetInt("UNLOCK", 1);
        SCORE_Episode1 = PlayerPrefs.GetInt("SCORE_E1", 0);
        SCORE_Episode2 = PlayerPrefs.GetInt("SCORE_E2", 0);
        SCORE_Episode3 = PlayerPrefs.GetInt("SCORE_E3", 0);
        SCORE_Episode4 = PlayerPrefs.GetInt("SCORE_E4", 0);

        // Any score in episode 3 implies episode 4 is open; the raised value is written back so
        // later runs start with it.
        if (SCORE_Episode3 > 0 && UNLOCK_Episode < 4) {
            UNLOCK_Episode = 4;
            PlayerPrefs.SetInt("UNLOCK", UNLOCK_Episode);
        }
        
        //nastavenia

        if (PlayerPrefs.GetInt("SOUND", 1) == 1) { SETTING_Sound = true; } else { SETTING_Sound = false; }
        // Stored as 1 for on; a missing key defaults to on.
        if (PlayerPrefs.GetInt("MUSIC", 1) == 1) { SETTING_Music = true; } else { SETTING_Music = false; }
        
        // The scene must contain ButtonSound and ButtonMusic carrying an AnimButton, or these
        // lookups throw; each button is set to match the loaded setting.
        if (SETTING_Sound == false) {
            AnimButton but = GameObject.Find("ButtonSound").GetComponent<AnimButton>();
            but.Boff();
        } else {
            AnimButton but = GameObject.Find("ButtonSound").GetComponent<AnimButton>();
            but.Bon();
        }
        if (SETTING_Music == false) {
            AnimButton but = GameObject.Find("ButtonMusic").GetComponent<AnimButton>();
            but.Boff();
        } else {
            AnimButton but = GameObject.Find("ButtonMusic").GetComponent<AnimButton>();
            but.Bon();
        }

        SETTING_Tilt = false;

        // Fetches the best scores; the argument is sent as the episode form field.
        StartCoroutine(GetWWWScore("1"));

    }
    /// <summary>
    /// True only for a non-null texture whose name is empty and whose size, filter mode, aniso
    /// level, wrap mode and mip bias all equal these exact values; any difference returns false.
    /// </summary>
    public static bool isErrorImage(Texture tex)
    {
        return tex != null
            && tex.name == string.Empty
            && tex.height == 8
            && tex.width == 8
            && tex.filterMode == FilterMode.Bilinear
            && tex.anisoLevel == 1
            && tex.wrapMode == TextureWrapMode.Repeat
            && tex.mipMapBias == 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Steam setup waits here rather than in Start because SteamManager may become ready later;
        // STEAM_Initialized makes it run once. Callbacks are registered before RequestCurrentStats
        // so its answer reaches OnUserStatsReceived.
        if (SteamManager.Initialized)
        {
            if (!STEAM_Initialized)
            {
                STEAM_Initialized = true;
                STEAM_Nick = SteamFriends.GetPersonaName();
                Debug.Log("SteamManager.Initialized from achiev controller: user name " + STEAM_Nick);
                STEAM_AppID = SteamUtils.GetAppID();
                Debug.Log("Steam AppID: " + STEAM_AppID);
                m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
                m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
                bool res = SteamUserStats.RequestCurrentStats();
                string resstr = "- failed";
                if (res)
                    resstr = "- success";
                Debug.Log("Steam: requesting stats " + resstr);
            }


        }
        // Playback follows SETTING_Music every frame, so changing the setting elsewhere starts or
        // stops the music on the next frame.
        if (SETTING_Music && !audioMusic.isPlaying)
        {
            audioMusic.Play();
        }
        if (!SETTING_Music && audioMusic.isPlaying) { audioMusic.Stop(); }

        // Rises 0.2 per second, so going from 0 to full volume takes about 5 seconds; the clamp
        // stops overshoot after a long frame.
        if (audioMusic.isPlaying && audioMusic.volume < 1.0f)
        {
            audioMusic.volume += 0.2f * Time.deltaTime;
            if (audioMusic.volume > 1.0f) { audioMusic.volume = 1.0f; }
        }

    }
    // Calculate a matrix transformation that corresponds to the current
// screen size. This is required to scale the scoreboard.

    private Vector3 scale;
  /// <summary>
  /// Reference resolution the label rectangles in OnGUI are laid out for.
  /// </summary>
  private float originalWidth = 1024f;
  private float originalHeight = 768f;


    void OnGUI() {
        if (Select_epizodes == 1) {
            // Scales both axes by the height ratio and centres horizontally: at 1920x1080 the
            // scale is 1.40625, realScale 1.875 and the offset (1.875 - 1.40625) / 2 * 1024 = 240,
            // which centres the 1440-wide content.
            scale.y = Screen.height / originalHeight;
            scale.x = scale.y;
            scale.z = 1;

            float realScale = Screen.width / originalWidth;

            // This is the calculated matrix transformation for this frame:
            Matrix4x4 oldMatrix = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(new Vector3((realScale - scale.y) / 2.0f * originalWidth, 0, 0), Quaternion.identity, scale);

            GUI.skin = scoreboardSkin;

            // A copy, so the colour changes don't alter the skin's own label style. Each label is
            // drawn black 2 pixels down-right first and then light on top, giving a shadow; the
            // draw order matters.
            GUIStyle sSkin = new GUIStyle(GUI.skin.label);
            sSkin.normal.textColor = Color.black;
            GUI.Label(new Rect(497, 62, 300, 100), "Best: " + SCORE_BEST_Episode1, sSkin);
            GUI.Label(new Rect(497, 112, 300, 100), "You : " + SCORE_Episode1, sSkin);
            sSkin.normal.textColor = new Color(0.8f, 0.8f, 0.7f, 1);
            GUI.Label(new Rect(495, 60, 300, 100), "Best: " + SCORE_BEST_Episode1, sSkin);
            GUI.Label(new Rect(495, 110, 300, 100), "You : " + SCORE_Episode1, sSkin);

            if (UNLOCK_Episode > 1) {
                sSkin.normal.textColor = Color.black;
                GUI.Label(new Rect(497, 227, 300, 100), "Best: " + SCORE_BEST_Episode2, sSkin);
                GUI.Label(new Rect(497, 277, 300, 100), "You : " + SCORE_Episode2, sSkin);
                sSkin.normal.textColor = new Color(0.8f, 0.8f, 0.7f, 1);
                GUI.Label(new Rect(495, 225, 300, 100), "Best: " + SCORE_BEST_Episode2, sSkin);
                GUI.Label(new Rect(495, 275, 300, 100), "You : " + SCORE_Episode2, sSkin);
            }

            if (UNLOCK_Episode > 2) {
                sSkin.normal.textColor = Color.black;
                GUI.Label(new Rect(497, 387, 300, 100), "Best: " + SCORE_BEST_Episode3, sSkin);
                GUI.Label(new Rect(497, 437, 300, 100), "You : " + SCORE_Episode3, sSkin);
                sSkin.normal.textColor = new Color(0.8f, 0.8f, 0.7f, 1);
                GUI.Label(new Rect(495, 385, 300, 100), "Best: " + SCORE_BEST_Episode3, sSkin);
                GUI.Label(new Rect(495, 435, 300, 100), "You : " + SCORE_Episode3, sSkin);
            }

            if (UNLOCK_Episode > 3) {
                sSkin.normal.textColor = Color.black;
                GUI.Label(new Rect(497, 550, 300, 100), "Best: " + SCORE_BEST_Episode4, sSkin);
                GUI.Label(new Rect(497, 600, 300, 100), "You : " + SCORE_Episode4, sSkin);
                sSkin.normal.textColor = new Color(0.8f, 0.8f, 0.7f, 1);
                GUI.Label(new Rect(495, 548, 300, 100), "Best: " + SCORE_BEST_Episode4, sSkin);
                GUI.Label(new Rect(495, 598, 300, 100), "You : " + SCORE_Episode4, sSkin);
            }

            // Restores the matrix so other OnGUI code is not scaled.
            GUI.matrix = oldMatrix;
        }
    }
    
    /// <summary>
    /// Posts a form and yields until the request finishes; on an error it only prints, leaving the
    /// best scores unchanged.
    /// </summary>
    IEnumerator GetWWWScore(string Epizode) {
        //HIGH SCORE
        WWWForm form = new WWWForm();
		form.AddField("myform_hash", "hashcode");
		form.AddField("myform_hra", "DeathMetal");
        form.AddField("myform_epizode", Epizode);

        WWW www = new WWW("http://scores.example/check_scores_new.php", form);
        yield return www;

        if (www.error != null)
        {
            //GET ERROR
            print(www.error);
        }
        else
        {
            //HIGH SCORE DB

            // The reply is expected as four numbers split by '-'; one with fewer than four parts
            // leaves the best scores as they are. Fields that fail to parse become 0.
            string[] playerData = www.text.Split('-');
            if (playerData.Length >= 4)
            {
                int.TryParse(playerData[0], out SCORE_BEST_Episode1);
                int.TryParse(playerData[1], out SCORE_BEST_Episode2);
                int.TryParse(playerData[2], out SCORE_BEST_Episode3);
                int.TryParse(playerData[3], out SCORE_BEST_Episode4);
            }
        }
        // Runs on both the error and the success path.
        www.Dispose();
    }
    
//////////////////ACHIVMENTS	
    public static int achiv()
    {
        // Packs achievs_done into one int, bit i holding flag i; with only flags 1 and 12 set the
        // result is 2 + 4096 = 4098. Twenty-four flags fit in the 32 bits.
        int ZachivI = 0;
        for (byte i = 0; i <= (achievs_done.Length - 1); i++)
        {
            ZachivI = Main.Set32Bool(ZachivI, achievs_done[i], i);
        }
        return (ZachivI);
    }

    public static void SaveAchiev()
    {
        // Called from achivSet after every new unlock.
        PlayerPrefs.SetInt("ACH", Main.achiv());
    }

    /// <summary>
    /// Inverse of achiv: flag i takes bit i of loadval, and bits 24 and up are ignored.
    /// </summary>
    public static void lachiv(int loadval)
    {
        for (byte i = 0; i <= (achievs_done.Length - 1); i++)
        {
            achievs_done[i] = Main.Get32Bool(loadval, i);
        }
    }

    public static void LoadAchiev()
    {
        // With no saved key the default 0 clears every flag.
        Main.lachiv(PlayerPrefs.GetInt("ACH", 0));
    }

    //UINT TO BOOLS

    public static int Clear(int Value, byte index)//clears a bit so its a 0
    {
        // Assigning to the parameter changes only the local copy; callers get the result through
        // the return value.
        return Value &= ~(1 << index);
    }

    public static bool Get32Bool(int value, byte index)
    {
        // >> binds tighter than &, so this tests bit number index of value.
        if ((value >> index & 1) == 0)//checks if a bit is a 0 so its false 
        {

            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the updated int; callers must store it, as achiv does.
    /// </summary>
    public static int Set32Bool(int value, bool b, byte index)
    {
        if (b)
            return value |= 1 << index;//sets a bit to 1 when our bool is true
        else
            return Main.Clear(value, index);//if our bool is false then we need to clear our bit to reuse it
    }

}
