/*
 * Runs a headstone puzzle in which three pieces named stone1 to stone3, each carrying this script,
 * reveal matching parts on the main stone and lower its shared counter when clicked; the main
 * stone completes the puzzle once that counter reaches zero. Start reads saved progress to lock
 * the stone or skip the puzzle.
 */
using UnityEngine;

public class HeadStone : MonoBehaviour
{
		private NewInteractive intscr;
		public GameObject player;
		public GameObject manager;
		public GameObject mainstone;
		public GameObject stone1;
		public GameObject stone2;
		public GameObject stone3;
		public HeadStone hs;
		public AudioClip pickstone;
		public GameObject afterstone;
		public GameObject ghost;
		public int stones = 3;
	
		void OnMouseDown ()
		{
				// Clicks count only when this object is the one the player's NewInteractive
				// component reports in ObjectLook.
				if (intscr.ObjectLook == gameObject) {
						if (gameObject.name == "stone1") {
								hs.stone1.SetActive (true);
								// Each piece lowers the counter on the main stone's component, not
								// its own, so three pickups take it from 3 to 0.
								hs.stones -= 1;
								Destroy (gameObject);
								player.audio.PlayOneShot (pickstone);
						}
						if (gameObject.name == "stone2") {
								hs.stone2.SetActive (true);
								hs.stones -= 1;
								Destroy (gameObject);
								player.audio.PlayOneShot (pickstone);
						}
						if (gameObject.name == "stone3") {
								hs.stone3.SetActive (true);
								hs.stones -= 1;
								Destroy (gameObject);
								player.audio.PlayOneShot (pickstone);
						}
						if (gameObject.name == "mainstone") {
								// This branch runs on the main stone, so its own counter is the
								// one the pieces lowered.
								if (stones > 0) {
										ShowMsg.textmsg.text = "Gotta collect all parts \n of the headstone";
										ShowMsg.timer = 0;
										ShowMsg.showtime = 2;
								} else {
										ShowMsg.textmsg.text = "Rest in peace Jacob";
										ShowMsg.timer = 0;
										ShowMsg.showtime = 2;
										gameObject.tag = "blocked";
										ghost.SetActive (false);
								}
						}
				}
		}

		void Start ()
		{
				player = GameObject.FindGameObjectWithTag ("Player");
				intscr = player.GetComponent<NewInteractive> ();
				manager = GameObject.FindGameObjectWithTag ("manager");
				hs = mainstone.GetComponent<HeadStone> ();
				int savepos = PlayerPrefs.GetInt ("lastsave");
				// Saved progress of 2 or lower locks the stone; above 4 the puzzle counts as done,
				// so the live stone is removed and the finished version is shown.
				if (savepos <= 2) {
						gameObject.tag = "blocked";
				}
				if (savepos > 4) {
						Destroy (gameObject);
						afterstone.SetActive (true);
						ghost.SetActive (false);
				}
		}

		void Update ()
		{
	
		}
}
