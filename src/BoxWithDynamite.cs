/*
 * Clicking this object plays its animation once, provided it is tagged bwd and is the object the
 * player's NewInteractive reports as looked at.
 */
using UnityEngine;

public class BoxWithDynamite : MonoBehaviour {
	NewInteractive intscr;
	public GameObject player;
	public GameObject manager;
	public void OnMouseDown(){//костыли
		if(this.gameObject.tag == "bwd" && intscr.ObjectLook == this.gameObject){
			animation.Play();
			// Retagging and moving to layer 2, Unity's Ignore Raycast layer, stop later clicks
			// from passing the tag check.
			this.gameObject.tag = "blocked";
			this.gameObject.layer = 2;
		}
	}

	void Awake(){//можно перенести в старт
		
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		manager = GameObject.FindGameObjectWithTag("manager");
	}

	void Start () {
	 
	}
	

	void Update () {
	
	}
}
