// Stand-in for the Unity engine's UnityEngine.UI: the fields the game's scripts set on texts,
// images, buttons and sliders. Nothing is drawn; the example prints them.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Font font;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Image image;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
