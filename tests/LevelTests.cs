/*
 * Drives whole-level scenarios through the Scene helpers. Each test builds its objects inside a
 * Build callback, clicks them, advances simulated time with Host.Run or At, and then checks
 * messages, inventory counters, tags, audio and PlayerPrefs. Inventory() and Checkpoints() have to
 * be called inside a Build callback so their objects are part of the scene being built. Load
 * requests are caught by pointing Host.LoadScene at the loads list. Reload then rebuilds a level
 * with PlayerPrefs kept, so the tests can check which progress survives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class LevelTests
{
	/// <summary>
	/// Gathers every scene name passed to Host.LoadScene once a test sets that hook to Add. xUnit
	/// makes a new instance for each test, so each test starts with an empty list.
	/// </summary>
	List<string> loads = new List<string>();

	static Inventory Inventory()
	{
		// Uses the Inventory component the manager already carries rather than adding a new one.
		Inventory inventory = manager.GetComponent<Inventory>();
		// One Text object is used as gazolinetext, dynamitetext and score, so each counter check
		// reads whichever field was written last. For example, after a wheel is picked, score.text
		// reads "1 / 4".
		inventory.gazolinetext = inventory.dynamitetext = inventory.score = new GameObject("count").AddComponent<Text>();
		return inventory;
	}

	static void At(float time)
	{
		// Runs until an absolute time, because Host.Run takes a duration. It subtracts the current
		// Time.time and adds 0.05 s to land just past the mark. For example, At(5) from Time.time
		// 2.05 runs for 3.0 s and reaches 5.05.
		Host.Run(time + 0.05f - Time.time);
	}

	[Fact]
	public void FuelRunsTheGenerator()
	{
		Factory gazoline = null, generator = null;
		Inventory inventory = null;
		Build(() => {
			inventory = Inventory();
			gazoline = Thing<Factory>("gazoline", "gazoline", 0);
			gazoline.pickgaz = new AudioClip();
			generator = Thing<Factory>("generator", "generator", 1);
		});
		// With no fuel held, clicking the generator only shows a message.
		Click(generator);
		Assert.Equal("need fuel", Message);
		Click(gazoline);
		Assert.Equal("1", inventory.gazolinetext.text);
		Assert.Equal(gazoline.pickgaz, player.audio.lastPlayed);
		Click(generator);
		// The used gazoline object now compares equal to null, which is Unity's equality for
		// destroyed objects. The generator is tagged blocked and its audio plays.
		Assert.True(gazoline == null && generator.tag == "blocked" && generator.audio.isPlaying);
		Assert.True(inventory.gazoline == 0 && inventory.fingen == 1);
	}

	[Fact]
	public void PanelsAndButtonOpenTheDoor()
	{
		Factory[] panels = new Factory[4];
		Inventory inventory = null;
		Build(() => {
			inventory = Inventory();
			for (int i = 0; i < 4; i++) {
				// Slots 0 to 2 are the panels r1, r2 and r3, and slot 3 is the button. All four
				// share the controlpanel tag, and each gets its own door_up object.
				Factory panel = panels[i] = Thing<Factory>(i < 3 ? "r" + (i + 1) : "button", "controlpanel", i);
				panel.noactive = new AnimationClip();
				panel.clipactive = new AnimationClip();
				panel.brockenclip = new AnimationClip();
				panel.controlp = new AudioClip();
				panel.door_up = Thing<Animation>("door_up", "Untagged", 9).gameObject;
				panel.pig_sound = Hidden("pig_sound");
			}
		});
		Factory button = panels[3];
		Click(panels[0]);
		// With fingen still 0, a panel click plays noactive, plays the controlp sound and blocks
		// the panel.
		Assert.True(panels[0].animation.clip == panels[0].noactive && panels[0].animation.isPlaying && panels[0].tag == "blocked");
		Assert.Equal(panels[0].controlp, panels[0].audio.lastPlayed);
		Click(button);
		// In this unpowered state the button animates but door_up does not move.
		Assert.True(button.animation.isPlaying && !button.door_up.animation.isPlaying);
		panels[0].gameObject.SendMessage("ShowDontWork");
		Assert.Equal("Does not work", Message);
		panels[0].gameObject.SendMessage("ShowNoEnergy");
		Assert.Equal("no voltage", Message);
		// BackActive puts the controlpanel tag back on the panel and the button, so both can be
		// clicked again in the powered phase.
		panels[0].gameObject.SendMessage("BackActive");
		button.gameObject.SendMessage("BackActive");
		Assert.Equal("controlpanel", panels[0].tag);
		// Setting fingen to 3 puts the panels into their powered behaviour for the next round of
		// clicks.
		inventory.fingen = 3;
		for (int i = 0; i < 3; i++)
			Click(panels[i]);
		Assert.Equal(panels[0].brockenclip, panels[0].animation.clip);
		// Powered, panel 0 shows brockenclip and panels 1 and 2 show clipactive. Together the
		// three clicks set inventory.dooractivate.
		Assert.True(panels[1].animation.clip == panels[1].clipactive && panels[2].animation.clip == panels[2].clipactive && inventory.dooractivate);
		panels[0].gameObject.SendMessage("ShowDontWork");
		// After the powered round, ShowDontWork on panel 0 reports the no-voltage message instead
		// of its earlier one.
		Assert.Equal("no voltage", Message);
		// pig_sound turns on between 1.9 s and 2.1 s after the last panel click.
		Host.Run(1.9f);
		Assert.False(panels[2].pig_sound.activeSelf);
		Host.Run(0.2f);
		Assert.True(panels[2].pig_sound.activeSelf);
		// Now that dooractivate is set, the button opens door_up with sound and disables its own
		// collider.
		Click(button);
		Assert.True(button.door_up.animation.isPlaying && button.door_up.audio.isPlaying && !button.collider.enabled);
	}

	[Fact]
	public void WheelsAndDynamiteInTheMine()
	{
		CollectWheels wheel = null, dynamite = null, door = null;
		Inventory inventory = null;
		Build(() => {
			inventory = Inventory();
			wheel = Thing<CollectWheels>("wheel", "wheel", 0);
			wheel.pickwheel = new AudioClip();
			dynamite = Thing<CollectWheels>("dynamite", "dynamite", 1);
			door = Thing<CollectWheels>("MineDoor", "InterOBJ", 2);
			door.demobomb = new GameObject("demobomb");
			door.realbomb = Hidden("realbomb");
			door.exppart = Hidden("exppart");
			door.ticktak = new AudioClip();
			door.expl = new AudioClip();
		});
		Click(door);
		Assert.Equal("locked", Message);
		Click(wheel);
		Assert.Equal(wheel.pickwheel, player.audio.lastPlayed);
		// score shows how many wheels have been picked, out of 4.
		Assert.Equal("1 / 4", inventory.score.text);
		Click(dynamite);
		// By this point the clicked wheel has been destroyed and one dynamite is held.
		Assert.True(wheel == null && inventory.dynamite == 1);
		Click(door);
		// Using dynamite at the door spends it, blocks the door and swaps demobomb for realbomb
		// with the ticktak clip.
		Assert.True(dynamite == null && inventory.dynamite == 0 && door.tag == "blocked");
		Assert.True(door.realbomb.activeSelf && !door.demobomb.activeSelf && door.audio.lastPlayed == door.ticktak);
		// About 2 s later the blast happens: exppart shows, realbomb hides, the expl clip plays,
		// the door animates and its collider turns off.
		Host.Run(2.1f);
		Assert.True(door.exppart.activeSelf && !door.realbomb.activeSelf && door.audio.lastPlayed == door.expl);
		Assert.True(door.animation.isPlaying && !door.collider.enabled);
	}

	[Fact]
	public void LadderAndCellarLeadOut()
	{
		CollectWheels ladder = null, cellar = null;
		Build(() => {
			Inventory();
			ladder = Thing<CollectWheels>("ladder", "lestnitsya", 0);
			cellar = Thing<CollectWheels>("cellar", "vxodvpodval", 1);
		});
		Click(ladder);
		Assert.Equal("Gotta finish it", Message);
		// From here on, loads go to the list instead of switching scenes.
		Host.LoadScene = loads.Add;
		Click(cellar);
		// The cellar stores loadlevel 3, and Loading is requested within 1.2 s.
		Assert.Equal(3, Pref("loadlevel"));
		Host.Run(1.2f);
		Assert.Equal(new[] { "Loading" }, loads);
		// The rebuild has only a fresh ladder, and PlayerPrefs written earlier are kept.
		Reload(() => ladder = Thing<CollectWheels>("ladder", "lestnitsya", 0));
		// With scorefin at 4, the ladder writes lastsave 8, hides the joystick, starts the fade-in
		// and then asks for Loading again.
		Inventory().scorefin = 4;
		Click(ladder);
		Assert.True(Pref("lastsave") == 8 && !joystick.activeSelf);
		Assert.Equal(ScreenEffect.FadeState.In, Fader.fadeState);
		Host.Run(1.2f);
		Assert.Equal(new[] { "Loading", "Loading" }, loads);
	}

	// World's checkpoint objects on the manager's SaveSystem.
	static SaveSystem Checkpoints()
	{
		// Each call adds a new SaveSystem to the manager, so every Build gets its own set of
		// checkpoint objects.
		SaveSystem save = manager.AddComponent<SaveSystem>();
		save.podvalafter = Hidden("podvalafter");
		save.podvaldo = new GameObject("podvaldo");
		save.knopka = Thing<Animation>("knopka", "Untagged", 9).gameObject;
		save.zavoddoor = Thing<Animation>("zavoddoor", "Untagged", 8).gameObject;
		save.grandpadoor = Thing<DoorNew>("grandpadoor", "door", 7).gameObject;
		save.savebed = new GameObject("bed");
		save.savewheels = new GameObject("wheels");
		save.saveenter = new GameObject("enter");
		save.savekirp = new GameObject("kirp");
		save.cutcar = Thing<Animation>("cutcar", "Untagged", 6).gameObject;
		save.cutcamera = new GameObject("cutcamera");
		// cutjoystick is the same joystick object that the assertions read directly.
		save.cutjoystick = joystick;
		save.texasimg = Hidden("texasimg");
		save.runobj = new GameObject("run");
		return save;
	}

	[Fact]
	public void CheckpointsSetTheWorld()
	{
		// Index i of saves, places and shown describes one checkpoint: the save number, the
		// expected player position and the active flags of savebed, savewheels, saveenter and
		// savekirp as four digits. For example, "1001" means bed and kirp are shown and wheels and
		// enter are hidden. An empty entry skips that check.
		int[] saves = { 1, 2, 3, 4, 6, 8 };
		Vector3[] places = { new Vector3(4, 1, -132.5f), new Vector3(10.15f, 6.49f, -106.041f), new Vector3(19, 6, -104), new Vector3(16.3f, 1.4f, -117.5f), new Vector3(-45.39f, 1.37f, -167.771f), new Vector3(33.746f, 1.03f, -110.415f) };
		string[] shown = { "0110", "", "", "1001", "1001", "1100" };
		SaveSystem save = null;
		for (int i = 0; i < saves.Length; i++) {
			Build(() => save = Checkpoints(), saves[i]);
			Assert.Equal(places[i], player.transform.position);
			// Expected yaw is 0 for save 1, -90 for save 8 and 180 for the rest. Near is used
			// instead of exact equality.
			Assert.True(Near(Quaternion.Euler(0, i == 0 ? 0 : i == 5 ? -90 : 180, 0), player.transform.rotation));
			if (shown[i] != "")
				Assert.Equal(shown[i], "" + (save.savebed.activeSelf ? 1 : 0) + (save.savewheels.activeSelf ? 1 : 0) + (save.saveenter.activeSelf ? 1 : 0) + (save.savekirp.activeSelf ? 1 : 0));
			// From save 4 onward, grandpadoor starts open, the cutscene camera is off and the
			// joystick is on.
			if (saves[i] >= 4)
				Assert.True(save.grandpadoor.GetComponent<DoorNew>().open && !save.cutcamera.activeSelf && joystick.activeSelf);
		}
		// save still holds the last pass (save 8), so these checks describe the world set up at
		// that checkpoint.
		Assert.True(save.podvalafter.activeSelf && !save.podvaldo.activeSelf && save.zavoddoor.animation.isPlaying && !save.knopka.collider.enabled);
		Build(() => {
			save = Checkpoints();
			save.debug = true;
		}, 8);
		// With debug set, save 8 neither moves the player nor opens grandpadoor.
		Assert.True(player.transform.position.z == 0 && !save.grandpadoor.GetComponent<DoorNew>().open);
	}

	[Fact]
	public void OpeningCutscenePlaysOnce()
	{
		SaveSystem save = null;
		Build(() => {
			// cutscene is set before the SaveSystem exists, and save 1 then starts the opening
			// cutscene and clears the flag.
			PlayerPrefs.SetInt("cutscene", 1);
			save = Checkpoints();
		}, 1);
		Assert.Equal(0, Pref("cutscene"));
		Assert.True(save.cutcamera.activeSelf && save.cutcar.animation.isPlaying && !save.runobj.activeSelf && !joystick.activeSelf);
		At(2);
		Assert.Equal("It looks like I'm lost", Message);
		At(5);
		Assert.Equal("John will kill me", Message);
		At(7);
		Assert.Equal(ScreenEffect.FadeState.In, Fader.fadeState);
		At(10);
		Assert.True(save.texasimg.activeSelf && !Fader.enabled);
		// By 16.5 s control is back: player, joystick and runobj are on, texasimg is off, and the
		// fader is re-enabled and fading out.
		At(16.5f);
		Assert.True(player.activeSelf && !save.cutcamera.activeSelf && joystick.activeSelf && save.runobj.activeSelf);
		Assert.True(Fader.enabled && !save.texasimg.activeSelf && Fader.fadeState == ScreenEffect.FadeState.Out);
		At(19);
		Assert.Equal("I hope the locals \n will tell me the way", Message);
		// After a reload, with the flag already cleared, the cutscene camera stays off, so the
		// cutscene plays only once.
		Reload(() => save = Checkpoints());
		Assert.False(save.cutcamera.activeSelf);
	}
}
