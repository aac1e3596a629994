/*
 * Handles clicks for several interactive objects, choosing what to do from the GameObject's name.
 * It acts only when the player's NewInteractive.ObjectLook is this object. Panels r1 to r3 check
 * Inventory.fingen against 3: r2 sets dooractivate, which the button needs to raise door_up, and
 * r3 enables the pig sound after two seconds. A gasoline pickup adds fuel and destroys itself, and
 * the generator uses up one unit of fuel. Messages go through the static ShowMsg text and timer.
 */
using UnityEngine;
using System.Collections;

public class Factory : MonoBehaviour 
{
	

	private NewInteractive intscr;	
	
	public GameObject player;
	
	public ScreenEffect screenFader;
	
	public bool check;
	
	public GameObject manager;

	public GameObject joystick;
	
	public Inventory invscript;


	public AnimationClip noactive;
	public AnimationClip clipactive;
	public AnimationClip brockenclip;

	public GameObject door_up;

	public GameObject knopka;

	public GameObject pig_sound;

	public AudioClip controlp;
	public AudioClip buttonclick;
	public AudioClip doorupclip;
	public AudioClip pickgaz;
	
	void Awake()
	{
		// Lookups go by tag, so a missing Player or manager object makes the GetComponent calls
		// throw.
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();
		manager = GameObject.FindGameObjectWithTag("manager");
		screenFader = manager.GetComponent<ScreenEffect>();
		joystick = GameObject.FindGameObjectWithTag("joy");
		invscript = manager.GetComponent<Inventory>();
	}

	// <summary>
	// Показ сообщения о ошибке активации панели
	// </summary>
	public void ShowDontWork()
	{
		// The message appears only while the door is not yet activated.
		if(!invscript.dooractivate)
		{
			ShowMsg.textmsg.text = "Does not work";
			
			ShowMsg.timer = 0f;
		}
	}

	public void ShowNoEnergy()
	{
		this.audio.PlayOneShot(controlp);
		ShowMsg.textmsg.text = "no voltage";
		
		ShowMsg.timer = 0f;
	}

	// <summary>
	// Возобновление активности панели управления
	// </summary>
	public void BackActive()
	{
		gameObject.tag = "controlpanel";
	}

	IEnumerator Pig()
	{
		yield return new WaitForSeconds(2f);

		pig_sound.SetActive(true);
	}
	
	public void OnMouseDown()
	{
		if(gameObject.name=="r1" && intscr.ObjectLook==gameObject)
		{
			// The tag stays "blocked" until BackActive sets it back to "controlpanel".
			gameObject.tag = "blocked";

			this.audio.PlayOneShot(controlp);
			
			// At fingen 3, r1 plays the broken clip instead of the active one and never sets
			// dooractivate.
			if(invscript.fingen == 3)
			{
				gameObject.animation.clip = brockenclip;
				gameObject.animation.Play();
			}else
			{
				gameObject.animation.clip = noactive;
				gameObject.animation.Play();
			}

		}
		
		if(gameObject.name=="r2" && intscr.ObjectLook==gameObject)
		{
			gameObject.tag = "blocked";

			this.audio.PlayOneShot(controlp);
			
			if(invscript.fingen == 3)
			{
				gameObject.animation.clip = clipactive;
				gameObject.animation.Play();

				invscript.dooractivate = true;

			}else
			{
				gameObject.animation.clip = noactive;
				gameObject.animation.Play();
			}
		}

		if(gameObject.name=="r3" && intscr.ObjectLook==gameObject)
		{
			gameObject.tag = "blocked";
			
			this.audio.PlayOneShot(controlp);
			
			if(invscript.fingen == 3)
			{
				gameObject.animation.clip = clipactive;
				gameObject.animation.Play();

				
				// The coroutine is started by name and enables pig_sound after a two-second wait.
				StartCoroutine("Pig");
				
			}else
			{
				gameObject.animation.clip = noactive;
				gameObject.animation.Play();
			}
		}

		if(gameObject.name == "button" && intscr.ObjectLook == gameObject)
		{
			gameObject.tag = "blocked";

			this.audio.PlayOneShot(buttonclick);

			if(invscript.dooractivate)
			{
				door_up.animation.Play();

				door_up.audio.Play();
				
				animation.Play();

				// OnMouseDown needs a collider, so disabling it stops the button from being
				// clicked again once the door has opened.
				gameObject.collider.enabled = false;

			}else
			{
				animation.Play();
			}
		}

		if(gameObject.name == "gazoline" && intscr.ObjectLook == gameObject)
		{
			invscript.PlusGazoline();

			Destroy(gameObject);

			// The pickup sound plays on the player's AudioSource, since this object is being
			// destroyed.
			player.audio.PlayOneShot(pickgaz);
		}

		if(gameObject.name == "generator" && intscr.ObjectLook == gameObject)
		{
			// With no fuel, the generator keeps its tag and shows "need fuel" instead.
			if(invscript.gazoline > 0)
			{

				gameObject.tag = "blocked";

				invscript.MinusGazoline();

				gameObject.audio.Play();

			}else
			{
				ShowMsg.textmsg.text = "need fuel";

				ShowMsg.timer = 0f;
			}
		}
	}

	void Start () {
	
	}
	
	// <summary>
	// Update is called once per frame.
	// </summary>
	void Update () 
	{
	}
	
}
