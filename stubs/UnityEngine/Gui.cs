// Stand-in for the Unity engine's immediate-mode GUI (not the real engine): nothing is drawn; captions and texts go to
// Host.GuiTexts, and a button returns true on the pass in which the runner pressed its caption (Host.PressGui).
namespace UnityEngine
{
	[System.Serializable]
	public class GUIStyle { }

	public static class GUI
	{
		public static bool Button(Rect position, string text) { Host.GuiTexts.Add(text); return Host.TakeGuiPress(text); }
		public static void Label(Rect position, string text) { Host.GuiTexts.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text) { Host.GuiTexts.Add(text); }
		public static string TextField(Rect position, string text) { Host.GuiTexts.Add(text); return text; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
