// Plays Unity's part for the game's start: the main menu, the loading levels and the hall of fame.
// Usage: dotnet run --project example -- new|continue|hall
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static MainMenu menu;
	public static HallOfFame hall;

	static GameObject Add (string name, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.SetActive (active);
		return go;
	}

	// Builds each level as its scene would.
	public static void Build (string level)
	{
		Console.WriteLine (level);
		if (level == "MainMenu") {
			menu = Add ("MainMenu").AddComponent<MainMenu> ();
			menu.panel = Add ("panel");
			menu.main = Add ("main");
			menu.contobj = Add ("Continue").AddComponent<Button> ();
			menu.cont = menu.contobj.gameObject.AddComponent<Text> ();
		}
		if (level == "Loading")
			Add ("Loading").AddComponent<GameLoading> ();
		if (level == "Loading_Hall")
			Add ("Loading_Hall").AddComponent<HallLoading> ();
		if (level == "halloffame") {
			hall = Add ("halloffame").AddComponent<HallOfFame> ();
			hall.cap = Add ("cap", false);
			hall.cap_text = Add ("cap_text", false);
			hall.cigar = Add ("cigar", false);
			hall.cigar_text = Add ("cigar_text", false);
			hall.hammer = Add ("hammer", false);
			hall.hammer_text = Add ("hammer_text", false);
			hall.mask = Add ("mask", false);
			hall.mask_text = Add ("mask_text", false);
			hall.suitcase = Add ("suitcase", false);
			hall.suitcase_text = Add ("suitcase_text", false);
		}
	}

	// Frames until no new level comes.
	static void Settle ()
	{
		string level;
		do {
			level = Application.loadedLevelName;
			Host.Run (0.5f);
		} while (level != Application.loadedLevelName);
	}

	static int Main (string[] args)
	{
		string press = args.Length > 0 ? args [0] : "";
		Host.LoadScene = Build;
		Application.LoadLevel ("MainMenu");
		Settle ();
		if (press == "new") {
			menu.NewGame ();
			menu.YesPanel ();
		} else if (press == "continue") {
			menu.Continue ();
		} else if (press == "hall") {
			menu.HallOfFame ();
		} else {
			Console.WriteLine ("press new, continue or hall");
			return 1;
		}
		Settle ();
		return 0;
	}
}
