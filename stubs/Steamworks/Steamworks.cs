// A plain stand-in for the Steam client and its C# binding, with only what the game calls. Init
// succeeds where the SteamAppId setting is set, as Steam sets it for a game that it starts; stats,
// achievements and their callbacks stay on this machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks {

public struct AppId_t {
	public uint m_AppId;
	public AppId_t(uint value) { m_AppId = value; }
	public static explicit operator ulong(AppId_t id) { return id.m_AppId; }
	public override string ToString() { return m_AppId.ToString(); }
}

public enum EResult { k_EResultOK = 1, k_EResultFail = 2 }

public struct UserStatsReceived_t {
	public ulong m_nGameID;
	public EResult m_eResult;
}

public struct UserAchievementStored_t {
	public ulong m_nGameID;
	public string m_rgchAchievementName;
	public uint m_nCurProgress;
	public uint m_nMaxProgress;
}

public class Callback<T> {
	public delegate void DispatchDelegate(T param);

	public static Callback<T> Create(DispatchDelegate func) {
		SteamAPI.callbacks.Add(o => {
			if (o is T t) {
				func(t);
			}
		});
		return new Callback<T>();
	}
}

public static class SteamAPI {
	internal static uint appId = 0;
	internal static List<object> queued = new List<object>();
	internal static List<Action<object>> callbacks = new List<Action<object>>();

	public static bool Init() { return uint.TryParse(Environment.GetEnvironmentVariable("SteamAppId"), out appId); }

	/// <summary>
	/// Hands what is queued to the callbacks created for its type.
	/// </summary>
	public static void RunCallbacks() {
		List<object> ready = queued;
		queued = new List<object>();
		foreach (object o in ready) {
			callbacks.ToList().ForEach(c => c(o));
		}
	}
}

public static class SteamFriends {
	public static string GetPersonaName() { return Environment.UserName; }
}

public static class SteamUtils {
	public static AppId_t GetAppID() { return new AppId_t(SteamAPI.appId); }
}

public static class SteamUserStats {
	static List<string> unstored = new List<string>();

	public static bool RequestCurrentStats() {
		SteamAPI.queued.Add(new UserStatsReceived_t { m_nGameID = SteamAPI.appId, m_eResult = EResult.k_EResultOK });
		return true;
	}

	public static bool SetAchievement(string pchName) {
		unstored.Add(pchName);
		return true;
	}

	/// <summary>
	/// Queues a stored callback, as a full unlock, for each achievement set since the last store.
	/// </summary>
	public static bool StoreStats() {
		foreach (string name in unstored) {
			SteamAPI.queued.Add(new UserAchievementStored_t { m_nGameID = SteamAPI.appId, m_rgchAchievementName = name });
		}
		unstored.Clear();
		return true;
	}
}
}
