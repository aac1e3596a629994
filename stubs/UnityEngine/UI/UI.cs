// Stand-in for the Unity engine: the UI components that the game's scripts use.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public bool fillCenter = true;
	}

	// A click is a call of the public method that it is wired to.
	public class Button : MonoBehaviour
	{
		public bool interactable = true;

		public Image image { get { return GetComponent<Image> (); } }
	}
}
