// The start: a console host doing what Unity would. It reads commands, one a line, from standard
// input: game [debug], menu, press|release gas|brake|left|right, car N, click NAME, run N, quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
string zeile;
while ((zeile = Console.ReadLine()) != null) {
	string[] wort = zeile.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (wort.Length == 0) {
		continue;
	}
	if (wort[0] == "quit") {
		break;
	}
	switch (wort[0]) {
		case "game":
			szene.rennen(wort.Length > 1 && wort[1] == "debug");
			break;
		case "menu":
			szene.menu();
			break;
		case "press":
		case "release":
			// As the touch buttons would call touchbutton.
			bool an = wort[0] == "press";
			foreach (var knopf in UnityEngine.Object.FindObjectsOfType<touchbutton>()) {
				switch (wort.Length > 1 ? wort[1] : "") {
					case "gas": if (an) knopf.GasDown(); else knopf.GasUp(); break;
					case "brake": if (an) knopf.BrakeDown(); else knopf.BrakeUp(); break;
					case "left": if (an) knopf.leftd(); else knopf.leftu(); break;
					case "right": if (an) knopf.rightd(); else knopf.rightu(); break;
					default: Console.WriteLine("press or release gas, brake, left or right"); break;
				}
			}
			break;
		case "car":
			// As a car-choice button in the menu would.
			spiel.car = int.Parse(wort[1]);
			foreach (var kamera in UnityEngine.Object.FindObjectsOfType<cameramainmenu>()) {
				kamera.newtarget();
			}
			break;
		case "click":
			GameObject ziel = GameObject.Find(wort[1]);
			Button knopfui = ziel ? ziel.GetComponent<Button>() : null;
			if (knopfui) {
				knopfui.onClick.Invoke();
			} else {
				Console.WriteLine("no button " + wort[1]);
			}
			break;
		case "run":
			Engine.Run(int.Parse(wort[1]));
			szene.zeigen();
			break;
		default:
			Console.WriteLine("unknown command: " + zeile);
			break;
	}
}
// Unity saves PlayerPrefs on quit.
PlayerPrefs.Save();
