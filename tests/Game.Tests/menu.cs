/*
 * Checks the main menu scene. The menu camera moves to the chosen car while its smoothing time
 * changes over frames. The money, highscore and price labels come from PlayerPrefs and spiel, and
 * the cross-promotion icons load their picture over HTTP from the host named in WWW_HOST.
 * crosspromo swaps Console.Out for a StringWriter in its constructor and restores it in Dispose,
 * so OpenURL calls and error output can be matched as text. Dispose also clears WWW_HOST so later
 * tests see no host.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu camera, price tag, money, highscore and score reset.
public class menu : spieltest
{
	[Fact]
	public void TheMenuCameraFollowsTheChosenCarAndItsSmoothingTightens()
	{
		szene.menu();
		Engine.Run(5);
		var kamera = finde<cameramainmenu>("Main Camera");
		Assert.Equal(new Vector3(0, 4, 13), kamera.transform.position);
		spiel.car = 2;
		kamera.newtarget();
		Engine.Run(100);
		Assert.InRange(kamera.transform.position.x, 3, 10);
		Vector3 blick = kamera.transform.rotation * Vector3.forward;
		Vector3 zumAuto = (kamera.cars[1].position - kamera.transform.position).normalized;
		// For two unit vectors, a dot product above 0.9 means the camera looks within about 26
		// degrees of car 2, which sits at cars[1].
		Assert.True(blick.x * zumAuto.x + blick.y * zumAuto.y + blick.z * zumAuto.z > 0.9f);
		Assert.Equal(2.3f, kamera.smoothTime, 3);
		Engine.Run(200);
		Assert.Equal(0.8f, kamera.smoothTime, 3);
		// After 300 frames the smoothing time reads exactly 0.8; 150 frames later it has moved off
		// 0.8 but stays within 0.3 to 2.6.
		Engine.Run(150);
		Assert.InRange(kamera.smoothTime, 0.3f, 2.6f);
		Assert.NotEqual(0.8f, kamera.smoothTime);
	}

	[Fact]
	public void TheMenuShowsPriceMoneyAndHighscoreAndResetsTheScore()
	{
		PlayerPrefs.SetInt("coins", 250);
		PlayerPrefs.SetInt("highscore", 77);
		spiel.score = 5;
		szene.menu();
		Engine.Run(5);
		Assert.Equal("Money: 250", text("Canvas/money"));
		Assert.Equal("Highscore: 77", text("Canvas/highscore"));
		Assert.Equal(0, spiel.score);
		// Only the chosen car's panel is shown, and one frame after spiel.car changes to 2 the
		// panels swap.
		Assert.Equal(1, finde<CanvasGroup>("Canvas/1").alpha);
		Assert.Equal(0, finde<CanvasGroup>("Canvas/2").alpha);
		// Car 1 is owned: no price tag.
		Assert.Equal(0, finde<CanvasGroup>("Canvas/1/preisschild").alpha);
		Assert.False(GameObject.Find("Canvas/1/preisschild/preis"));
		spiel.car = 2;
		Engine.Run(1);
		Assert.Equal(0, finde<CanvasGroup>("Canvas/1").alpha);
		Assert.Equal(1, finde<CanvasGroup>("Canvas/2").alpha);
		Assert.Equal("Price: 5000", text("Canvas/2/preisschild/preis"));
	}
}

// The cross-promotion icons against the promo-server stand-in.
public class crosspromo : spieltest, IDisposable
{
	readonly StringWriter ausgabe = new StringWriter();
	readonly TextWriter konsole = Console.Out;

	public crosspromo()
	{
		// The loaded picture outlives a scene, as in Unity; each test starts without it.
		GameObject bild = GameObject.Find("_tmp.crosspromoimgALTEVIA");
		if (bild) {
			UnityEngine.Object.Destroy(bild);
			Engine.Step();
		}
		Console.SetOut(ausgabe);
	}

	public void Dispose()
	{
		Console.SetOut(konsole);
		Environment.SetEnvironmentVariable("WWW_HOST", null);
	}

	/// <summary>
	/// Binding port 0 lets the OS pick a free loopback port; the listener is stopped at once, so
	/// nothing answers on that port until a test starts a server there.
	/// </summary>
	static int freierPort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	[Fact]
	public void BothIconsShowThePictureAndOpenTheirLinks()
	{
		int port = freierPort();
		using var server = promoserver.Start(port);
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
		szene.menu();
		Engine.Run(100);
		foreach (string icon in new[] { "Canvas/crosspromo1", "Canvas/crosspromo2" }) {
			var bild = finde<RawImage>(icon);
			Assert.True(bild.enabled && bild.texture);
		}
		finde<Button>("Canvas/crosspromo2").onClick.Invoke();
		finde<Button>("Canvas/moregames").onClick.Invoke();
		// The icon click and the more-games button each write one OpenURL line, in that order; the
		// pattern accepts either game link for the icon.
		Assert.Matches("^OpenURL https://promo-server.example/game[12]\nOpenURL https://promo-server.example/moregames\n$", ausgabe.ToString());
	}

	[Fact]
	public void IconsAreRemovedWithoutAServerOrWithAnEmptyAnswer()
	{
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + freierPort());
		szene.menu();
		Engine.Run(2);
		Assert.False(GameObject.Find("Canvas/crosspromo1"));
		Assert.Contains("127.0.0.1", ausgabe.ToString());
		// The second icon looks for the picture ten times, a second apart, then gives up.
		Engine.Run(450);
		Assert.True(GameObject.Find("Canvas/crosspromo2"));
		Engine.Run(100);
		Assert.False(GameObject.Find("Canvas/crosspromo2"));

		int port = freierPort();
		// Answers one request with an empty response, so the menu gets a reply with no content and
		// removes the first icon.
		using var leer = new HttpListener();
		leer.Prefixes.Add("http://127.0.0.1:" + port + "/");
		leer.Start();
		Task.Run(() => leer.GetContext().Response.Close());
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
		szene.menu();
		Engine.Run(2);
		Assert.False(GameObject.Find("Canvas/crosspromo1"));
	}
}
