// Plays the engine's part for the game's scripts: builds the two scenes with the scripts attached
// as the code expects (missing art is a blank material), loads menu1, then runs frames for the
// commands typed on standard input, one a line. Commands: load SCENE, click NAME, touch NAME,
// key escape, hit A B, wait SECONDS, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stands in for the engine's host. It registers a builder for each of the two scenes, then turns
/// each input line into input events or direct message calls on scene objects. After each command
/// it advances the frame loop through Engine. Builders are only called by Engine.Load, either here
/// or at the end of a frame after Application.LoadLevel, so every object they create lands in a
/// freshly emptied scene. Each command that succeeds, except show, ends with one Engine.Frame. That
/// frame is when queued touches and keys are seen, and they are cleared after it.
/// </summary>
public static class Program {

	static void Main() {
		Build();
		// Each frame now also sleeps for its step, 20 ms at the default step of 0.02, so the game
		// runs at about real speed.
		Engine.paced = true;
		Do("load menu1");
		// Reading stops at the end of input or once a script has called Application.Quit, which
		// sets quitting.
		for (string line = Console.ReadLine(); line != null && !Application.quitting; line = Console.ReadLine()) {
			string answer = Do(line);
			// Commands that succeed, other than show, return an empty string and print nothing.
			if (answer != "") {
				Console.WriteLine(answer);
			}
		}
	}

	public static void Build() {
		Engine.Register("menu1", Menu);
		Engine.Register("level1", Level);
	}

	/// <summary>
	/// Carries out one command and runs the frames it takes; returns what it has to say.
	/// </summary>
	public static string Do(string line) {
		// Repeated spaces make no empty words, so "click  ButtonNew" still has two words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string what = w.Length > 0 ? w[0] : "";
		if (what == "load" && w.Length == 2) {
			// An unregistered name is reported here, because Engine.Load would fail on its
			// dictionary lookup.
			if (!Engine.HasScene(w[1])) {
				return "no scene " + w[1];
			}
			Engine.Load(w[1]);
		} else if ((what == "click" || what == "touch") && w.Length == 2) {
			// Find only sees objects active in the hierarchy, so an inactive object, or one under
			// an inactive parent, is reported as missing.
			GameObject o = GameObject.Find(w[1]);
			if (o == null) {
				return "no object " + w[1];
			}
			if (what == "touch") {
				// With the camera at (0, 0, -10), the 1024x768 screen and size 5, there are 76.8
				// pixels per unit, so an object at (0, 2) becomes the touch (512, 537.6).
				Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
				Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(p.x, p.y) });
			} else if (Clickable(o)) {
				o.SendMessage("OnMouseDown");
			} else {
				return w[1] + " takes no click: its collider is off";
			}
		} else if (line.Trim() == "key escape") {
			Input.keysDown.Add(KeyCode.Escape);
		} else if (what == "hit" && w.Length == 3) {
			GameObject a = GameObject.Find(w[1]), b = GameObject.Find(w[2]);
			if (a == null || b == null) {
				return "no object " + (a == null ? w[1] : w[2]);
			}
			// When both colliders are off, the message names the first object.
			if (!Clickable(a) || !Clickable(b)) {
				return "no contact: " + (Clickable(a) ? w[2] : w[1]) + " has no collider on";
			}
			// Each side gets its own message, so the scripts on both objects react to the contact.
			Hit(a, b);
			Hit(b, a);
		} else if (what == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// The final frame in Do makes up the count: wait 1 gives 50 steps, so this loop runs
			// 49 frames plus one. wait 0 or a negative wait still runs that one frame.
			for (int i = (int)Math.Round(seconds / Engine.step); i > 1; i--) {
				Engine.Frame();
			}
		} else if (line.Trim() == "show") {
			return Show();
		} else {
			return "unknown command: " + line;
		}
		// Load builds the scene at once, so this frame is the one that calls Awake and Start on
		// its scripts.
		Engine.Frame();
		return "";
	}

	static bool Clickable(GameObject o) {
		Collider c = o.GetComponent<Collider>();
		// The implicit bool of Object is false for a missing or destroyed collider.
		return c && c.enabled;
	}

	static void Hit(GameObject a, GameObject b) {
		Collider self = a.GetComponent<Collider>(), other = b.GetComponent<Collider>();
		// A trigger on either side makes the receiver get OnTriggerEnter instead of a collision.
		if (self.isTrigger || other.isTrigger) {
			a.SendMessage("OnTriggerEnter", other);
		} else {
			a.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } });
		}
	}

	static string Show() {
		string text = "";
		foreach (GameObject o in Engine.Scene()) {
			Renderer r = o.GetComponent<Renderer>();
			Collider c = o.GetComponent<Collider>();
			// Material names stay empty unless a builder sets them, as for blank art, and are then
			// left out.
			text += o.name + " [" + o.tag + "] at " + o.transform.position + " scale " + o.transform.localScale
				+ (r ? " renderer " + (r.enabled ? "on" : "off") + (r.sharedMaterial.name != "" ? " (" + r.sharedMaterial.name + ")" : "") : "")
				+ (c ? " collider " + (c.enabled ? "on" : "off") + (c.isTrigger ? " trigger" : "") : "") + "\n";
		}
		// Show runs no frame, so these are the labels drawn by OnGUI in the last frame run.
		foreach (var l in GUI.drawn) {
			text += "label \"" + l.text + "\" " + l.color + " at (" + l.place.x + ", " + l.place.y + ")\n";
		}
		// Achievements are listed as the indexes whose entry in achievs_done is true.
		return text + "score " + global::Main.Score_this_level + ", lives " + PadSkript.lives + ", achievements "
			+ string.Join(" ", Enumerable.Range(0, global::Main.achievs_done.Length).Where(i => global::Main.achievs_done[i]));
	}

	static GameObject Obj(string name, float x, float y, string tag = "Untagged") {
		// The GameObject constructor adds the object to the scene, so it is live as soon as it
		// exists.
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// An object with a renderer and a collider, both on or both off.
	/// </summary>
	static GameObject Shown(string name, float x, float y, bool on, string tag = "Untagged") {
		GameObject o = Obj(name, x, y, tag);
		o.AddComponent<Renderer>().enabled = on;
		// Physics.Raycast takes the collider's size from the scale, so the scale the caller sets
		// is also the clickable area.
		o.AddComponent<Collider>().enabled = on;
		return o;
	}

	static AudioClip[] Clips(string first, string second) {
		return new[] { new AudioClip { name = first }, new AudioClip { name = second } };
	}

	static GameObject MainCamera() {
		GameObject o = Obj("Camera", 0, 0, "MainCamera");
		// Objects at z 0 are 10 units ahead of the camera along the ray; Physics.Raycast skips
		// anything behind it.
		o.transform.position = new Vector3(0, 0, -10);
		o.AddComponent<Camera>();
		return o;
	}

	/// <summary>
	/// Waits below the screen and slides up to endY.
	/// </summary>
	static GameObject Button(string name, float x, float endY, bool moveOnStart) {
		GameObject o = Shown(name, x, -8, true);
		o.transform.localScale = new Vector3(3, 1, 1);
		Posun p = o.AddComponent<Posun>();
		p.YAxeMove = true;
		p.Starty = -8;
		p.Endy = endY;
		p.MoveOnStart = moveOnStart;
		p.blipAudio = Clips("blip in", "blip out");
		return o;
	}

	static void Menu() {
		MainCamera();
		GameObject main = Obj("Main", 0, 0);
		// global:: is needed because inside Program the name Main means the entry method.
		main.AddComponent<global::Main>().scoreboardSkin = new GUISkin();
		// The first AudioSource holds the music clip and the second is empty, so
		// GetComponent<AudioSource>() returns the music one.
		main.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		main.AddComponent<AudioSource>();
		// Steam starts only in the first SteamManager's Awake, so the copy in level1 does not
		// start it again.
		main.AddComponent<SteamManager>();
		Button("ButtonNew", 0, 2, true).AddComponent<MenuStart>();
		foreach (string name in new[] { "ButtonSound", "ButtonMusic" }) {
			AnimButton b = Button(name, 0, name == "ButtonSound" ? 0.5f : -1, true).AddComponent<AnimButton>();
			b.materialOn = new Material { name = name + " on" };
			b.materialOff = new Material { name = name + " off" };
		}
		Button("ButtonQuit", 0, -2.5f, true).AddComponent<MenuQuit>();
		for (int i = 1; i <= 4; i++) {
			// Episode buttons end at y 3, 1, -1 and -3, and do not move on start.
			Button("ButtonEpisode" + i, -4, 5 - 2 * i, false);
		}
		Button("ButtonBack", 4, -3.5f, false).AddComponent<MenuBack>();
	}

	static Tehlaskript Brick(string name, float x, float y, GameObject power, GameObject vybuch) {
		GameObject o = Shown(name, x, y, true, "tehla");
		o.transform.localScale = new Vector3(2, 1, 1);
		// Each renderer has its own default material, so this names only this brick's.
		o.GetComponent<Renderer>().sharedMaterial.name = "brick";
		Tehlaskript t = o.AddComponent<Tehlaskript>();
		t.pointValue = 10;
		t.powerPrefab = power;
		t.vybuchPrefab = vybuch;
		t.materialToBeChanged = new Material[0];
		t.materialBlik = new Material { name = "flash" };
		return t;
	}

	static void Level() {
		// Prefab takes the object out of the scene at once; components added afterwards still
		// belong to it and are copied by Instantiate.
		GameObject podklad = Engine.Prefab(Obj("Podklad", 0, 0));
		podklad.AddComponent<Renderer>();
		MainCamera().AddComponent<Shake>().podkladPrefab = podklad;

		GameObject pad = Shown("Padlicka", 0, -4, true);
		pad.transform.localScale = new Vector3(3, 0.5f, 1);
		pad.AddComponent<PadSkript>();
		GameObject magnet = Shown("Magnet", 0, -3.6f, false);
		// The parent setter keeps the world position, so the magnet stays 0.4 above the paddle and
		// moves with it.
		magnet.transform.parent = pad.transform;
		magnet.AddComponent<SkuskaMagnetu>().blipAudio = Clips("magnet", "magnet fire");

		GameObject lopta = Shown("Lopta", 0, -3, true, "Lopta");
		lopta.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		// Rigidbody never moves the ball by itself; this velocity only changes when scripts or
		// forces change it.
		lopta.AddComponent<Rigidbody>().velocity = new Vector3(2, 5, 0);
		GameObject ohen = Obj("Ohen", 0, -3);
		ohen.transform.parent = lopta.transform;
		ohen.AddComponent<Renderer>().enabled = false;
		ohen.AddComponent<ParticleSkript>();

		GameObject text = Engine.Prefab(Obj("TextUp", 0, 0));
		text.AddComponent<Renderer>();
		TextUp textUp = text.AddComponent<TextUp>();
		textUp.colCount = 8;
		textUp.totalCells = 8;
		GameObject power = Engine.Prefab(Shown("PowerUp", 0, 0, true));
		power.AddComponent<Rigidbody>();
		power.AddComponent<PowerupSkript>().textPrefab = text;
		GameObject vybuch = Engine.Prefab(Obj("Vybuch", 0, 0));
		vybuch.AddComponent<Renderer>();
		GameObject skore = Engine.Prefab(Obj("ScoreUp", 0, 0));
		scoreUp code = skore.AddComponent<scoreUp>();
		code.customSkin1 = new GUISkin { name = "small" };
		code.customSkin2 = new GUISkin { name = "medium" };
		code.customSkin3 = new GUISkin { name = "big" };
		// Medium labels draw yellow and big ones red; small ones keep the default white.
		code.customSkin2.label.normal.textColor = new Color(1, 1, 0, 1);
		code.customSkin3.label.normal.textColor = new Color(1, 0, 0, 1);

		Brick("Tehla1", -4, 3, power, vybuch);
		Tehlaskript silna = Brick("Tehla2", 0, 3, power, vybuch);
		silna.hitPoints = 3;
		silna.ToBeChange = true;
		silna.materialToBeChanged = new[] { new Material { name = "cracked" }, new Material { name = "dented" } };
		Tehlaskript zlata = Brick("Tehla3", 4, 3, power, vybuch);
		zlata.UseGold = true;
		zlata.materialGold = new Material { name = "gold" };
		Brick("Tehla4", -4, 1.5f, power, vybuch);
		Brick("Tehla5", 0, 1.5f, power, vybuch);

		Obj("Premenne", 0, 0).AddComponent<Premenne>().ScoreUp = skore;
		GameObject smrt = Obj("Smrt", 0, -6);
		smrt.AddComponent<AudioSource>();
		// DeathSkript's Start takes this AudioSource as the shared effects source.
		smrt.AddComponent<DeathSkript>();
		// The pause objects start hidden with colliders off; on Escape, PadSkript shows
		// PauseMenuWin, PlaneClear, DotykBack and DotykMenu.
		Shown("PauseMenuWin", 0, 0, false);
		Shown("PlaneClear", 0, 0, false);
		Shown("DotykBack", -2, 0, false).AddComponent<MenuBackToGame>();
		Shown("DotykMenu", 2, 0, false).AddComponent<MenuBackToMenu>();
		Shown("NextDotykYes", -2, -2, false).AddComponent<MenuBackToMenuYes>();
		Shown("NextDotykNo", 2, -2, false).AddComponent<MenuBackToMenuNo>();
		Shown("Dotystart", 0, -2, false);
		for (int i = 1; i <= 2; i++) {
			Obj("Fakelight" + i, i == 1 ? -6 : 6, 4, "Fakelighty").AddComponent<Renderer>().enabled = false;
		}
		Shown("Stena", -7, 0, true).AddComponent<StenaSkript>();
		Shown("Urychlovac", 6, -3, true).AddComponent<SkuskaUrychlovaca>().blipAudio = Clips("speed", "speed fire");
		SoundSpectrumAnalyzer svetla = Obj("Svetla", 0, 5).AddComponent<SoundSpectrumAnalyzer>();
		// The four lights sit at x -3, -1, 1 and 3.
		Light[] l = Enumerable.Range(1, 4).Select(i => Obj("Svetlo" + i, 2 * i - 5, 5).AddComponent<Light>()).ToArray();
		svetla.lig1 = l[0];
		svetla.lig2 = l[1];
		svetla.lig3 = l[2];
		svetla.lig4 = l[3];
		Obj("Rotator", 6, 4).AddComponent<NewRotateScript>();
		GameObject blesk = Obj("Blesk", 0, 0);
		blesk.AddComponent<Renderer>();
		blesk.AddComponent<ShortLightSkript>();
		Obj("SteamManager", 0, 0).AddComponent<SteamManager>();
	}
}
