/*
 * A click counts only while the player's Interactive aim rests on this object and its tag is
 * "paper". It copies the paper's sprite and text into the ImageObj viewer, shows the viewer, hides
 * paperobj and the joystick, and plays papclip. Close hides the viewer and sets the paper Image's
 * tag back to "paper".
 */
using UnityEngine;
using UnityEngine.UI;

public class Paper : MonoBehaviour {

	private Interactive intscr;
	public GameObject player;
	public GameObject manager;
	public Image showimage;
	public Image paper;
	public Text showimagetext;
	public Text papertext;
	public GameObject joystick;
	public GameObject ImageObj;
	public GameObject paperobj;
	public AudioClip papclip;
	public bool stoptime = false;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		// Reads Interactive rather than NewInteractive, so this works only on a player that
		// carries Interactive.
		intscr = player.GetComponent<Interactive>();
		manager = GameObject.FindGameObjectWithTag("manager");
		ImageObj.SetActive(false);
	}
	
	void Close () {
		ImageObj.SetActive(false);
		paper.tag = "paper";
	}
	
	void OnMouseDown () {
		if (intscr.ObjectLook == this.gameObject && this.gameObject.tag == "paper") {
			ImageObj.SetActive(true);
			showimage.sprite = paper.sprite;
			showimagetext.text = papertext.text;
			paperobj.SetActive(false);
			joystick.SetActive(false);
			player.audio.PlayOneShot(papclip);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
