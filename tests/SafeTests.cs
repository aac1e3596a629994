using UnityEngine;
using Xunit;

public class SafeTests
{
	static GameObject Hidden (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	// A safe and its three dials, each dial's collider off until the safe zooms in.
	static T Safe<T> (string name, int slot = 0) where T : Component, new()
	{
		T safe = Scene.Thing<T> (name, "keybox", slot);
		dynamic main = safe;
		for (int i = 1; i <= 3; i++) {
			dynamic dial = Scene.Thing<T> ("blat" + i, "Untagged", slot + i);
			dial.safe = safe.gameObject;
			dial.collider.enabled = false;
			dial.safeclick = new AudioClip ();
			main.GetType ().GetField ("blat" + i).SetValue (main, dial.gameObject);
		}
		main.MainCamera = Scene.camera.transform;
		main.RedBoxCamera = new GameObject ("RedBoxCamera").transform;
		main.RedBoxCamera.position = new Vector3 (3, 3, 3);
		main.closetab = Hidden ("closetab");
		main.joystick = Scene.joystick;
		main.opensound = new AudioClip ();
		main.safe = safe.gameObject;
		return safe;
	}

	static void Turn (dynamic safe, int n1, int n2, int n3)
	{
		int[] turns = { n1, n2, n3 };
		for (int i = 0; i < 3; i++)
			for (int n = 0; n < turns [i]; n++)
				((GameObject)safe.GetType ().GetField ("blat" + (i + 1)).GetValue (safe)).SendMessage ("OnMouseDown");
	}

	static FirstPersonExample Control ()
	{
		return Scene.player.AddComponent<FirstPersonExample> ();
	}

	[Fact]
	public void CodeSafeOpensWithItsCode ()
	{
		CodeSafe safe = null;
		FirstPersonExample fpe = null;
		Scene.New ();
		Scene.Build (() => {
			fpe = Control ();
			safe = Safe<CodeSafe> ("KeyBoxRed");
			safe.key1 = new GameObject ("key1");
		});
		Scene.Click (safe.gameObject);
		Assert.True (safe.tag == "blocked" && safe.closetab.activeSelf && safe.blat1.collider.enabled && !safe.collider.enabled);
		Assert.False (Scene.joystick.activeSelf || fpe.enabled);
		float gap = Vector3.Distance (Scene.camera.transform.position, safe.RedBoxCamera.position);
		Host.Run (1);
		Assert.True (Vector3.Distance (Scene.camera.transform.position, safe.RedBoxCamera.position) < gap / 2);
		CodeSafe dial = safe.blat1.GetComponent<CodeSafe> ();
		Turn (safe, 7, 1, 6);
		Host.Run (2);
		Assert.Equal (0, Scene.Pref ("keyboxstation"));
		Turn (safe, 11, 0, 0);
		Assert.Equal (8, dial.score1);
		Assert.Equal (dial.safeclick, Scene.player.audio.lastPlayed);
		Host.Frame ();
		Assert.False (safe.blat1.collider.enabled || safe.blat3.collider.enabled);
		Assert.False (safe.animation.isPlaying);
		Host.Run (1);
		Assert.True (safe.animation.isPlaying && safe.audio.lastPlayed == safe.opensound);
		Assert.Equal (1, Scene.Pref ("keyboxstation"));
		Assert.True (Scene.Near (Quaternion.Euler (0, 270, 90 + 36 * 18), dial.transform.localRotation));
		safe.gameObject.SendMessage ("animfin");
		Assert.Equal ("InterOBJ", safe.key1.tag);
		safe.BackToCamera ();
		Assert.True (safe.tag == "keybox" && safe.collider.enabled && fpe.enabled && Scene.joystick.activeSelf && !safe.closetab.activeSelf);
		Assert.Equal (0.9070835f, Scene.camera.transform.localPosition.y);
		Assert.True (Scene.Near (Quaternion.identity, Scene.camera.transform.localRotation));
	}

	[Fact]
	public void SafeRules ()
	{
		CodeSafe red = null, factory = null;
		Scene.New ();
		PlayerPrefs.SetInt ("keyboxstation", 1);
		Scene.Build (() => {
			Control ();
			red = Safe<CodeSafe> ("KeyBoxRed");
			factory = Safe<CodeSafe> ("KeyBoxNew", 5);
		});
		Host.Run (1.1f);
		Assert.True (red.animation.isPlaying);
		Assert.False (factory.animation.isPlaying);
		Scene.Click (factory.gameObject);
		Turn (factory, 5, 3, 4);
		Host.Run (1.1f);
		Assert.True (factory.animation.isPlaying);
		Assert.Equal (1, Scene.Pref ("keyboxfactory"));
	}

	[Fact]
	public void OldCodeSafeOpensAndFreesItsKey ()
	{
		CodeSafeOld safe = null;
		Scene.New ();
		Scene.Build (() => {
			Control ();
			safe = Safe<CodeSafeOld> ("KeyBoxRed");
			safe.key = Scene.Thing<Animation> ("key", "key", 6).gameObject;
			safe.key.collider.enabled = false;
		});
		Scene.Click (safe.gameObject);
		Turn (safe, 2, 5, 3);
		Host.Run (1.1f);
		Assert.True (safe.animation.isPlaying);
		Host.Run (2.8f);
		Assert.False (safe.key.collider.enabled);
		Host.Run (0.2f);
		Assert.True (safe.key.collider.enabled);
		Scene.New ();
		PlayerPrefs.SetInt ("lastsave", 3);
		Scene.Build (() => safe = Safe<CodeSafeOld> ("KeyBoxRed"));
		Assert.True (safe.animation.isPlaying);
	}

	[Fact]
	public void PeepholeZoomsAndComesBack ()
	{
		CamTo dirka = null, other = null;
		FirstPersonExample fpe = null;
		Scene.New ();
		Scene.Build (() => {
			fpe = Control ();
			dirka = Scene.Thing<CamTo> ("dirka", "InterOBJ");
			other = Scene.Thing<CamTo> ("hole", "InterOBJ", 1);
			foreach (CamTo cam in new[] { dirka, other }) {
				cam.MainCamera = Scene.camera.transform;
				cam.TwoCamera = new GameObject ("TwoCamera").transform;
				cam.TwoCamera.position = new Vector3 (-3, 3, 3);
				cam.closetab = Hidden ("closetab");
				cam.joystick = Scene.joystick;
			}
		});
		Scene.Click (other.gameObject);
		Assert.True (other.tag == "InterOBJ" && fpe.enabled && !other.closetab.activeSelf);
		Scene.Click (dirka.gameObject);
		Assert.True (dirka.tag == "blocked" && dirka.closetab.activeSelf && !dirka.collider.enabled);
		Assert.False (Scene.joystick.activeSelf || fpe.enabled);
		Host.Run (3);
		Assert.True (Vector3.Distance (Scene.camera.transform.position, dirka.TwoCamera.position) < 0.1f);
		dirka.BackToCamera ();
		Assert.True (dirka.tag == "InterOBJ" && dirka.collider.enabled && fpe.enabled && Scene.joystick.activeSelf && !dirka.closetab.activeSelf);
		Assert.Equal (0.9070835f, Scene.camera.transform.position.y);
	}

	static HeadStone[] Stones ()
	{
		HeadStone[] stones = new HeadStone[4];
		for (int i = 0; i < 4; i++) {
			stones [i] = Scene.Thing<HeadStone> (i == 0 ? "mainstone" : "stone" + i, "InterOBJ", i);
			stones [i].mainstone = stones [0].gameObject;
			stones [i].ghost = stones [0].ghost ?? new GameObject ("ghost");
			stones [i].afterstone = stones [0].afterstone ?? Hidden ("afterstone");
			stones [i].pickstone = new AudioClip ();
		}
		stones [0].stone1 = Hidden ("slot1");
		stones [0].stone2 = Hidden ("slot2");
		stones [0].stone3 = Hidden ("slot3");
		return stones;
	}

	[Fact]
	public void HeadstoneIsMadeWholeFromItsPieces ()
	{
		HeadStone[] stones = null;
		Scene.New ();
		PlayerPrefs.SetInt ("lastsave", 3);
		Scene.Build (() => stones = Stones ());
		HeadStone main = stones [0];
		Scene.Click (stones [1].gameObject);
		Assert.True (main.stone1.activeSelf && !main.stone2.activeSelf);
		Assert.Equal (2, main.stones);
		Assert.Equal (stones [1].pickstone, Scene.player.audio.lastPlayed);
		Scene.Click (main.gameObject);
		Assert.Equal ("Gotta collect all parts \n of the headstone", Scene.Message);
		Assert.True (stones [1] == null);
		Scene.Click (stones [2].gameObject);
		Scene.Click (stones [3].gameObject);
		Scene.Click (main.gameObject);
		Assert.True (main.stone3.activeSelf && main.stones == 0);
		Assert.Equal ("Rest in peace Jacob", Scene.Message);
		Assert.False (main.tag != "blocked" || main.ghost.activeSelf);
	}

	[Fact]
	public void HeadstoneRules ()
	{
		HeadStone[] stones = null;
		Scene.New ();
		PlayerPrefs.SetInt ("lastsave", 2);
		Scene.Build (() => stones = Stones ());
		Assert.Equal ("blocked", stones [1].tag);
		Scene.New ();
		PlayerPrefs.SetInt ("lastsave", 5);
		Scene.Build (() => stones = Stones ());
		Assert.True (stones [1] == null && stones [0].afterstone.activeSelf && !stones [0].ghost.activeSelf);
	}

	[Fact]
	public void DynamiteBoxOpensOnce ()
	{
		BoxWithDynamite box = null;
		Scene.New ();
		Scene.Build (() => box = Scene.Thing<BoxWithDynamite> ("box", "bwd"));
		Scene.Click (box.gameObject);
		Assert.True (box.animation.isPlaying && box.tag == "blocked" && box.gameObject.layer == 2);
		box.animation.Stop ();
		Scene.Click (box.gameObject);
		Assert.False (box.animation.isPlaying);
	}
}
