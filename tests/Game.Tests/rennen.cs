/*
 * Drives the player car, which carries tracelenkung, through the touch buttons in the scene built
 * by szene.rennen(false). Speed is read from the first word of the speed text and health from the
 * HEALTH scrollbar's size. Crashes are forced by auffahren, which sets a traffic car just ahead of
 * the player. The tests cover sound, brakes, steering, score, health, game over and the shift back
 * toward the origin.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player car with tracelenkung, driven through the touch buttons.
public class rennen : spieltest
{
	static float health => finde<Scrollbar>("Canvas/HEALTH").size;

	static void nah(float erwartet, float wert, float toleranz = 0.01f) => Assert.InRange(wert, erwartet - toleranz, erwartet + toleranz);

	[Fact]
	public void GasRaisesTheSpeedText()
	{
		szene.rennen(false);
		Engine.Run(1);
		float start = kmh;
		knopf.GasDown();
		Engine.Run(300);
		Assert.True(kmh > start);
	}

	[Fact]
	public void AnUpshiftDipsTheEngineAndThePitchFollowsTheGear()
	{
		szene.rennen(false);
		var auto = spieler.GetComponent<tracelenkung>();
		var motor = spieler.GetComponent<AudioSource>();
		knopf.GasDown();
		while (auto.speedy <= auto.gearRatio[0]) {
			Engine.Step();
		}
		// One step after speedy passes the first gear ratio, the upshift has dropped the volume to
		// about 0.7; 40 frames later it is back to 1.
		Engine.Step();
		nah(0.7f, motor.volume);
		Engine.Run(40);
		Assert.Equal(1, motor.volume);
		// Gear 1: 0.65 times the way through the gear plus 2 x 0.3.
		nah(0.65f * (auto.speedy - auto.gearRatio[0]) / (auto.gearRatio[1] - auto.gearRatio[0]) + 0.6f, motor.pitch);
	}

	[Fact]
	public void BrakingStopsAtThirtyAndLightsTheBrakeLights()
	{
		szene.rennen(false);
		fahren(45);
		knopf.GasUp();
		knopf.BrakeDown();
		Engine.Run(10);
		var licht = spieler.GetChild(1).GetComponent<LensFlare>();
		Assert.True(licht.brightness > 0.5f);
		Engine.Run(400);
		// Braking holds the speed at 30 km/h rather than stopping, and it still reads 30 after
		// another 100 frames.
		Assert.Equal(30, kmh);
		Engine.Run(100);
		Assert.Equal(30, kmh);
		knopf.BrakeUp();
		Engine.Run(20);
		Assert.True(licht.brightness <= 0);
	}

	[Fact]
	public void TouchButtonsSteerWithinFifteenWithTiltAndSkids()
	{
		szene.rennen(false);
		fahren(65);
		knopf.leftd();
		Engine.Run(15);
		Assert.True(spieler.position.x > 0 && spieler.rotation.z > 0);
		Assert.Equal(0.5f, finde<TrailRenderer>("reifenmanager/reifen/reifenvl/skidvl").time);
		Assert.Equal(1, finde<AudioSource>("skidsound").volume);
		Engine.Run(200);
		nah(15, spieler.position.x);
		knopf.leftu();
		knopf.rightd();
		Engine.Run(20);
		Assert.True(spieler.position.x < 14);
	}

	[Fact]
	public void TheScoreCountsEveryThirdOfASecondOnceAddgasPassesOne()
	{
		szene.rennen(false);
		var auto = spieler.GetComponent<tracelenkung>();
		// With BESCHLEUNIGUNG at 0.05, speedy rises slowly and is still just above 1 while the
		// points are counted.
		auto.BESCHLEUNIGUNG = 0.05f;
		fahren(90);
		Assert.Equal("Score: 0000000", GUI.labels.Single());
		while (auto.speedy <= 1) {
			Engine.Step();
		}
		Engine.Run(15);
		int score = spiel.score;
		Engine.Run(15);
		// Top gear doubles the points: addgas just above 1 gives 2.
		Assert.Equal(score + 2, spiel.score);
		Assert.Equal("Score: " + spiel.score.ToString("D7"), GUI.labels.Single());
	}

	[Fact]
	public void ACrashLeavesAWreckSendsTheCarAheadAndCostsHealth()
	{
		szene.rennen(false);
		Engine.Run(60);
		auffahren();
		wrack();
		nah(0.8f, health);
		Assert.True(finde<AudioSource>("crashsound").isPlaying);
	}

	[Fact]
	public void CrashesCostHealthAtMostOnceASecond()
	{
		szene.rennen(false);
		Engine.Run(60);
		// Two crashes in quick succession cost one share of health, taking it from 1 to 0.8; only
		// after 50 more frames does the next crash take it to 0.6.
		auffahren(1);
		auffahren(4);
		nah(0.8f, health);
		Engine.Run(50);
		auffahren(1);
		nah(0.6f, health);
	}

	[Fact]
	public void NoCrashIsHandledWhileTimeIsScaled()
	{
		szene.rennen(false);
		Engine.Run(60);
		Time.timeScale = 0;
		auffahren();
		Assert.False(GameObject.Find("car(Clone)"));
		Assert.Equal(1, health);
	}

	[Fact]
	public void AFastCrashEmptiesHealthEndsTheGameAndKeepsTheHighscore()
	{
		szene.rennen(false);
		fahren(50);
		knopf.GasUp();
		spiel.score = 123;
		// At 50 km/h with gas released, one crash takes health from 1 to 0. 29 frames later the
		// car is at 40 km/h, the game is over and no score label is drawn.
		auffahren();
		Engine.Run(29);
		Assert.Equal(40, kmh);
		Assert.Equal(0, health);
		Assert.True(spiel.gameover);
		Assert.Empty(GUI.labels);
		szene.menu();
		Engine.Run(5);
		Assert.Equal("Highscore: 123", text("Canvas/highscore"));
	}

	[Fact]
	public void FarFromTheOriginEverythingMovesBack9200AndDrivingGoesOn()
	{
		szene.rennen(false);
		knopf.GasDown();
		Engine.Run(100);
		var welt = new[] { "verkehr", "strasse", "kacheln", "reifenmanager/reifen" }.Select(n => GameObject.Find(n).transform).ToArray();
		float[] vorher = welt.Select(t => t.position.z).ToArray();
		float z = spieler.position.z;
		// In one step, traffic, road and tiles move back 9200, while the player ends within 1 of
		// its old z and the wheels follow it.
		setz(spieler, z + 9200);
		Engine.Step();
		for (int n = 0; n < 3; n++) {
			nah(vorher[n] - 9200, welt[n].position.z);
		}
		Assert.InRange(spieler.position.z, z, z + 1);
		Assert.Equal(spieler.position, welt[3].position);
		Assert.Equal(0, GameObject.Find("carsmanager").transform.position.z);
		float speed = kmh;
		Engine.Run(50);
		Assert.True(kmh > speed);
	}
}
