/*
 * Shows the trophy scene: on start it reads five saved trophy flags and reveals each trophy object
 * with its caption only when that flag equals 1, and the back button records the return trip
 * before loading the shared loading scene.
 */
using UnityEngine;

public class HallOfFame : MonoBehaviour {
	public GameObject cap;
	public GameObject cap_text;
	public GameObject cigar;
	public GameObject cigar_text;
	public GameObject hammer;
	public GameObject hammer_text;
	public GameObject mask;
	public GameObject mask_text;
	public GameObject suitcase;
	public GameObject suitcase_text;
	
	/// <summary>
	/// The main menu writes 1 to the same key before loading this same scene, so the value 2 marks
	/// the trip back.
	/// </summary>
	public void BackToMenu () {
		PlayerPrefs.SetInt("loadfame", 2);
		Application.LoadLevel ("Loading_Hall");
	}
	
	void Start () {
		int cap_tr = PlayerPrefs.GetInt("trop_cap");
		int cigar_tr = PlayerPrefs.GetInt("trop_cigar");
		int hammer_tr = PlayerPrefs.GetInt("trop_hammer");
		int mask_tr = PlayerPrefs.GetInt("trop_jasonmask");
		int suitcase_tr = PlayerPrefs.GetInt("trop_corncase");
		if (cap_tr == 1) {
			cap.SetActive(true);
			cap_text.SetActive(true);
		}
		if (cigar_tr == 1) {
			cigar.SetActive(true);
			cigar_text.SetActive(true);
		}
		if (hammer_tr == 1) {
			hammer.SetActive(true);
			hammer_text.SetActive(true);
		}
		if (mask_tr == 1) {
			mask.SetActive(true);
			mask_text.SetActive(true);
		}
		if (suitcase_tr == 1) {
			suitcase.SetActive(true);
			suitcase_text.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
