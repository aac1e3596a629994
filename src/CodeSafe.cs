/*
 * One class serves two roles: on the safes KeyBoxRed and KeyBoxNew, and on the dial objects blat1,
 * blat2 and blat3. Clicking a safe the player looks at moves the camera toward RedBoxCamera,
 * disables movement and enables the dial colliders. Each dial click steps that dial's score from 0
 * to 9 and turns it 36 degrees. The safe's Update reads the three scores, and on a match it runs
 * OpenIE, which plays the opening and stores a PlayerPrefs flag. Start reads those flags so that
 * safes opened earlier open again on load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CodeSafe : MonoBehaviour {
	public bool rotas;
	public int score1;
	public int score2;
	public int score3;
	public CodeSafe mainscript;
	public GameObject safe;
	public GameObject safenew;
	public GameObject blat1;
	public GameObject blat2;
	public GameObject blat3;
	public bool activate;
	public bool tocamera;
	public bool toback;
	public Transform MainCamera;
	public Transform RedBoxCamera;
	public FirstPersonExample fpe;
	public GameObject player;
	public GameObject closetab;
	public NewInteractive intscr;
	public Interactive oldinscr;
	public GameObject joystick;
	public AudioClip safeclick;
	public AudioClip opensound;
	public bool blocked;
	//маленький ключ
	public GameObject key1;
	/// <summary>
	/// Each click adds 36, so ten clicks make one full turn, matching the score wrapping from 9 to
	/// 0.
	/// </summary>
	public float zrot = 90f;

	void Start () {//типо старт
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		oldinscr = player.GetComponent<Interactive>();
		fpe = player.GetComponent<FirstPersonExample>();
		mainscript = safe.GetComponent<CodeSafe>();
		
		//сохранения
		int keyboxfactory = PlayerPrefs.GetInt("keyboxfactory");
		if(keyboxfactory == 1){//если был открыт ключевой сейф на заводе
			safenew = GameObject.Find("KeyBoxNew");
			// Restoring goes through the same OpenIE sequence, which writes the same flag again.
			safenew.GetComponent<CodeSafe>().opensave();
		}
		int keyboxstation = PlayerPrefs.GetInt("keyboxstation");
		if(keyboxstation == 1){//если был открыт ключевой сейф на станции
			safe = GameObject.Find("KeyBoxRed");
			safe.GetComponent<CodeSafe>().opensave();
		}
	}
	
	void Awake(){

	}
	
	public void animfin(){
		key1.tag= "InterOBJ";
	}
	
	void OpenSave(){
	
	}
	
	public void BackToCamera(){//кнопка обратно
		toback = true;
		closetab.SetActive(false);
		this.gameObject.tag = "keybox";
		this.gameObject.collider.enabled = true;
		tocamera = false;
		// This is the same local rest pose that CamTo uses.
		MainCamera.transform.localPosition = new Vector3(0.0f, 0.9070835f, 0.0f);
		MainCamera.transform.localRotation = Quaternion.identity;
		fpe.enabled = true;//запуск скрипта обзора
		joystick.SetActive(true);
		toback = false;
	}
	
	public void OnMouseDown(){
		if(this.gameObject.name == "KeyBoxRed")
			if(intscr.ObjectLook == this.gameObject || oldinscr.ObjectLook == this.gameObject){
				this.gameObject.tag = "blocked";
				tocamera = true;
				joystick.SetActive(false);
				fpe.enabled = false;
				// The dials take clicks only while the safe view is open; OpenIE disables them
				// again.
				blat1.collider.enabled = true;
				blat2.collider.enabled = true;
				blat3.collider.enabled = true;
				
				this.gameObject.collider.enabled = false;
				closetab.SetActive(true);
		}
		if(this.gameObject.name == "KeyBoxNew")
			if(intscr.ObjectLook == this.gameObject || oldinscr.ObjectLook == this.gameObject){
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
			// Each dial counts in its own field (blat1 in score1, blat2 in score2, blat3 in
			// score3), and the safe reads them through GetComponent. At 9, a click gives 10, which
			// wraps to 0.
			score1 += 1;
			player.audio.PlayOneShot(safeclick);
			// rotas stays true after the first click, so Update keeps easing the dial toward its
			// target.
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
	
	public void opensave(){//вызов короутины анимации
		StartCoroutine("OpenIE");
	}
	
	IEnumerator OpenIE()//короутина анимации
	{
		// Update starts this coroutine every frame while the code matches, and Start can start it
		// as well. The first run sets blocked before its yield, so any later run does nothing.
		if(blocked == false){
			blocked = true;
			blat1.collider.enabled = false;
			blat2.collider.enabled = false;
			blat3.collider.enabled = false;

			// The animation and sound start one second after the dials lock.
			yield return new WaitForSeconds(1);
			this.gameObject.animation.Play();
			audio.PlayOneShot(opensound);
			audio.pitch = 2.0f;

			// The flag set here is what Start checks on the next load.
			if(this.gameObject.name == "KeyBoxNew"){
				PlayerPrefs.SetInt("keyboxfactory", 1);
			}
			if(this.gameObject.name == "KeyBoxRed"){
				PlayerPrefs.SetInt("keyboxstation", 1);
			}

		}
	}
	
	void Update () {//обработка и вызов короутины открывания
		if(tocamera){//движение к сейфу
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, RedBoxCamera.transform.position, 2f * Time.deltaTime);
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, RedBoxCamera.rotation, 2f * Time.deltaTime);
		}
		// The codes are 8-1-6 for KeyBoxRed and 5-3-4 for KeyBoxNew, read from the dial objects'
		// own score fields.
		if(tocamera){
			MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, RedBoxCamera.transform.position, 2f * Time.deltaTime);
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, RedBoxCamera.rotation, 2f * Time.deltaTime);
			if(this.gameObject.name == "KeyBoxRed")
				if(blat1.GetComponent<CodeSafe>().score1 == 8)
					if(blat2.GetComponent<CodeSafe>().score2 == 1)
						if(blat3.GetComponent<CodeSafe>().score3 == 6){
						Debug.Log("Открыто");
						blat1.collider.enabled = false;
						blat2.collider.enabled = false;
						blat3.collider.enabled = false;
						StartCoroutine("OpenIE");
					} 
			if(this.gameObject.name == "KeyBoxNew")
					if(blat1.GetComponent<CodeSafe>().score1 == 5)
				if(blat2.GetComponent<CodeSafe>().score2 == 3)
				if(blat3.GetComponent<CodeSafe>().score3 == 4){
					Debug.Log("Открыто");
					blat1.collider.enabled = false;
					blat2.collider.enabled = false;
					blat3.collider.enabled = false;
					StartCoroutine("OpenIE");
				} 
		}
		if(rotas == true){//вращение элемента сейфа
			// Example: after three clicks zrot is 90+108=198, so the dial eases toward z 198 at a
			// rate of 3*deltaTime per frame.
			var targetRotation = Quaternion.Euler(0,270,zrot);
			transform.localRotation = Quaternion.Lerp(transform.localRotation,targetRotation,(Time.deltaTime*3));
		}
	}
}
