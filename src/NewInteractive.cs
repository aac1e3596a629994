/*
 * Each frame casts a ray from the camera through the centre of the screen. When it hits a collider
 * whose tag is in a fixed list and the hit is within 2 units, it raises rukaactive and stores the
 * hit object in ObjectLook. OnGUI reads rukaactive to draw rukatexture as a 50x50 icon at the
 * screen centre. NewMessageObj and PaperNew compare ObjectLook with their own object to decide
 * whether a click counts.
 */
using UnityEngine;

public class NewInteractive : MonoBehaviour {
	
	public Texture rukatexture;
	public bool rukaactive = false;
	public Camera camera;
	
	/// <summary>
	/// Null unless the current hit is within 2 units and carries one of the tags tested in Update.
	/// </summary>
	public GameObject ObjectLook; //направление на объект
	

	void OnGUI() {
			
			if (rukaactive) {	
				
				   // The rectangle starts 25 pixels left of and above the centre, so the 50-pixel
				   // icon sits centred; at 1920x1080 it spans x 935 to 985 and y 515 to 565.
				   GUI.DrawTexture(new Rect(Screen.width/2-25,Screen.height/2-25,50,50), rukatexture);
			}	
	}
	
	// Use this for initialization
	void Start () {
	

}
	
	void Update () {
		
	    // Reset every frame so the icon disappears as soon as no qualifying hit is found.
	    rukaactive = false;
		
		Ray ray;	
		RaycastHit hit;				
		ray = camera.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0));
		// Drawn only as a debug aid, with length 2 to match the interaction distance.
		Debug.DrawRay(ray.origin, ray.direction * 2, Color.cyan);
		
		// The first tag test clears ObjectLook for any hit that is not InterOBJ within range, and
		// the later tests set it again. So a "door" at 1.5 units ends up in ObjectLook, while one
		// at 3 units leaves it null.
		if (Physics.Raycast(ray, out hit)) {
			
			//interact
			if (hit.collider.gameObject.tag == "InterOBJ" && hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; } else { ObjectLook = null; }
			
			// 	door
			
			if (hit.collider.gameObject.tag == "door") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			
			
			
			if (hit.collider.gameObject.tag == "key") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			
			
			if (hit.collider.gameObject.tag == "mission") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "CollectWheels") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "lestnitsya") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			
			if (hit.collider.gameObject.tag == "vxodvpodval") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			
			if (hit.collider.gameObject.tag == "wheel") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "dynamite") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "bwd") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "keybox") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "generator") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "controlpanel") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "trophies") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			if (hit.collider.gameObject.tag == "gazoline") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
			
			
			// Every tag test repeats the same 2-unit limit, so a new interactive tag needs one
			// more line of this form.
			if (hit.collider.gameObject.tag == "paper") { if (hit.distance < 2) { rukaactive = true; ObjectLook = hit.collider.gameObject; }}
		} else { ObjectLook = null; }
	}
}
