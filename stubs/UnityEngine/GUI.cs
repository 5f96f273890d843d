// A stand-in for the Unity engine, written from the calls in src/; not Unity's code.
// GUI labels are recorded, not drawn: the host reads what the last frame drew.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public struct DrawnLabel
		{
			public Rect rect;
			public string text;
			public Color color;
		}

		/// <summary>Host side: the labels drawn in the last frame, in order.</summary>
		public static readonly List<DrawnLabel> Drawn = new List<DrawnLabel>();

		public static int depth;

		public static void Label(Rect position, string text, GUIStyle style) =>
			Drawn.Add(new DrawnLabel { rect = position, text = text, color = style.normal.textColor });

		public static void Label(Rect position, Texture2D image, GUIStyle style) =>
			Drawn.Add(new DrawnLabel { rect = position, color = style.normal.textColor });
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class Font : Object
	{
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }
}
