/*
 * On the first player entry into the crazyscream trigger, tilts the rot object and plays its
 * audio, then tilts it back after two seconds of accumulated frame time.
 */
using UnityEngine;

public class CrazyMan : MonoBehaviour {
	public GameObject rot;
    public bool scream = false;
    float timer;
    public bool starttimer = false;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && gameObject.name == "crazyscream")
		{

			scream = true;
			if (scream == true)
			{
                starttimer = true;
				rot.transform.localRotation = Quaternion.Euler (32f, 181.04f, 181.6067f);
				rot.audio.Play();
				scream = false;
				// Renaming the object makes the name check fail on later entries, so the scream
				// fires only once.
				gameObject.name = "blocked";
			}
		}
    }
	// Use this for initialization
	void Start () {
       
	}

    // Update is called once per frame
    void Update()
    {

        if (starttimer == true)
        {
            timer += Time.deltaTime;

            if (timer > 2.0f)
            {
                rot.transform.localRotation = Quaternion.Euler(42f, 181.04f, 181.6067f);
                starttimer = false;
            }
        }
    }
}
