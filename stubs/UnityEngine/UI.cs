// A plain stand-in for Unity 4.6's UI (UnityEngine.UI), written for this project: the values that
// the scripts read and set, drawn nowhere.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class ContentSizeFitter : Behaviour
	{
	}
}
