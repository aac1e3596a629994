using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTests
{
	List<string> loads = new List<string> ();

	void Record ()
	{
		Host.LoadScene = loads.Add;
	}

	[Fact]
	public void HouseMessagesShowForTheirShowtime ()
	{
		MessageObj bed = null, body = null, closedoor = null, window = null;
		Scene.New ();
		Scene.Build (() => {
			bed = Scene.Thing<MessageObj> ("bed", "bed", 0);
			body = Scene.Thing<MessageObj> ("body", "body", 1);
			closedoor = Scene.Thing<MessageObj> ("closedoor", "closedoor", 2);
			closedoor.doorclose = new AudioClip ();
			window = Scene.Thing<MessageObj> ("message_window", "msgobj", 3);
			window.doorclose = closedoor.doorclose;
		});
		Scene.Click (bed.gameObject);
		Assert.Equal ("Need to find another exit", Scene.Message);
		Scene.Click (body.gameObject);
		Assert.Equal ("What the hell's going on here?", Scene.Message);
		Scene.Click (closedoor.gameObject);
		Assert.Equal ("The door is locked", Scene.Message);
		Assert.Equal (closedoor.doorclose, closedoor.audio.lastPlayed);
		Scene.Click (window.gameObject);
		Assert.Equal ("Я не могу уйти", Scene.Message);
		Assert.Equal (window.doorclose, window.audio.lastPlayed);
		Assert.Equal (2, ShowMsg.showtime);
		Host.Run (2.1f);
		Assert.Equal ("", Scene.Message);
	}

	[Fact]
	public void HammerIsKeptAndTheBrokenWindowLeadsOut ()
	{
		MessageObj hammer = null, window = null;
		NavMeshAgent enemy = null;
		Scene.New ();
		Scene.Build (() => {
			hammer = Scene.Thing<MessageObj> ("hammer", "msgobj", 0);
			window = Scene.Thing<MessageObj> ("brocken_window", "msgobj", 1);
			window.joystick = Scene.joystick;
			window.enemy = new GameObject ("enemy");
			enemy = window.enemy.AddComponent<NavMeshAgent> ();
		});
		Scene.Click (hammer.gameObject);
		Assert.Contains ("trop_hammer=1", File.ReadAllText ("PlayerPrefs.txt"));
		Assert.Equal ("trophy found", Scene.Message);
		Assert.Equal (3, ShowMsg.showtime);
		Host.Frame ();
		Assert.True (hammer == null);
		Record ();
		Scene.Click (window.gameObject);
		Assert.Equal (ScreenEffect.FadeState.In, Scene.Fader.fadeState);
		Assert.Equal (4, Scene.Pref ("lastsave"));
		Assert.False (Scene.joystick.activeSelf);
		Assert.Equal (window.transform.position, enemy.destination);
		Host.Run (0.9f);
		Assert.Empty (loads);
		Host.Run (0.3f);
		Assert.Equal (new[] { "Loading" }, loads);
		Host.Clear ();
		Scene.Build (() => Scene.Thing<MessageObj> ("hammer", "msgobj"));
		Assert.Null (GameObject.Find ("hammer"));
	}

	[Fact]
	public void WorldDoorsAndTheExitButton ()
	{
		NewMessageObj maindoor = null, knopka = null, zavod = null, gate = null, mine = null;
		Scene.New ();
		Scene.Build (() => {
			maindoor = Scene.Thing<NewMessageObj> ("maindoor", "InterOBJ", 0);
			maindoor.pivotdoor = Scene.Thing<Animation> ("pivot", "Untagged", 5).gameObject;
			knopka = Scene.Thing<NewMessageObj> ("knopka", "InterOBJ", 1);
			knopka.buttonclip = new AudioClip ();
			knopka.door_out = Scene.Thing<Animation> ("door_out", "Untagged", 6).gameObject;
			zavod = Scene.Thing<NewMessageObj> ("door_zavod", "InterOBJ", 2);
			gate = Scene.Thing<NewMessageObj> ("door.001", "InterOBJ", 3);
			gate.doorclose = new AudioClip ();
			mine = Scene.Thing<NewMessageObj> ("vxodnew", "InterOBJ", 4);
		});
		Scene.Click (maindoor.gameObject);
		Assert.Equal ("The door is locked", Scene.Message);
		Assert.True (maindoor.audio.isPlaying && maindoor.pivotdoor.animation.isPlaying);
		Scene.Click (knopka.gameObject);
		Assert.True (knopka.animation.isPlaying && knopka.tag == "blocked");
		Assert.Equal (knopka.buttonclip, knopka.audio.lastPlayed);
		Assert.True (knopka.door_out.animation.isPlaying && knopka.door_out.audio.isPlaying);
		Scene.Click (zavod.gameObject);
		Assert.Equal ("No door handle", Scene.Message);
		Scene.Click (mine.gameObject);
		Assert.Equal ("Locked", Scene.Message);
		Scene.Click (gate.gameObject);
		Assert.Equal ("The door is locked", Scene.Message);
		Assert.True (gate.animation.isPlaying);
		Assert.Equal (gate.doorclose, gate.audio.lastPlayed);
	}

	[Fact]
	public void FactoryKeyOpensTheGate ()
	{
		NewMessageObj key = null, gate = null;
		Scene.New ();
		Scene.Build (() => {
			key = Scene.Thing<NewMessageObj> ("key", "InterOBJ", 0);
			key.keysound = new AudioClip ();
			gate = Scene.Thing<NewMessageObj> ("door.001", "InterOBJ", 1);
			gate.doorkey = new AudioClip ();
		});
		Scene.Click (key.gameObject);
		Assert.Equal (1, Scene.Pref ("factorykey"));
		Assert.Equal (key.keysound, Scene.player.audio.lastPlayed);
		Host.Frame ();
		Assert.True (key == null);
		Record ();
		Scene.Click (gate.gameObject);
		Assert.Equal (5, Scene.Pref ("lastsave"));
		Assert.Equal (gate.doorkey, gate.audio.lastPlayed);
		Assert.Equal (ScreenEffect.FadeState.In, Scene.Fader.fadeState);
		Host.Run (1.2f);
		Assert.Equal (new[] { "Loading" }, loads);
	}

	[Fact]
	public void MineKeyOpensTheCellar ()
	{
		NewMessageObj key = null, mine = null;
		Scene.New ();
		Scene.Build (() => {
			key = Scene.Thing<NewMessageObj> ("key2", "InterOBJ", 0);
			mine = Scene.Thing<NewMessageObj> ("vxodnew", "InterOBJ", 1);
			mine.keysound = key.keysound = new AudioClip ();
			mine.balkasound = new AudioClip ();
		});
		Scene.Click (key.gameObject);
		Assert.Equal (1, Scene.Pref ("minekey"));
		Assert.Equal (key.keysound, Scene.player.audio.lastPlayed);
		Scene.Click (mine.gameObject);
		Assert.True (mine.animation.isPlaying && mine.tag == "blocked");
		Host.Frame ();
		Assert.Equal (mine.keysound, mine.audio.lastPlayed);
		Host.Run (3.5f);
		Assert.Equal (mine.balkasound, mine.audio.lastPlayed);
		mine.gameObject.SendMessage ("PodvalReady");
		Record ();
		Scene.Click (mine.gameObject);
		Assert.Equal (7, Scene.Pref ("lastsave"));
		Host.Run (1.2f);
		Assert.Equal (new[] { "Loading" }, loads);
	}

	[Fact]
	public void WorldKeysGateAndLeatherHouseRules ()
	{
		NewMessageObj keys = null, gate = null, leather = null;
		Scene.New ();
		Scene.Build (() => {
			keys = Scene.Thing<NewMessageObj> ("keys", "Untagged", 5);
			keys.key1 = new GameObject ("key");
			keys.key2 = new GameObject ("key2");
		});
		keys.gameObject.SendMessage ("AnimReady");
		Assert.True (keys.key1.tag == "InterOBJ" && keys.key2.tag == "InterOBJ");
		PlayerPrefs.SetInt ("factorykey", 1);
		PlayerPrefs.SetInt ("minekey", 1);
		PlayerPrefs.SetInt ("lastsave", 5);
		Host.Clear ();
		Scene.Build (() => {
			keys = Scene.Thing<NewMessageObj> ("keys", "Untagged", 5);
			keys.key1 = new GameObject ("key");
			keys.key2 = new GameObject ("key2");
			gate = Scene.Thing<NewMessageObj> ("door.001", "InterOBJ", 0);
			leather = Scene.Thing<NewMessageObj> ("enter_leather", "InterOBJ", 1);
		});
		Assert.True (keys.key1 == null && keys.key2 == null);
		Scene.Click (gate.gameObject);
		Assert.Equal ("The door is locked", Scene.Message);
		Record ();
		Scene.Click (leather.gameObject);
		Assert.Equal (2, Scene.Pref ("lastsave"));
		Host.Run (1.2f);
		Assert.Equal (new[] { "Loading" }, loads);
	}

	[Fact]
	public void TheCarEndsTheGameOnceTheWheelsAreBack ()
	{
		NewMessageObj car = null;
		Scene.New ();
		Scene.Build (() => {
			car = Scene.Thing<NewMessageObj> ("SUV_exterior", "InterOBJ", 0);
			car.joystick = Scene.joystick;
			car.ccamera = Scene.Thing<Camera> ("carcamera", "Untagged", 5).gameObject;
			car.ccamera.SetActive (false);
			car.ccar = Scene.Thing<Animation> ("car", "Untagged", 6).gameObject;
			car.endanim = new AnimationClip ();
			car.carpolice = new GameObject ("police");
			car.carpolice.SetActive (false);
			car.endshow = new GameObject ("endshow");
			car.endshow.SetActive (false);
			car.endtext = car.endshow.AddComponent<Text> ();
		});
		string[] messages = { "I must figure out the way", "Someone's removed \n all the wheels", "Someone's removed \n all the wheels" };
		int[] saves = { 1, 4, 6 };
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt ("lastsave", saves [i]);
			Scene.Click (car.gameObject);
			Assert.Equal (messages [i], Scene.Message);
		}
		PlayerPrefs.SetInt ("lastsave", 8);
		Scene.Click (car.gameObject);
		Host.LoadScene = Scene.Levels;
		Host.Run (2.1f);
		Assert.False (Scene.player.activeSelf);
		Assert.True (car.ccamera.activeSelf);
		Host.Run (6.6f);
		Assert.True (car.carpolice.activeSelf && car.ccar.animation.isPlaying && car.ccar.animation.clip == car.endanim);
		Host.Run (11.5f);
		Assert.True (car.endshow.activeSelf);
		Assert.Equal ("When the noise of a chainsaw breaks the silence", car.endtext.text);
		Assert.Equal (0, Scene.Pref ("loadfame"));
		Host.Run (7.9f);
		Assert.Equal (1, Scene.Pref ("loadfame"));
		Host.Frame ();
		Assert.Equal ("halloffame", Application.loadedLevelName);
	}

	[Fact]
	public void TrophiesAreKeptAndShowInTheHallOfFame ()
	{
		NewMessageObj cap = null;
		Scene.New ();
		Scene.Build (() => cap = Scene.Thing<NewMessageObj> ("cap", "trophies"));
		Scene.Click (cap.gameObject);
		Assert.Contains ("trop_cap=1", File.ReadAllText ("PlayerPrefs.txt"));
		Assert.Equal ("trophy found", Scene.Message);
		Assert.Equal (3, ShowMsg.showtime);
		Host.Frame ();
		Assert.True (cap == null);
		Host.Clear ();
		Scene.Build (() => cap = Scene.Thing<NewMessageObj> ("cap", "trophies"));
		Host.Frame ();
		Assert.True (cap == null);
		PlayerPrefs.SetInt ("loadfame", 1);
		Host.LoadScene = Scene.Levels;
		Scene.Load ("Loading_Hall");
		Host.Frame ();
		Host.Frame ();
		Assert.True (Scene.hall.cap.activeSelf && Scene.hall.cap_text.activeSelf);
	}
}
