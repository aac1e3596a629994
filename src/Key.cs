/*
 * A collectible key that, when clicked while the player's Interactive component is looking at it,
 * plays a pickup sound, marks its slot in Inventory.keys and destroys itself.
 */
using UnityEngine;

public class Key : MonoBehaviour
{

    Interactive intscr;
    public GameObject player;

    public int index = -1;
    public AudioClip pickup;
    public AudioSource aus;
    public bool savekey;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        intscr = player.GetComponent<Interactive>();
        aus = player.GetComponent<AudioSource>();

        int saveSlot = PlayerPrefs.GetInt("lastsave");
        // Once the stored last save exceeds 2, only keys with savekey set survive; a missing
        // lastsave reads as 0, keeping the key.
        if (saveSlot > 2 && !savekey)
        {
            Destroy(this.gameObject);
        }
    }

    void OnMouseDown()
    {
        if (intscr.ObjectLook == this.gameObject)
        {
            aus.PlayOneShot(pickup);
            // Index must be assigned a valid slot before pickup.
            Inventory.keys[index] = true;
            Debug.Log(index);
            Destroy(this.gameObject);
        }
    }
}
