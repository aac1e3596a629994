/*
 * Picks up a key when it is clicked while the player's NewInteractive reports it as the looked-at
 * object: plays the pickup sound, sets Inventory.keys at index and destroys the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewKey : MonoBehaviour {
	
	NewInteractive intscr;
	public GameObject player;
	public AudioClip pickup;
	public AudioSource aus;
	
	
	public int index = -1;
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		aus = player.GetComponent<AudioSource>();
	}
	
	void OnMouseDown(){
		if(intscr.ObjectLook == gameObject){
			aus.PlayOneShot(pickup);
			Inventory.keys[index] = true;
			Debug.Log(index);
			Destroy(this.gameObject);
		}
	}
}
