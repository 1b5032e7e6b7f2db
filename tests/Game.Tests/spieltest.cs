using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game's state are static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts as a fresh start of the game would, then builds its scene with the host's builders.
public abstract class spieltest
{
	protected spieltest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		spiel.ldown = spiel.rdown = spiel.gasdown = spiel.brdown = spiel.score = 0;
		spiel.car = 1;
		spiel.gameover = spiel.pause = false;
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Engine.Clear();
	}

	protected static touchbutton knopf => UnityEngine.Object.FindObjectsOfType<touchbutton>()[0];
	protected static Transform spieler => GameObject.Find("carsmanager").transform.GetChild(0);
	protected static T finde<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string text(string name) => finde<Text>(name).text;
	protected static float kmh => float.Parse(text("Canvas/speed").Split(' ')[0]);
	protected static Transform verkehr(int n) => GameObject.Find("verkehr/verkehr" + n).transform;

	protected static void setz(Transform t, float z)
	{
		Vector3 p = t.position;
		p.z = z;
		t.position = p;
	}

	// Puts traffic car n just ahead of the player, touching it, and runs a frame.
	protected static void auffahren(int n = 1)
	{
		setz(verkehr(n), spieler.position.z + 3);
		Engine.Run(1);
	}

	// The crashed traffic car left a wreck one ahead of where it was and went 500 ahead.
	protected static void wrack()
	{
		Transform wrack = GameObject.Find("car(Clone)").transform;
		Assert.InRange(verkehr(1).position.z - wrack.position.z, 498.9f, 499.1f);
	}

	// Holds gas until the speed text reads at least kmh, within a limit of frames.
	protected static void fahren(float bis)
	{
		knopf.GasDown();
		for (int n = 0; n < 20000; n++) {
			Engine.Step();
			if (kmh >= bis) {
				return;
			}
		}
		Assert.Fail("the car did not reach " + bis + " KM/H");
	}
}
