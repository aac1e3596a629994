/*
 * Gives the same door behaviour as the Door script, but driven by the NewInteractive look target
 * and with no save check in Start. A click with the key at index toggles open, a click without it
 * shows the locked message, and Update rotates the door toward its open or closed angle.
 */
using UnityEngine;

public class DoorNew : MonoBehaviour {

	public int index;
	public bool open;
	public float doorOpenAngle = 90f;
	public float doorCloseAngle;
	public float smooth = 2f;
	AudioSource aus;
	public bool playernear;
	NewInteractive intscr;
	public GameObject player;
	public AudioClip doorclose;
    public bool first = false;
    public AudioClip firstaud;
    public bool sunduk = false;
    public bool newdoor;
    public string levelname;
    

	// Use this for initialization
	void Start () {
        levelname = Application.loadedLevelName;
		aus = gameObject.GetComponent<AudioSource>();
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<NewInteractive>();

		
	}
	/// <summary>
	/// Inventory.keys is read at index with no bounds check, so index must fit that array.
	/// </summary>
	public void OnMouseDown()
	{

		// Open door
			// The door acts only while the player's look target is this door. With the key, a
			// click toggles it.
			if ((intscr.ObjectLook == gameObject) && Inventory.keys[index] == true)
			{
				ChangeDoorState();

			}
			else
			if (Inventory.keys[index] == false && (intscr.ObjectLook == gameObject))
			{

					aus.PlayOneShot(doorclose);
				ShowMsg.textmsg.text = "The door is locked";
				ShowMsg.timer = 0;
				ShowMsg.showtime = 1;
			}
	}
	public void ChangeDoorState()
	{
		// Toggling means the same call both opens and closes; playernear is cleared on every
		// change.
		open = !open;
		playernear = false;
		// audio, not aus: SaveSystem.Awake calls this before Start has fetched aus.
    	audio.Play();
	}

	// Update is called once per frame
	void Update () {
        if (!newdoor)
        {
            if (open == true)
            {
                // Old-style doors turn about z with x fixed at 0 and y at 180; newdoor ones below
                // turn about y with x fixed at 270.
                Quaternion targetRotation = Quaternion.Euler(0f, 180f, doorOpenAngle);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
            }
            else
            {
                Quaternion targetRotation = Quaternion.Euler(0f, 180f, doorCloseAngle);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
            }
        }
        if (newdoor)
        {
            if (open == true)
            {
                Quaternion targetRotation = Quaternion.Euler(270f, doorOpenAngle, 0f);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
                // Here the blocked tag is applied only to newdoor doors while open, and it is not
                // reset on closing.
                gameObject.tag = "blocked";
            }
            else
            {
                Quaternion targetRotation = Quaternion.Euler(270f, doorCloseAngle, 0f);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
            }
        }
	}
}
