/*
 * Clicking the object named dirka while the player looks at it hands the view to a fixed camera
 * point. Player movement and the joystick are switched off, a close panel is shown, and Update
 * eases MainCamera toward TwoCamera each frame. BackToCamera undoes each of these steps and puts
 * MainCamera back at its local rest pose. Start must run before any click, because it fills intscr
 * and fpe from the Player-tagged object.
 */
using UnityEngine;

public class CamTo : MonoBehaviour {
	public bool activate;
	public bool tocamera;
	public bool toback;
	public Transform MainCamera;
	public Transform TwoCamera;
	public FirstPersonExample fpe;//скрипт управления
	public GameObject player;
	public GameObject closetab;

	public NewInteractive intscr;
	public GameObject joystick;
	public bool blocked;
	
	public void OnMouseDown(){
		if(this.gameObject.name == "dirka")
		if(intscr.ObjectLook == this.gameObject){
			this.gameObject.tag = "blocked";
			tocamera = true;
			joystick.SetActive(false);
			fpe.enabled = false;
			this.gameObject.collider.enabled = false;
			closetab.SetActive(true);
			}
		}
	void Start () {//типо старт
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		fpe = player.GetComponent<FirstPersonExample>();

	}
	public void BackToCamera(){//кнопка обратно
		closetab.SetActive(false);
		this.gameObject.tag = "InterOBJ";
		this.gameObject.collider.enabled = true;
		tocamera = false;
		// Local space is used here, so the camera lands at this offset relative to its parent.
		MainCamera.transform.localPosition = new Vector3(0.0f, 0.9070835f, 0.0f);
		MainCamera.transform.localRotation = Quaternion.identity;
		fpe.enabled = true;//запуск скрипта обзора
		joystick.SetActive(true);
		toback = false;
	}
	

	void Update () {
		if(tocamera){
			// A factor of 2*deltaTime closes a fraction of the remaining gap each frame, about 3.3
			// percent at 60 fps, so the motion slows as it nears TwoCamera.
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, TwoCamera.transform.position, 2f * Time.deltaTime);
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, TwoCamera.rotation, 2f * Time.deltaTime);
		}
	
	}
}
