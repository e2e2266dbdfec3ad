/** Stand-in for the Unity engine's immediate GUI: what each OnGUI draws is kept with its screen rectangle for `show`, and a touch clicks the button under it **/
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class GUIStyle { }

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public class Texture2D : Object { }

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color;
		internal static N.Matrix3x2 matrix;
		private static Vector2 group;
		private static readonly Stack<Vector2> groups = new Stack<Vector2>();
		private static readonly GUISkin defaultSkin = new GUISkin();

		/** What the last frame drew, a line each **/
		public static readonly List<string> shown = new List<string>();

		/** Each OnGUI starts from the default skin, colour and matrix **/
		internal static void Reset()
		{
			skin = defaultSkin;
			color = Color.white;
			matrix = N.Matrix3x2.Identity;
			group = new Vector2();
			groups.Clear();
		}

		public static void Box(Rect position, string text) => Draw("box", position, text);

		public static void Label(Rect position, string text) => Draw("label", position, text);

		public static bool Button(Rect position, string text)
		{
			Rect screen = Draw("button", position, text);
			return Engine.touches.Any(touch => screen.Contains(touch.position));
		}

		public static void DrawTexture(Rect position, Texture2D image) { }

		public static void BeginGroup(Rect position)
		{
			groups.Push(group);
			group = new Vector2(group.x + position.x, group.y + position.y);
		}

		public static void EndGroup() => group = groups.Pop();

		private static Rect Draw(string kind, Rect position, string text)
		{
			N.Vector2 a = N.Vector2.Transform(new N.Vector2(group.x + position.x, group.y + position.y), matrix);
			N.Vector2 b = N.Vector2.Transform(new N.Vector2(group.x + position.x + position.width, group.y + position.y + position.height), matrix);
			Rect screen = new Rect(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Abs(a.X - b.X), System.Math.Abs(a.Y - b.Y));
			shown.Add(kind + " " + screen + " " + text + (color.Equals(Color.white) ? "" : " " + color));
			return screen;
		}
	}

	public static class GUIUtility
	{
		/** Turns the GUI that follows by angle degrees, clockwise on the screen, around pivot **/
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			GUI.matrix *= N.Matrix3x2.CreateRotation(angle * (float)System.Math.PI / 180, new N.Vector2(pivot.x, pivot.y));
		}
	}
}
