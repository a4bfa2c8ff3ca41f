// A plain stand-in for the Unity engine: values, components, GUI, sound, input, time, saved
// settings and the web request, with only the members that the game's scripts call. What the
// engine draws, plays or receives is kept in fields that the host reads or sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	/// <summary>
	/// Degrees about Z, then X, then Y, as the engine turns them.
	/// </summary>
	public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

	static Quaternion Axis(float ax, float ay, float az, float degrees) {
		double half = degrees * Math.PI / 360;
		float s = (float)Math.Sin(half);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public override string ToString() { return "RGBA(" + r.ToString("0.##") + ", " + g.ToString("0.##") + ", " + b.ToString("0.##") + ", " + a.ToString("0.##") + ")"; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

/// <summary>
/// Translation and scale only; the rotation given to TRS is not kept.
/// </summary>
public struct Matrix4x4 {
	Vector3 move, scale;
	public static Matrix4x4 identity { get { return TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1, 1, 1)); } }
	public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { move = pos, scale = s }; }
	public Vector3 MultiplyPoint(Vector3 p) { return new Vector3(p.x * scale.x + move.x, p.y * scale.y + move.y, p.z * scale.z + move.z); }
}

public static class Time {
	public static float deltaTime = 0;
	public static float time = 0;
	public static float timeScale = 1;
	public static float fixedDeltaTime = 0.02f;
}

public static class Random {
	static System.Random source = new System.Random();
	/// <summary>
	/// The upper bound is excluded.
	/// </summary>
	public static int Range(int min, int max) { return min < max ? source.Next(min, max) : min; }
	public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public static class Screen {
	public static int width = 1024;
	public static int height = 768;
	public static int sleepTimeout = 0;
}

public static class SleepTimeout {
	public const int NeverSleep = -1;
}

public enum CursorLockMode { None, Locked, Confined }

public static class Cursor {
	public static CursorLockMode lockState = CursorLockMode.None;
	public static bool visible = true;
}

public static class Application {
	public static bool quitting = false;
	public static void Quit() { quitting = true; }
	/// <summary>
	/// The scene changes at the end of the frame.
	/// </summary>
	public static void LoadLevel(string name) { Engine.toLoad = name; }
}

/// <summary>
/// Kept in a key=value text file named by the PLAYERPREFS setting, in memory where none is set.
/// </summary>
public static class PlayerPrefs {
	static string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
	static Dictionary<string, int> values = null;

	static Dictionary<string, int> Values() {
		if (values == null) {
			values = new Dictionary<string, int>();
			foreach (string line in file != null && File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
				string[] kv = line.Split('=');
				if (kv.Length == 2 && int.TryParse(kv[1], out int v)) {
					values[kv[0].Trim()] = v;
				}
			}
		}
		return values;
	}

	public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out int v) ? v : defaultValue; }

	public static void SetInt(string key, int value) {
		Values()[key] = value;
		if (file != null) {
			File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}

public enum KeyCode { Escape = 27 }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

/// <summary>
/// The host sets the touches and keys of the next frame; they are cleared after it.
/// </summary>
public static class Input {
	public static List<Touch> touches = new List<Touch>();
	public static List<KeyCode> keysDown = new List<KeyCode>();
	public static int touchCount { get { return touches.Count; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Transform transform;
}

/// <summary>
/// An orthographic camera looking along +Z.
/// </summary>
public class Camera : Behaviour {
	public float orthographicSize = 5;

	public static Camera main {
		get {
			GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
			return o ? o.GetComponent<Camera>() : null;
		}
	}

	float PixelsPerUnit() { return Screen.height / (2 * orthographicSize); }

	public Ray ScreenPointToRay(Vector3 p) {
		Vector3 c = transform.position;
		return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit(), c.y + (p.y - Screen.height / 2f) / PixelsPerUnit(), c.z), new Vector3(0, 0, 1));
	}

	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3((p.x - c.x) * PixelsPerUnit() + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit() + Screen.height / 2f, p.z - c.z);
	}
}

public static class Physics {
	/// <summary>
	/// Hits the nearest object ahead whose enabled collider, the size of its scale, covers the
	/// ray's point.
	/// </summary>
	public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
		hitInfo = new RaycastHit();
		float best = float.MaxValue;
		foreach (GameObject o in Engine.Scene()) {
			Collider c = o.GetComponent<Collider>();
			Vector3 p = o.transform.position, s = o.transform.localScale;
			float d = p.z - ray.origin.z;
			if (c && c.enabled && d >= 0 && d < best && Math.Abs(p.x - ray.origin.x) <= s.x / 2 && Math.Abs(p.y - ray.origin.y) <= s.y / 2) {
				best = d;
				hitInfo.transform = o.transform;
			}
		}
		return hitInfo.transform != null;
	}
}

public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger = false;
}

public struct ContactPoint {
	public Collider thisCollider, otherCollider;
}

public class Collision {
	public ContactPoint[] contacts;
}

/// <summary>
/// AddForce changes the velocity at once by what the force gives over one physics step; nothing
/// moves the body by itself.
/// </summary>
public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	public bool isKinematic = false;
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }

	public void AddForce(float x, float y, float z) {
		float k = Time.fixedDeltaTime / mass;
		velocity = velocity + new Vector3(x * k, y * k, z * k);
	}
}

public class Material : Object {
	public Color color = Color.white;
	public Vector2 mainTextureOffset = new Vector2(0, 0);
	public Vector2 mainTextureScale = new Vector2(1, 1);

	public Material() {}
	public Material(Material source) {
		name = source.name;
		color = source.color;
		mainTextureOffset = source.mainTextureOffset;
		mainTextureScale = source.mainTextureScale;
	}

	public void SetTextureOffset(string propertyName, Vector2 value) { mainTextureOffset = value; }
	public void SetTextureScale(string propertyName, Vector2 value) { mainTextureScale = value; }
}

/// <summary>
/// As in the engine, reading material gives this renderer a copy of its shared material first.
/// </summary>
public class Renderer : Component {
	public bool enabled = true;
	public Material sharedMaterial = new Material();
	bool own = false;

	public Material material {
		get {
			if (!own) {
				sharedMaterial = new Material(sharedMaterial);
				own = true;
			}
			return sharedMaterial;
		}
		set {
			sharedMaterial = value;
			own = true;
		}
	}

	internal override Component CopyFor(GameObject owner) {
		Renderer r = (Renderer)base.CopyFor(owner);
		r.own = false;
		return r;
	}
}

public class Light : Behaviour {
	public float intensity = 1;
}

public enum FilterMode { Point, Bilinear, Trilinear }
public enum TextureWrapMode { Repeat, Clamp }

public class Texture : Object {
	public int width, height;
	public FilterMode filterMode = FilterMode.Bilinear;
	public int anisoLevel = 1;
	public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
	public float mipMapBias = 0;
}

public class AudioClip : Object {}

/// <summary>
/// Play and Stop switch isPlaying; PlayOneShot keeps the clip it was given last.
/// </summary>
public class AudioSource : Behaviour {
	public AudioClip clip;
	public AudioClip lastOneShot;
	public float volume = 1;
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
}

public enum FFTWindow { Rectangular, Hamming }

public static class AudioListener {
	/// <summary>
	/// Set by the host; zeros where nothing is heard.
	/// </summary>
	public static float[] spectrum = new float[1024];

	public static float[] GetSpectrumData(int numSamples, int channel, FFTWindow window) {
		float[] data = new float[numSamples];
		Array.Copy(spectrum, data, Math.Min(numSamples, spectrum.Length));
		return data;
	}
}

public class GUIStyleState {
	public Color textColor = Color.white;
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	public GUIStyle() {}
	public GUIStyle(GUIStyle other) { normal.textColor = other.normal.textColor; }
}

public class GUISkin : Object {
	public GUIStyle label = new GUIStyle();
}

/// <summary>
/// Each label drawn in a frame is kept in drawn, with its colour and its place after matrix.
/// </summary>
public static class GUI {
	public static Matrix4x4 matrix = Matrix4x4.identity;
	public static List<(string text, Color color, Rect place)> drawn = new List<(string, Color, Rect)>();
	static GUISkin defaultSkin = new GUISkin();
	static GUISkin current = defaultSkin;

	public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }

	public static void Label(Rect position, string text) { Label(position, text, skin.label); }

	public static void Label(Rect position, string text, GUIStyle style) {
		Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
		Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
		drawn.Add((text, style.normal.textColor, new Rect(a.x, a.y, b.x - a.x, b.y - a.y)));
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WWWForm {
	internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
	public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
}

/// <summary>
/// A form POST through HttpClient, which honours the http_proxy setting. A coroutine that
/// yields it waits until it is done.
/// </summary>
public class WWW : IDisposable {
	Task request;
	string body, fault;

	public WWW(string url, WWWForm form) { request = Post(url, form); }

	async Task Post(string url, WWWForm form) {
		try {
			using (HttpClient client = new HttpClient()) {
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) {
					fault = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
		} catch (Exception e) {
			fault = e.Message;
		}
	}

	public bool isDone { get { return request.IsCompleted; } }
	public string text { get { return body; } }
	public string error { get { return fault; } }
	public void Dispose() {}
}
}

// Main.cs names this namespace and uses none of its types.
namespace UnityEngine.UI {
	static class Namespace {}
}
