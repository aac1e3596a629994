/*
 * Handles the main menu: a new game asks for confirmation in a panel, confirming wipes saved
 * preferences and starts fresh, continue loads the game only when a save exists, and other buttons
 * open the trophy scene or external pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
		public int lastsave;
		public Text cont;
		public GameObject main;
		public GameObject panel;
		public Button contobj;

		public void NewGame ()
		{
				Panel ();
		}
		
		public void Continue ()
		{
				// lastsave is read once in Start; 0 means no save, which also disables the
				// continue button.
				if (lastsave > 0) {
						Application.LoadLevel ("Loading");
				}
		}

		public void YesPanel ()
		{
				// Every saved key is erased, trophy flags included, before the fresh progress is
				// written and flushed.
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("lastsave", 1);
				PlayerPrefs.SetInt ("cutscene", 1);
				QualitySettings.SetQualityLevel(2, true);
				PlayerPrefs.Save ();
				Application.LoadLevel ("Loading");
		}

		public void NoPanel ()
		{
				panel.SetActive (false);
				main.SetActive (true);
		}

		public void Panel ()
		{
				panel.SetActive (true);
				main.SetActive (false);
		}
		public void HallOfFame ()
		{
				PlayerPrefs.SetInt ("loadfame", 1);
				PlayerPrefs.Save ();
				Application.LoadLevel ("Loading_Hall");
		}
		public void URLFacebook ()
		{
				Application.OpenURL ("https://www.facebook.com/examplestudio");
		}
		public void URLTwitter ()
		{
				Application.OpenURL ("https://twitter.com/examplestudio");
		}
		public void URLVk ()
		{
				Application.OpenURL ("http://vk.com/examplestudio");
		}
	
		void Start ()
		{
				lastsave = PlayerPrefs.GetInt ("lastsave");
				panel.SetActive (false);
				if (lastsave == 0) {
						contobj.interactable = false;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
