/*
 * Drives visual effects through frames and checks what they leave behind. It covers the camera
 * shake in Shake.shakeInt dying away, the Podklad backdrop that Shake.podklad creates and removes,
 * and Blesk flashes timed by ShortLightSkript.LightTime. It also covers light intensities fed by
 * AudioListener.spectrum, NewRotateScript turning, and the TextUp pop-up from a caught power-up.
 * The last test calls Main.isErrorImage directly and loads no scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests {

	[Fact]
	public void CameraShakeDiesAwayAndTheBackdropComesAndGoes() {
		Hra.Start("level1");
		Transform kamera = GameObject.Find("Camera").transform;
		// A shake of 3 must tilt the camera within one short wait and be fully gone, with the
		// rotation reset, after 0.72 seconds.
		Shake.shakeInt = 3;
		Hra.Wait(0.02f);
		Assert.NotEqual(Quaternion.identity, kamera.rotation);
		Hra.Wait(0.7f);
		Assert.Equal((0f, Quaternion.identity), (Shake.shakeInt, kamera.rotation));
		Shake.podklad = true;
		Hra.Wait(0.02f);
		Assert.Equal(new Vector3(0, 0, -1), GameObject.Find("Podklad(Clone)").transform.position);
		Shake.podklad = false;
		Hra.Wait(0.02f);
		Assert.Null(GameObject.Find("Podklad(Clone)"));
	}

	[Fact]
	public void FlashLightsAndRotationFollowTimeAndSound() {
		Hra.Start("level1");
		// The copy of Blesk checks that LightTime drives a clone as well as the original.
		Object.Instantiate(GameObject.Find("Blesk"), new Vector3(0, 0, 0), Quaternion.identity);
		// With LightTime 1, both flashes are lit at 0.2 s and dark at 0.3 s.
		ShortLightSkript.LightTime = 1;
		Hra.Wait(0.2f);
		Assert.True(Hra.C<Renderer>("Blesk").enabled && Hra.C<Renderer>("Blesk(Clone)").enabled);
		Hra.Wait(0.1f);
		Assert.False(Hra.C<Renderer>("Blesk").enabled || Hra.C<Renderer>("Blesk(Clone)").enabled);
		// Svetlo1 to Svetlo4 must read 40 times the values put in bands 3, 12, 22 and 49: 0.1,
		// 0.2, 0.05 and 0.01 give 4, 8, 2 and 0.4 after rounding to three places.
		AudioListener.spectrum[3] = 0.1f;
		AudioListener.spectrum[12] = 0.2f;
		AudioListener.spectrum[22] = 0.05f;
		AudioListener.spectrum[49] = 0.01f;
		Hra.Wait(0.02f);
		float[] svetla = Enumerable.Range(1, 4).Select(i => Hra.C<Light>("Svetlo" + i).intensity).ToArray();
		Assert.Equal(new[] { 4f, 8f, 2f, 0.4f }, svetla.Select(f => (float)System.Math.Round(f, 3)));
		NewRotateScript rotator = Hra.C<NewRotateScript>("Rotator");
		rotator.rotatex = true;
		Quaternion pred = rotator.transform.rotation;
		Hra.Wait(1);
		Quaternion q = pred;
		// The expected rotation is 50 steps of 0.6 degrees about y and then x, which makes 30
		// degrees on each axis over the second. Only x and y are compared, to three places.
		for (int i = 0; i < 50; i++) {
			q = q * Quaternion.Euler(0, 30f / 50, 0) * Quaternion.Euler(30f / 50, 0, 0);
		}
		Assert.Equal(q.x, rotator.transform.rotation.x, 3);
		Assert.Equal(q.y, rotator.transform.rotation.y, 3);
	}

	[Fact]
	public void TextPopUpShowsItsCellGrowsFadesHidesWhilePausedAndGoes() {
		Hra.Start("level1");
		Hra.Zober(4);
		Renderer text = Hra.C<Renderer>("TextUp(Clone)");
		// Type 4 shows cell 2 of a strip of eight-wide cells, so the offset is 2 × 0.125 = 0.25.
		Assert.Equal((0.25f, 0f), (text.material.mainTextureOffset.x, text.material.mainTextureOffset.y));
		Assert.Equal(0.125f, text.material.mainTextureScale.x);
		Hra.Wait(0.98f);
		// After 0.98 s, the text has grown to scale 9 and faded to half alpha.
		Assert.Equal(9, text.transform.localScale.x, 3);
		Assert.Equal(0.5f, text.material.color.a, 3);
		// A pause hides the text and resuming shows it again; about a second later the object is
		// gone.
		Premenne.JePauza = true;
		Hra.Wait(0.02f);
		Assert.False(text.enabled);
		Premenne.JePauza = false;
		Hra.Wait(0.02f);
		Assert.True(text.enabled);
		Hra.Wait(1);
		Assert.Null(GameObject.Find("TextUp(Clone)"));
	}

	[Fact]
	public void IsErrorImageTellsTheEnginesErrorTextureFromAnother() {
		// An unnamed 8 × 8 texture left at its default filter counts as the error image, while
		// null, a name, another width or point filtering each make the check fail.
		Assert.True(Main.isErrorImage(new Texture { width = 8, height = 8 }));
		Assert.False(Main.isErrorImage(null));
		Assert.False(Main.isErrorImage(new Texture { width = 8, height = 8, name = "brick" }));
		Assert.False(Main.isErrorImage(new Texture { width = 16, height = 8 }));
		Assert.False(Main.isErrorImage(new Texture { width = 8, height = 8, filterMode = FilterMode.Point }));
	}
}
