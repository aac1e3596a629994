/*
 * While a collider named corn stays inside this object's trigger, its animation is played each
 * physics step, and the animation is stopped when that collider leaves.
 */
using UnityEngine;

public class CornWithEnemy : MonoBehaviour {
 

	// Use this for initialization
	void Start () {}
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "corn")
        {
            Debug.Log("монстр в траве");
            other.animation.Play();
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "corn")
        {
            Debug.Log("монстр вышел из травы");
            other.animation.Stop();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
