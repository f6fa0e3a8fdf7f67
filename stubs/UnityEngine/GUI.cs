// Stand-in for the Unity engine's immediate-mode GUI. Nothing is drawn: each control records what it
// would draw in this frame, and a Button or SelectionGrid answers the host's one click of the frame.
// Skins, styles, layout, keyboard focus and text editing are left out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800, height = 1280;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = new Matrix4x4 { m00 = 1, m11 = 1 };
		public static GUISkin skin;
		public static bool enabled = true;

		/// <summary>
		/// Set by the host: this frame's click in screen pixels from the top left, until a control takes it.
		/// </summary>
		public static Vector2? click;

		/// <summary>
		/// What the controls drew in this frame, in order, a line each.
		/// </summary>
		public static List<string> drawn = new List<string>();

		static Rect? scrollArea;
		static Vector2 scrollOffset;

		static void Record(string kind, Rect position, string content, string style)
		{
			drawn.Add(FormattableString.Invariant($"{kind} {position.x},{position.y},{position.width},{position.height} \"{content?.Replace("\n", "\\n")}\"")
				+ (style == null ? "" : " " + style) + (enabled ? "" : " disabled"));
		}

		static string Name(Texture image)
		{
			return image == null ? "-" : image.name;
		}

		/// <summary>
		/// The click taken back through the matrix and any open scroll view, or null where there is none for the control.
		/// </summary>
		static Vector2? Point()
		{
			if (click == null || !enabled)
				return null;
			var point = new Vector2(click.Value.x / matrix.m00, click.Value.y / matrix.m11);
			if (scrollArea == null)
				return point;
			if (!scrollArea.Value.Contains(point))
				return null;
			return new Vector2(point.x - scrollOffset.x, point.y - scrollOffset.y);
		}

		static bool Take(Rect position)
		{
			var point = Point();
			if (point == null || !position.Contains(point.Value))
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("DrawTexture", position, Name(image), null);
		}

		public static void Box(Rect position, string text, string style)
		{
			Record("Box", position, text, style);
		}

		public static void Label(Rect position, string text, string style)
		{
			Record("Label", position, text, style);
		}

		public static string TextArea(Rect position, string text, string style)
		{
			Record("TextArea", position, text, style);
			return text;
		}

		public static bool Button(Rect position, string text, string style)
		{
			Record("Button", position, text, style);
			return Take(position);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Button(position, image, null);
		}

		public static bool Button(Rect position, Texture image, string style)
		{
			Record("Button", position, Name(image), style);
			return Take(position);
		}

		/// <summary>
		/// Until EndScrollView, controls move by position less scrollPosition and get only clicks inside position.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Record("ScrollView", position, "", null);
			scrollArea = position;
			scrollOffset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			scrollArea = null;
		}

		/// <summary>
		/// xCount columns and as many rows as the images need, of equal cells over position; returns
		/// the index of the cell clicked, else selected.
		/// </summary>
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, string style)
		{
			Record("SelectionGrid", position, string.Join(", ", images.Select(Name)), style);
			int rows = (images.Length + xCount - 1) / xCount;
			var point = Point();
			if (point == null || rows == 0 || !position.Contains(point.Value))
				return selected;
			int cell = (int)((point.Value.y - position.y) * rows / position.height) * xCount + (int)((point.Value.x - position.x) * xCount / position.width);
			if (cell >= images.Length)
				return selected;
			click = null;
			return cell;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		const float lineHeight = 20, characterWidth = 10;

		public GUIStyle(string name)
		{
		}

		/// <summary>
		/// A fixed line height times the line count, each line wrapped by its length at a fixed character width.
		/// </summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int lines = 0;
			foreach (var line in content.text.Split('\n'))
				lines += Math.Max(1, (int)Math.Ceiling(line.Length * characterWidth / width));
			return lines * lineHeight;
		}
	}
}
