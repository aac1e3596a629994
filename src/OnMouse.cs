/*
 * Forwards a click to the IntObj or Door component on the same object, chosen by tag, but only
 * while playernear is true.
 */
using UnityEngine;

public class OnMouse : MonoBehaviour {

	public bool playernear = false;



	void OnMouseDown () {
		if (playernear) {
			if (this.gameObject.tag == "yashik_door") {
				this.gameObject.GetComponent<IntObj>().ChangeState();
			}
			if (this.gameObject.tag == "door") {
				this.gameObject.GetComponent<Door>().ChangeDoorState();
			}
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
