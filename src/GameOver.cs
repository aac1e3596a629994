/*
 * Waits two seconds after the scene starts, then loads MainMenu through a coroutine started by
 * name.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	void Start () {
		StartCoroutine("StartMain");
	}

	void Update () {
	
	}

	IEnumerator StartMain()
	{
		yield return new WaitForSeconds(2f);

		Application.LoadLevel("MainMenu");
	}
}
