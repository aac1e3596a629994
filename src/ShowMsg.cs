using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the message Text. Callers write textmsg.text and set timer to 0; the text is emptied
/// once timer passes showtime.
/// </summary>
public class ShowMsg : MonoBehaviour {
	public static Text textmsg;
	public static float timer;
	public static float showtime = 2;

	void Awake () {
		textmsg = gameObject.GetComponent<Text>();
	}

	void Update () {
		timer += Time.deltaTime;
		if (timer > showtime) {
			textmsg.text = "";
		}
	}
}
