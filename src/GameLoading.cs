/*
 * Each frame reads lastsave from PlayerPrefs and loads the scene for values 1 through 8. Any other
 * value, including the default 0 when the key is missing, leaves the current scene running.
 */
using UnityEngine;

public class GameLoading : MonoBehaviour {

	public int loadlevel;

	public int lastsave;

	void Update()
	{
		loadlevel = PlayerPrefs.GetInt("loadlevel");

		lastsave = PlayerPrefs.GetInt("lastsave");

		// Several values share a scene: 2 and 3 load LeatherHouse, and 1, 4, 6 and 8 load World.
		if(lastsave == 1)
		{
			Application.LoadLevel("World");
		}

		if(lastsave == 2)
		{
			Application.LoadLevel("LeatherHouse");
		}
		
		if(lastsave == 3)
		{
			Application.LoadLevel("LeatherHouse");
		}
		
		if(lastsave == 4)
		{
			Application.LoadLevel("World");
		}
		
		if(lastsave == 5)
		{
			Application.LoadLevel("Zavod");
		}
		
		if(lastsave == 6)
		{
			Application.LoadLevel("World");
		}
		
		if(lastsave == 7)
		{
			Application.LoadLevel("Mine");
		}
		
		if(lastsave == 8)
		{
			Application.LoadLevel("World");
		}
	}

}
