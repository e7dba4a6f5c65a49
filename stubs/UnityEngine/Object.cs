// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with only the members the game's scripts call, behaving as they need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static T Instantiate<T> (T original) where T : Object
		{
			Transform source = SourceOf (original).transform;
			return Instantiate (original, source.position, source.rotation);
		}

		/// <summary>
		/// Clones a GameObject, or a component's GameObject and gives back the clone's component of
		/// that type.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Engine.Clone (SourceOf (original), position, rotation);
			if (original is GameObject) {
				return clone as T;
			}
			return (T)(object)clone.components.First (c => c.GetType () == original.GetType ());
		}

		private static GameObject SourceOf (Object original)
		{
			return original as GameObject ?? ((Component)original).gameObject;
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy ((GameObject)obj);
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Component> found = Engine.Scene.Where (g => g.activeInHierarchy)
				.SelectMany (g => g.components).Where (type.IsInstanceOfType).ToList ();
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				result.SetValue (found [i], i);
			}
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		private bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.Scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Finds an object of the active scene by name or by a path of names ("A/B/C"), inactive
		/// ones included.
		/// </summary>
		public static GameObject Find (string path)
		{
			return Engine.Scene.FirstOrDefault (g => g.Path () == path || g.Path ().EndsWith ("/" + path));
		}

		private string Path ()
		{
			Transform parent = transform.parent;
			return parent == null ? name : parent.gameObject.Path () + "/" + name;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Scene.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		/// <summary>
		/// A component's name is its GameObject's.
		/// </summary>
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public void Translate (float x, float y, float z)
		{
			position = new Vector3 (position.x + x, position.y + y, position.z + z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine> ();

		/// <summary>
		/// Runs the coroutine at once up to its first yield; the frame loop resumes it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine started = new Engine.Routine (routine);
			if (started.Step ()) {
				routines.Add (started);
			}
		}
	}
}
