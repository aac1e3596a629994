using UnityEngine;

/// <summary>
/// The screen fader on the manager. In darkens to black and turns to InEnd; Out clears the screen
/// and turns to OutEnd.
/// </summary>
public class ScreenEffect : MonoBehaviour {
	public enum FadeState { In, InEnd, Out, OutEnd }

	public FadeState fadeState = FadeState.OutEnd;
	public Texture fadeTexture;// any blank texture: GUI.color tints it black
	public float fadeSpeed = 1f;
	float alpha;

	void Update () {
		if (fadeState == FadeState.In) {
			alpha = Mathf.Clamp01(alpha + fadeSpeed * Time.deltaTime);
			if (alpha == 1) {
				fadeState = FadeState.InEnd;
			}
		}
		if (fadeState == FadeState.Out) {
			alpha = Mathf.Clamp01(alpha - fadeSpeed * Time.deltaTime);
			if (alpha == 0) {
				fadeState = FadeState.OutEnd;
			}
		}
	}

	void OnGUI () {
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}
}
