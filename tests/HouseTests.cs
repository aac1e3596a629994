using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseTests
{
	static NewInteractive look { get { return Scene.player.GetComponent<NewInteractive> (); } }

	static Interactive oldlook { get { return Scene.player.GetComponent<Interactive> (); } }

	[Fact]
	public void AimFindsTaggedObjectsWithinReach ()
	{
		Scene.New ();
		Scene.Player ();
		GameObject box = Scene.Thing<Animation> ("box", "InterOBJ").gameObject;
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
			door = Scene.Thing<Door> ("door", "door", 0);
			door.index = 2;
			door.doorclose = new AudioClip ();
			key = Scene.Thing<Key> ("key", "key", 5);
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
			door = Scene.Thing<DoorNew> ("door", "door", 0);
			door.index = 2;
			door.newdoor = true;
			door.doorOpenAngle = 120;
			door.doorclose = new AudioClip ();
			key = Scene.Thing<NewKey> ("key", "key", 5);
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
			door = Scene.Thing<Door> ("door", "door", 0);
			saved = Scene.Thing<Door> ("saved", "door", 1);
			saved.savedoor = true;
			olddoor = Scene.Thing<DoorNew> ("olddoor", "door", 2);
			newdoor = Scene.Thing<DoorNew> ("newdoor", "door", 3);
			newdoor.newdoor = true;
			key = Scene.Thing<Key> ("key", "key", 4);
			savedkey = Scene.Thing<Key> ("savedkey", "key", 6);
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
			drawer = Scene.Thing<IntObj> ("drawer", "yashik_yashik", 0);
			slide = Scene.Thing<IntObj> ("slide", "yashik_new", 5);
			cupboard = Scene.Thing<IntObj> ("cupboard", "yashik_door", 1);
			cupboard.gameObject.AddComponent<OnMouse> ();
			door = Scene.Thing<Door> ("door", "door", 2);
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
			viewer = new GameObject ("ImageObj");
			paper = Scene.Thing<Paper> ("note", "paper", 0);
			paper.papclip = new AudioClip ();
			papernew = Scene.Thing<PaperNew> ("newnote", "paper", 5);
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
