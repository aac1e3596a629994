// Stand-in for the Unity engine: objects, components and the scene, with only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool gone;

		public virtual string name { get; set; }

		internal virtual bool Gone { get { return gone; } }

		static bool Dead (Object o)
		{
			return (object)o == null || o.Gone;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			if (Dead (a) || Dead (b))
				return Dead (a) && Dead (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		// Gone at the end of the frame, with its children.
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
				Host.destroyed.Add (go);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !gone && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (GameObject go in Host.objects.ToArray ())
				if ((object)go.transform.parent == transform)
					go.SetActiveRecursively (state);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public Collider collider { get { return GetComponent<Collider> (); } }

		// Calls the method of that name on every script of this object.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Host.Call ((MonoBehaviour)c, methodName, value);
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.tag == tag)
					found.Add (go);
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool Gone { get { return gameObject.gone; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public Animation animation { get { return gameObject.animation; } }

		public AudioSource audio { get { return gameObject.audio; } }

		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Host.Call (this, methodName, null));
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Host.StartRoutine (this, routine);
			return new Coroutine ();
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Host.Call (this, methodName, null);
				yield return new WaitForSeconds (repeatRate);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		public Vector3 position {
			get { return (object)parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = (object)parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return (object)parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = (object)parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation (direction);
		}
	}
}
