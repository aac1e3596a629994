/*
 * Tests the code safes, the peephole, the headstone and the dynamite box. Safe<T> builds a safe
 * and three dial objects that carry the same script type, wired through dynamic so one helper
 * serves both CodeSafe and CodeSafeOld. Turn sends OnMouseDown to the dials in order. A test
 * clicks the safe to zoom in, turns the dials, lets time pass for the opening, checks the stored
 * pref, and calls BackToCamera to hand control back to FirstPersonExample and the joystick.
 */
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class SafeTests
{
	// A safe and its three dials, each dial's collider off until the safe zooms in.
	static T Safe<T>(string name, int slot = 0) where T : Component, new()
	{
		T safe = Thing<T>(name, "keybox", slot);
		// dynamic lets the same field names be set on either safe type without a shared base type.
		dynamic main = safe;
		for (int i = 1; i <= 3; i++) {
			dynamic dial = Thing<T>("blat" + i, "Untagged", slot + i);
			dial.safe = safe.gameObject;
			dial.collider.enabled = false;
			dial.safeclick = new AudioClip();
			// blat1 to blat3 are public fields set by reflection, so T must declare them.
			main.GetType().GetField("blat" + i).SetValue(main, dial.gameObject);
		}
		main.MainCamera = camera.transform;
		main.RedBoxCamera = new GameObject("RedBoxCamera").transform;
		main.RedBoxCamera.position = new Vector3(3, 3, 3);
		main.closetab = Hidden("closetab");
		main.joystick = joystick;
		main.opensound = new AudioClip();
		// The main script's safe field points at its own object, just as each dial's safe does.
		main.safe = safe.gameObject;
		return safe;
	}

	static void Turn(dynamic safe, int n1, int n2, int n3)
	{
		// Dials are turned 1, 2, 3 in order, one OnMouseDown per step. For example, Turn(safe, 7,
		// 1, 6) sends 7, then 1, then 6 messages.
		int[] turns = { n1, n2, n3 };
		for (int i = 0; i < 3; i++)
			for (int n = 0; n < turns[i]; n++)
				new GameObject[] { safe.blat1, safe.blat2, safe.blat3 }[i].SendMessage("OnMouseDown");
	}

	static FirstPersonExample Control()
	{
		// The safes and peephole switch this component off and on, so it sits on the player.
		return player.AddComponent<FirstPersonExample>();
	}

	[Fact]
	public void CodeSafeOpensWithItsCode()
	{
		CodeSafe safe = null;
		FirstPersonExample fpe = null;
		Build(() => {
			fpe = Control();
			safe = Safe<CodeSafe>("KeyBoxRed");
			safe.key1 = new GameObject("key1");
		});
		Click(safe);
		Assert.True(safe.tag == "blocked" && safe.closetab.activeSelf && safe.blat1.collider.enabled && !safe.collider.enabled);
		Assert.False(joystick.activeSelf || fpe.enabled);
		// After 1 s the camera is closer than half its starting distance to RedBoxCamera.
		float gap = Vector3.Distance(camera.transform.position, safe.RedBoxCamera.position);
		Host.Run(1);
		Assert.True(Vector3.Distance(camera.transform.position, safe.RedBoxCamera.position) < gap / 2);
		CodeSafe dial = safe.blat1.GetComponent<CodeSafe>();
		// 7, 1, 6 leaves keyboxstation at 0 even after 2 s.
		Turn(safe, 7, 1, 6);
		Host.Run(2);
		Assert.Equal(0, Pref("keyboxstation"));
		// Dial 1 has now had 18 turns in all, and score1 shows 8, which is 18 mod 10. Its rotation
		// is checked below as 36 degrees times 18. This setting opens the safe.
		Turn(safe, 11, 0, 0);
		Assert.Equal(8, dial.score1);
		Assert.Equal(dial.safeclick, player.audio.lastPlayed);
		// On the next frame the dial colliders are off. The opening animation, the opensound and
		// keyboxstation 1 follow about 1 s later.
		Host.Frame();
		Assert.False(safe.blat1.collider.enabled || safe.blat3.collider.enabled);
		Assert.False(safe.animation.isPlaying);
		Host.Run(1);
		Assert.True(safe.animation.isPlaying && safe.audio.lastPlayed == safe.opensound);
		Assert.Equal(1, Pref("keyboxstation"));
		Assert.True(Near(Quaternion.Euler(0, 270, 90 + 36 * 18), dial.transform.localRotation));
		// animfin makes key1 clickable by tagging it InterOBJ.
		safe.gameObject.SendMessage("animfin");
		Assert.Equal("InterOBJ", safe.key1.tag);
		safe.BackToCamera();
		Assert.True(safe.tag == "keybox" && safe.collider.enabled && fpe.enabled && joystick.activeSelf && !safe.closetab.activeSelf);
		// BackToCamera also resets the camera's local position and rotation.
		Assert.Equal(0.9070835f, camera.transform.localPosition.y);
		Assert.True(Near(Quaternion.identity, camera.transform.localRotation));
	}

	[Fact]
	public void SafeRules()
	{
		CodeSafe red = null, factory = null;
		Action safes = () => {
			Control();
			red = Safe<CodeSafe>("KeyBoxRed");
			factory = Safe<CodeSafe>("KeyBoxNew", 5);
		};
		Build(safes);
		Click(factory);
		// 5, 3, 4 opens only KeyBoxNew and stores keyboxfactory.
		Turn(factory, 5, 3, 4);
		Host.Run(1.1f);
		Assert.True(factory.animation.isPlaying && !red.animation.isPlaying);
		Assert.Equal(1, Pref("keyboxfactory"));
		// With keyboxstation set, the red safe opens again after reload without any dialing.
		PlayerPrefs.SetInt("keyboxstation", 1);
		Reload(safes);
		Host.Run(1.1f);
		Assert.True(red.animation.isPlaying && factory.animation.isPlaying);
	}

	[Fact]
	public void OldCodeSafeOpensAndFreesItsKey()
	{
		CodeSafeOld safe = null;
		Build(() => {
			Control();
			safe = Safe<CodeSafeOld>("KeyBoxRed");
			safe.key = Thing<Animation>("key", "key", 6).gameObject;
			safe.key.collider.enabled = false;
		});
		Click(safe);
		Turn(safe, 2, 5, 3);
		// The old safe opens within 1.1 s. Its key's collider turns on between 3.9 s and 4.1 s
		// after the dialing.
		Host.Run(1.1f);
		Assert.True(safe.animation.isPlaying);
		Host.Run(2.8f);
		Assert.False(safe.key.collider.enabled);
		Host.Run(0.2f);
		Assert.True(safe.key.collider.enabled);
		// Building at save 3 opens the old safe right away.
		Build(() => safe = Safe<CodeSafeOld>("KeyBoxRed"), 3);
		Assert.True(safe.animation.isPlaying);
	}

	[Fact]
	public void PeepholeZoomsAndComesBack()
	{
		CamTo dirka = null, other = null;
		FirstPersonExample fpe = null;
		Build(() => {
			fpe = Control();
			dirka = Thing<CamTo>("dirka", "InterOBJ");
			other = Thing<CamTo>("hole", "InterOBJ", 1);
			foreach (CamTo cam in new[] { dirka, other }) {
				cam.MainCamera = camera.transform;
				cam.TwoCamera = new GameObject("TwoCamera").transform;
				cam.TwoCamera.position = new Vector3(-3, 3, 3);
				cam.closetab = Hidden("closetab");
				cam.joystick = joystick;
			}
		});
		// Only dirka responds: clicking hole leaves its tag, the controls and closetab unchanged.
		Click(other);
		Assert.True(other.tag == "InterOBJ" && fpe.enabled && !other.closetab.activeSelf);
		Click(dirka);
		Assert.True(dirka.tag == "blocked" && dirka.closetab.activeSelf && !dirka.collider.enabled);
		Assert.False(joystick.activeSelf || fpe.enabled);
		// Within 3 s the camera reaches TwoCamera, and BackToCamera restores the tag, the collider
		// and the controls.
		Host.Run(3);
		Assert.True(Vector3.Distance(camera.transform.position, dirka.TwoCamera.position) < 0.1f);
		dirka.BackToCamera();
		Assert.True(dirka.tag == "InterOBJ" && dirka.collider.enabled && fpe.enabled && joystick.activeSelf && !dirka.closetab.activeSelf);
		Assert.Equal(0.9070835f, camera.transform.position.y);
	}

	static HeadStone[] Stones()
	{
		HeadStone[] stones = new HeadStone[4];
		for (int i = 0; i < 4; i++) {
			stones[i] = Thing<HeadStone>(i == 0 ? "mainstone" : "stone" + i, "InterOBJ", i);
			// stones[0] is set first, so from i = 1 on the ?? takes its ghost and afterstone, and
			// all stones share one of each.
			stones[i].mainstone = stones[0].gameObject;
			stones[i].ghost = stones[0].ghost ?? new GameObject("ghost");
			stones[i].afterstone = stones[0].afterstone ?? Hidden("afterstone");
			stones[i].pickstone = new AudioClip();
		}
		stones[0].stone1 = Hidden("slot1");
		stones[0].stone2 = Hidden("slot2");
		stones[0].stone3 = Hidden("slot3");
		return stones;
	}

	[Fact]
	public void HeadstoneIsMadeWholeFromItsPieces()
	{
		HeadStone[] stones = null;
		Build(() => stones = Stones(), 3);
		HeadStone main = stones[0];
		Click(stones[1]);
		Assert.True(main.stone1.activeSelf && !main.stone2.activeSelf);
		// After one piece, main.stones reads 2 and slot1 is shown.
		Assert.Equal(2, main.stones);
		Assert.Equal(stones[1].pickstone, player.audio.lastPlayed);
		Click(main);
		Assert.Equal("Gotta collect all parts \n of the headstone", Message);
		Assert.True(stones[1] == null);
		Click(stones[2]);
		Click(stones[3]);
		// With all three pieces placed, a click on the main stone shows slot3, resets stones to 0,
		// blocks the main stone and hides the ghost.
		Click(main);
		Assert.True(main.stone3.activeSelf && main.stones == 0);
		Assert.Equal("Rest in peace Jacob", Message);
		Assert.False(main.tag != "blocked" || main.ghost.activeSelf);
		// At save 2 the pieces start blocked. At save 5 they are gone, afterstone shows and the
		// ghost is hidden.
		Build(() => stones = Stones(), 2);
		Assert.Equal("blocked", stones[1].tag);
		Build(() => stones = Stones(), 5);
		Assert.True(stones[1] == null && stones[0].afterstone.activeSelf && !stones[0].ghost.activeSelf);
	}

	[Fact]
	public void DynamiteBoxOpensOnce()
	{
		BoxWithDynamite box = null;
		GameObject stick = null;
		Build(() => {
			box = Thing<BoxWithDynamite>("box", "bwd");
			stick = Add("dynamite", "dynamite");
			stick.transform.position = new Vector3(0, 0.9070835f, 2.2f);
			stick.AddComponent<Collider>();
		});
		// Aiming at the stick inside the closed box selects the box.
		Aim(stick);
		Assert.True(player.GetComponent<NewInteractive>().ObjectLook == box.gameObject);
		Click(box);
		// The opened box moves to layer 2, Unity's Ignore Raycast layer, so afterwards aiming
		// selects the stick.
		Assert.True(box.animation.isPlaying && box.tag == "blocked" && box.gameObject.layer == 2);
		box.animation.Stop();
		// A second click does not replay the box animation.
		Click(box);
		Assert.False(box.animation.isPlaying);
		Assert.True(player.GetComponent<NewInteractive>().ObjectLook == stick);
	}
}
