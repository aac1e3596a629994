// Stand-in for the Unity engine: the built-in components. They keep what they are told; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class Camera : Behaviour
	{
		// From the camera through the screen point, with a 60 degree field of view.
		public Ray ScreenPointToRay (Vector3 position)
		{
			float tan = 0.57735f;
			Vector3 direction = new Vector3 ((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray (transform.position, transform.rotation * direction);
		}
	}

	public class Collider : Behaviour
	{
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }

		public void Move (Vector3 motion)
		{
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		public AudioClip lastPlayed;

		public void Play ()
		{
			isPlaying = true;
			lastPlayed = clip;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			lastPlayed = clip;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying;

		public bool Play ()
		{
			isPlaying = true;
			return true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public string lastPlayed;

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public void Play (string stateName)
		{
			lastPlayed = stateName;
		}
	}

	// Walks straight toward its destination at its speed, each frame.
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		internal bool hasPath;
		public float speed = 3.5f;

		public Vector3 destination {
			get { return target; }
			set { target = value; hasPath = true; }
		}

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}
	}
}
