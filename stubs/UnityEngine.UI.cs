// Stand-in for Unity's UI package (UnityEngine.UI): only the members that the game's scripts call.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite overrideSprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Image image => GetComponent<Image>();
	}
}
