/*
 * Works like the viewer in Paper but uses NewInteractive's ObjectLook. Clicking the aimed object
 * tagged "paper" plays papersound first, then shows ImageObj with the paper's sprite and text and
 * hides paperobj and the joystick. Close hides ImageObj and resets the paper Image's tag to
 * "paper".
 */
using UnityEngine;
using UnityEngine.UI;

public class PaperNew : MonoBehaviour {

	private NewInteractive intscr;
	public GameObject player;
	public GameObject manager;
	public Image showimage;
	public Image paper;
	public Text showimagetext;
	public Text papertext;
	public GameObject ImageObj;
	public GameObject paperobj;
	public GameObject joystick;
	public AudioClip papersound;
	public bool stoptime = false;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		manager = GameObject.FindGameObjectWithTag("manager");
		ImageObj.SetActive(false);
	}
	
	void Close () {
		ImageObj.SetActive(false);
		paper.tag = "paper";
	}
	
	void OnMouseDown () {
		// Both checks must pass: the object is aimed at within NewInteractive's 2-unit range, and
		// it still carries the "paper" tag.
		if (intscr.ObjectLook == this.gameObject && this.gameObject.tag == "paper") {
			player.audio.PlayOneShot(papersound);
			ImageObj.SetActive(true);
			showimage.sprite = paper.sprite;
			showimagetext.text = papertext.text;
			paperobj.SetActive(false);
			joystick.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
