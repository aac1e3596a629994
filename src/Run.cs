/*
 * Toggles running from a UI button and tracks a 0 to 100 energy pool based on the controller's
 * actual speed. FirstPersonExample.speed is set to 4 while running with energy and held at 2
 * otherwise. Below 10 energy, running is forced off and dixanie shows; above 20, runobj returns.
 * Between 10 and 20, both keep their last state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Run : MonoBehaviour {

	public CharacterController controller;
	private FirstPersonExample fpe;
	public float magn = 0;
	public float energy = 100;
	public Button button;
	public bool runbool = false;
	public GameObject dixanie;
	public GameObject runobj;
	
	// Use this for initialization
	void Start () {
		fpe = this.gameObject.GetComponent<FirstPersonExample>();
		fpe.speed = 2;
	}
	
	/// <summary>
	/// The magn values set here last only until the next Update overwrites magn with the
	/// controller's speed.
	/// </summary>
	public void Runing() {
			runbool = !runbool;
			if (runbool) {
				magn = 5;
				button.image.fillCenter = true;
			}
			if (!runbool) {
				magn = 2;
				button.image.fillCenter = false;
			}
	}
	
	// Update is called once per frame
	void Update () {
		magn = controller.velocity.magnitude;
		// At a speed of 4, energy falls by 8 per second. At 2.5 it loses 5 and regains 2, a net
		// loss of 3. Below 2.1 it only gains 2 per second.
		if (magn > 2.1) {energy -= 1 * magn * Time.deltaTime*2;}
		if (magn < 3) {energy += 1 * Time.deltaTime*2; }
		if (energy > 0 && runbool == true) { fpe.speed = 4; }
		if (runbool && fpe.speed > 5) {fpe.speed = 5;}
		if (!runbool && fpe.speed > 2) {fpe.speed = 2;}
		if (energy < 10) {runbool = false; dixanie.SetActive(true); runobj.SetActive(false);  button.image.fillCenter = false;}
		if (energy > 20) {runobj.SetActive(true); dixanie.SetActive(false);}
	
		if (energy < 0) {energy = 0;}
		if (energy > 100) { energy = 100;}
		// Empty energy drops the speed back to walking even if runbool is still set this frame.
		if (energy == 0) {fpe.speed = 2;}
	}
}
