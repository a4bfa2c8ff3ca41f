/*
 * Plays level1 by hand through Hra's commands, which are hits between named objects, power-up
 * catches and timed waits, and then reads scores, materials, velocities and flags. It covers brick
 * damage, chains of breaks and their bonus pop-up, and the points and counters of each power-up.
 * It also covers paddle and ball resizing, fire mode, the magnet trap, the speed pad, the wall and
 * the gold brick. Rychlost and AssertVector read a Rigidbody velocity and compare only its x and
 * y, to three places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// GameObject.Find returns null for an unknown name, so the call fails on a missing object.
	/// </summary>
	static Vector3 Rychlost(string name) { return Hra.C<Rigidbody>(name).velocity; }

	static void AssertVector(float x, float y, Vector3 v) {
		Assert.Equal(x, v.x, 3);
		Assert.Equal(y, v.y, 3);
	}

	[Fact]
	public void EachHitChangesTheMaterialAndTheLastBreaksTheBrickAndDropsAPowerUp() {
		Hra.Start("level1");
		// Tehla2 starts with three hit points: its material goes dented, cracked, then flash, and
		// the third hit turns off its collider before the brick is removed.
		Hra.Do("hit Lopta Tehla2");
		Assert.Equal(2, Hra.C<Tehlaskript>("Tehla2").hitPoints);
		Assert.Equal("dented", Hra.C<Renderer>("Tehla2").sharedMaterial.name);
		Hra.Do("hit Lopta Tehla2");
		Assert.Equal("cracked", Hra.C<Renderer>("Tehla2").sharedMaterial.name);
		Hra.Do("hit Lopta Tehla2");
		Assert.Equal("flash", Hra.C<Renderer>("Tehla2").sharedMaterial.name);
		Assert.False(Hra.C<Collider>("Tehla2").enabled);
		Hra.Wait(0.06f);
		Assert.Null(GameObject.Find("Tehla2"));
		// A plain break scores 10 and spawns no Vybuch, whereas the fire-mode test expects one.
		Assert.Equal(10, Main.Score_this_level);
		Assert.Null(GameObject.Find("Vybuch(Clone)"));
		Transform power = GameObject.Find("PowerUp(Clone)").transform;
		// The dropped power-up appears at y = 3. Moved to y = -11, it is removed within a frame,
		// without points and with no ScoreUp.
		Assert.Equal(3, power.position.y);
		power.position = new Vector3(0, -11, 0);
		Hra.Wait(0.02f);
		Assert.Null(GameObject.Find("PowerUp(Clone)"));
		Hra.Wait(0.6f);
		Assert.Equal(10, Main.Score_this_level);
		Assert.Null(GameObject.Find("ScoreUp(Clone)"));
	}

	[Fact]
	public void QuickBreaksChainIntoABonusShownByAScorePopUp() {
		Hra.Start("level1");
		Hra.Do("hit Lopta Tehla2");
		Hra.Do("hit Lopta Tehla2");
		// Tehla1 is made worth 150 so the four breaks total 150 + 10 + 10 + 10 = 180; three of the
		// four bricks drop a power-up.
		Hra.C<Tehlaskript>("Tehla1").pointValue = 150;
		foreach (string tehla in new[] { "Tehla1", "Tehla4", "Tehla5", "Tehla2" }) {
			Hra.Do("hit Lopta " + tehla);
		}
		Hra.Wait(0.1f);
		Assert.Equal(180, Main.Score_this_level);
		Assert.Single(GameObject.FindGameObjectsWithTag("tehla"));
		Assert.Equal(3, Engine.Scene().Count(o => o.name == "PowerUp(Clone)"));
		Screen.width = 1920;
		Screen.height = 1080;
		// Half a second later the chain is paid as a bonus of 720, four times 180. It is drawn in
		// yellow at x = 960, half of the 1920-wide screen.
		Hra.Wait(0.5f);
		scoreUp popUp = Hra.C<scoreUp>("ScoreUp(Clone)");
		Assert.Equal(180 + 720, Main.Score_this_level);
		Assert.Equal(("+ 720", 2), (popUp.Text, popUp.UseTyp));
		Assert.Equal(("+ 720", new Color(1, 1, 0, 1), 1920 / 2), (GUI.drawn[0].text, GUI.drawn[0].color, GUI.drawn[0].place.x));
		float y = popUp.Y;
		Hra.Wait(0.1f);
		// In 0.1 s, DY has gone below -12 and Y has fallen by more than one.
		Assert.True(popUp.DY < -12 && popUp.Y < y - 1);
		// With timeScale at 0, the pop-up draws nothing.
		Time.timeScale = 0;
		Hra.Wait(0.02f);
		Assert.Empty(GUI.drawn);
		Time.timeScale = 1;
		Hra.Wait(2);
		Assert.Null(GameObject.Find("ScoreUp(Clone)"));
	}

	[Fact]
	public void EachPowerUpGivesItsPointsAndLabelAndCountsAsABonus() {
		Hra.Start("level1");
		// body and okienko list, for types 1 to 10, the points and the TextUp cell of each catch;
		// types 2, 5 and 6 share cell 7.
		int[] body = { 15, 25, 20, 15, 20, 20, 15, 15, 15, 15 };
		int[] okienko = { 0, 7, 1, 2, 7, 7, 3, 4, 5, 6 };
		for (int typ = 1; typ <= 10; typ++) {
			int pred = Main.Score_this_level;
			Hra.Zober(typ);
			Assert.Equal(body[typ - 1], Main.Score_this_level - pred);
			Assert.Equal(okienko[typ - 1], Engine.Scene().Last(o => o.name == "TextUp(Clone)").GetComponent<TextUp>().curentCell);
			// The caught power-up, renamed Chytany by Hra.Zober, must be gone after each catch.
			Assert.Null(GameObject.Find("Chytany"));
		}
		// Each of the ten catches adds one to Achiv_bonusnum and one to its own type counter.
		Assert.Equal(10, Main.Achiv_bonusnum);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }, new[] { Main.Achiv_padle_big, Main.Achiv_padle_small, Main.Achiv_ball_small, Main.Achiv_ball_big,
			Main.Achiv_ball_slow, Main.Achiv_ball_speed, Main.Achiv_ball_double, Main.Achiv_ball_fire, Main.Achiv_life });
		Assert.Equal(1, Main.Achiv_padle_magnet);
	}

	[Fact]
	public void PaddlePowerUpsWidenNarrowAddALifeAndSwitchTheMagnet() {
		Hra.Start("level1");
		Transform pad = GameObject.Find("Padlicka").transform;
		for (int i = 0; i < 7; i++) {
			Hra.Zober(1);
		}
		// Seven widenings stop at scale 9 and eight narrowings stop at 2.
		Assert.Equal(9, pad.localScale.x);
		for (int i = 0; i < 8; i++) {
			Hra.Zober(2);
		}
		Assert.Equal(2, pad.localScale.x);
		// Type 9 raises lives to 4, type 10 turns on the magnet's collider, renderer and flag, and
		// a later type 1 turns all three off.
		Hra.Zober(9);
		Assert.Equal(4, PadSkript.lives);
		Hra.Zober(10);
		Assert.True(Hra.C<Collider>("Magnet").enabled && Hra.C<Renderer>("Magnet").enabled && Premenne.ZapnutyMagnet);
		Hra.Zober(1);
		Assert.False(Hra.C<Collider>("Magnet").enabled || Hra.C<Renderer>("Magnet").enabled || Premenne.ZapnutyMagnet);
	}

	[Fact]
	public void BallPowerUpsResizeWithinBoundsChangeSpeedAndAddABall() {
		Hra.Start("level1");
		Transform lopta = GameObject.Find("Lopta").transform;
		Hra.Zober(3);
		Hra.Zober(3);
		// Two type-3 catches give a ball scale of 0.4, and four type-4 catches stop at 1.0.
		Assert.Equal(0.4f, lopta.localScale.x, 3);
		for (int i = 0; i < 4; i++) {
			Hra.Zober(4);
		}
		Assert.Equal(1.0f, lopta.localScale.z, 3);
		Hra.Zober(5);
		// Type 5 leaves a velocity of (1.2, 3), and type 6 multiplies it by 1.4 to give (1.68,
		// 4.2).
		AssertVector(1.2f, 3, Rychlost("Lopta"));
		Hra.Zober(6);
		AssertVector(1.68f, 4.2f, Rychlost("Lopta"));
		Hra.Zober(7);
		GameObject druha = GameObject.Find("Lopta(Clone)");
		Assert.Equal("Lopta", druha.tag);
		// The second ball keeps the tag Lopta, carries a ParticleSkript, and moves 6 faster than
		// the first on each axis.
		AssertVector(1.68f + 6, 4.2f + 6, druha.GetComponent<Rigidbody>().velocity);
		Assert.Equal(2, Main.Achiv_ballsnum);
		Assert.NotNull(druha.GetComponentInChildren<ParticleSkript>());
	}

	[Fact]
	public void FireModeBurnsBallsLightsTheTorchesAndBreaksBricksAtATouch() {
		Hra.Start("level1");
		Hra.Zober(8);
		// Fire mode lights Ohen and Fakelight2 and makes Tehla2's collider a trigger, so one touch
		// breaks the brick with a Vybuch.
		Assert.True(Hra.C<Renderer>("Ohen").enabled);
		Assert.True(Hra.C<Renderer>("Fakelight2").enabled);
		Assert.True(Premenne.ZapnutyFireball && Hra.C<Collider>("Tehla2").isTrigger);
		Hra.Do("hit Lopta Tehla2");
		Assert.Null(GameObject.Find("Tehla2"));
		Assert.NotNull(GameObject.Find("Vybuch(Clone)"));
		Hra.Do("hit Lopta Urychlovac");
		// In fire mode, the speed pad and the magnet play their fire sounds and set shakeInt
		// between 2.8 and 3. The shake is zeroed before the magnet hit so that its own value is
		// measured.
		Assert.Equal("speed fire", DeathSkript.GLOBAL_AUDIO_SOURCE.lastOneShot.name);
		Assert.InRange(Shake.shakeInt, 2.8f, 3f);
		Hra.Zober(10);
		Shake.shakeInt = 0;
		Hra.Do("hit Lopta Magnet");
		Assert.Equal("magnet fire", DeathSkript.GLOBAL_AUDIO_SOURCE.lastOneShot.name);
		Assert.InRange(Shake.shakeInt, 2.8f, 3f);
	}

	[Fact]
	public void TheMagnetHoldsABallThatADoubleBallCopiesAndLetsTheOneHeldBeforeGo() {
		Hra.Start("level1");
		Hra.Zober(10);
		Hra.Do("hit Lopta Magnet");
		// A ball that hits the magnet is held: tagged TrapBall, made kinematic, with Dotystart
		// shown and the magnet sound played.
		Assert.Equal("TrapBall", GameObject.Find("Lopta").tag);
		Assert.True(Hra.C<Rigidbody>("Lopta").isKinematic);
		Assert.True(Hra.C<Renderer>("Dotystart").enabled && Hra.C<Collider>("Dotystart").enabled);
		Assert.Equal("magnet", DeathSkript.GLOBAL_AUDIO_SOURCE.lastOneShot.name);
		Hra.Zober(7);
		// A type-7 copy of a held ball starts free. When it hits the magnet, the ball held before
		// leaves at (4, 10) and the copy is held in its place.
		Assert.Equal(("Lopta", false), (GameObject.Find("Lopta(Clone)").tag, Hra.C<Rigidbody>("Lopta(Clone)").isKinematic));
		Hra.Do("hit Lopta(Clone) Magnet");
		Assert.Equal("Lopta", GameObject.Find("Lopta").tag);
		Assert.False(Hra.C<Rigidbody>("Lopta").isKinematic);
		AssertVector(4, 10, Rychlost("Lopta"));
		Assert.Equal("TrapBall", GameObject.Find("Lopta(Clone)").tag);
		// A type-2 catch frees the held copy, which moves at (16, 22).
		Hra.Zober(2);
		Assert.Equal("Lopta", GameObject.Find("Lopta(Clone)").tag);
		AssertVector(16, 22, Rychlost("Lopta(Clone)"));
	}

	[Fact]
	public void SpeedPadWallAndGoldBrick() {
		Hra.Start("level1");
		Hra.Do("hit Lopta Urychlovac");
		// The speed pad gives (3.6, 9) with the speed sound, and a wall hit may then raise each
		// axis by at most 0.2.
		AssertVector(3.6f, 9, Rychlost("Lopta"));
		Assert.Equal("speed", DeathSkript.GLOBAL_AUDIO_SOURCE.lastOneShot.name);
		Hra.Do("hit Lopta Stena");
		Assert.InRange(Rychlost("Lopta").x - 3.6f, 0, 0.2f);
		Assert.InRange(Rychlost("Lopta").y - 9, 0, 0.2f);
		Tehlaskript zlata = Hra.C<Tehlaskript>("Tehla3");
		// Frames run, up to 200000, until Tehla3 turns gold and worth 210. Within 5.6 s it is back
		// to a 10-point brick.
		for (int i = 0; i < 200000 && zlata.pointValue == 10; i++) {
			Engine.Frame();
		}
		Assert.Equal(210, zlata.pointValue);
		Assert.Equal("gold", Hra.C<Renderer>("Tehla3").sharedMaterial.name);
		Hra.Wait(5.6f);
		Assert.Equal(10, zlata.pointValue);
		Assert.Equal("brick", Hra.C<Renderer>("Tehla3").sharedMaterial.name);
	}
}
