/*
 * Exercises menu1 and the pause menu through clicks, touches, keys and waits. It covers settings
 * read from PlayerPrefs, the music fading in, and best scores fetched over HTTP from ScoreServer.
 * It also covers the episode list sliding in and out with its drawn text rows, quitting, and
 * pausing level1. Y reads the world height of a named object, which shows where a sliding button
 * has got to.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class MenuTests {

	static float Y(string name) { return GameObject.Find(name).transform.position.y; }

	[Fact]
	public void MenuStartReadsTheSettingsAndFadesTheMusicIn() {
		// With scores saved for episodes 1 and 3, starting the menu sets UNLOCK_Episode to 4 and
		// saves it, and SOUND 0 shows the sound button off while music stays on.
		Hra.Start("menu1", () => {
			PlayerPrefs.SetInt("SCORE_E1", 70);
			PlayerPrefs.SetInt("SCORE_E3", 40);
			PlayerPrefs.SetInt("SOUND", 0);
		});
		Assert.Equal(70, Main.SCORE_Episode1);
		Assert.Equal(4, Main.UNLOCK_Episode);
		Assert.Equal(4, PlayerPrefs.GetInt("UNLOCK", 1));
		Assert.Equal("ButtonSound off", Hra.C<Renderer>("ButtonSound").sharedMaterial.name);
		Assert.Equal("ButtonMusic on", Hra.C<Renderer>("ButtonMusic").sharedMaterial.name);
		AudioSource music = Hra.C<AudioSource>("Main");
		Assert.True(music.isPlaying);
		Hra.Wait(2);
		// The volume is about 0.4 after two seconds and full after six, and the music stops once
		// SETTING_Music is false.
		Assert.InRange(music.volume, 0.39f, 0.41f);
		Hra.Wait(4);
		Assert.Equal(1f, music.volume);
		Main.SETTING_Music = false;
		Hra.Wait(0.02f);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void BestScoresComeFromTheScoreServer() {
		string file = Path.GetTempFileName();
		// The file holds the four best scores separated by dashes. Pointing HttpClient's proxy at
		// the local server routes the menu's request to it.
		File.WriteAllText(file, "11-22-33-44\n");
		TcpListener server = ScoreServer.Listen(0, file);
		Hra.Start("menu1", () => HttpClient.DefaultProxy = new WebProxy("http://" + server.LocalEndpoint));
		Hra.Until(() => Main.SCORE_BEST_Episode4 != 0);
		Assert.Equal(new[] { 11, 22, 33, 44 }, new[] { Main.SCORE_BEST_Episode1, Main.SCORE_BEST_Episode2, Main.SCORE_BEST_Episode3, Main.SCORE_BEST_Episode4 });
		server.Stop();
	}

	[Fact]
	public void WithoutTheScoreServerTheErrorIsPrintedAndScoresStayZero() {
		Hra.Start("menu1");
		// Hra.Start leaves the proxy on port 1, so the request is refused, the error is logged,
		// and the scores stay zero.
		Hra.Until(() => Hra.log.ToString().Contains("refused"));
		Assert.Equal(0, Main.SCORE_BEST_Episode1);
	}

	[Fact]
	public void NewSlidesTheEpisodeListInAndDrawsARowForEachUnlockedEpisode() {
		Hra.Start("menu1", () => PlayerPrefs.SetInt("UNLOCK", 2));
		Hra.Do("click ButtonNew");
		Hra.Wait(1);
		// A first click slides the episode list in and the main buttons out, and a second click
		// slides them back.
		Assert.Equal(-8, Y("ButtonEpisode1"));
		Assert.Equal(2, Y("ButtonNew"));
		Hra.Do("click ButtonNew");
		Hra.Wait(1.4f);
		Assert.Equal(-8, Y("ButtonNew"));
		Assert.Equal(3, Y("ButtonEpisode1"));
		// The rows are drawn only once the list has settled, about 0.3 s after the buttons stop.
		Assert.Empty(GUI.drawn);
		Hra.Wait(0.3f);
		Assert.Equal(-3.5f, Y("ButtonBack"));
		// Each unlocked episode draws four items, so UNLOCK 2 gives eight. Item 0 is the black
		// copy, two units right of and below the coloured item 2.
		Assert.Equal(8, GUI.drawn.Count);
		Assert.Equal(("Best: 0", Color.black, 497f, 62f), (GUI.drawn[0].text, GUI.drawn[0].color, GUI.drawn[0].place.x, GUI.drawn[0].place.y));
		Assert.Equal(("Best: 0", new Color(0.8f, 0.8f, 0.7f, 1), 495f, 60f), (GUI.drawn[2].text, GUI.drawn[2].color, GUI.drawn[2].place.x, GUI.drawn[2].place.y));
		Assert.Equal(225f, GUI.drawn[6].place.y);
		Screen.width = 1920;
		Screen.height = 1080;
		Hra.Wait(0.02f);
		// On a 1920 × 1080 screen, x is scaled by 1080 / 768 = 1.40625 and shifted right by 240.
		Assert.Equal(240 + 497 * 1.40625f, GUI.drawn[0].place.x, 2);
	}

	[Fact]
	public void ATouchOnNewOpensTheEpisodeList() {
		Hra.Start("menu1");
		Hra.Wait(1);
		Hra.Do("touch ButtonNew");
		Hra.Wait(1.7f);
		// A touch opens the list just as a click does, and with one episode unlocked it draws four
		// items.
		Assert.Equal(1, Main.Select_epizodes);
		Assert.Equal(4, GUI.drawn.Count);
	}

	[Fact]
	public void BackStopsTheRowsAndBringsTheMainButtonsBackAfterHalfASecond() {
		Hra.Start("menu1");
		Hra.Wait(1);
		Hra.Do("click ButtonNew");
		Hra.Wait(1.7f);
		Hra.Do("click ButtonBack");
		// Back clears the rows at once. The main buttons are still down at 0.4 s and back at y = 2
		// by 1.1 s, with Posuvanie at 0.
		Assert.Empty(GUI.drawn);
		Hra.Wait(0.4f);
		Assert.Equal(-8, Y("ButtonNew"));
		Hra.Wait(0.7f);
		Assert.Equal(2, Y("ButtonNew"));
		Assert.Equal(-8, Y("ButtonEpisode1"));
		Assert.Equal(-8, Y("ButtonBack"));
		Assert.Equal(0, Main.Posuvanie);
	}

	[Fact]
	public void QuitStopsTimeAndQuitsButNotWhileButtonsSlide() {
		Hra.Start("menu1");
		Hra.Do("click ButtonQuit");
		// A click during the opening slide is ignored. After a second, the click quits and sets
		// timeScale to 0.
		Assert.False(Application.quitting);
		Hra.Wait(1);
		Hra.Do("click ButtonQuit");
		Assert.True(Application.quitting);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseMenuResumesAsksCancelsAndLeavesToTheMenu() {
		Hra.Start("menu1");
		Hra.Do("load level1");
		// Escape pauses level1 with the pause window shown, and DotykBack resumes it and hides the
		// menu's plane and collider.
		Hra.Do("key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Premenne.JePauza);
		Assert.True(Hra.C<Renderer>("PauseMenuWin").enabled);
		Hra.Do("click DotykBack");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Premenne.JePauza);
		Assert.False(Hra.C<Renderer>("PlaneClear").enabled);
		Assert.False(Hra.C<Collider>("DotykMenu").enabled);
		Hra.Do("key escape");
		// DotykMenu asks for confirmation over a Podklad backdrop, which NextDotykNo removes.
		// NextDotykYes loads the menu with time running and the pause cleared, and the menu then
		// works again.
		Hra.Do("click DotykMenu");
		Assert.True(Hra.C<Collider>("NextDotykYes").enabled);
		Assert.NotNull(GameObject.Find("Podklad(Clone)"));
		Hra.Do("click NextDotykNo");
		Assert.False(Hra.C<Collider>("NextDotykYes").enabled);
		Assert.Null(GameObject.Find("Podklad(Clone)"));
		Hra.Do("click DotykMenu");
		Hra.Do("click NextDotykYes");
		Assert.NotNull(GameObject.Find("ButtonNew"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Premenne.JePauza);
		Hra.Wait(1);
		Hra.Do("click ButtonNew");
		Hra.Wait(1.7f);
		Assert.Equal(1, Main.Select_epizodes);
	}
}
