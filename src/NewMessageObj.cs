/*
 * Handles clicks on the scene object the player is aiming at, choosing the reaction from the
 * object's name or tag: locked-door messages, a button-driven door, key and trophy pickups, the
 * mine entrance, the factory gate and the final car scene. Progress is kept in PlayerPrefs under
 * factorykey, minekey, lastsave, and trop_ plus the object's name. Start reads these back to
 * remove items already taken. Scene changes start a fade-in on the manager's ScreenEffect and set
 * check, and Update loads "Loading" once the fade reports InEnd. Objects are retagged "blocked",
 * which drops them from NewInteractive's tag list, so they lose the hand icon and no longer pass
 * the aim test.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NewMessageObj : MonoBehaviour {
	
	private NewInteractive intscr;
	public GameObject player;
	public AudioClip doorclose;
	public AudioClip buttonclip;
	public AudioClip doorupclip;
	public AudioClip keysound;
	public AudioClip doorkey;
	public AudioClip balkasound;
	public ScreenEffect screenFader;
	public GameObject manager;
	public SaveSystem ssystem;
	public GameObject ccamera;
	public GameObject ccar;
	public AnimationClip endanim;
	public GameObject joystick;
	public GameObject carpolice;
	public AudioClip siren;
	public AudioClip cardoorclose;
	public AudioClip cardooropen;
	public AudioClip startengine;
	public AudioClip endsound;
	public GameObject endshow;
	public Text endtext;
	
	/// <summary>
	/// While true, Update loads "Loading" as soon as the fade reaches InEnd, then clears itself so
	/// the load is requested once.
	/// </summary>
	public bool check = false;
	public string level;//!!!! следующий уровень
	public GameObject pivotdoor;
	public GameObject door_out;
	
	public GameObject key1;
	public GameObject key2;
	/// <summary>
	/// Starts false and is set by PodvalReady. It decides whether a click on "vxodnew" enters the
	/// mine or only plays the opening.
	/// </summary>
	public bool podvalready = false;
	

	
	/// <summary>
	/// Retags key1 and key2 as InterOBJ, so NewInteractive treats them as interactive within 2
	/// units and they can be clicked.
	/// </summary>
	public void AnimReady () {
		key1.tag = "InterOBJ";
		key2.tag = "InterOBJ";
	}
	
	/// <summary>
	/// Runs the ending over about 28 seconds. After 2 s it swaps the player for ccamera, then plays
	/// the door and engine sounds 1.5 s and 1 s apart. Four seconds later the police car appears,
	/// the fade goes out and the car animation starts. The siren follows 4 s later, a fade back in
	/// 3.5 s after that, then the end panel and text, and after 8 more seconds it saves loadfame
	/// and loads "Loading_Hall".
	/// </summary>
	IEnumerator EndScene() {
		yield return new WaitForSeconds(2);
		player.SetActive(false);
		ccamera.SetActive(true);
		ccamera.audio.PlayOneShot(cardooropen);
		yield return new WaitForSeconds(1.5f);
		// door close 
		ccamera.audio.PlayOneShot(cardoorclose);
		yield return new WaitForSeconds(1f);
		//engine start 
		ccamera.audio.PlayOneShot(startengine);
		yield return new WaitForSeconds(4f);
		//police spawn
		carpolice.SetActive(true);
		//screen fade
		screenFader.fadeState = ScreenEffect.FadeState.Out;
		//car acceleration
		ccar.animation.clip = endanim;
		ccar.animation.Play();
		yield return new WaitForSeconds(4f);
		//siren start
		manager.audio.PlayOneShot(siren);
		yield return new WaitForSeconds(1.5f);
		//endscene
		yield return new WaitForSeconds(2f);
		screenFader.fadeState = ScreenEffect.FadeState.In;
		yield return new WaitForSeconds(2f);
		screenFader.enabled = false;
		endshow.SetActive(true);
		ccamera.audio.PlayOneShot(endsound);
		yield return new WaitForSeconds(2);
		endtext.text = "When the noise of a chainsaw breaks the silence";
		yield return new WaitForSeconds(8);
		// Saved explicitly so the flag is written before the scene change.
		PlayerPrefs.SetInt("loadfame", 1);
		PlayerPrefs.Save();
		Application.LoadLevel("Loading_Hall");
	}
	
	/// <summary>
	/// Retags this object as InterOBJ so NewInteractive aims at it again, and sets podvalready so
	/// that a later click on "vxodnew" saves progress instead of replaying the opening.
	/// </summary>
	void PodvalReady() {
		this.gameObject.tag = "InterOBJ";
		podvalready = true;
	}
	
	void OnMouseDown () {
		// Every branch in this block runs only if the player's ray currently rests on this object,
		// so clicks on objects beyond 2 units or off-centre are ignored.
		if (intscr.ObjectLook == this.gameObject) {
			
			//главная дверь 
			if (this.gameObject.name == "maindoor") {
				ShowMsg.textmsg.text = "The door is locked";
				ShowMsg.timer = 0f;
				this.gameObject.audio.Play();
				pivotdoor.animation.Play();
			}
			
			//дверь в подвал
			if (this.gameObject.name == "vxodvpodval") {
				ShowMsg.textmsg.text = "Не открывается";
				ShowMsg.timer = 0f;
				this.gameObject.audio.Play();
			}		
		
			//кнопка dooraway
			if (this.gameObject.name == "knopka") {
				this.gameObject.animation.Play();
				this.gameObject.audio.PlayOneShot(buttonclip);
				this.gameObject.tag = "blocked";
				door_out.animation.Play();
				door_out.audio.Play();
			}
			
			
			//вход в подвал обычный
			if (this.gameObject.name == "vxodnew") {
				// GetInt returns 0 for a key that was never set, so a new game reads as locked.
				int minekey = PlayerPrefs.GetInt("minekey");
				if (minekey == 1) {
					
					// With minekey 1, the first click plays the opening animation, blocks the
					// object and starts OpenMine. Once PodvalReady has run, a click writes
					// lastsave 7 and fades toward the loading scene.
					if (podvalready) {
						PlayerPrefs.SetInt("lastsave", 7);
						PlayerPrefs.Save();
						screenFader.fadeState = ScreenEffect.FadeState.In;
						check = true;
					} else {
						this.gameObject.animation.Play();
						this.gameObject.tag = "blocked";
						StartCoroutine("OpenMine");
					}
					
				} else {
					ShowMsg.textmsg.text = "Locked";
					ShowMsg.timer = 0f;
				}
				
			}
			
			
			//ворота завода
			if (this.gameObject.name == "door.001") {
				int factorykey = PlayerPrefs.GetInt("factorykey");
				int lastsave = PlayerPrefs.GetInt("lastsave");
				// Opens only before lastsave reaches 5. For example, factorykey 1 with lastsave 2
				// opens the gate and writes 5, while a later click with lastsave 5 shows the
				// locked message.
				if (factorykey == 1 && lastsave < 5) {
					//дверь открывается
					Debug.Log("Завод");
					screenFader.fadeState = ScreenEffect.FadeState.In;
					check = true;
					PlayerPrefs.SetInt("lastsave", 5);
					PlayerPrefs.Save();
					this.gameObject.audio.PlayOneShot(doorkey);
				} else {
					Debug.Log("Закрыто");
					this.gameObject.animation.Play();
					ShowMsg.textmsg.text = "The door is locked";
					ShowMsg.timer = 0f;
					this.gameObject.audio.PlayOneShot(doorclose);
				}
				
			}
			
			if (this.gameObject.name == "key") {
				// Start uses the same value to destroy key1 on later loads.
				PlayerPrefs.SetInt("factorykey", 1);
				player.audio.PlayOneShot(keysound);
				Destroy(this.gameObject);
			}
			if (this.gameObject.name == "key2") {
				// Start reads minekey to destroy key2 on later loads.
				PlayerPrefs.SetInt("minekey", 1);
				player.audio.PlayOneShot(keysound);
				Destroy(this.gameObject);
			}
			if (this.gameObject.tag == "trophies") {
				// Stored as trop_ and the object's name, which the hall of fame reads.
				PlayerPrefs.SetInt("trop_" + this.gameObject.name, 1);
				PlayerPrefs.Save();
				ShowMsg.textmsg.text = "trophy found";
				ShowMsg.timer = 0;
				ShowMsg.showtime = 3;
				Destroy(this.gameObject);
			}
			
			
			if (this.gameObject.name == "door_zavod") {
				ShowMsg.textmsg.text = "No door handle";
				ShowMsg.timer = 0f;
			}
			if (this.gameObject.name == "SUV_exterior") {
				int lastsave = PlayerPrefs.GetInt("lastsave");
				// Only lastsave 8 starts the ending. It fades in, runs EndScene, blocks the car
				// and hides the joystick, but it does not set check, so Update does not load
				// "Loading". Values 1, 4 and 6 show hints, and any other value does nothing.
				if (lastsave == 8) {
					screenFader.fadeState = ScreenEffect.FadeState.In;
					StartCoroutine("EndScene");
					this.gameObject.tag = "blocked";
					joystick.SetActive(false);
					
				}
				if (lastsave == 1) {
					ShowMsg.textmsg.text = "I must figure out the way";
					ShowMsg.timer = 0f;
				}
				if (lastsave == 6) {
					ShowMsg.textmsg.text = "Someone's removed \n all the wheels";
					ShowMsg.timer = 0f;
				}
				if (lastsave == 4) {
					ShowMsg.textmsg.text = "Someone's removed \n all the wheels";
					ShowMsg.timer = 0f;
				}
			}
		}
		
		// Sits outside the block above but repeats the aim test. It writes lastsave 2 and sets
		// level to "LeatherHouse" before the fade.
		if (intscr.ObjectLook == this.gameObject && this.gameObject.name == "enter_leather") {
					screenFader.fadeState = ScreenEffect.FadeState.In;
					level = "LeatherHouse";
					check = true;
					PlayerPrefs.SetInt("lastsave", 2);
					PlayerPrefs.Save();
			}
	}
	
	IEnumerator OpenMine() {
		yield return new WaitForSeconds(0f);
		// The key sound plays when the coroutine starts, and balkasound follows 3.5 s later.
		this.gameObject.audio.PlayOneShot(keysound);
		yield return new WaitForSeconds(3.5f);
		this.gameObject.audio.PlayOneShot(balkasound);
	}
	
	void Start () { 
		// If the Player or manager tag is missing, FindGameObjectWithTag returns null and the
		// GetComponent calls that follow throw.
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		
		//затемнение
		manager = GameObject.FindGameObjectWithTag("manager");
		screenFader = manager.GetComponent<ScreenEffect>();
		ssystem = manager.GetComponent<SaveSystem>();
		
			// Removes keys picked up earlier; for example, factorykey 1 destroys key1 so it cannot
			// be collected twice.
			int factorykey = PlayerPrefs.GetInt("factorykey");
			if (factorykey == 1) {
				Destroy(key1);
			}
			int minekey = PlayerPrefs.GetInt("minekey");
			if (minekey == 1) {
				Destroy(key2);
			}
			// A trophy whose trop_ flag was saved on pickup is destroyed when the scene loads.
			if (this.gameObject.tag == "trophies" && PlayerPrefs.GetInt("trop_" + this.gameObject.name) == 1) {
				Destroy(this.gameObject);
			}
	}
	
	// Update is called once per frame
	void Update () {
	if (check) {
			// Waits for ScreenEffect to report InEnd after the fade-in that OnMouseDown requested.
			if (screenFader.fadeState == ScreenEffect.FadeState.InEnd) {
					Application.LoadLevel("Loading");
					check = false;
			}
		}
	}
}
