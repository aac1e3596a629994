// Stand-in for the touch-joystick asset's first-person controller, a paid asset that no registry serves.
using UnityEngine;

public class FirstPersonExample : MonoBehaviour {
	public float speed;
	public float vertical;// the stick's forward axis, -1 to 1

	void Update () {
		CharacterController controller = GetComponent<CharacterController>();
		if (controller != null) {
			controller.Move(transform.forward * vertical * speed * Time.deltaTime);
		}
	}
}
