/*
 * Opens or closes a door on click when the player holds the key at index, and rotates it each
 * frame toward the open or closed angle. Start also toggles the door once when the saved lastsave
 * value is above 2 and savedoor is false. Old-style doors turn about the z axis and newdoor ones
 * about the y axis.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public int index;
	public bool open;
	public float doorOpenAngle = 90f;
	public float doorCloseAngle;
	public float smooth = 2f;
	AudioSource aus;
	public bool playernear;
	Interactive intscr;
	public GameObject player;
	public AudioClip doorclose;
    public bool first = false;
    public AudioClip firstaud;
    public bool sunduk = false;
    public bool newdoor;
    public string levelname;
    public bool savedoor;
    
	// Use this for initialization
	void Start () {
        levelname = Application.loadedLevelName;
        
		// aus must be set before the save check below, because ChangeDoorState plays through it.
		aus = gameObject.GetComponent<AudioSource>();
		player = GameObject.FindGameObjectWithTag("Player");
		intscr = player.GetComponent<Interactive>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no save the door keeps its
        // inspector state.
        int save = PlayerPrefs.GetInt("lastsave");
        if (save > 2)
        {
            if (!savedoor)
            {
                ChangeDoorState();
            }
           
        }
		
	}
	public void OnMouseDown()
	{

        // Open door
            // Having the key toggles the door, so a second click closes an open door.
            if ((intscr.ObjectLook == gameObject) && Inventory.keys[index] == true)
            {
                ChangeDoorState();
          
            }
			else
			if (Inventory.keys[index] == false && (intscr.ObjectLook == gameObject))
			{

					// Without the key, a click only plays the locked sound and resets the message
					// timer so the text is shown again.
					aus.PlayOneShot(doorclose);
				ShowMsg.textmsg.text = "The door is locked";
				ShowMsg.timer = 0;
				ShowMsg.showtime = 1;
			}
	}
	public void ChangeDoorState()
	{
		open = !open;
		playernear = false;
    	aus.Play();
	}

	// Update is called once per frame
	void Update () {
        if (!newdoor)
        {

            if (open == true)
            {
                Quaternion targetRotation = Quaternion.Euler(0f, 180f, doorOpenAngle);
                // Slerp with t = smooth * deltaTime eases toward the target; with smooth 2 at 60
                // fps, each frame covers about 3% of the remaining angle.
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
                // Set on each frame while the door is open, and never restored when it closes.
                gameObject.tag = "blocked";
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
            }
            else
            {
                Quaternion targetRotation = Quaternion.Euler(270f, doorCloseAngle, 0f);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, smooth * Time.deltaTime);
            }
        }
	}
}
