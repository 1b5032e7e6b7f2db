// Stand-in for Unity's sound, effect, UI-drawing and platform types (Unity cannot run here), with only
// the members that src/ and the host call. PlayerPrefs live in a file (PLAYERPREFS_FILE, else
// playerprefs.txt); WWW does a real HTTP GET (WWW_HOST=host:port sends it to that server instead).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float level = 1;
		public float pitch = 1;
		public bool isPlaying;
		public float volume { get => level; set => level = Mathf.Clamp01(value); }
		/// <summary>
		/// This only sets the flag and makes no sound. Nothing here sets it back to false, unlike
		/// Unity, where isPlaying is read-only and turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class TrailRenderer : Component
	{
		public float time;
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// The labels drawn in the last frame, for the host to show.
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text) => labels.Add(text);
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static int sleepTimeout;
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame counts as 0.02 seconds, where Unity gives the real time since the last
		/// frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		/// <summary>
		/// The address is printed to the console instead of being opened, as Unity would do.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteAll() => prefs = new Dictionary<string, string>();
		public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	// The request is done when the object is made, so the frame after a coroutine yields it, it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string text = "";
		public readonly string error;
		public readonly Texture texture;

		public WWW(string url)
		{
			var address = new Uri(url);
			string host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (!string.IsNullOrEmpty(host)) {
				var server = new Uri("http://" + host);
				address = new UriBuilder(address) { Host = server.Host, Port = server.Port }.Uri;
			}
			try {
				using HttpResponseMessage response = client.GetAsync(address).GetAwaiter().GetResult();
				byte[] bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) {
					error = (int) response.StatusCode + " " + response.ReasonPhrase;
				}
				text = Encoding.UTF8.GetString(bytes);
				texture = new Texture { name = Path.GetFileName(address.AbsolutePath) };
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}
}
