using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the program does, each test from fresh static state.
/// </summary>
static class Hra {
	public static StringWriter log;

	/// <summary>
	/// Every static of the game, the stand-ins and the example back to its first value; no score
	/// server and no Steam unless before sets them; then the scene and its first frame.
	/// </summary>
	public static unsafe void Start(string scene, Action before = null) {
		foreach (Type t in new[] { typeof(Main), typeof(GameObject), typeof(Steamworks.SteamAPI), typeof(Program) }.SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)) {
			// A field set to its default value has no line in the type initializer.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) {
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			if (t.TypeInitializer != null) {
				((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}
		Environment.SetEnvironmentVariable("SteamAppId", null);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		Console.SetOut(log = new StringWriter());
		before?.Invoke();
		Program.Build();
		Do("load " + scene);
	}

	public static void Do(string command) { Assert.Equal("", Program.Do(command)); }
	public static void Wait(float seconds) { Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	public static T C<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// Tehla1 drops a power-up of that type, and the paddle catches it, not one that a break dropped.
	/// </summary>
	public static void Zober(int typ) {
		Tehlaskript tehla = C<Tehlaskript>("Tehla1");
		tehla.PowerUpTyp = typ;
		tehla.SpawnPowerUp();
		Engine.Scene().Last(o => o.name == "PowerUp(Clone)").name = "Chytany";
		Do("hit Chytany Padlicka");
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most ten seconds of real time.
	/// </summary>
	public static void Until(Func<bool> condition) {
		for (int i = 0; i < 1000 && !condition(); i++) {
			Engine.Frame();
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}
}
