using UnityEngine;
using Steamworks;

/// <summary>
/// Starts Steam once, however many scenes carry a SteamManager, and runs its callbacks while it is
/// up.
/// </summary>
public class SteamManager : MonoBehaviour {

	public static bool Initialized = false;
	private static bool skusane = false;

	void Awake () {
		if (!skusane) {
			skusane = true;
			Initialized = SteamAPI.Init();
		}
	}

	// Update is called once per frame
	void Update () {
		if (Initialized) {
			SteamAPI.RunCallbacks();
		}
	}
}
