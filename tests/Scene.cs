using System;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds a level as its scene would: the objects that the scripts look up by tag, then what a test adds.
static class Scene
{
	public static GameObject player;
	public static Camera camera;
	public static GameObject manager;
	public static GameObject joystick;

	// An empty scene with no save, no keys and no level hook.
	public static void New()
	{
		Host.Clear();
		Host.LoadScene = null;
		PlayerPrefs.DeleteAll();
		Array.Clear(Inventory.keys, 0, Inventory.keys.Length);
	}

	// An object at head height 1.5 in front of the player, turned by slot times 36 degrees,
	// so that each slot can be aimed at alone.
	public static GameObject Add(string name, string tag = "Untagged", int slot = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = Quaternion.Euler(0, slot * 36, 0) * new Vector3(0, 0.9070835f, 1.5f);
		return go;
	}

	public static T Add<T>(string name, string tag = "Untagged", int slot = 0) where T : Component, new()
	{
		return Add(name, tag, slot).AddComponent<T>();
	}

	// A clickable object with its sound and animation.
	public static T Thing<T>(string name, string tag = "Untagged", int slot = 0) where T : Component, new()
	{
		T thing = Add<T>(name, tag, slot);
		thing.gameObject.AddComponent<Collider>();
		thing.gameObject.AddComponent<AudioSource>();
		thing.gameObject.AddComponent<Animation>();
		return thing;
	}

	// The player at the origin, its camera at head height looking along z.
	public static GameObject Player()
	{
		player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<AudioSource>();
		camera = Add<Camera>("Main Camera", "MainCamera");
		camera.transform.parent = player.transform;
		camera.transform.localPosition = new Vector3(0, 0.9070835f, 0);
		player.AddComponent<NewInteractive>().camera = camera;
		player.AddComponent<Interactive>().camera = camera;
		return player;
	}

	// The manager with its inventory and fader, the joystick and the message text.
	public static void Manager()
	{
		manager = new GameObject("manager");
		manager.tag = "manager";
		manager.AddComponent<Inventory>();
		manager.AddComponent<ScreenEffect>();
		manager.AddComponent<AudioSource>();
		joystick = new GameObject("joystick");
		joystick.tag = "joy";
		new GameObject("message").AddComponent<Text>().gameObject.AddComponent<ShowMsg>();
	}

	// A new level from the given save point: player, manager and what the test adds, then one
	// frame so that every script has started.
	public static void Build(Action build = null, int lastsave = 0)
	{
		New();
		PlayerPrefs.SetInt("lastsave", lastsave);
		Reload(build);
	}

	// The level loaded again, with the save kept.
	public static void Reload(Action build = null)
	{
		Host.Clear();
		Player();
		Manager();
		if (build != null)
			build();
		Host.Frame();
	}

	// Aims the camera at the object and runs a frame.
	public static void Aim(GameObject target)
	{
		camera.transform.LookAt(target.transform.position);
		Host.Frame();
	}

	// Aims at the object and clicks it, as Unity would.
	public static void Click(GameObject target)
	{
		Aim(target);
		target.SendMessage("OnMouseDown");
	}

	public static void Click(Component target)
	{
		Click(target.gameObject);
	}

	public static ScreenEffect Fader { get { return manager.GetComponent<ScreenEffect>(); } }

	public static string Message { get { return ShowMsg.textmsg.text; } }

	public static string Level { get { return Application.loadedLevelName; } }

	// The same rotation, within a degree or so.
	public static bool Near(Quaternion a, Quaternion b)
	{
		return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f;
	}

	public static int Pref(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// The menu's levels as the example builds them, and the game-over screen.
	public static void Levels(string level)
	{
		Program.Build(level);
		if (level == "GameOver")
			new GameObject("GameOver").AddComponent<GameOver>();
	}

	// Loads the level at the end of a frame, as Application.LoadLevel does.
	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Host.Frame();
	}
}
