using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void MenuStartReadsTheSettingsAndFadesTheMusicIn() {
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
		Assert.InRange(music.volume, 0.39f, 0.41f);
		Hra.Wait(4);
		Assert.Equal(1f, music.volume);
		Main.SETTING_Music = false;
		Hra.Wait(0.02f);
		Assert.False(music.isPlaying);
	}
}
