/*
 * Checks how achievement flags in Main.achievs_done are earned, saved and reloaded. Counters and
 * conditions set them, and the set is stored in PlayerPrefs under ACH as a bit mask that is read
 * back when a scene loads. An unlock reaches Steam only when SteamAppId is set before Hra.Start
 * loads the scene. Each test begins from fresh state, and power-ups are caught through Zober.
 */
using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class AchievementTests {

	/// <summary>
	/// Catches kolko power-ups of type typ one after another through Hra.Zober; a kolko of zero
	/// catches none.
	/// </summary>
	static void Zober(int typ, int kolko) {
		for (int i = 0; i < kolko; i++) {
			Hra.Zober(typ);
		}
	}

	[Fact]
	public void ACounterOverTenUnlocksOnceAndTheSetIsSavedAsBitsAndLoadedBack() {
		// 0b1010 has bits 1 and 3 set, so loading menu1 must mark achievements 1 and 3 done and
		// leave 2 open.
		Hra.Start("menu1", () => PlayerPrefs.SetInt("ACH", 0b1010));
		Assert.True(Main.achievs_done[1] && Main.achievs_done[3] && !Main.achievs_done[2]);
		Hra.Do("load level1");
		Zober(9, 10);
		Assert.False(Main.achievs_done[10]);
		Zober(9, 2);
		Assert.True(Main.achievs_done[10]);
		// Bit 10 joins the loaded bits 1 and 3: 1024 + 8 + 2 = 1034.
		Assert.Equal(0b10000001010, PlayerPrefs.GetInt("ACH", 0));
		// Only one GetAchiev: 10 line may appear across all twelve catches, so the unlock is
		// reported once.
		Assert.Single(Hra.log.ToString().Split('\n'), l => l == "GetAchiev: 10");
		// Clearing the flags before reloading menu1 shows that they come back from the saved mask.
		Array.Clear(Main.achievs_done);
		Hra.Do("load menu1");
		Assert.True(Main.achievs_done[10] && Main.achievs_done[3]);
		Assert.Equal(0, Main.Achiv_life);
	}

	[Fact]
	public void BallCountAndEpisodeAndLevelConditionsGrantTheirAchievements() {
		Hra.Start("level1");
		// Achiv_ballsnum starts at one and each type-7 catch adds one: two catches give 3 and
		// leave 12 open, a third gives 4 and grants 12, and two more give 6 and grant 13.
		Zober(7, 2);
		Assert.False(Main.achievs_done[12]);
		Zober(7, 1);
		Assert.True(Main.achievs_done[12] && !Main.achievs_done[13]);
		Zober(7, 2);
		Assert.Equal(6, Main.Achiv_ballsnum);
		Assert.True(Main.achievs_done[13]);
		// Running the check with UNLOCK_Episode at 5 and then at 3 must set 15 and leave 14 and 16
		// open.
		Main.UNLOCK_Episode = 5;
		Main.AchievController(13);
		Main.UNLOCK_Episode = 3;
		Main.AchievController(13);
		Assert.Equal(new[] { false, true, false }, new[] { Main.achievs_done[14], Main.achievs_done[15], Main.achievs_done[16] });
		for (int i = 14; i <= 18; i++) {
			Main.AchievController(i);
		}
		// Enumerable.Range(17, 5) covers 17 to 21, so the five calls for 14 to 18 must leave all
		// five set.
		Assert.True(Enumerable.Range(17, 5).All(i => Main.achievs_done[i]));
	}

	[Fact]
	public void WithSteamUpAnUnlockIsStoredUnderItsSteamNameAndAnUnnamedOneStaysLocal() {
		Hra.Start("menu1", () => Environment.SetEnvironmentVariable("SteamAppId", "480"));
		Main.achivSet(12);
		// 22 yields no unlocked line, so the single Achievement line comes from 12, yet 22 is
		// still set locally.
		Main.achivSet(22);
		Hra.Wait(0.02f);
		string log = Hra.log.ToString();
		Assert.Contains("Achievement '12_4_Balls_At_Once' unlocked!", log);
		Assert.Single(log.Split('\n'), l => l.StartsWith("Achievement '"));
		Assert.True(Main.achievs_done[22]);
	}

	[Fact]
	public void SteamStartsOnTheFirstFrameItIsUpAndIgnoresCallbacksForAnotherApp() {
		Hra.Start("menu1", () => Environment.SetEnvironmentVariable("SteamAppId", "480"));
		string log = Hra.log.ToString();
		Assert.Contains("user name " + Environment.UserName, log);
		Assert.Contains("Steam AppID: 480", log);
		Assert.Contains("Steam: requesting stats - success", log);
		Assert.Contains("Steam: RequestStats - success", log);
		// With AppID 7, the callback for app 480 no longer matches, so the name is logged but
		// nothing is reported unlocked.
		Main.STEAM_AppID = new AppId_t(7);
		Main.achivSet(2);
		Hra.Wait(0.04f);
		Assert.Contains("Steam achiev name: 02_Big_Paddler", Hra.log.ToString());
		Assert.DoesNotContain("unlocked!", Hra.log.ToString());
	}

	[Fact]
	public void WithoutSteamAppIdNothingOfSteamRuns() {
		Hra.Start("menu1");
		Main.achivSet(2);
		Hra.Wait(0.02f);
		// Without SteamAppId, neither flag is set and no log line mentions Steam, yet achievement
		// 2 is still saved as bit 2, value 4.
		Assert.False(SteamManager.Initialized || Main.STEAM_Initialized);
		Assert.DoesNotContain("Steam", Hra.log.ToString());
		Assert.Equal(4, PlayerPrefs.GetInt("ACH", 0));
	}
}
