// Stand-in for the cross-promotion server that crosspromoicon asks, which cannot be had here. On
// 127.0.0.1 it answers /app/android/icondata/ with "more-games-link;link1;picture1;link2;picture2"
// (the pictures on this same server) and each picture with a blank 1x1 PNG.
// Start: dotnet run --project stubs/PromoServer [port]   (port 8123 if none is given)
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class promoserver
{
	static readonly byte[] leer = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

	public static HttpListener Start(int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				try {
					antworten(listener.GetContext());
				} catch (Exception) when (!listener.IsListening) {
				}
			}
		});
		return listener;
	}

	static void antworten(HttpListenerContext anfrage)
	{
		string pfad = anfrage.Request.Url.AbsolutePath;
		string bilder = "http://" + anfrage.Request.Url.Authority + "/app/android/pictures/";
		byte[] antwort = new byte[0];
		if (pfad == "/app/android/icondata/") {
			antwort = Encoding.UTF8.GetBytes("https://promo-server.example/moregames;https://promo-server.example/game1;" + bilder + "icon1.png;https://promo-server.example/game2;" + bilder + "icon2.png");
		} else if (pfad.StartsWith("/app/android/pictures/") && pfad.EndsWith(".png")) {
			antwort = leer;
		} else {
			anfrage.Response.StatusCode = 404;
		}
		anfrage.Response.OutputStream.Write(antwort);
		anfrage.Response.Close();
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8123;
		Start(port);
		Console.WriteLine("promo server on 127.0.0.1:" + port + "; run the game with WWW_HOST=127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
