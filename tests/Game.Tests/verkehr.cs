/*
 * Places the five traffic cars by hand with setz and checks one frame of their driving. A car
 * moves 0.57 to 0.92 per frame, and stops when another car is within 20 ahead. Cars far off or
 * behind are moved ahead of the player, and touching cars are pushed apart.
 */
using UnityEngine;
using Xunit;

// Traffic cars driven by caraix ahead of the player.
public class verkehrtest : spieltest
{
	[Fact]
	public void TrafficStartsAheadAndDrivesItsWay()
	{
		szene.rennen(false);
		Engine.Run(1);
		for (int n = 1; n <= 5; n++) {
			Assert.InRange(verkehr(n).position.z, 59, 1601);
			setz(verkehr(n), 100 + 100 * n);
		}
		Engine.Run(1);
		for (int n = 1; n <= 5; n++) {
			float weg = verkehr(n).position.z - (100 + 100 * n);
			// The fifth is oncoming and drives toward -z.
			Assert.InRange(n == 5 ? -weg : weg, 0.57f, 0.92f);
		}
	}

	[Fact]
	public void TrafficStopsWhenItsRayMeetsACarWithinTwenty()
	{
		szene.rennen(false);
		Engine.Run(1);
		setz(verkehr(4), 1000);
		// Car 1 stays at 985 for the frame when it is 15 behind car 4; at 30 behind it moves on.
		setz(verkehr(1), 985);
		Engine.Run(1);
		Assert.Equal(985, verkehr(1).position.z);
		setz(verkehr(1), verkehr(4).position.z - 30);
		float z = verkehr(1).position.z;
		Engine.Run(1);
		Assert.True(verkehr(1).position.z > z);
	}

	[Fact]
	public void TrafficFarAwayOrBehindIsPlacedAhead()
	{
		szene.rennen(false);
		Engine.Run(1);
		float p = spieler.position.z;
		setz(verkehr(1), p - 100);
		setz(verkehr(2), p + 2000);
		setz(verkehr(3), p - 30);
		// After 50 frames, cars that were 100 behind or 2000 ahead have been placed 250 to 1850
		// ahead of the player.
		Engine.Run(50);
		p = spieler.position.z;
		Assert.InRange(verkehr(1).position.z - p, 250, 1850);
		Assert.InRange(verkehr(2).position.z - p, 250, 1850);
		// Less than 40 behind, it is left to drive on.
		Assert.InRange(verkehr(3).position.z - p, -30, 60);
	}

	[Fact]
	public void TouchingTrafficCarsArePushedApart()
	{
		szene.rennen(false);
		Engine.Run(1);
		setz(verkehr(1), 1000);
		setz(verkehr(4), 1001);
		Engine.Run(1);
		Assert.True(verkehr(1).position.z >= 1001.5f);
		Assert.True(verkehr(4).position.z >= 1002.5f);
	}
}
