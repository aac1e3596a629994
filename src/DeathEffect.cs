/*
 * Plays the death sequence. DeathStart disables first-person control, swaps to a second camera
 * placed at the old camera's pose and hides the joystick. Update then eases that camera toward
 * target while keeping the fader fading in, and loads GameOver once the fade reaches its end.
 */
using UnityEngine;

public class DeathEffect : MonoBehaviour {
    public GameObject camera;
    public Transform target;
    public bool ymer = false;
    public GameObject newcamera;
	public GameObject Manager;
    public GameObject joystick;
	public ScreenEffect screenFader;
	public bool check = false;
    public AudioClip deathsound;
    public FirstPersonExample fpe;
	// Use this for initialization
	void Start () {
		Manager = GameObject.FindGameObjectWithTag("manager");
		screenFader = Manager.GetComponent<ScreenEffect>();
        // camera, newcamera, target and joystick are not looked up here and must be set in the
        // inspector.
        fpe = gameObject.GetComponent<FirstPersonExample>();
		
	}
   public void DeathStart()
    {
        fpe.enabled = false;
        audio.PlayOneShot(deathsound);
        camera.SetActive(false);
        newcamera.SetActive(true);
        newcamera.transform.position = camera.transform.position;
        newcamera.transform.rotation = camera.transform.rotation;
        joystick.SetActive(false);
        ymer = true;
        check = true;
    }
	// Update is called once per frame
    void Update()
    {
        if (ymer == true)
        {
			if (check == true)
			{
				if (screenFader.fadeState == ScreenEffect.FadeState.InEnd)
				{
                    Application.LoadLevel("GameOver");
					check = false;
				}
			}
            // With t = 2 * deltaTime at 60 fps, each frame covers about 3% of the remaining
            // distance, so the camera slows as it nears target.
            newcamera.transform.position = Vector3.Lerp(newcamera.transform.position, target.transform.position, 2 * Time.deltaTime);
            newcamera.transform.rotation = Quaternion.Lerp(newcamera.transform.rotation, target.rotation, 2 * Time.deltaTime);
			screenFader.fadeState = ScreenEffect.FadeState.In;

        }
    }
}
