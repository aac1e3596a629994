/*
 * Exercises the house's interactive objects: aiming, doors and keys, drawers and cupboards, and
 * notes. Each test builds a fresh level through the Scene helpers, advances time with Host.Frame
 * or Host.Run, sends OnMouseDown as a click, and then checks component state. Scene.New clears the
 * state that tests share: PlayerPrefs, Inventory.keys and the load hook. Tests run one at a time
 * because Scene disables parallel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class HouseTests
{
	/// <summary>
	/// Reads from whatever player the last Player call created, so it only works once a test has
	/// built one.
	/// </summary>
	static NewInteractive look { get { return player.GetComponent<NewInteractive>(); } }

	static Interactive oldlook { get { return player.GetComponent<Interactive>(); } }

	[Fact]
	public void AimFindsTaggedObjectsWithinReach()
	{
		New();
		Player();
		// Slot 0 puts the box 1.5 ahead at the camera's height, so the camera, looking along z,
		// hits it without Aim.
		GameObject box = Thing<Animation>("box", "InterOBJ").gameObject;
		Host.Frame();
		Assert.True(look.ObjectLook == box && look.rukaactive);
		// The older Interactive ignores the InterOBJ tag that NewInteractive accepts.
		Assert.True(oldlook.ObjectLook == null);
		box.tag = "blocked";
		Host.Frame();
		Assert.True(look.ObjectLook == null);
		box.tag = "InterOBJ";
		// At z = 3 the box is out of reach, while at 1.5 it is within it.
		box.transform.position = new Vector3(0, 0.9070835f, 3);
		Host.Frame();
		Assert.True(look.ObjectLook == null);
		box.transform.position = new Vector3(0, 0.9070835f, 1.5f);
		// Each tag the old Interactive reacts to must be picked up within a single frame.
		foreach (string tag in new[] { "yashik_door", "door", "key", "yashik_yashik", "yashik_new", "bed", "body", "closedoor", "msgobj", "paper", "keybox", "trophies" }) {
			box.tag = tag;
			Host.Frame();
			Assert.True(oldlook.ObjectLook == box && oldlook.rukaactive, tag);
		}
	}

	// Each door clicked unaimed, then locked, then its key, then open.
	[Fact]
	public void KeysOpenTheirLockedDoors()
	{
		// Dynamic lets one loop set the fields that Door and DoorNew, and Key and NewKey, share by
		// name.
		dynamic[] doors = null, keys = null;
		Build(() => {
			doors = new dynamic[] { Thing<Door>("door", "door", 0), Thing<DoorNew>("newdoor", "door", 2) };
			keys = new dynamic[] { Thing<Key>("key", "key", 5), Thing<NewKey>("newkey", "key", 7) };
			doors[1].newdoor = true;
			doors[1].doorOpenAngle = 120;
			for (int i = 0; i < 2; i++) {
				// A door and its key share index i + 1, which is also the Inventory.keys slot
				// checked after pickup.
				doors[i].index = keys[i].index = i + 1;
				doors[i].doorclose = keys[i].pickup = new AudioClip();
			}
		});
		// The resting rotations once each door is open; the second follows from doorOpenAngle 120.
		Quaternion[] opened = { Quaternion.Euler(0, 180, 90), Quaternion.Euler(270, 120, 0) };
		for (int i = 0; i < 2; i++) {
			MonoBehaviour door = doors[i], key = keys[i];
			// The camera points at the key, so the door's click arrives unaimed and must play
			// nothing.
			Aim(key.gameObject);
			door.gameObject.SendMessage("OnMouseDown");
			Assert.Null(door.audio.lastPlayed);
			Click(door);
			Assert.Equal("The door is locked", Message);
			Assert.Equal(1, ShowMsg.showtime);
			Assert.True(door.audio.lastPlayed == doors[i].doorclose && !doors[i].open);
			Click(key);
			Assert.True(Inventory.keys[i + 1] && player.audio.lastPlayed == keys[i].pickup);
			// The picked-up key only compares equal to null after a frame has passed.
			Host.Frame();
			Assert.True(key == null);
			Click(door);
			Assert.True(doors[i].open && door.audio.isPlaying);
			Host.Run(5);
			Assert.True(Near(opened[i], door.transform.localRotation));
		}
	}

	[Fact]
	public void DoorRules()
	{
		Door door = null, saved = null;
		DoorNew olddoor = null, newdoor = null;
		Key key = null, savedkey = null;
		Build(() => {
			door = Thing<Door>("door", "door", 0);
			saved = Thing<Door>("saved", "door", 1);
			saved.savedoor = true;
			olddoor = Thing<DoorNew>("olddoor", "door", 2);
			newdoor = Thing<DoorNew>("newdoor", "door", 3);
			newdoor.newdoor = true;
			key = Thing<Key>("key", "key", 4);
			savedkey = Thing<Key>("savedkey", "key", 6);
			savedkey.savekey = true;
		}, 3);
		Assert.True(door.open && door.tag == "blocked");
		Assert.False(saved.open);
		Assert.True(key == null && savedkey != null);
		// Only the DoorNew flagged newdoor becomes blocked after a state change.
		olddoor.ChangeDoorState();
		newdoor.ChangeDoorState();
		Host.Frame();
		Assert.Equal("door", olddoor.tag);
		Assert.Equal("blocked", newdoor.tag);
		// Each load rebuilds the manager; the asserts pin which key slots each level sets or
		// clears.
		Host.LoadScene = level => Manager();
		Inventory.keys[0] = true;
		Load("LeatherHouse");
		Host.Frame();
		Assert.Equal(new[] { false, false, false, true }, Inventory.keys[0..4]);
		Inventory.keys[0] = Inventory.keys[1] = Inventory.keys[2] = true;
		Inventory.keys[3] = false;
		Load("World");
		Host.Frame();
		Assert.Equal(new[] { false, false, false, true }, Inventory.keys[0..4]);
		Inventory.keys[0] = true;
		Load("Zavod");
		Host.Frame();
		Assert.Equal(new[] { true, false, false, true }, Inventory.keys[0..4]);
	}

	[Fact]
	public void DrawersAndCupboardDoorsToggle()
	{
		IntObj drawer = null, slide = null, cupboard = null;
		Door door = null;
		Build(() => {
			drawer = Thing<IntObj>("drawer", "yashik_yashik", 0);
			slide = Thing<IntObj>("slide", "yashik_new", 5);
			cupboard = Thing<IntObj>("cupboard", "yashik_door", 1);
			cupboard.gameObject.AddComponent<OnMouse>();
			door = Thing<Door>("door", "door", 2);
			door.gameObject.AddComponent<OnMouse>();
		});
		Click(drawer);
		Click(slide);
		Host.Run(3);
		Assert.True(drawer.audio.isPlaying && slide.audio.isPlaying);
		// The drawer's y drops by 0.8 from 0.907, and the slide's x ends at -0.8; a second click
		// brings the drawer back.
		Assert.Equal(0.107f, drawer.transform.localPosition.y, 2);
		Assert.Equal(-0.8f, slide.transform.localPosition.x, 2);
		Click(drawer);
		Host.Run(3);
		Assert.Equal(0.907f, drawer.transform.localPosition.y, 2);
		// Without playernear set on OnMouse, both clicks are ignored.
		cupboard.gameObject.SendMessage("OnMouseDown");
		door.gameObject.SendMessage("OnMouseDown");
		Assert.False(cupboard.open || door.open);
		cupboard.GetComponent<OnMouse>().playernear = true;
		door.GetComponent<OnMouse>().playernear = true;
		cupboard.gameObject.SendMessage("OnMouseDown");
		door.gameObject.SendMessage("OnMouseDown");
		Assert.True(cupboard.open && door.open);
		Host.Run(5);
		Assert.True(Near(Quaternion.Euler(0, 0, 90), cupboard.transform.localRotation));
	}

	[Fact]
	public void NotesOpenInTheViewerAndClose()
	{
		Paper paper = null;
		PaperNew papernew = null;
		GameObject viewer = null;
		Build(() => {
			viewer = new GameObject("ImageObj");
			paper = Thing<Paper>("note", "paper", 0);
			paper.papclip = new AudioClip();
			papernew = Thing<PaperNew>("newnote", "paper", 5);
			papernew.papersound = new AudioClip();
			foreach (dynamic note in new object[] { paper, papernew }) {
				note.ImageObj = viewer;
				note.joystick = joystick;
				note.paperobj = new GameObject("model");
				note.showimage = viewer.AddComponent<Image>();
				note.showimagetext = viewer.AddComponent<Text>();
				note.paper = note.paperobj.AddComponent<Image>();
				note.paper.sprite = new Sprite();
				note.papertext = note.paperobj.AddComponent<Text>();
				note.papertext.text = "a note";
			}
		});
		// The viewer is already hidden after the build frame, before any click.
		Assert.False(viewer.activeSelf);
		Click(paper);
		Assert.True(viewer.activeSelf && paper.showimage.sprite == paper.paper.sprite && paper.showimagetext.text == "a note");
		// Opening a note hides its model and the joystick.
		Assert.False(paper.paperobj.activeSelf || joystick.activeSelf);
		Assert.Equal(paper.papclip, player.audio.lastPlayed);
		paper.gameObject.SendMessage("Close");
		Assert.False(viewer.activeSelf);
		Click(papernew);
		Assert.True(viewer.activeSelf && papernew.showimage.sprite == papernew.paper.sprite && !papernew.paperobj.activeSelf);
		Assert.Equal(papernew.papersound, player.audio.lastPlayed);
		papernew.gameObject.SendMessage("Close");
		Assert.False(viewer.activeSelf);
	}
}
