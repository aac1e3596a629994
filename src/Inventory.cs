/*
 * Keeps the player's item counters and writes every change into its UI text, and holds seven key
 * flags in a static array shared by all instances and kept across scene loads. On start it resets
 * some of those flags according to the loaded scene's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
		public string levelname;
		public int doornumber;

		public int scorefin;
		public Text score;
		
		public int dynamite = 0;
		public Text dynamitetext;
		public int gazoline = 0;
		public Text gazolinetext;
		public int fingen = 0;
	
		public static bool[] keys = new bool[7];
		public bool dooractivate;
	
		public void PlusGazoline ()
		{
				gazoline++;
				gazolinetext.text = gazoline.ToString();
		}
	
		public void MinusGazoline ()
		{
				// Spending gasoline also raises fingen, so fingen counts units used.
				gazoline--;
				fingen++;
				gazolinetext.text = gazoline.ToString();
		}
	
		public void PlusDynamite ()
		{
				dynamite++;
				dynamitetext.text = dynamite.ToString();
		}
	
		public void MinusDynamite ()
		{
				dynamite--;
				dynamitetext.text = dynamite.ToString();	
		}

		public void PlusScore ()
		{
				scorefin++;
				// The label shows progress against a fixed total of 4, for example 3 / 4.
				score.text = scorefin + " / 4";
		}

		// Use this for initialization
		void Start ()
		{
				levelname = Application.loadedLevelName;
				if (levelname == "LeatherHouse") {
						keys [3] = true;
						keys [0] = false;
				}
				if (levelname == "World") {
						keys [0] = false;
						keys [1] = false;
						keys [2] = false;
						keys [3] = true;
				}
		}
	
}
