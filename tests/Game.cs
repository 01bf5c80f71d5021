using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's scenes as a fresh start of the game would, and acts as the player does.
/// </summary>
static class Game {

	public static void Open (string scene = "bahu1", int seed = 0) {
		Engine.Reset(seed);
		Playercntl.death = true;
		Playercntl.score = Playercntl.coin = 0;
		Playercntl.saveme = Playercntl.playag = Playercntl.playerattacking = false;
		Levelman.enemybikerate = 8;
		Scenes.Register();
		Engine.Load(scene);
	}

	public static GameObject Find (string name) => GameObject.Find(name);

	public static bool Shown (string name) => GameObject.Find(name) != null;

	public static T Get<T> (string name) => GameObject.Find(name).GetComponent<T>();

	public static void Click (string name, string method) => GameObject.Find(name).SendMessage(method);

	public static void Escape () {
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Step();
	}

	/// <summary>Rolls the camera back and starts a run, with the first tiles' enemies hidden.</summary>
	public static Playercntl Play () {
		Open();
		Engine.Step();
		foreach (Tileman tile in UnityEngine.Object.FindObjectsOfType(typeof(Tileman))) {
			foreach (GameObject enemy in tile.enemys) { enemy.SetActive(false); }
		}
		Click("Playermain", "Rollcamcon");
		Engine.Step(95);
		return Get<Playercntl>("Playermain");
	}

	/// <summary>A coin made from Levelman's prefab, as its coin lines are.</summary>
	public static GameObject Coin () {
		return ((Transform)UnityEngine.Object.Instantiate(Get<Levelman>("Level").collectables[0], new Vector3(), Quaternion.identity)).gameObject;
	}

	/// <summary>Puts the object on the rider's body, so their triggers meet in the next step.</summary>
	public static void Meet (GameObject g) {
		g.SetActive(true);
		g.transform.position = Find("Body").transform.position;
		Engine.Step();
	}

	/// <summary>What the engine logs while the action runs.</summary>
	public static string Log (Action action) {
		TextWriter was = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { action(); } finally { Console.SetError(was); }
		return log.ToString();
	}
}
