// Stand-in for the Unity engine: the part of the engine that has no Unity API of its own. It holds
// the active scene's objects and the build settings, loads scenes, sends the scripts their
// messages, runs the frame (Start, Update, coroutines, gravity, the floor's collisions, destroys,
// a pending scene) and keeps the lines logged and sounds played for the next screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The build settings: each scene's name and the builder that makes its objects.
		/// </summary>
		public static readonly List<(string Name, Action Build)> BuildSettings = new List<(string, Action)> ();

		/// <summary>
		/// The lines logged and sounds played since the last screen.
		/// </summary>
		public static readonly List<string> Output = new List<string> ();

		public static bool QuitRequested;

		/// <summary>
		/// The build index of the scene to load at the end of the frame, or -1.
		/// </summary>
		internal static int PendingScene = -1;
		internal static Scene ActiveScene;
		internal static List<GameObject> Scene = new List<GameObject> ();
		private static readonly HashSet<GameObject> doomed = new HashSet<GameObject> ();
		private static readonly HashSet<Rigidbody2D> landed = new HashSet<Rigidbody2D> ();

		public static IEnumerable<GameObject> Objects { get { return Scene; } }

		public static bool SceneLoading { get { return PendingScene >= 0; } }

		/// <summary>
		/// True while a scene waits to load or a script has not had its Start.
		/// </summary>
		public static bool Pending {
			get { return SceneLoading || Scripts ().Any (b => !b.started && b.enabled); }
		}

		/// <summary>
		/// Takes a builder's object out of the scene, to serve as a prefab for Instantiate.
		/// </summary>
		public static GameObject Prefab (GameObject template)
		{
			Scene.Remove (template);
			return template;
		}

		public static void LoadScene (int buildIndex)
		{
			Scene = new List<GameObject> ();
			landed.Clear ();
			ActiveScene = new Scene { name = BuildSettings [buildIndex].Name, buildIndex = buildIndex };
			BuildSettings [buildIndex].Build ();
			foreach (GameObject made in Scene.ToList ()) {
				Awake (made);
			}
		}

		internal static GameObject Clone (GameObject source, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject (source.name) { tag = source.tag, layer = source.layer };
			clone.SetActive (source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component original in source.components.Skip (1)) {
				Component copy = (Component)Activator.CreateInstance (original.GetType ());
				copy.gameObject = clone;
				foreach (FieldInfo field in original.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue (copy, field.GetValue (original));
				}
				clone.components.Add (copy);
			}
			Awake (clone);
			return clone;
		}

		internal static void Destroy (GameObject target)
		{
			doomed.Add (target);
		}

		private static void Awake (GameObject made)
		{
			if (made.activeInHierarchy) {
				foreach (MonoBehaviour script in made.components.OfType<MonoBehaviour> ().Where (b => b.enabled)) {
					Send (script, "Awake");
				}
			}
		}

		private static IEnumerable<MonoBehaviour> Scripts ()
		{
			return Scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Calls the script's message (a private method such as Update or OnMouseDown) by name, if
		/// it has one. An exception is logged as an error and the game goes on.
		/// </summary>
		public static void Send (MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return;
			}
			try {
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		/// <summary>
		/// Sends a message to every script of the object.
		/// </summary>
		public static void Send (GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (script, message, args);
			}
		}

		public static void Collide (GameObject a, GameObject b)
		{
			Send (a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
			Send (b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
		}

		public static void Frame (float step)
		{
			Time.deltaTime = step * Time.timeScale;
			foreach (MonoBehaviour script in Scripts ().Where (b => !b.started)) {
				if (script.enabled && script.gameObject.activeInHierarchy) {
					script.started = true;
					Send (script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts ()) {
				if (script.started && script.enabled && script.gameObject.activeInHierarchy) {
					Send (script, "Update");
				}
			}
			foreach (MonoBehaviour script in Scripts ()) {
				foreach (Routine routine in script.routines.ToList ()) {
					if (routine.Ready () && !routine.Step ()) {
						script.routines.Remove (routine);
					}
				}
			}
			Fall ();
			Scene.RemoveAll (g => Doomed (g));
			doomed.Clear ();
			if (SceneLoading) {
				int buildIndex = PendingScene;
				PendingScene = -1;
				LoadScene (buildIndex);
			}
		}

		private static bool Doomed (GameObject g)
		{
			return doomed.Contains (g) || (g.transform.parent != null && Doomed (g.transform.parent.gameObject));
		}

		private static void Fall ()
		{
			GameObject floor = Scene.FirstOrDefault (g => g.name == "Floor" && g.activeInHierarchy);
			foreach (GameObject body in Scene.Where (g => g.activeInHierarchy).ToList ()) {
				Rigidbody2D rigidbody = body.GetComponent<Rigidbody2D> ();
				if (rigidbody == null || landed.Contains (rigidbody) || doomed.Contains (body)) {
					continue;
				}
				rigidbody.velocity.y += -9.81f * rigidbody.gravityScale * Time.deltaTime;
				Vector3 at = body.transform.position;
				body.transform.position = new Vector3 (at.x + rigidbody.velocity.x * Time.deltaTime, at.y + rigidbody.velocity.y * Time.deltaTime, at.z);
				if (floor != null && body.transform.position.y <= floor.transform.position.y) {
					landed.Add (rigidbody);
					rigidbody.velocity = Vector2.zero;
					body.transform.position = new Vector3 (body.transform.position.x, floor.transform.position.y, at.z);
					Collide (body, floor);
				}
			}
		}

		/// <summary>
		/// A running coroutine and what it waits for.
		/// </summary>
		internal sealed class Routine
		{
			private readonly IEnumerator steps;
			private float secondsLeft;
			private Func<bool> waitWhile;

			internal Routine (IEnumerator steps)
			{
				this.steps = steps;
			}

			/// <summary>
			/// Counts this frame's scaled time; true once what it waits for is over.
			/// </summary>
			internal bool Ready ()
			{
				if (waitWhile != null) {
					return !waitWhile ();
				}
				secondsLeft -= Time.deltaTime;
				return secondsLeft <= 1e-4f;
			}

			/// <summary>
			/// Runs to the next yield; false once the coroutine has ended.
			/// </summary>
			internal bool Step ()
			{
				try {
					if (!steps.MoveNext ()) {
						return false;
					}
				} catch (Exception e) {
					Debug.LogError (e);
					return false;
				}
				WaitForSeconds seconds = steps.Current as WaitForSeconds;
				WaitWhile condition = steps.Current as WaitWhile;
				secondsLeft = seconds == null ? 0 : seconds.seconds;
				waitWhile = condition == null ? null : condition.predicate;
				return true;
			}
		}
	}
}
