using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseTests
{
	static NewInteractive look;
	static Interactive oldlook;

	// The player with both kinds of aim, as the house and the world have them.
	static void Aim ()
	{
		look = Scene.player.AddComponent<NewInteractive> ();
		look.camera = Scene.camera;
		oldlook = Scene.player.AddComponent<Interactive> ();
		oldlook.camera = Scene.camera;
	}

	static T Thing<T> (string name, string tag, float z) where T : Component, new()
	{
		T thing = Scene.Add<T> (name, tag, z);
		thing.gameObject.AddComponent<Collider> ();
		thing.gameObject.AddComponent<AudioSource> ();
		return thing;
	}

	[Fact]
	public void AimFindsTaggedObjectsWithinReach ()
	{
		Scene.New ();
		Scene.Player ();
		Aim ();
		GameObject box = Thing<Animation> ("box", "InterOBJ", 1.5f).gameObject;
		Host.Frame ();
		Assert.True (look.ObjectLook == box && look.rukaactive);
		Assert.True (oldlook.ObjectLook == null);
		box.tag = "blocked";
		Host.Frame ();
		Assert.True (look.ObjectLook == null);
		box.tag = "InterOBJ";
		box.transform.position = new Vector3 (0, 0.9070835f, 3);
		Host.Frame ();
		Assert.True (look.ObjectLook == null);
		box.transform.position = new Vector3 (0, 0.9070835f, 1.5f);
		foreach (string tag in new[] { "yashik_door", "door", "key", "yashik_yashik", "yashik_new", "bed", "body", "closedoor", "msgobj", "paper", "keybox", "trophies" }) {
			box.tag = tag;
			Host.Frame ();
			Assert.True (oldlook.ObjectLook == box && oldlook.rukaactive, tag);
		}
	}

	// Clicked unaimed, then locked, then the key, then open.
	static void Unlock (MonoBehaviour door, MonoBehaviour key, Func<bool> open, Quaternion opened)
	{
		Scene.Aim (key.gameObject);
		door.gameObject.SendMessage ("OnMouseDown");
		Assert.Equal ("", Scene.Message);
		Scene.Click (door.gameObject);
		Assert.Equal ("The door is locked", Scene.Message);
		Assert.Equal (1, ShowMsg.showtime);
		Assert.Equal ((AudioClip)((dynamic)door).doorclose, door.audio.lastPlayed);
		Assert.False (open ());
		Scene.Click (key.gameObject);
		Assert.True (Inventory.keys [2]);
		Assert.NotNull (Scene.player.audio.lastPlayed);
		Host.Frame ();
		Assert.True (key == null);
		Scene.Click (door.gameObject);
		Assert.True (open () && door.audio.isPlaying);
		Host.Run (5);
		Assert.True (Scene.Near (opened, door.transform.localRotation));
	}

	[Fact]
	public void KeyOpensItsLockedDoor ()
	{
		Door door = null;
		Key key = null;
		Scene.New ();
		Scene.Build (() => {
			Aim ();
			door = Thing<Door> ("door", "door", 1.5f);
			door.index = 2;
			door.doorclose = new AudioClip ();
			key = Thing<Key> ("key", "key", -1.5f);
			key.index = 2;
			key.pickup = new AudioClip ();
		});
		Unlock (door, key, () => door.open, Quaternion.Euler (0, 180, 90));
	}

	[Fact]
	public void NewKeyOpensItsLockedNewDoor ()
	{
		DoorNew door = null;
		NewKey key = null;
		Scene.New ();
		Scene.Build (() => {
			Aim ();
			door = Thing<DoorNew> ("door", "door", 1.5f);
			door.index = 2;
			door.newdoor = true;
			door.doorOpenAngle = 120;
			door.doorclose = new AudioClip ();
			key = Thing<NewKey> ("key", "key", -1.5f);
			key.index = 2;
			key.pickup = new AudioClip ();
		});
		Unlock (door, key, () => door.open, Quaternion.Euler (270, 120, 0));
	}

	[Fact]
	public void DoorRules ()
	{
		Door door = null, saved = null;
		DoorNew olddoor = null, newdoor = null;
		Key key = null, savedkey = null;
		Scene.New ();
		PlayerPrefs.SetInt ("lastsave", 3);
		Scene.Build (() => {
			door = Thing<Door> ("door", "door", 1.5f);
			saved = Thing<Door> ("saved", "door", 3);
			saved.savedoor = true;
			olddoor = Thing<DoorNew> ("olddoor", "door", 5);
			newdoor = Thing<DoorNew> ("newdoor", "door", 7);
			newdoor.newdoor = true;
			key = Thing<Key> ("key", "key", 9);
			savedkey = Thing<Key> ("savedkey", "key", 11);
			savedkey.savekey = true;
		});
		Assert.True (door.open && door.tag == "blocked");
		Assert.False (saved.open);
		Assert.True (key == null && savedkey != null);
		olddoor.ChangeDoorState ();
		newdoor.ChangeDoorState ();
		Host.Frame ();
		Assert.Equal ("door", olddoor.tag);
		Assert.Equal ("blocked", newdoor.tag);
		Host.LoadScene = level => Scene.Manager ();
		Inventory.keys [0] = true;
		Scene.Load ("LeatherHouse");
		Host.Frame ();
		Assert.Equal (new[] { false, false, false, true }, Inventory.keys [0..4]);
		Inventory.keys [0] = Inventory.keys [1] = Inventory.keys [2] = true;
		Inventory.keys [3] = false;
		Scene.Load ("World");
		Host.Frame ();
		Assert.Equal (new[] { false, false, false, true }, Inventory.keys [0..4]);
		Inventory.keys [0] = true;
		Scene.Load ("Zavod");
		Host.Frame ();
		Assert.Equal (new[] { true, false, false, true }, Inventory.keys [0..4]);
	}

	[Fact]
	public void DrawersAndCupboardDoorsToggle ()
	{
		IntObj drawer = null, slide = null, cupboard = null;
		Door door = null;
		Scene.New ();
		Scene.Build (() => {
			Aim ();
			drawer = Thing<IntObj> ("drawer", "yashik_yashik", 1.5f);
			slide = Thing<IntObj> ("slide", "yashik_new", -1.5f);
			cupboard = Thing<IntObj> ("cupboard", "yashik_door", 3);
			cupboard.gameObject.AddComponent<OnMouse> ();
			door = Thing<Door> ("door", "door", 5);
			door.gameObject.AddComponent<OnMouse> ();
		});
		Scene.Click (drawer.gameObject);
		Scene.Click (slide.gameObject);
		Host.Run (3);
		Assert.True (drawer.audio.isPlaying && slide.audio.isPlaying);
		Assert.Equal (0.107f, drawer.transform.localPosition.y, 2);
		Assert.Equal (-0.8f, slide.transform.localPosition.x, 2);
		Scene.Click (drawer.gameObject);
		Host.Run (3);
		Assert.Equal (0.907f, drawer.transform.localPosition.y, 2);
		cupboard.gameObject.SendMessage ("OnMouseDown");
		door.gameObject.SendMessage ("OnMouseDown");
		Assert.False (cupboard.open || door.open);
		cupboard.GetComponent<OnMouse> ().playernear = true;
		door.GetComponent<OnMouse> ().playernear = true;
		cupboard.gameObject.SendMessage ("OnMouseDown");
		door.gameObject.SendMessage ("OnMouseDown");
		Assert.True (cupboard.open && door.open);
		Host.Run (5);
		Assert.True (Scene.Near (Quaternion.Euler (0, 0, 90), cupboard.transform.localRotation));
	}

	[Fact]
	public void NotesOpenInTheViewerAndClose ()
	{
		Paper paper = null;
		PaperNew papernew = null;
		GameObject viewer = null;
		Scene.New ();
		Scene.Build (() => {
			Aim ();
			viewer = new GameObject ("ImageObj");
			paper = Thing<Paper> ("note", "paper", 1.5f);
			paper.papclip = new AudioClip ();
			papernew = Thing<PaperNew> ("newnote", "paper", -1.5f);
			papernew.papersound = new AudioClip ();
			foreach (dynamic note in new object[] { paper, papernew }) {
				note.ImageObj = viewer;
				note.joystick = Scene.joystick;
				note.paperobj = new GameObject ("model");
				note.showimage = viewer.AddComponent<Image> ();
				note.showimagetext = viewer.AddComponent<Text> ();
				note.paper = note.paperobj.AddComponent<Image> ();
				note.paper.sprite = new Sprite ();
				note.papertext = note.paperobj.AddComponent<Text> ();
				note.papertext.text = "a note";
			}
		});
		Assert.False (viewer.activeSelf);
		Scene.Click (paper.gameObject);
		Assert.True (viewer.activeSelf && paper.showimage.sprite == paper.paper.sprite && paper.showimagetext.text == "a note");
		Assert.False (paper.paperobj.activeSelf || Scene.joystick.activeSelf);
		Assert.Equal (paper.papclip, Scene.player.audio.lastPlayed);
		paper.gameObject.SendMessage ("Close");
		Assert.False (viewer.activeSelf);
		Scene.Click (papernew.gameObject);
		Assert.True (viewer.activeSelf && papernew.showimage.sprite == papernew.paper.sprite && !papernew.paperobj.activeSelf);
		Assert.Equal (papernew.papersound, Scene.player.audio.lastPlayed);
		papernew.gameObject.SendMessage ("Close");
		Assert.False (viewer.activeSelf);
	}
}
