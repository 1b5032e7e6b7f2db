// The scenes that Unity would load, built in code from the game's scripts: the race and the menu;
// and the screen that the host prints after a run.
// The tests build their scenes with these same builders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes for the host and the tests and prints their state. Each builder first clears
/// the previous scene. Objects are linked by name, child order and field name, which the game
/// scripts and zeigen later look up, so renaming or reordering children can break those lookups.
/// </summary>
public static class szene
{
	/// <summary>
	/// Creates a named object and puts it at x, y, z local to the parent, or in world space when
	/// there is no parent. The parent test uses Unity's object truth check, so a destroyed parent
	/// also counts as none.
	/// </summary>
	static GameObject neu(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// Passing false leaves the local values alone, and the next line sets the position
		// relative to the parent.
		go.transform.SetParent(parent ? parent.transform : null, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Every collider here is an axis-aligned box of the given size, centred on the object unless
	/// center is set afterwards.
	/// </summary>
	static Collider box(GameObject go, float x, float y, float z, bool trigger = false)
	{
		var collider = go.AddComponent<Collider>();
		collider.size = new Vector3(x, y, z);
		collider.isTrigger = trigger;
		return collider;
	}

	// Sets a script's fields by name, as the inspector would.
	static void inspector(Component script, Dictionary<string, object> werte)
	{
		// GetFields() with no flags returns only public fields, so private fields and keys that
		// match no field are skipped. A value of the wrong type makes SetValue throw.
		foreach (var feld in script.GetType().GetFields()) {
			if (werte.TryGetValue(feld.Name, out object wert)) {
				feld.SetValue(script, wert);
			}
		}
	}

	// The race: player cars under "carsmanager" (tracelenkung, or CarController with debug), wheels,
	// traffic, the endless road, the tile grid, a skidding wheel and the touch buttons.
	public static void rennen(bool debug)
	{
		// Removes every unkept root of the previous scene, so building the race twice does not
		// duplicate it.
		Engine.Clear();
		var canvas = neu("Canvas");
		neu("HEALTH", canvas).AddComponent<Scrollbar>();
		var anzeige = neu("speed", canvas).AddComponent<Text>();
		neu("touchbuttons", canvas).AddComponent<touchbutton>();
		neu("skidsound").AddComponent<AudioSource>();
		neu("brakesound").AddComponent<AudioSource>();
		var crash = neu("crashsound");
		crash.AddComponent<AudioSource>();
		var helper = neu("steerhelper");

		var reifenmanager = neu("reifenmanager");
		var satz = neu("reifen", reifenmanager);
		satz.AddComponent<reifen>();
		var rad = new Dictionary<string, GameObject>();
		var spur = new Dictionary<string, GameObject>();
		foreach (string seite in new[] { "vl", "vr", "hl", "hr" }) {
			// The first letter 'v' puts the wheel at z 1.3, any other at -1.3; the second letter
			// 'l' gives x -1, any other 1. So "vl" sits at (-1, -0.2, 1.3) and "hr" at (1, -0.2,
			// -1.3).
			rad[seite] = neu("reifen" + seite, satz, seite[1] == 'l' ? -1 : 1, -0.2f, seite[0] == 'v' ? 1.3f : -1.3f);
			spur[seite] = neu("skid" + seite, rad[seite]);
			spur[seite].AddComponent<TrailRenderer>();
		}

		var manager = neu("carsmanager");
		manager.AddComponent<carsmanager>();
		// There is one car per entry of unlockcoin.car, and their order under carsmanager follows
		// that array.
		var autos = new GameObject[unlockcoin.car.Length];
		for (int n = 0; n < autos.Length; n++) {
			autos[n] = neu("auto" + (n + 1), manager);
			box(autos[n], 2, 1, 4);
			autos[n].AddComponent<AudioSource>();
			// Child order matters: zeigen reads GetChild(1) as a brake light, so this body must
			// stay child 0.
			neu("karosserie", autos[n]);
			neu("bremslichtmain", autos[n], -0.8f, 0, -2).AddComponent<LensFlare>();
			neu("bremslichtmain", autos[n], 0.8f, 0, -2).AddComponent<LensFlare>();
		}
		// spiel.car is 1-based: car 1 picks autos[0]. A value outside 1 to the number of cars
		// throws IndexOutOfRangeException.
		GameObject spieler = autos[spiel.car - 1];
		box(neu("tileshifter", spieler), 0.5f, 1, 0.5f, true);

		// Traffic: a "car" with its collider and, beside it, the caraix that drives the pair, casting
		// its ray from the car's middle, with a box on the roof that only other roofs touch; the last
		// one is oncoming.
		var verkehr = neu("verkehr");
		// These are the x offsets of the five traffic cars, and two of them share lane 0.
		float[] spuren = { 0, 4.5f, -4.5f, 0, -9 };
		for (int n = 0; n < spuren.Length; n++) {
			var wagen = neu("verkehr" + (n + 1), verkehr, spuren[n]);
			// Only the last car, at x -9, is turned 180 degrees about y.
			if (n == spuren.Length - 1) {
				wagen.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}
			var car = neu("car", wagen);
			box(car, 2, 1, 4);
			car.AddComponent<Rigidbody>();
			var ai = neu("ai", wagen);
			// The roof box spans y 0.5 to 1 and the car's box spans -0.5 to 0.5. They meet only at
			// a face, which the strict overlap test does not count as touching.
			box(ai, 2, 0.5f, 4).center = new Vector3(0, 0.75f, 0);
			ai.AddComponent<caraix>().play = spieler.transform;
		}

		// The endless road: a pool of segments and slots along 9200, each with a trigger.
		var pool = neu("weltenwechsler", null, -200);
		// Twelve segments, each named strasse1 to strasse12, sit under its own "welt" holder in a
		// pool at x -200.
		for (int n = 1; n <= 12; n++) {
			neu("strasse" + n, neu("welt", pool));
		}
		var strasse = neu("strasse");
		for (int n = 0; n < 10; n++) {
			// Slot n sits at z 500 + n * 1000, so the slots run from z 500 to 9500. Each slot's
			// trigger is 40 wide, 20 high and 2 deep.
			var trigger = neu("welttrigger", neu("platz" + n, strasse, 0, 0, 500 + n * 1000));
			box(trigger, 40, 20, 2, true);
			trigger.AddComponent<welttriggerwechsel>();
		}
		var zeiger = neu("infiniteworldpointer", null, 0, 5);
		box(zeiger, 1, 1, 1, true);
		zeiger.AddComponent<infworldpointer>().truck = spieler.transform;

		// The 3x3 grid: rows 1-3, 4-6, 7-9 from high x to low x, columns from low z to high z.
		var raster = neu("kacheln");
		// Because of the scale of 100, the unit offsets below place the tiles 100 apart in the
		// world.
		raster.transform.localScale = new Vector3(100, 1, 100);
		var kacheln = new GameObject[9];
		for (int n = 0; n < 9; n++) {
			// n / 3 is integer division. n = 0 gives x 1, z -1; n = 4 gives the centre tile "5" at
			// 0, 0; n = 8 gives x -1, z 1.
			kacheln[n] = neu((n + 1).ToString(), raster, 1 - n / 3, 0, n % 3 - 1);
			box(kacheln[n], 1, 1, 1, true);
		}
		// The tile array is ordered "1" to "9", and zeigen reads index 4 as the centre tile.
		spieler.transform.Find("tileshifter").gameObject.AddComponent<MapTileShifter>().map = kacheln;

		// A skidding wheel over a patch of ground, its mark emitting into the Skidmarks mesh.
		box(neu("ground", null, 30, -1.5f), 10, 1, 10);
		var achse = neu("skidachse", null, 30);
		var wheel = achse.AddComponent<WheelCollider>();
		wheel.radius = 0.5f;
		wheel.suspensionDistance = 0.6f;
		// In this host, GetGroundHit simply reports this value as the wheel's sideways slip.
		wheel.sidewaysSlip = 0.9f;
		var markierung = neu("Skidmarks");
		markierung.AddComponent<MeshFilter>();
		var skidrad = neu("skidrad", null, 30);
		var mark = neu("skidmark", skidrad);
		// The MeshFilter is added first because Skidmarks.Awake fetches it with GetComponent.
		mark.AddComponent<SkidMarkEmitter>().x_skidmarks = markierung.AddComponent<Skidmarks>();
		var skid = skidrad.AddComponent<SkidMarks>();
		skid.CorrespondingCollider = wheel;
		skid.skidMarkPrefab = mark;

		neu("Main Camera", null, 0, 4, -10).AddComponent<camfollowcar>();
		// One dictionary serves both car scripts, since each script takes only the keys that match
		// its public fields. The smoke and explosion objects start at y -50.
		var werte = new Dictionary<string, object> {
			["anzeigespeed"] = anzeige, ["steerHelper"] = helper.transform, ["SteerHelper"] = helper.transform,
			["rauch"] = neu("rauch", null, 0, -50), ["explosion1"] = neu("explosion", null, 0, -50), ["crashsound"] = crash,
			["reifenvl"] = rad["vl"].transform, ["reifenvr"] = rad["vr"].transform, ["reifenhl"] = rad["hl"].transform, ["reifenhr"] = rad["hr"].transform,
			["skidvl"] = spur["vl"], ["skidhl"] = spur["hl"], ["skidvr"] = spur["vr"], ["skidhr"] = spur["hr"],
			["FrontLeftSkid"] = spur["vl"], ["RearLeftSkid"] = spur["hl"], ["FrontRightSkid"] = spur["vr"],
			["FLOATPROB"] = new[] { manager.transform, reifenmanager.transform, verkehr.transform, strasse.transform, raster.transform },
		};
		foreach (var auto in autos) {
			// New arrays are made for each car because SetValue stores the reference, and shared
			// arrays would let one car's changes reach the others.
			werte["gearRatio"] = new float[] { 0.374f, 0.572f, 0.748f, 0.88f, 0.968f, 5 };
			werte["gearacceleration"] = new float[6];
			inspector(debug ? auto.AddComponent<CarController>() : auto.AddComponent<tracelenkung>(), werte);
		}
	}

	// The menu: the chosen car's panel with its price tag, money, highscore, the menu camera over the
	// cars, two cross-promotion icons and a "moregames" button.
	public static void menu()
	{
		Engine.Clear();
		var canvas = neu("Canvas");
		var geld = neu("money", canvas);
		geld.AddComponent<Text>();
		geld.AddComponent<money>();
		var rekord = neu("highscore", canvas);
		rekord.AddComponent<Text>();
		rekord.AddComponent<readhighscore>();
		neu("gameover").AddComponent<gameover>();
		// The menu cars stand at x 0, 10 and 20, and the panels are named "1", "2" and "3" after
		// the car numbers.
		var autos = new Transform[unlockcoin.car.Length];
		for (int n = 0; n < autos.Length; n++) {
			autos[n] = neu("menuauto" + (n + 1), null, n * 10).transform;
			var panel = neu((n + 1).ToString(), canvas);
			panel.AddComponent<CanvasGroup>();
			var schild = neu("preisschild", panel);
			schild.AddComponent<CanvasGroup>();
			schild.AddComponent<carpreisschild>().carpreis = neu("preis", schild).AddComponent<Text>();
		}
		neu("Main Camera", null, 0, 4, 13).AddComponent<cameramainmenu>().cars = autos;
		crosspromoicon erstes = null;
		foreach (string name in new[] { "crosspromo1", "crosspromo2" }) {
			var icon = neu(name, canvas);
			icon.AddComponent<RawImage>();
			var promo = icon.AddComponent<crosspromoicon>();
			// Only the first icon gets starticonload; erstes keeps that first icon for the button
			// below.
			promo.starticonload = erstes == null;
			promo.bgtransparent = true;
			erstes = erstes ?? promo;
		}
		// The loop runs twice, so erstes is set here. Clicking "moregames" calls the first icon's
		// method.
		neu("moregames", canvas).AddComponent<Button>().onClick.AddListener(erstes.moregames);
	}

	/// <summary>
	/// Walks up the parents: an object is hidden when it or any ancestor has a CanvasGroup with
	/// alpha 0. No CanvasGroup counts as alpha 1, and a missing transform counts as visible.
	/// </summary>
	static bool sichtbar(Transform t) => !t || ((t.GetComponent<CanvasGroup>()?.alpha ?? 1) > 0 && sichtbar(t.parent));

	static void ort(string was, Component wo) => Console.WriteLine(was + " at " + wo.transform.position);

	// The screen after a run: UI texts, GUI labels, health, panels and icons, then where things are.
	public static void zeigen()
	{
		// Only enabled texts that are not hidden by a CanvasGroup are printed, and line breaks are
		// shown as " |".
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && sichtbar(t.transform))) {
			Console.WriteLine(text.name + ": " + text.text.Replace("\n", " |"));
		}
		// The engine clears the labels before each OnGUI pass, so these are the last frame's
		// labels.
		GUI.labels.ForEach(label => Console.WriteLine("GUI " + label));
		// The health bar exists only in the race scene, so the menu skips this line.
		GameObject health = GameObject.Find("Canvas/HEALTH");
		if (health) {
			Console.WriteLine("HEALTH " + health.GetComponent<Scrollbar>().size + (spiel.gameover ? " game over" : ""));
		}
		// A panel is listed when it is visible; "with price tag" is added only when its tag is
		// visible too.
		foreach (var schild in UnityEngine.Object.FindObjectsOfType<carpreisschild>().Where(s => sichtbar(s.transform.parent))) {
			Console.WriteLine("panel " + schild.transform.parent.name + (sichtbar(schild.transform) ? " with price tag" : ""));
		}
		foreach (var icon in UnityEngine.Object.FindObjectsOfType<crosspromoicon>()) {
			var bild = icon.GetComponent<RawImage>();
			// A RawImage without a texture, or a disabled one, is reported as empty.
			Console.WriteLine("icon " + icon.name + (bild.enabled && bild.texture ? " shows " + bild.texture.name : " empty"));
		}
		GameObject manager = GameObject.Find("carsmanager");
		// The menu has no carsmanager, so this block runs only for the race.
		if (manager && manager.transform.childCount > 0) {
			Transform auto = manager.transform.GetChild(0);
			var motor = auto.GetComponent<AudioSource>();
			// For a roll about z alone, rotation.z is sin(angle/2), so 2·asin in degrees gives the
			// angle. For example, 10° gives z ≈ 0.0872, which prints 10. Max throws when there is
			// no TrailRenderer; the race builds four.
			Console.WriteLine("player car " + auto.name + " at " + auto.position + ", tilt " + Math.Round(Math.Asin(auto.rotation.z) * 360 / Math.PI)
				+ "°, engine pitch " + motor.pitch.ToString("F2") + " volume " + motor.volume.ToString("F2")
				+ ", brake lights " + auto.GetChild(1).GetComponent<LensFlare>().brightness.ToString("F1")
				+ ", skid trails " + UnityEngine.Object.FindObjectsOfType<TrailRenderer>().Max(t => t.time)
				+ ", skid sound " + GameObject.Find("skidsound").GetComponent<AudioSource>().volume);
		}
		foreach (var kamera in UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c is camfollowcar || c is cameramainmenu)) {
			ort("camera", kamera);
		}
		foreach (var ai in UnityEngine.Object.FindObjectsOfType<caraix>()) {
			ort("traffic " + ai.transform.parent.name, ai.transform.parent);
		}
		// Wrecks are found by the "(Clone)" suffix that Instantiate adds to a copied "car".
		foreach (var wrack in UnityEngine.Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == "car(Clone)")) {
			ort("wreck", wrack);
		}
		foreach (var shifter in UnityEngine.Object.FindObjectsOfType<MapTileShifter>()) {
			ort("tile " + shifter.map[4].name, shifter.map[4].transform);
		}
		// Lists each slot's child named "welt", skipping slots where Find returns none.
		var strasse = UnityEngine.Object.FindObjectsOfType<welttriggerwechsel>().Select(w => w.transform.parent.Find("welt")).Where(w => w);
		if (strasse.Any()) {
			Console.WriteLine("road " + string.Join(" ", strasse.Select(w => w.GetChild(0).name + w.position)));
		}
		foreach (var wheel in UnityEngine.Object.FindObjectsOfType<SkidMarks>()) {
			ort("skid wheel, mark " + (wheel.skidMarkPrefab.activeSelf ? "on," : "off,"), wheel);
		}
		foreach (var filter in UnityEngine.Object.FindObjectsOfType<MeshFilter>().Where(f => f.mesh)) {
			// Three indices make one triangle, so each quad adds 4 vertices and 2 triangles.
			Console.WriteLine("skid marks: " + filter.mesh.vertices.Length + " vertices, " + filter.mesh.triangles.Length / 3 + " triangles");
		}
	}
}
