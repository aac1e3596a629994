/*
 * Restores scene state from the checkpoint number saved in PlayerPrefs under "lastsave". Awake
 * runs first and, unless debug is set, moves the player and switches the checkpoint objects on or
 * off for that number. Start then finds the tagged scene objects and, for checkpoint 1 with the
 * "cutscene" flag set, plays the opening cutscene coroutine. That coroutine ends by restoring the
 * same state Awake gives checkpoint 1.
 */
using UnityEngine;
using System.Collections;

public class SaveSystem : MonoBehaviour
{
	public static int checknumber;
	public bool debug;
	
	#region gameobjects
	public GameObject player;
	public GameObject camera;
	public GameObject podvalafter;
	public GameObject podvaldo;
	public GameObject knopka;
	public GameObject zavoddoor;
	public GameObject grandpadoor;
	/// <summary>
	/// Static, so the icon found by tag in Start is shared by every SaveSystem instance.
	/// </summary>
	public static GameObject saveicon;
	#region part 11-12
	public GameObject savebed;
	public GameObject savewheels;
	public GameObject saveenter;
	public GameObject savekirp;
	#endregion
	
	#region part one lvl
	public GameObject cutcar;
	public GameObject cutcamera;
	public GameObject cutjoystick;
	public GameObject manager;
	public ScreenEffect screenFader;
	public GameObject texasimg;
	public GameObject runobj;
	public AudioClip dooropen;
	public AudioClip doorclose;
	#endregion
	#endregion
	
	
	public bool fader;
	/// <summary>
	/// Each message restarts ShowMsg by zeroing timer and setting showtime. Started from
	/// CutSceneNum, so these messages run alongside the car animation instead of delaying it.
	/// </summary>
	IEnumerator CutSceneTwo(){
		yield return new WaitForSeconds(2f);
		ShowMsg.textmsg.text = "It looks like I'm lost";
		ShowMsg.timer = 0;
		ShowMsg.showtime = 2;
		yield return new WaitForSeconds(3f);
		ShowMsg.textmsg.text = "John will kill me";
		ShowMsg.timer = 0;
		ShowMsg.showtime = 2;
	}

	/// <summary>
	/// The waits add up: 7 + 3 + 1 + 2.5 + 3 = 16.5 seconds before control returns to the player,
	/// and the last message appears 2.5 seconds after that, at 19 seconds.
	/// </summary>
	IEnumerator CutSceneNum(){
		StartCoroutine("CutSceneTwo");
		cutcar.animation.Play();
		Debug.Log("zxc");
		yield return new WaitForSeconds(7f);
		screenFader.fadeState = ScreenEffect.FadeState.In;
		yield return new WaitForSeconds(3f);
		screenFader.enabled = false;
		texasimg.SetActive(true);
		screenFader.fadeState=ScreenEffect.FadeState.OutEnd;
		yield return new WaitForSeconds(1f);
		manager.audio.PlayOneShot(dooropen);
		yield return new WaitForSeconds(2.5f);
		manager.audio.PlayOneShot(doorclose);
		yield return new WaitForSeconds(3f);
		screenFader.enabled = true;
		texasimg.SetActive(false);
		screenFader.fadeState=ScreenEffect.FadeState.Out;
		player.SetActive(true);
		cutcamera.SetActive(false);
		cutjoystick.SetActive(true);
		runobj.SetActive(true);
		
		// Same position and checkpoint objects as Awake's lastsave 1 branch, so finishing the
		// cutscene leaves the scene as a reload at checkpoint 1 would.
		player.transform.position = new Vector3(4.0F,1F,-132.5F);
		player.transform.rotation = Quaternion.Euler(0,360,0);
		savebed.SetActive(false);
		savewheels.SetActive(true);
		saveenter.SetActive(true);
		savekirp.SetActive(false);
		yield return new WaitForSeconds(2.5f);
		ShowMsg.textmsg.text = "I hope the locals \n will tell me the way";
		ShowMsg.timer = 0;
		ShowMsg.showtime = 3;

	}
	
	
	void CutScene(){
		// GetInt yields 0 for a missing key, so with nothing saved no cutscene plays.
		int lastsave = PlayerPrefs.GetInt("lastsave");
		int cutscene = PlayerPrefs.GetInt("cutscene");
		if(lastsave == 1 && cutscene == 1){
			// The flag is cleared before the coroutine starts, so it plays only once per time the
			// flag is set to 1.
			PlayerPrefs.SetInt("cutscene", 0);
			cutcamera.SetActive(true);
			runobj.SetActive(false);
			cutjoystick.SetActive(false);
			StartCoroutine("CutSceneNum");
		}
	}
	
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		saveicon = GameObject.FindGameObjectWithTag("saveicon");
		manager = GameObject.FindGameObjectWithTag("manager");
		// screenFader has to be assigned before CutScene is called, because the coroutine fades
		// through it.
		screenFader = manager.GetComponent<ScreenEffect>();
		CutScene();
	}
	
	void Update ()
	{
	}
	
	void Awake ()
	{
		int lastsave = PlayerPrefs.GetInt("lastsave");
		// Awake runs before Start, so it finds the player itself. The other references it uses
		// come from the inspector.
		player = GameObject.FindGameObjectWithTag("Player");
		// With debug set, nothing is restored and the scene stays as placed in the editor.
		if (!debug)
		{
		
			#region part one lvl
			// Each value is tested separately. A value with no branch, such as 0, changes nothing.
			if (lastsave == 1)
			{
				cutjoystick.SetActive(true);
				cutcar.transform.position = new Vector3(6.07F,-0.48F,-132.26F);
				cutcamera.SetActive(false);
				player.transform.position = new Vector3(4.0F,1F,-132.5F);
				player.transform.rotation = Quaternion.Euler(0,360,0);
				savebed.SetActive(false);
				savewheels.SetActive(true);
				saveenter.SetActive(true);
				savekirp.SetActive(false);
			}
			if (lastsave == 2)
			{
				player.transform.position = new Vector3(10.15F,6.49F,-106.041F);
				player.transform.rotation = Quaternion.Euler(0,180,0);
			}
			if (lastsave == 3)
			{
				player.transform.position = new Vector3(19.0F,6.0F,-104.0F);
				player.transform.rotation = Quaternion.Euler(0,180,0);
			}
			if (lastsave == 4)
			{
				player.transform.position = new Vector3(16.3F,1.4F,-117.5F);
				player.transform.rotation = Quaternion.Euler(0,180,0);
				savebed.SetActive(true);
				savewheels.SetActive(false);
				saveenter.SetActive(false);
				savekirp.SetActive(true);
				// Checkpoints 4, 6 and 8 each call ChangeDoorState on grandpadoor, turn off
				// cutcamera, turn on cutjoystick and move cutcar to the same spot used for
				// checkpoint 1.
				DoorNew script_door = grandpadoor.GetComponent<DoorNew>();
				script_door.ChangeDoorState();
				cutcamera.SetActive(false);
				cutjoystick.SetActive(true);
				cutcar.transform.position = new Vector3(6.07F,-0.48F,-132.26F);
				
				
			}
			if (lastsave == 6)
			{
				player.transform.position = new Vector3(-45.39F,1.37F,-167.771F);
				player.transform.rotation = Quaternion.Euler(0,180,0);
				savebed.SetActive(true);
				savewheels.SetActive(false);
				saveenter.SetActive(false);
				savekirp.SetActive(true);
				DoorNew script_door = grandpadoor.GetComponent<DoorNew>();
				script_door.ChangeDoorState();
				cutcamera.SetActive(false);
				cutjoystick.SetActive(true);
				cutcar.transform.position = new Vector3(6.07F,-0.48F,-132.26F);
				
			}
			if (lastsave == 8)
			{
				player.transform.position = new Vector3(33.746F,1.03F,-110.415F);
				player.transform.rotation = Quaternion.Euler(0,-90,0);
				// Only checkpoint 8 swaps podvaldo for podvalafter and plays zavoddoor's default
				// animation clip. It also disables knopka's collider, so knopka no longer receives
				// mouse clicks or raycasts.
				podvalafter.SetActive(true);
				podvaldo.SetActive(false);
				zavoddoor.animation.Play();
				knopka.collider.enabled = false;
				savewheels.SetActive(true);
				savekirp.SetActive(false);
				savebed.SetActive(true);
				saveenter.SetActive(false);
				DoorNew script_door = grandpadoor.GetComponent<DoorNew>();
				script_door.ChangeDoorState();
				cutcamera.SetActive(false);
				cutjoystick.SetActive(true);
				cutcar.transform.position = new Vector3(6.07F,-0.48F,-132.26F);
			}
		}
		#endregion
	}
	
	public void Load ()
	{
	}
}
