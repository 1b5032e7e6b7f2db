/*
 * Checks the world around the player car: one car left under carsmanager, the camera and wheels
 * following it, and road segments swapped from the weltenwechsler pool. It also covers the tile
 * grid that MapTileShifter keeps centred on the car, and the skid wheel with its marks. raster
 * moves the grid so the car stands on a chosen tile and returns the shifter's map. mitte then
 * checks that the map is back in order, with tile 5 under the car.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The chosen car, the endless road, the tile grid and the skid marks.
public class welt : spieltest
{
	[Fact]
	public void OnlyTheChosenCarStaysAndTheCameraAndWheelsFollowIt()
	{
		spiel.car = 2;
		szene.rennen(false);
		Engine.Run(2);
		var manager = GameObject.Find("carsmanager").transform;
		Assert.Equal(1, manager.childCount);
		Assert.Equal("auto2", spieler.name);
		var kamera = GameObject.Find("Main Camera").transform;
		float abstand = kamera.position.z - spieler.position.z;
		knopf.GasDown();
		knopf.leftd();
		Engine.Run(100);
		Assert.Equal(abstand, kamera.position.z - spieler.position.z, 3);
		Assert.Equal(0, kamera.position.x);
		var reifen = GameObject.Find("reifenmanager/reifen").transform;
		Assert.Equal(spieler.position, reifen.position);
		Quaternion gerade = Quaternion.Euler(new Vector3(0, spieler.eulerAngles.y, 0));
		Assert.NotEqual(0, gerade.y);
		// The wheels take only the car's yaw; their rotation matches a rotation about y alone,
		// while the car itself tilts when steering.
		Assert.Equal(gerade.y, reifen.rotation.y, 6);
		Assert.Equal(gerade.w, reifen.rotation.w, 6);
	}

	[Fact]
	public void ThePointerFollowsTheCarAndATriggerSwapsTheRoadSegment()
	{
		szene.rennen(false);
		knopf.GasDown();
		Engine.Run(50);
		var pool = GameObject.Find("weltenwechsler").transform;
		var strasse = GameObject.Find("strasse").transform;
		Assert.Equal(2, pool.childCount);
		Assert.All(strasse.Cast<Transform>(), platz => Assert.True(platz.Find("welt")));
		var zeiger = GameObject.Find("infiniteworldpointer").transform;
		Assert.Equal(new Vector3(spieler.position.x, 5, spieler.position.z), zeiger.position);
		Transform segment = strasse.Find("platz0/welt");
		segment.localPosition = new Vector3(0, 0, 7);
		// Moving the road 500 behind the pointer makes a trigger swap the segment, and the pool
		// still holds two segments afterwards.
		setz(strasse, zeiger.position.z - 500);
		Engine.Run(1);
		// Back in the pool or placed again, the segment sits at its parent's origin.
		Assert.Equal(Vector3.zero, segment.localPosition);
		Assert.Equal(2, pool.childCount);
		Assert.True(strasse.Find("platz0/welt"));
	}

	static GameObject[] raster(float x, float z)
	{
		szene.rennen(false);
		Engine.Run(1);
		GameObject.Find("kacheln").transform.position = new Vector3(x, 0, spieler.position.z + z);
		Engine.Run(1);
		return spieler.Find("tileshifter").GetComponent<MapTileShifter>().map;
	}

	static void mitte(GameObject[] karte)
	{
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }, karte.Select(k => k.name));
		// karte[4] is tile 5, the middle of the 3 by 3 grid, and must lie within 50 of the car on
		// both axes.
		Vector3 unten = karte[4].transform.position - spieler.position;
		Assert.InRange(unten.x, -50, 50);
		Assert.InRange(unten.z, -50, 50);
	}

	[Fact]
	public void TheTileGridRecentresOnTheTileUnderTheCar()
	{
		// The car is on tile 6.
		mitte(raster(0, -100));
	}

	[Fact]
	public void ACornerTileShiftsBothTheColumnAndTheRow()
	{
		// The car is on tile 9.
		mitte(raster(100, -100));
	}

	[Fact]
	public void TheSkiddingWheelSitsOnTheGroundAndLeavesMarks()
	{
		szene.rennen(false);
		Engine.Run(10);
		var rad = GameObject.Find("skidrad").transform;
		Assert.Equal(-0.5f, rad.position.y, 3);
		Assert.True(GameObject.Find("skidrad/skidmark"));
		var mesh = finde<MeshFilter>("Skidmarks").mesh;
		Assert.NotEmpty(mesh.vertices);
		// Each mark takes 4 vertices and 6 triangle indices, so 40 vertices give 60 indices.
		Assert.Equal(mesh.vertices.Length / 4 * 6, mesh.triangles.Length);
		// Without ground in reach the wheel hangs at full suspension.
		finde<Collider>("ground").enabled = false;
		Engine.Run(1);
		Assert.Equal(-0.6f, rad.position.y, 3);
	}

	[Fact]
	public void SkidMarksTurnOnAbove08AndOffAt075()
	{
		szene.rennen(false);
		var achse = finde<WheelCollider>("skidachse");
		var rad = finde<SkidMarks>("skidrad");
		// Marks turn on above 0.8 and off at 0.75. A slip of 0.78 keeps them on after 0.9 but
		// leaves them off after 0.75, and 0.81 turns them on again.
		foreach (var (slip, an) in new[] { (0.9f, true), (0.78f, true), (0.75f, false), (0.78f, false), (0.81f, true) }) {
			achse.sidewaysSlip = slip;
			Engine.Run(1);
			Assert.Equal(an, rad.skidMarkPrefab.activeSelf);
		}
	}
}
