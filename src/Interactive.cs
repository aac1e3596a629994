/*
 * Finds what the player is aiming at: each frame a ray goes from the screen centre through the
 * assigned camera, and a hit on one of the listed tags within 2 units is stored in ObjectLook and
 * turns on a hand icon at the screen centre. Click handlers on other objects compare ObjectLook
 * with themselves, so only the aimed object reacts.
 */
using UnityEngine;

public class Interactive : MonoBehaviour
{
		public Texture rukatexture;
		public bool rukaactive;
		public Camera camera;
		public GameObject ObjectLook;

		// Use this for initialization
		void Start ()
		{
	
		}
	
		void OnGUI ()
		{
				// The flag is cleared at the start of every Update, so the icon shows only on
				// frames with a qualifying hit.
				if (rukaactive == true) {
						// рисуем перекрестие
						GUI.DrawTexture (new Rect (Screen.width / 2 - 25, Screen.height / 2 - 25, 50, 50), rukatexture);
				}
		}

		void Update ()
		{
				rukaactive = false;
				Ray ray = camera.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
				Debug.DrawRay (ray.origin, ray.direction * 2, Color.cyan);
				RaycastHit hit;		
				if (Physics.Raycast (ray, out hit)) {

						// Only this first check clears ObjectLook on a miss; the later checks only
						// set it, so a hit with any listed tag below restores it.
						if (hit.collider.gameObject.tag == "yashik_door" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						} else {
								ObjectLook = null;
						}
						if (hit.collider.gameObject.tag == "door" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "key" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "yashik_yashik" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "yashik_new" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "bed" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "body" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "closedoor" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "msgobj" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "paper" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						} 
						if (hit.collider.gameObject.tag == "keybox" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
						if (hit.collider.gameObject.tag == "trophies" && hit.distance < 2) {
								rukaactive = true;
								ObjectLook = hit.collider.gameObject;
						}
				} else {
						// With no hit at all the target is cleared, so no stale object stays
						// selected.
						ObjectLook = null;
				}
		
		
		}
}
