/*
 * Covers the objects that show messages: house items, the hammer and the broken window on
 * MessageObj, and the world's doors, keys, exits, car and trophies on NewMessageObj. Tests build
 * objects in Build, click them, and check the shown text, ShowMsg.showtime, audio, PlayerPrefs and
 * load requests. Record points Host.LoadScene at the loads list just before the click that should
 * load, so only the loads that follow are counted. World rebuilds a shared map on every Build or
 * Reload, and Press reads from that map, so it always reaches the current objects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class MessageTests
{
	/// <summary>
	/// Scene names captured after Record, new for each test instance.
	/// </summary>
	List<string> loads = new List<string>();

	void Record()
	{
		Host.LoadScene = loads.Add;
	}

	[Fact]
	public void HouseMessagesShowForTheirShowtime()
	{
		MessageObj bed = null, body = null, closedoor = null, window = null;
		Build(() => {
			bed = Thing<MessageObj>("bed", "bed", 0);
			body = Thing<MessageObj>("body", "body", 1);
			closedoor = Thing<MessageObj>("closedoor", "closedoor", 2);
			closedoor.doorclose = new AudioClip();
			window = Thing<MessageObj>("message_window", "msgobj", 3);
			// The window reuses closedoor's clip, so both sound checks compare the same AudioClip.
			window.doorclose = closedoor.doorclose;
		});
		Click(bed);
		Assert.Equal("Need to find another exit", Message);
		Click(body);
		Assert.Equal("What the hell's going on here?", Message);
		Click(closedoor);
		Assert.Equal("The door is locked", Message);
		Assert.Equal(closedoor.doorclose, closedoor.audio.lastPlayed);
		Click(window);
		Assert.Equal("Я не могу уйти", Message);
		Assert.Equal(window.doorclose, window.audio.lastPlayed);
		// These messages have a showtime of 2, so the text is empty again 2.1 s later.
		Assert.Equal(2, ShowMsg.showtime);
		Host.Run(2.1f);
		Assert.Equal("", Message);
	}

	[Fact]
	public void HammerIsKeptAndTheBrokenWindowLeadsOut()
	{
		MessageObj hammer = null, window = null;
		NavMeshAgent enemy = null;
		Build(() => {
			hammer = Thing<MessageObj>("hammer", "msgobj", 0);
			window = Thing<MessageObj>("brocken_window", "msgobj", 1);
			window.joystick = joystick;
			window.enemy = new GameObject("enemy");
			enemy = window.enemy.AddComponent<NavMeshAgent>();
		});
		Click(hammer);
		// The trophy pref is already in PlayerPrefs.txt right after the click.
		Assert.Contains("trop_hammer=1", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal("trophy found", Message);
		Assert.Equal(3, ShowMsg.showtime);
		Host.Frame();
		// The hammer is destroyed by the next frame.
		Assert.True(hammer == null);
		Record();
		Click(window);
		// The broken window starts the fade-in, saves lastsave 4, hides the joystick and sends the
		// enemy's NavMeshAgent to the window's position.
		Assert.Equal(ScreenEffect.FadeState.In, Fader.fadeState);
		Assert.Equal(4, Pref("lastsave"));
		Assert.False(joystick.activeSelf);
		Assert.Equal(window.transform.position, enemy.destination);
		// The Loading request comes between 0.9 s and 1.2 s after the click.
		Host.Run(0.9f);
		Assert.Empty(loads);
		Host.Run(0.3f);
		Assert.Equal(new[] { "Loading" }, loads);
		// Once trop_hammer is set, a rebuilt hammer is removed, so Find no longer sees it.
		Reload(() => Thing<MessageObj>("hammer", "msgobj"));
		Assert.Null(GameObject.Find("hammer"));
	}

	/// <summary>
	/// Maps each name to its NewMessageObj. World assigns a new dictionary on every call, so a
	/// reload leaves no stale entries.
	/// </summary>
	static Dictionary<string, NewMessageObj> world;

	// The world's doors, keys and exits, each with its own sounds.
	static void World()
	{
		world = new Dictionary<string, NewMessageObj>();
		string[] names = { "maindoor", "knopka", "door_zavod", "door.001", "vxodnew", "key", "key2", "enter_leather" };
		for (int i = 0; i < names.Length; i++) {
			NewMessageObj thing = world[names[i]] = Thing<NewMessageObj>(names[i], "InterOBJ", i);
			thing.doorclose = new AudioClip();
			thing.doorkey = new AudioClip();
			thing.buttonclip = new AudioClip();
			thing.keysound = new AudioClip();
			thing.balkasound = new AudioClip();
			// pivotdoor and door_out share one animated object, so both kinds of check read the
			// same Animation and audio.
			thing.pivotdoor = thing.door_out = Thing<Animation>("pivot", "Untagged", 9).gameObject;
			// Every thing gets its own key1 and key2. Only the key object's pair is checked later.
			thing.key1 = Add("key1");
			thing.key2 = Add("key2");
		}
	}

	static NewMessageObj Press(string name)
	{
		// Looks the object up again in the map, so after Reload a press reaches the rebuilt
		// object.
		Click(world[name]);
		return world[name];
	}

	[Fact]
	public void WorldObjectsAndLevelExits()
	{
		Build(World);
		NewMessageObj thing = Press("maindoor");
		Assert.Equal("The door is locked", Message);
		Assert.True(thing.audio.isPlaying && thing.pivotdoor.animation.isPlaying);
		thing = Press("knopka");
		Assert.True(thing.animation.isPlaying && thing.tag == "blocked" && thing.audio.lastPlayed == thing.buttonclip);
		Assert.True(thing.door_out.animation.isPlaying && thing.door_out.audio.isPlaying);
		Press("door_zavod");
		Assert.Equal("No door handle", Message);
		Press("vxodnew");
		Assert.Equal("Locked", Message);
		// Without factorykey, door.001 animates and plays doorclose with a locked message.
		thing = Press("door.001");
		Assert.Equal("The door is locked", Message);
		Assert.True(thing.animation.isPlaying && thing.audio.lastPlayed == thing.doorclose);
		// The key sets factorykey and plays keysound on the player.
		NewMessageObj key = Press("key");
		Assert.Equal(1, Pref("factorykey"));
		Assert.Equal(key.keysound, player.audio.lastPlayed);
		Record();
		// Holding factorykey, door.001 destroys the key, saves lastsave 5, plays doorkey, fades in
		// and asks for Loading within 1.2 s.
		NewMessageObj gate = Press("door.001");
		Assert.True(key == null && Pref("lastsave") == 5 && gate.audio.lastPlayed == gate.doorkey);
		Assert.Equal(ScreenEffect.FadeState.In, Fader.fadeState);
		Host.Run(1.2f);
		Assert.Equal(new[] { "Loading" }, loads);
		Reload(World);
		// key2 sets minekey after the rebuild, since prefs survive Reload.
		key = Press("key2");
		Assert.Equal(1, Pref("minekey"));
		Assert.Equal(key.keysound, player.audio.lastPlayed);
		// With minekey, vxodnew animates and is blocked. keysound plays on the next frame and
		// balkasound within 3.5 s.
		NewMessageObj mine = Press("vxodnew");
		Assert.True(mine.animation.isPlaying && mine.tag == "blocked");
		Host.Frame();
		Assert.Equal(mine.keysound, mine.audio.lastPlayed);
		Host.Run(3.5f);
		Assert.Equal(mine.balkasound, mine.audio.lastPlayed);
		// After PodvalReady, pressing vxodnew again saves lastsave 7 and asks for a second
		// Loading.
		mine.gameObject.SendMessage("PodvalReady");
		Record();
		Press("vxodnew");
		Assert.Equal(7, Pref("lastsave"));
		Host.Run(1.2f);
		Assert.Equal(new[] { "Loading", "Loading" }, loads);
	}

	[Fact]
	public void WorldKeysGateAndLeatherHouseRules()
	{
		Build(World);
		// AnimReady gives both keys the InterOBJ tag, so they can be clicked.
		world["key"].gameObject.SendMessage("AnimReady");
		Assert.True(world["key"].key1.tag == "InterOBJ" && world["key"].key2.tag == "InterOBJ");
		// With both key prefs and lastsave 5 set, the rebuilt keys are destroyed and door.001
		// reports locked again.
		PlayerPrefs.SetInt("factorykey", 1);
		PlayerPrefs.SetInt("minekey", 1);
		PlayerPrefs.SetInt("lastsave", 5);
		Reload(World);
		Assert.True(world["key"].key1 == null && world["key"].key2 == null);
		Press("door.001");
		Assert.Equal("The door is locked", Message);
		Record();
		// enter_leather saves lastsave 2 and asks for Loading.
		Press("enter_leather");
		Assert.Equal(2, Pref("lastsave"));
		Host.Run(1.2f);
		Assert.Equal(new[] { "Loading" }, loads);
	}

	[Fact]
	public void TheCarEndsTheGameOnceTheWheelsAreBack()
	{
		NewMessageObj car = null;
		Build(() => {
			car = Thing<NewMessageObj>("SUV_exterior", "InterOBJ", 0);
			car.joystick = joystick;
			car.ccamera = Thing<Camera>("carcamera", "Untagged", 5).gameObject;
			car.ccamera.SetActive(false);
			car.ccar = Thing<Animation>("car", "Untagged", 6).gameObject;
			car.endanim = new AnimationClip();
			car.carpolice = new GameObject("police");
			car.carpolice.SetActive(false);
			car.endshow = new GameObject("endshow");
			car.endshow.SetActive(false);
			car.endtext = car.endshow.AddComponent<Text>();
		});
		// Before save 8 the car only talks: lastsave 1 gives one message, and 4 and 6 give
		// another.
		string[] messages = { "I must figure out the way", "Someone's removed \n all the wheels", "Someone's removed \n all the wheels" };
		int[] saves = { 1, 4, 6 };
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("lastsave", saves[i]);
			Click(car);
			Assert.Equal(messages[i], Message);
		}
		// At save 8 the ending runs on a timeline measured from the click. By 2.1 s the player is
		// off and the car camera on. By 8.7 s the police car shows and endanim plays. By 20.2 s
		// the end text shows. By 28.1 s loadfame is 1, and one frame later the scene is
		// halloffame.
		PlayerPrefs.SetInt("lastsave", 8);
		Click(car);
		Host.LoadScene = Levels;
		Host.Run(2.1f);
		Assert.False(player.activeSelf);
		Assert.True(car.ccamera.activeSelf);
		Host.Run(6.6f);
		Assert.True(car.carpolice.activeSelf && car.ccar.animation.isPlaying && car.ccar.animation.clip == car.endanim);
		Host.Run(11.5f);
		Assert.True(car.endshow.activeSelf);
		Assert.Equal("When the noise of a chainsaw breaks the silence", car.endtext.text);
		Assert.Equal(0, Pref("loadfame"));
		Host.Run(7.9f);
		Assert.Equal(1, Pref("loadfame"));
		Host.Frame();
		Assert.Equal("halloffame", Level);
	}

	[Fact]
	public void TrophiesAreKeptAndShowInTheHallOfFame()
	{
		NewMessageObj cap = null;
		Build(() => cap = Thing<NewMessageObj>("cap", "trophies"));
		Click(cap);
		// The cap trophy is saved at once and destroyed on the next frame. A cap rebuilt after
		// reload is destroyed within one frame too.
		Assert.Contains("trop_cap=1", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal("trophy found", Message);
		Assert.Equal(3, ShowMsg.showtime);
		Host.Frame();
		Assert.True(cap == null);
		Reload(() => cap = Thing<NewMessageObj>("cap", "trophies"));
		Host.Frame();
		Assert.True(cap == null);
		// With loadfame 1, Loading_Hall leads to the hall, which shows the cap and its text.
		PlayerPrefs.SetInt("loadfame", 1);
		Host.LoadScene = Levels;
		Load("Loading_Hall");
		Host.Frame();
		Host.Frame();
		Assert.True(Program.hall.cap.activeSelf && Program.hall.cap_text.activeSelf);
	}
}
