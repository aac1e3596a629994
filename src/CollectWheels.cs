/*
 * Handles clicks on a pickup or interactive object and acts according to its name or tag. The mine
 * door spends a dynamite and runs a timed explosion. Dynamite and wheels are added to the
 * Inventory on the manager object and then destroyed. The ladder and cellar entrance save a
 * PlayerPrefs value, start the screen fade and hide the joystick. Every action needs the player's
 * NewInteractive look target to be this object, and Update waits for the fade to end before
 * loading the Loading scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CollectWheels : MonoBehaviour {
    NewInteractive intscr;
    public GameObject player;
	public ScreenEffect screenFader;
	/// <summary>
	/// Set by the ladder and cellar branches; while it is true, Update polls the fader and clears
	/// it once the scene load is requested, so the load happens once.
	/// </summary>
	public bool check = false;
	public GameObject manager;
    public GameObject joystick;
    public Inventory invscript;
    public int wheelscount;
    public Text textcount;
    public int getkey = 0;
    public GameObject demobomb;
    public GameObject realbomb;
    public GameObject exppart;
    public AudioClip expl;
    public AudioClip ticktak;
    public AudioClip pickwheel;
    public AudioClip pickdyn;

	// Use this for initialization
	void Start () {
       
	}
	/// <summary>
	/// Looks up the player, manager and joystick by tag, so objects tagged Player, manager and joy
	/// must exist when this runs, with NewInteractive on the player and ScreenEffect and Inventory
	/// on the manager.
	/// </summary>
	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		intscr = player.GetComponent <NewInteractive>();
		manager = GameObject.FindGameObjectWithTag ("manager");
		screenFader = manager.GetComponent <ScreenEffect> ();
        joystick = GameObject.FindGameObjectWithTag("joy");
        invscript = manager.GetComponent<Inventory>();
     
		
	}
   /// <summary>
   /// Swaps the placeholder bomb for the live one and waits two seconds with the ticking sound. It
   /// then shows the explosion effect, plays this object's animation and disables its collider,
   /// which ends further mouse clicks on it.
   /// </summary>
   IEnumerator Explosive()
    {
        demobomb.SetActive(false);
        realbomb.SetActive(true);
        audio.PlayOneShot(ticktak);
        yield return new WaitForSeconds(2.0f);
        exppart.SetActive(true);
        realbomb.SetActive(false);
        audio.PlayOneShot(expl);
        gameObject.animation.Play();
        gameObject.collider.enabled = false;
        
    }
    void PlusScore()
    {
        invscript.PlusScore();
        Destroy(gameObject);
    }
   public void OnMouseDown()
    {
       
       if (gameObject.name == "MineDoor" && intscr.ObjectLook == gameObject)
       {
           if (invscript.dynamite > 0)
           {
               gameObject.tag = "blocked";
               invscript.MinusDynamite();
               StartCoroutine("Explosive");
              
           }
           else
           {
               ShowMsg.textmsg.text = "locked";
               ShowMsg.timer = 0;
           }
          
       }
       if ((gameObject.tag == "dynamite") && intscr.ObjectLook == gameObject)
       {
           invscript.PlusDynamite();
           // Played on the player's audio source because this object is destroyed right after,
           // which would cut off a clip played on its own source.
           player.audio.PlayOneShot(pickdyn);
           Destroy(gameObject);
       }
        
       
            if ((gameObject.tag == "wheel") && intscr.ObjectLook == gameObject)
            {
                player.audio.PlayOneShot(pickwheel);
                PlusScore();
            }
            if ((gameObject.tag == "lestnitsya") && intscr.ObjectLook == gameObject)
            {
                // Needs exactly four in scorefin; any other count shows the message instead.
                if (invscript.scorefin == 4)
                {
                    PlayerPrefs.SetInt("lastsave", 8);
                    PlayerPrefs.Save();
                    screenFader.fadeState = ScreenEffect.FadeState.In;
                    check = true;
                    // The joystick is hidden while the fade runs and is not re-enabled here.
                    joystick.SetActive(false);
                }
                else
                {
                    ShowMsg.textmsg.text = "Gotta finish it";
                    ShowMsg.timer = 0;
                }
            }
            if ((gameObject.tag == "vxodvpodval") && intscr.ObjectLook == gameObject)
            {
                PlayerPrefs.SetInt("loadlevel", 3);
                PlayerPrefs.Save();
                screenFader.fadeState = ScreenEffect.FadeState.In;
                check = true;
                joystick.SetActive(false);
           
            }
    }

	// Update is called once per frame

	void Update () {
		if (check == true)
		{

			if (screenFader.fadeState == ScreenEffect.FadeState.InEnd)
			{
                // Runs only after the fader reports InEnd, so the preference written in
                // OnMouseDown is already saved when the Loading scene starts.
                Application.LoadLevel("Loading");
				check = false;
			}
		}
        
	}
}
