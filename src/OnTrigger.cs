/*
 * Acts once: the first time the Player enters, it swaps bed1 for bed2, activates the enemy,
 * disables door1's Door script, and plays animobj's animation with the dooraway sound from door1's
 * AudioSource. Start hides bed2 and the enemy and caches door1's components, and blocked stops any
 * later entry from repeating this.
 */
using UnityEngine;

public class OnTrigger : MonoBehaviour {
	
	public GameObject enemy;
	public GameObject door1;
	public GameObject animobj;
	private Door doorscript;
	public bool blocked = false;
	private AudioSource aus;
	public AudioClip dooraway;
	public GameObject bed1;
	public GameObject bed2;
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" && !blocked) {
			bed1.SetActive(false);
			bed2.SetActive(true);
			enemy.SetActive(true);
			doorscript.enabled = false;
			animobj.animation.Play();
			aus.PlayOneShot(dooraway);
			blocked = true;
		}
	}
	
	void Start () {
		bed2.SetActive(false);
		enemy.SetActive(false);
		doorscript = door1.GetComponent<Door>();
		aus = door1.GetComponent<AudioSource>();
	}
	
	
	void Update () {
	
	}
}
