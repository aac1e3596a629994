/*
 * Works like Run with a base speed of 3 and no energy drain. Energy only rises, by 2 per second
 * while speed is below 3. runobj is hidden below 10 energy and shown again above 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunWorld : MonoBehaviour {

	public CharacterController controller;
	private FirstPersonExample fpe;
	public float magn = 0;
	public float energy = 100;
	public Button button;
	public bool runbool = false;
	public GameObject runobj;
	
	// Use this for initialization
	void Start () {
		fpe = this.gameObject.GetComponent<FirstPersonExample>();
		fpe.speed = 3;
	}
	
	public void Runing() {
			runbool = !runbool;
			if (runbool) {
				magn = 5;
				button.image.fillCenter = true;
			}
			if (!runbool) {
				magn = 3;
				button.image.fillCenter = false;
			}
	}
	
	// Update is called once per frame
	void Update () {
		magn = controller.velocity.magnitude;
		if (magn < 3) {energy += 1 * Time.deltaTime*2; }
		// Speed 6 is capped to 5 by the next line in the same frame, so running moves at 5 and
		// walking at 3.
		if (energy > 0 && runbool == true) { fpe.speed = 6; }
		if (runbool && fpe.speed > 5) {fpe.speed = 5;}
		if (!runbool && fpe.speed > 3) {fpe.speed = 3;}
		if (energy < 10) {runbool = false;  runobj.SetActive(false);  button.image.fillCenter = false;}
		if (energy > 20) {runobj.SetActive(true); }
	
		if (energy < 0) {energy = 0;}
		if (energy > 100) { energy = 100;}
		if (energy == 0) {fpe.speed = 3;}
	}
}
