/*
 * Animates drawers, sliding boxes and cabinet doors: a click on the aimed object flips an open
 * flag and plays its sound, and each frame the object eases toward the open or closed pose picked
 * by its tag, moving on local Y for yashik_yashik, on local X for yashik_new and rotating about
 * local Z for yashik_door.
 */
using UnityEngine;

public class IntObj : MonoBehaviour
{
		public float OpenAngle = 90;
		public float smooth = 2.0f;
		public bool open;
		public float CloseAngle;
		private AudioSource aus;
		public bool playernear;
		private Interactive intscr;
		public GameObject player;

		public float startpos;
		public float startposclose;
		
		public float startposnew;
		public float startposclosenew;
	
		void Start ()
		{
				aus = gameObject.GetComponent<AudioSource> ();
				player = GameObject.FindGameObjectWithTag ("Player");
				intscr = player.GetComponent<Interactive> ();
				// Both poses are captured once from the starting position, with the open one 0.8
				// units lower or further back; for a start Y of 1.0 the drawer travels between 1.0
				// and 0.2.
				startpos = transform.localPosition.y - 0.8f;
				startposclose = transform.localPosition.y;
				startposnew = transform.localPosition.x - 0.8f;
				startposclosenew = transform.localPosition.x;
		}

		public void OnMouseDown ()
		{
				if (intscr.ObjectLook == gameObject) {
						ChangeState ();
				}
		}

		public void ChangeState ()
		{
				// Flipping lets one click both open and close; Update does the movement.
				open = !open;
				aus.Play ();
		}

		void Update ()
		{
				if (gameObject.tag == "yashik_new") {
						if (open) {
								// A factor of 3 times frame time closes a fixed share of the
								// remaining gap each frame, so motion slows near the target.
								transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (startposnew, transform.localPosition.y, transform.localPosition.z), 3 * Time.deltaTime);
						} else {
								transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (startposclosenew, transform.localPosition.y, transform.localPosition.z), 3 * Time.deltaTime);
						}
				}
				if (gameObject.tag == "yashik_yashik") {
						if (open) {
								transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (transform.localPosition.x, startpos, transform.localPosition.z), 3 * Time.deltaTime);
						} else {
								transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (transform.localPosition.x, startposclose, transform.localPosition.z), 3 * Time.deltaTime);
						}
				}
				if (gameObject.tag == "yashik_door") {
						if (open) {
								Quaternion target = Quaternion.Euler (0, 0, OpenAngle);
								transform.localRotation = Quaternion.Slerp (transform.localRotation, target, smooth * Time.deltaTime);
						} else {
								Quaternion target = Quaternion.Euler (0, 0, CloseAngle);
								transform.localRotation = Quaternion.Slerp (transform.localRotation, target, smooth * Time.deltaTime);
						}
				
				}
		}
}
