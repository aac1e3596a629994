/*
 * Drives a character slowly forward at 0.2 units per second and, from a Start coroutine that never
 * ends, plays a random footstep clip at half volume every 0.6 seconds while its speed is above
 * 0.1, rechecking each frame while it stands still.
 */
using UnityEngine;
using System.Collections;

public class LeatherFootsteps : MonoBehaviour
{
		public CharacterController controller;
		public AudioClip[] Steps;
		public float magn;
		Transform myTransform;

		void Awake ()
		{
				myTransform = transform;
				controller = GetComponent<CharacterController> ();
		}
		void Update ()
		{	
				magn = controller.velocity.magnitude;
				Vector3 motion = myTransform.forward * 0.2f * Time.deltaTime; 
				controller.Move (motion);
		}
		IEnumerator Start ()
		{
				controller = gameObject.GetComponent<CharacterController> ();
				while (true) {
						if (controller.velocity.magnitude > 0.1f) {

								audio.PlayOneShot (Steps [Random.Range (0, Steps.Length)], 0.5f);
								yield return new WaitForSeconds (0.6f);
						} else
								yield return null;
				}
		}
}
