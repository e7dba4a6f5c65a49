// Stand-in for the Unity engine: the value types, assets and components the game's scripts use.
// Nothing is drawn or heard: a sound played prints a line naming its object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static bool operator == (Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals uses the approximate == in this stub, unlike Unity, where Equals compares the
		/// three components exactly.
		/// </summary>
		public override bool Equals (object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode ()
		{
			return HashCode.Combine (x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
			Engine.Output.Add ("sound " + name);
		}

		/// <summary>
		/// Plays at once and ignores delay in this stub, unlike Unity, which starts the clip after
		/// delay seconds.
		/// </summary>
		public void PlayDelayed (float delay)
		{
			Play ();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitWhile
	{
		internal readonly Func<bool> predicate;

		public WaitWhile (Func<bool> predicate)
		{
			this.predicate = predicate;
		}
	}

	public static class LayerMask
	{
		private static readonly Dictionary<string, int> Layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "UI", 5 }, { "IngoreByCamera", 8 }
		};

		public static int NameToLayer (string layerName)
		{
			int layer;
			return Layers.TryGetValue (layerName, out layer) ? layer : -1;
		}

		public static string LayerToName (int layer)
		{
			return Layers.FirstOrDefault (l => l.Value == layer).Key ?? string.Empty;
		}
	}
}
