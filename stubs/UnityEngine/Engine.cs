// A plain stand-in for the Unity engine: scene objects, components and the frame loop, with only
// the members that the game's scripts call. No rendering and no physics simulation: the host
// (example/ or a test) registers scene builders, loads a scene and runs frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine {

public class Object {
	public string name = "";
	internal bool destroyed;

	public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

	public override string ToString() { return name; }

	/// <summary>
	/// A deep copy of a GameObject, its children and their components, placed in the scene.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = ((GameObject)original).Copy(null);
		copy.name = original.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	public static void Destroy(Object obj) {
		if (obj != null) {
			Engine.toDestroy.Add(obj);
		}
	}

	public static void DestroyObject(Object obj) { Destroy(obj); }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();
	bool active = true;

	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
	}

	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive(bool value) { active = value; }

	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

	public T GetComponentInChildren<T>() {
		T c = GetComponent<T>();
		foreach (Transform child in transform.children) {
			if (c == null && child.gameObject.activeSelf) {
				c = child.gameObject.GetComponentInChildren<T>();
			}
		}
		return c;
	}

	/// <summary>
	/// Calls the method on every behaviour of this object, enabled or not.
	/// </summary>
	public void SendMessage(string methodName, object value = null) {
		foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) {
			Engine.Call(b, methodName, value);
		}
	}

	public static GameObject Find(string name) { return Engine.Scene().FirstOrDefault(o => o.name == name); }
	public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Scene().Where(o => o.tag == tag).ToArray(); }

	internal GameObject Copy(Transform parent) {
		GameObject copy = new GameObject(name) { tag = tag, active = active };
		copy.transform.parent = parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.rotation = transform.rotation;
		copy.transform.localScale = transform.localScale;
		foreach (Component c in components.Skip(1)) {
			copy.components.Add(c.CopyFor(copy));
		}
		foreach (Transform child in transform.children.ToList()) {
			child.gameObject.Copy(copy.transform);
		}
		return copy;
	}

	internal IEnumerable<GameObject> Tree() {
		return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

	internal virtual Component CopyFor(GameObject owner) {
		Component c = (Component)MemberwiseClone();
		c.gameObject = owner;
		return c;
	}
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	/// <summary>
	/// Setting the parent keeps the world position. Parents move their children but do not
	/// rotate or scale them.
	/// </summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			parentTransform?.children.Add(this);
			position = world;
		}
	}

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}

	/// <summary>
	/// Moves along the object's own axes, as the engine does by default.
	/// </summary>
	public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
	public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
}

public class Behaviour : Component {
	public bool enabled = true;
	internal bool started;

	internal override Component CopyFor(GameObject owner) {
		Behaviour b = (Behaviour)base.CopyFor(owner);
		b.started = false;
		return b;
	}
}

public class MonoBehaviour : Behaviour {
	/// <summary>
	/// Runs at once up to the first yield, then goes on in the frames that follow.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
	public void StartCoroutine(string methodName, object value = null) { StartCoroutine((IEnumerator)Engine.Call(this, methodName, value)); }
	public static void print(object message) { Debug.Log(message); }
}

/// <summary>
/// The host's side of the engine: scenes, the frame loop and the objects in play.
/// </summary>
public static class Engine {
	public static float step = 0.02f;
	/// <summary>
	/// Whether each frame also takes its step of real time, as a running game does.
	/// </summary>
	public static bool paced = false;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Object> toDestroy = new List<Object>();
	internal static string toLoad;
	static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static List<Routine> routines = new List<Routine>();
	static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
	static int frame = 0;

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public float since;
		public int frame;
	}

	public static void Register(string scene, Action build) { scenes[scene] = build; }
	public static bool HasScene(string scene) { return scenes.ContainsKey(scene); }

	/// <summary>
	/// Empties the scene and fills it with the builder registered under that name.
	/// </summary>
	public static void Load(string scene) {
		foreach (GameObject o in objects.ToList()) {
			Remove(o, true);
		}
		routines.Clear();
		scenes[scene]();
	}

	/// <summary>
	/// Takes an object and its children out of the scene, to be copied by Instantiate.
	/// </summary>
	public static GameObject Prefab(GameObject o) {
		Remove(o, false);
		return o;
	}

	/// <summary>
	/// The active objects in the scene.
	/// </summary>
	public static List<GameObject> Scene() { return objects.Where(o => o.activeInHierarchy).ToList(); }

	public static void Frame() {
		frame++;
		Time.deltaTime = step * Time.timeScale;
		Time.time += Time.deltaTime;
		List<MonoBehaviour> all = Scene().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		List<MonoBehaviour> fresh = all.Where(b => !b.started && b.enabled).ToList();
		fresh.ForEach(b => Call(b, "Awake", null));
		foreach (MonoBehaviour b in fresh) {
			b.started = true;
			Call(b, "Start", null);
		}
		Each(all, "Update");
		foreach (Routine r in routines.ToList()) {
			if (r.owner.destroyed || (r.frame < frame && Ready(r.body.Current, r.since) && !Advance(r))) {
				routines.Remove(r);
			}
		}
		GUI.drawn.Clear();
		Each(all, "OnGUI");
		foreach (Object o in toDestroy.ToList()) {
			if (o is GameObject g) {
				Remove(g, true);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
		toDestroy.Clear();
		if (toLoad != null) {
			string scene = toLoad;
			toLoad = null;
			Load(scene);
		}
		Input.touches.Clear();
		Input.keysDown.Clear();
		if (paced) {
			Thread.Sleep((int)(step * 1000));
		}
	}

	static void Each(List<MonoBehaviour> all, string method) {
		foreach (MonoBehaviour b in all.Where(b => b.enabled && b.started)) {
			Call(b, method, null);
		}
	}

	static bool Ready(object wait, float since) {
		if (wait is WaitForSeconds w) {
			return Time.time - since >= w.seconds;
		}
		return !(wait is WWW www) || www.isDone;
	}

	internal static void Run(MonoBehaviour owner, IEnumerator body) {
		Routine r = new Routine { owner = owner, body = body };
		if (Advance(r)) {
			routines.Add(r);
		}
	}

	static bool Advance(Routine r) {
		r.since = Time.time;
		r.frame = frame;
		try {
			return r.body.MoveNext();
		} catch (Exception e) {
			Console.WriteLine(e);
			return false;
		}
	}

	/// <summary>
	/// Calls a script's method by name, as the engine does; an exception is printed and the frame
	/// goes on.
	/// </summary>
	internal static object Call(Component c, string name, object value) {
		if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m)) {
			m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			methods[(c.GetType(), name)] = m;
		}
		try {
			return m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		} catch (TargetInvocationException e) {
			Console.WriteLine(e.InnerException);
			return null;
		}
	}

	static void Remove(GameObject root, bool destroy) {
		foreach (GameObject o in root.Tree().ToList()) {
			objects.Remove(o);
			if (destroy) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
		}
	}
}
}
