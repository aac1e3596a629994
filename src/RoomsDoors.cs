/*
 * An empty component with an empty constructor, Start and Update.
 */
using UnityEngine;

public class RoomsDoors : MonoBehaviour {

	public RoomsDoors() {
		
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
