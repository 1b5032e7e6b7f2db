/*
 * Drives the older player car through the touch buttons in the race scene built by
 * szene.rennen(true). It checks the car against the debug read-out in Canvas/speed, which wert
 * splits into lines and parses by name. Every check therefore depends on the read-out keeping one
 * " name value" entry per line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The older player-car controller, from "game debug".
public class carcontroller : spieltest
{
	// A value from the debug read-out, such as " addgas 0.41".
	static float wert(string name) => float.Parse(text("Canvas/speed").Split('\n').Single(z => z.StartsWith(" " + name + " ")).Substring(name.Length + 2));

	[Fact]
	public void TheDebugTextShowsSpeedAndGearAndBrakingStopsAtTheFloor()
	{
		szene.rennen(true);
		knopf.GasDown();
		Engine.Run(500);
		Assert.StartsWith(" Speed : 0.4", text("Canvas/speed"));
		Assert.Equal(1, wert("gang"));
		Assert.Equal(0.572f, wert("gearratio aktueller gang"), 3);
		knopf.GasUp();
		knopf.BrakeDown();
		Engine.Run(300);
		Assert.InRange(wert("addgas"), 0.299f, 0.3f);
	}

	[Fact]
	public void TheThrottleWaitsForTheEngineAfterAnUpshift()
	{
		szene.rennen(true);
		knopf.GasDown();
		var motor = spieler.GetComponent<AudioSource>();
		// Steps until the engine volume drops below 0.99, the dip that comes with an upshift.
		// addgas must then hold for 20 frames before it rises again.
		while (motor.volume > 0.99f) {
			Engine.Step();
		}
		float addgas = wert("addgas");
		Engine.Run(20);
		Assert.Equal(addgas, wert("addgas"));
		Engine.Run(20);
		Assert.True(wert("addgas") > addgas);
	}

	[Fact]
	public void TheLaneClampStopsSteeringPastNine()
	{
		szene.rennen(true);
		var helper = GameObject.Find("steerhelper").transform;
		knopf.GasDown();
		Engine.Run(300);
		// seite is 1 for the left button and -1 for the right, so position.x * seite >= 9 checks
		// each side's clamp with one comparison.
		foreach (int seite in new[] { 1, -1 }) {
			if (seite > 0) {
				knopf.leftd();
			} else {
				knopf.leftu();
				knopf.rightd();
			}
			Engine.Run(400);
			float x = helper.position.x;
			Assert.True(spieler.position.x * seite >= 9);
			Engine.Run(100);
			Assert.Equal(x, helper.position.x);
		}
	}

	[Fact]
	public void ACrashLeavesAWreckAndSendsTheCarAhead()
	{
		szene.rennen(true);
		Engine.Run(5);
		auffahren();
		wrack();
	}
}
