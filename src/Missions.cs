/*
 * Drives a chain of quest objects that all carry this script and are told apart by name: the
 * gasoline powers the generator, frees a character and opens a door, the generator powers the
 * phone, and a cellar key readies the cellar entrance. Objects unlock each other by setting the
 * next one's activate flag or changing its tag. Using the powered phone plays a timed call scene
 * on a second camera, and a saved flag keeps the beam's collapse across reloads.
 */
using UnityEngine;
using System.Collections;

public class Missions : MonoBehaviour
{
		private NewInteractive intscr;
		public GameObject player;
		public GameObject manager;
		public GameObject generator;
		public GameObject phone;
		public GameObject balka;
		public GameObject crazyhouse;
		public GameObject doorcrazy;
		public GameObject mankreslo;
		public GameObject crazy4;
		Animator animcrazy;
		public GameObject crazy_bereg;
		public GameObject benzin;
		public bool activate;
		public bool phonebrocken;
		public GameObject vxodvpodval;
		public GameObject zombie;
		public GameObject zombiemsg;
		public AudioClip nabor;
		public AudioClip dozvon;
		public AudioClip growl;
		public AudioClip keyactivate;
		public AudioClip headhit;
		public AudioClip balkasound;
		public GameObject camera;
		public GameObject newcamera;
		public GameObject joystick;
		public Transform target;
		public Transform target2;
		public bool tophone;
		public bool tofloor;
		public GameObject Manager;
		public ScreenEffect screenFader;
		public bool startfade;

		/// <summary>
		/// Hides the character and zombie objects at start; the gasoline pickup shows the character
		/// again.
		/// </summary>
		void Offman ()
		{
				crazy_bereg.SetActive (false);
				zombie.SetActive (false);
				zombiemsg.SetActive (false);
		}

		void BalkaReady ()
		{
				doorcrazy.tag = "door";
		}

		void VxodReady ()
		{
				vxodvpodval.name = "vxodready";
				vxodvpodval.tag = "mission";
		}
	
		/// <summary>
		/// Every instance looks the shared objects up by name, so each copy holds its own
		/// references to the same scene objects.
		/// </summary>
		void Start ()
		{
				player = GameObject.FindGameObjectWithTag ("Player");
				intscr = player.GetComponent<NewInteractive> ();
				manager = GameObject.FindGameObjectWithTag ("manager");
				generator = GameObject.Find ("generator");
				phone = GameObject.Find ("phone");
				balka = GameObject.Find ("balka");
				crazyhouse = GameObject.Find ("crazyhouse");
				doorcrazy = GameObject.Find ("door_crazy");
				mankreslo = GameObject.Find ("crazy_k");
				crazy4 = GameObject.Find ("crazy4");
				benzin = GameObject.Find ("benzin");
				animcrazy = crazy4.GetComponent<Animator> ();
				vxodvpodval = GameObject.Find ("vxodneready");
				Offman ();
				Manager = GameObject.FindGameObjectWithTag ("manager");
				screenFader = Manager.GetComponent<ScreenEffect> ();
		}

		void Awake ()
		{
				// Found before any Start, since the first Start's Offman hides it from Find.
				crazy_bereg = GameObject.Find ("cgm");
				CheckBalka ();      
		}

		void CheckBalka ()
		{
				// A saved 1 replays the collapse and blocks both the beam and the house door, so a
				// reloaded scene matches the state left by clicking the beam.
				int balk = PlayerPrefs.GetInt ("balka");
				if (balk == 1) {
						Debug.Log ("balka");
						balka.tag = "blocked";
						crazyhouse = GameObject.Find ("crazyhouse");
						doorcrazy = GameObject.Find ("door_crazy");
						crazyhouse.animation.Play ();
						doorcrazy.tag = "blocked";
				}
		}

		void OnMouseDown ()
		{
				if (intscr.ObjectLook == gameObject) {
						if (gameObject.name == "phone") {
								// Without power the click marks the generator as the next mission
								// object; the three checks are separate ifs, so more than one can
								// run on one click.
								if (activate == false) {
										generator.tag = "mission";
										ShowMsg.textmsg.text = "Не работает, похоже нет эллектричества";
										ShowMsg.timer = 0;
										ShowMsg.showtime = 3;
								}
								if (activate == true) {
										gameObject.tag = "blocked";
										camera.SetActive(false);
										newcamera.SetActive(true);
										// The second camera starts exactly where the player camera
										// was, so the lerps in Update begin without a jump.
										newcamera.transform.position = camera.transform.position;
										newcamera.transform.rotation = camera.transform.rotation;
										joystick.SetActive(false);
										tophone = true;
										StartCoroutine ("PhoneDozvon");
								}
								if (phonebrocken == true) {
										ShowMsg.textmsg.text = "Сломано";
										ShowMsg.timer = 0;
										ShowMsg.showtime = 3;
								}
						}
						if (gameObject.name == "generator") {
								if (activate == false) {
										benzin.tag = "mission";
										ShowMsg.textmsg.text = "Бак пуст, надо найти бензин";
										ShowMsg.timer = 0;
								}
								if (activate == true) {
										audio.Play ();
										gameObject.animation.Play ();
										gameObject.tag = "blocked";
										// Power is handed on by setting activate on the phone's
										// own Missions component, which the phone branch checks.
										Missions mis = phone.GetComponent<Missions> ();
										mis.activate = true;
								}
						}
						if (gameObject.name == "balka") {
								balka.tag = "blocked";
								crazyhouse.animation.Play ();
								audio.PlayOneShot (balkasound);
								PlayerPrefs.SetInt("balka", 1);
						}
						if (gameObject.name == "benzin") {
								// The same hand-off one step earlier: the gasoline sets the
								// generator's activate flag.
								Missions mis = generator.GetComponent<Missions> ();
								mis.activate = true;
								mankreslo.SetActive (false);
								animcrazy.enabled = false;
								crazy_bereg.SetActive (true);
								DoorNew dor = doorcrazy.GetComponent<DoorNew> ();
								dor.ChangeDoorState ();
								doorcrazy.audio.Play ();
								doorcrazy.tag = "door";
								audio.Play ();
								Destroy (benzin);
						}
						if (gameObject.name == "keypodval") {
								// Renaming the entrance makes the next click on it match the
								// vxodvpodval branch instead of the locked-message branch.
								vxodvpodval.name = "vxodvpodval";
								Destroy (gameObject);
						}
						if (gameObject.name == "vxodvpodval") {
								vxodvpodval.animation.Play ();
								gameObject.tag = "blocked";
						}
						if (gameObject.name == "vxodneready") {
								ShowMsg.textmsg.text = "Нужен ключ";
								ShowMsg.timer = 0;
						}
						if (gameObject.name == "vxodready") {
						}
				}
		}

		/// <summary>
		/// The waits add up to 20 seconds: dialling at 2 s, rings at 5 s and 9 s, a hit at 14 s,
		/// and at 20 s the camera stops tracking the phone target and eases toward the floor
		/// target.
		/// </summary>
		IEnumerator PhoneDozvon ()
		{
				yield return new WaitForSeconds (2);
				phone.audio.PlayOneShot (nabor);
				yield return new WaitForSeconds (3);
				phone.audio.PlayOneShot (dozvon);
				yield return new WaitForSeconds (4);
				phone.audio.PlayOneShot (dozvon);
				yield return new WaitForSeconds (5);
				phone.audio.PlayOneShot (headhit);
				yield return new WaitForSeconds (6);
				tophone = false;
				phone.audio.PlayOneShot (dozvon);
				tofloor = true;
				phone.audio.Play ();
		}

		void Update ()
		{
				// While startfade is set, the fade state is rewritten to In every frame.
				if (startfade) {
						screenFader.fadeState = ScreenEffect.FadeState.In;
				}
				if (tofloor == true) {
						// A factor of 2 times frame time closes a fixed share of the gap each
						// frame, about 3.3% at 60 frames per second.
						newcamera.transform.position = Vector3.Lerp (newcamera.transform.position, target2.transform.position, 2 * Time.deltaTime);	
						newcamera.transform.rotation = Quaternion.Lerp (newcamera.transform.rotation, target2.rotation, 2 * Time.deltaTime);
				}
				if (tophone == true) {
						newcamera.transform.position = Vector3.Lerp (newcamera.transform.position, target.transform.position, 2 * Time.deltaTime);
						newcamera.transform.rotation = Quaternion.Lerp (newcamera.transform.rotation, target.rotation, 2 * Time.deltaTime);
				}
		}
}
