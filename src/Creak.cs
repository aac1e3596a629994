using UnityEngine;

public class Creak : MonoBehaviour {
	public AudioClip[] sounds;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The integer Range leaves out its upper bound, so the index runs from 0 to Length-1.
            // An empty array gives no valid index.
            audio.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
        }
    }
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
   
}
