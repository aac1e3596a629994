/*
 * Holds the player's health, starting at 100; the component changes nothing itself.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public float health = 100;
	
	void Start () {
	}
	
	void Update () {
	}
}
