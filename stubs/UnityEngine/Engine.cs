// Stand-in for the Unity engine: time, saved settings, levels, the screen and raycasts, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	// Ints only, kept in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Ints {
			get {
				if (ints == null) {
					ints = new Dictionary<string, int> ();
					if (System.IO.File.Exists (File))
						foreach (string line in System.IO.File.ReadAllLines (File)) {
							string[] pair = line.Split ('=');
							ints [pair [0]] = int.Parse (pair [1]);
						}
				}
				return ints;
			}
		}

		public static int GetInt (string key)
		{
			int value;
			return Ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Ints [key] = value;
		}

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in Ints)
				lines.Add (pair.Key + "=" + pair.Value);
			System.IO.File.WriteAllLines (File, lines);
		}

		public static void DeleteAll ()
		{
			Ints.Clear ();
			System.IO.File.Delete (File);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Carried out at the end of the frame.
		public static void LoadLevel (string name)
		{
			Host.pendingLevel = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine (url);
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel ()
		{
			return level;
		}

		public static void SetQualityLevel (int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}

	// Nothing is drawn.
	public static class GUI
	{
		public static Color color;

		public static void DrawTexture (Rect position, Texture image)
		{
		}
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object not on layer 2 (Ignore Raycast), each a 1x1x1 box on its position.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject go in Host.objects)
				foreach (Component c in go.components) {
					Collider collider = c as Collider;
					float distance;
					if ((object)collider != null && collider.enabled && go.activeInHierarchy && go.layer != 2 && Box (ray, go.transform.position, out distance) && distance < nearest) {
						nearest = distance;
						hitInfo.collider = collider;
						hitInfo.distance = distance;
					}
				}
			return (object)hitInfo.collider != null;
		}

		// A ray that starts inside the box does not hit it.
		static bool Box (Ray ray, Vector3 centre, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i], low = centre [i] - 0.5f, high = centre [i] + 0.5f;
				if (Math.Abs (d) < 1e-9f) {
					if (o < low || o > high) {
						distance = 0;
						return false;
					}
				} else {
					float t1 = (low - o) / d, t2 = (high - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
			}
			distance = near;
			return near >= 0 && far >= near;
		}
	}
}
