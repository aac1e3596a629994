/*
 * Each frame reads loadfame from PlayerPrefs: 1 loads halloffame, 2 loads MainMenu, and any other
 * value stays put.
 */
using UnityEngine;

public class HallLoading : MonoBehaviour {

	public int hallload;
	
	void Update()
	{
		hallload = PlayerPrefs.GetInt("loadfame");
		
		if(hallload == 1)
		{
			Application.LoadLevel("halloffame");
		}
		
		if(hallload == 2)
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
