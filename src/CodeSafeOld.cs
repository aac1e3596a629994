/*
 * Runs the same dial-and-safe scheme as CodeSafe for a single safe named KeyBoxRed and checks only
 * the Interactive look target. Clicking the safe moves the camera toward RedBoxCamera and enables
 * three dial colliders. Each dial click steps its score from 0 to 9 and turns the dial 36 degrees.
 * Update opens the safe when the dials read 2-5-3. OpenIE then plays the animation and, three
 * seconds later, enables the key's collider. Awake restores an opened safe from the lastsave
 * preference rather than from a flag kept for each safe.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CodeSafeOld : MonoBehaviour {
	public bool rotas;
	public int score1;
	public int score2;
	public int score3;
	public CodeSafeOld mainscript;
	public GameObject safe;
	public GameObject blat1;
	public GameObject blat2;
	public GameObject blat3;
	public bool activate;
	public bool tocamera;
	public bool toback;
	public Transform MainCamera;
	public Transform RedBoxCamera;
	public FirstPersonExample fpe;//скрипт управления
	public GameObject player;
	public GameObject closetab;
	public Interactive oldinscr;
	public GameObject joystick;
	public AudioClip safeclick;
	public AudioClip opensound;
	public bool blocked;
	public GameObject key;
	public float zrot = 90f;

	void Start () {//типо старт
		player = GameObject.FindGameObjectWithTag("Player");
		oldinscr = player.GetComponent<Interactive>();
		fpe = player.GetComponent<FirstPersonExample>();
		mainscript = safe.GetComponent<CodeSafeOld>();
		

	}

	void Awake(){
		int lastsave = PlayerPrefs.GetInt("lastsave");
		// A lastsave above 2 plays the open animation at load, and an unset key reads 0. Only the
		// animation is played here: blocked stays false and the key's collider is left as it was.
		if(lastsave > 2){//если был открыт сейф на станции
			gameObject.animation.Play();
		}
	}

	void OpenSave(){

	}

	public void BackToCamera(){//кнопка обратно
		toback = true;
		closetab.SetActive(false);
		this.gameObject.tag = "keybox";
		this.gameObject.collider.enabled = true;
		tocamera = false;
		MainCamera.transform.localPosition = new Vector3(0.0f, 0.9070835f, 0.0f);
		MainCamera.transform.localRotation = Quaternion.identity;
		fpe.enabled = true;//запуск скрипта обзора
		joystick.SetActive(true);
		toback = false;
	}
	
	public void OnMouseDown(){
		// Unlike CodeSafe, only the Interactive component's look target is checked here.
		if(this.gameObject.name == "KeyBoxRed")
			if(oldinscr.ObjectLook == this.gameObject){
			this.gameObject.tag = "blocked";
			tocamera = true;
			joystick.SetActive(false);
			fpe.enabled = false;
			blat1.collider.enabled = true;
			blat2.collider.enabled = true;
			blat3.collider.enabled = true;
			
			this.gameObject.collider.enabled = false;
			closetab.SetActive(true);
		}
		if(this.gameObject.name == "blat1"){
			// Example: score1 at 9 becomes 10 and wraps to 0, while zrot keeps growing by 36.
			score1 += 1;
			player.audio.PlayOneShot(safeclick);
			rotas = true;
			zrot += 36;
			if(score1 == 10){
				score1=0;
			}
		}
		if(this.gameObject.name == "blat2"){
			score2 += 1;
			player.audio.PlayOneShot(safeclick);
			rotas = true;
			zrot += 36;
			if(score2 == 10){
				score2=0;
			}
		}
		if(this.gameObject.name == "blat3"){
			score3 += 1;
			player.audio.PlayOneShot(safeclick);
			rotas = true;
			zrot += 36;
			if(score3 == 10){
				score3=0;
			}
		}
	}

	IEnumerator OpenIE()
	{
		// blocked turns the repeated starts from Update's per-frame check into no-ops after the
		// first run.
		if(blocked == false){
			blocked = true;
			blat1.collider.enabled = false;
			blat2.collider.enabled = false;
			blat3.collider.enabled = false;

			yield return new WaitForSeconds(1);
			this.gameObject.animation.Play();
			audio.PlayOneShot(opensound);
			audio.pitch = 2.0f;
			// The key can only be clicked three seconds after the animation begins.
			yield return new WaitForSeconds(3);
			key.collider.enabled = true;
		}
	}

	void Update () {
		if(tocamera){
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, RedBoxCamera.transform.position, 2f * Time.deltaTime);
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, RedBoxCamera.rotation, 2f * Time.deltaTime);
		}
		if(tocamera){
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, RedBoxCamera.transform.position, 2f * Time.deltaTime);
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, RedBoxCamera.rotation, 2f * Time.deltaTime);
			// The combination is read from each dial object's own score field.
			if(this.gameObject.name == "KeyBoxRed")
				if(blat1.GetComponent<CodeSafeOld>().score1 == 2)
					if(blat2.GetComponent<CodeSafeOld>().score2 == 5)
						if(blat3.GetComponent<CodeSafeOld>().score3 == 3){
					Debug.Log("Открыто");
					blat1.collider.enabled = false;
					blat2.collider.enabled = false;
					blat3.collider.enabled = false;
					StartCoroutine("OpenIE");
				} 
		}
		if(rotas == true){
			var targetRotation = Quaternion.Euler(0,270,zrot);
			transform.localRotation = Quaternion.Lerp(transform.localRotation,targetRotation,(Time.deltaTime*3));
		}
	}
}
