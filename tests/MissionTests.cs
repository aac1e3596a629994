/*
 * Plays the mission chain on Missions objects. Phone, generator and benzin form a sequence that
 * restores power, balka and keypodval open the cellar, and a live phone call moves a camera
 * through timed sounds. The Missions helper first creates the plain objects that the tests later
 * look up by name (cgm, crazy_k, crazy4, crazyhouse, door_crazy), then the Missions objects
 * themselves. Tests click objects, advance frames and time, and check tags, audio, animations and
 * PlayerPrefs, using Reload to see what persists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class MissionTests
{
	/// <summary>
	/// Maps each name to its Missions component and is rebuilt by every call to Missions().
	/// </summary>
	static Dictionary<string, Missions> missions;

	// The objects that Missions finds by name, then the script on each object that it serves.
	static void Missions()
	{
		missions = new Dictionary<string, Missions>();
		new GameObject("cgm");
		new GameObject("crazy_k");
		new GameObject("crazy4").AddComponent<Animator>();
		Thing<Animation>("crazyhouse", "Untagged", 9);
		Thing<DoorNew>("door_crazy", "door", 8);
		string[] names = { "balka", "phone", "generator", "benzin", "keypodval", "vxodneready" };
		for (int i = 0; i < names.Length; i++) {
			// Indices 0, 1, 4 and 5 (balka, phone, keypodval, vxodneready) start tagged mission.
			// generator and benzin start Untagged.
			Missions mission = missions[names[i]] = Thing<Missions>(names[i], i < 2 || i > 3 ? "mission" : "Untagged", i);
			// balka is entry 0, so it is already in the map when every entry, balka included,
			// reads it.
			mission.balka = missions["balka"].gameObject;
			mission.zombie = mission.zombiemsg = new GameObject("zombie");
			mission.joystick = joystick;
		}
	}

	[Fact]
	public void FuelPowersThePhone()
	{
		Build(Missions);
		GameObject generator = missions["generator"].gameObject, benzin = missions["benzin"].gameObject, door = GameObject.Find("door_crazy");
		// Find returns null here, so cgm is not active at start.
		Assert.Null(GameObject.Find("cgm"));
		// The phone gives generator the mission tag and reports no electricity. The generator then
		// does the same for benzin, with its empty-tank message.
		Click(missions["phone"]);
		Assert.Equal("mission", generator.tag);
		Assert.Equal("Не работает, похоже нет эллектричества", Message);
		Click(generator);
		Assert.Equal("mission", benzin.tag);
		Assert.Equal("Бак пуст, надо найти бензин", Message);
		// Benzin powers the generator, opens door_crazy with sound, activates cgm, removes crazy_k
		// and disables crazy4's Animator.
		Click(benzin);
		Assert.True(missions["generator"].activate && door.GetComponent<DoorNew>().open && door.audio.isPlaying && door.tag == "door");
		Assert.True(GameObject.Find("cgm") != null && GameObject.Find("crazy_k") == null);
		Assert.False(GameObject.Find("crazy4").GetComponent<Animator>().enabled);
		Host.Frame();
		Assert.True(benzin == null);
		// The powered generator now runs, blocks itself and activates the phone.
		Click(generator);
		Assert.True(generator.audio.isPlaying && generator.animation.isPlaying && generator.tag == "blocked");
		Assert.True(missions["phone"].activate);
	}

	[Fact]
	public void ThePhoneCallPlaysOut()
	{
		Missions phone = null;
		Build(() => {
			Missions();
			phone = missions["phone"];
			// activate is set to true, so the phone click starts the call without the generator
			// chain.
			phone.activate = true;
			phone.camera = camera.gameObject;
			phone.newcamera = new GameObject("newcamera");
			phone.newcamera.SetActive(false);
			phone.target = new GameObject("target").transform;
			phone.target.position = new Vector3(0, 2, 0);
			phone.target2 = new GameObject("target2").transform;
			phone.target2.position = new Vector3(0, -5, 0);
			phone.nabor = new AudioClip();
			phone.dozvon = new AudioClip();
			phone.headhit = new AudioClip();
		});
		Click(phone);
		Assert.True(phone.tag == "blocked" && phone.newcamera.activeSelf && !phone.camera.activeSelf && !joystick.activeSelf);
		// newcamera starts where the main camera is.
		Assert.Equal(camera.transform.position, phone.newcamera.transform.position);
		// Clip i must be the last played just after times[i]: nabor at 2, dozvon at 5 and 9,
		// headhit at 14. The NotEqual guard shows headhit has not come early, and Run targets
		// times[i] + 0.1 as an absolute time.
		AudioClip[] heard = { phone.nabor, phone.dozvon, phone.dozvon, phone.headhit };
		float[] times = { 2, 5, 9, 14 };
		Host.Run(1.9f);
		Assert.Null(phone.audio.lastPlayed);
		for (int i = 0; i < 4; i++) {
			Assert.NotEqual(phone.headhit, phone.audio.lastPlayed);
			Host.Run(times[i] + 0.1f - Time.time);
			Assert.Equal(heard[i], phone.audio.lastPlayed);
		}
		// During the call the camera stays near target (y 2). Nine seconds later tofloor is set
		// and it has dropped toward target2 (y -5).
		Assert.True(phone.newcamera.transform.position.y > 1.9f);
		Host.Run(9);
		Assert.True(phone.tofloor && !phone.tophone && phone.newcamera.transform.position.y < -4);
	}

	[Fact]
	public void BeamAndCellarKey()
	{
		Build(Missions);
		Missions balka = missions["balka"];
		balka.balkasound = new AudioClip();
		GameObject entrance = missions["vxodneready"].gameObject;
		Click(balka);
		Assert.True(balka.tag == "blocked" && GameObject.Find("crazyhouse").animation.isPlaying);
		Assert.Equal(balka.balkasound, balka.audio.lastPlayed);
		// balka plays its sound, animates crazyhouse and stores its pref as 1.
		Assert.Equal(1, Pref("balka"));
		Click(entrance);
		Assert.Equal("Нужен ключ", Message);
		Click(missions["keypodval"]);
		// keypodval renames vxodneready to vxodvpodval, after which the entrance opens.
		Assert.Equal("vxodvpodval", entrance.name);
		Click(entrance);
		Assert.True(entrance.animation.isPlaying && entrance.tag == "blocked");
		// After a reload, the balka pref restores crazyhouse's animation and the blocked tags.
		Reload(Missions);
		Assert.True(GameObject.Find("crazyhouse").animation.isPlaying);
		Assert.True(missions["balka"].tag == "blocked" && GameObject.Find("door_crazy").tag == "blocked");
	}
}
