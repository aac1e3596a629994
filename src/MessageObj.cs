/*
 * Reacts to clicks on aimed scenery, choosing behaviour from the object's tag or name: most
 * branches show a short ShowMsg message, the hammer grants a saved trophy, and the broken window
 * saves progress, starts a screen fade and sends the enemy toward the window. Update waits for
 * that fade to finish before loading the next scene.
 */
using UnityEngine;

public class MessageObj : MonoBehaviour
{
		public static string levelName;
		private Interactive intscr;
		public GameObject player;
		public AudioClip doorclose;
		public ScreenEffect screenFader;
		public GameObject manager;
		public bool check;
		public GameObject enemy;
		public GameObject joystick;
		private GameObject hammer;

		void OnMouseDown ()
		{
				if (intscr.ObjectLook == gameObject) {
						if (gameObject.tag == "bed") {
								ShowMsg.textmsg.text = "Need to find another exit";
								// Setting timer to 0 restarts the message; branches that skip
								// showtime keep whatever duration was set last.
								ShowMsg.timer = 0;
						}
						if (gameObject.tag == "body") {
								ShowMsg.textmsg.text = "What the hell's going on here?";
								ShowMsg.timer = 0;
								ShowMsg.showtime = 2;
						}
						if (gameObject.tag == "body") {
								ShowMsg.textmsg.text = "What the hell's going on here?";
								ShowMsg.timer = 0;
						}
						if (gameObject.tag == "closedoor") {
								audio.PlayOneShot (doorclose);
								ShowMsg.textmsg.text = "The door is locked";
								ShowMsg.timer = 0;
						}
						if (gameObject.name == "message_window") {
								audio.PlayOneShot (doorclose);
								ShowMsg.textmsg.text = "Я не могу уйти";
								ShowMsg.timer = 0;
								ShowMsg.showtime = 2;
						}
						if (gameObject.name == "hammer") {
								// The trophy flag is saved at once, so the trophy scene can show
								// the hammer and Start removes it on later loads.
								PlayerPrefs.SetInt("trop_hammer", 1);
								PlayerPrefs.Save();
								ShowMsg.textmsg.text = "trophy found";
								ShowMsg.timer = 0;
								ShowMsg.showtime = 3;
								Destroy(gameObject);
						}
						if (gameObject.name == "brocken_window") {
								Debug.Log ("window");
								screenFader.fadeState = ScreenEffect.FadeState.In;
								PlayerPrefs.SetInt ("lastsave", 4);
								PlayerPrefs.Save ();
								check = true;
								joystick.SetActive (false);
								NavMeshAgent mob = enemy.GetComponent<NavMeshAgent> ();
								mob.SetDestination (gameObject.transform.position);
						}
				}
		}

		void Start ()
		{
				player = GameObject.FindGameObjectWithTag ("Player");
				intscr = player.GetComponent<Interactive> ();
				manager = GameObject.FindGameObjectWithTag ("manager");
				screenFader = manager.GetComponent<ScreenEffect>();
				int hammertrophy = PlayerPrefs.GetInt("trop_hammer");
				if (hammertrophy == 1) {
						hammer = GameObject.Find ("hammer");
						Destroy (hammer);
				}
		}

		void Update ()
		{
				if (check) {
						// check keeps polling until the fader reports InEnd, then clears itself so
						// the scene load is requested only once.
						if (screenFader.fadeState == ScreenEffect.FadeState.InEnd) {
								Application.LoadLevel ("Loading");
								check = false;
						}
				}
		}
}
