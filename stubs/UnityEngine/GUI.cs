// Stand-in for Unity's immediate-mode GUI (UnityEngine): GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event.
// Nothing is drawn: each OnGUI pass records its controls as text, and a click, typed text or mouse point that
// the host queues acts in the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { UpperCenter, MiddleLeft, MiddleCenter }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7 }

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object {
		public Font font;
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public sealed class GUILayoutOption { }

	public class Event {
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public int clickCount;
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
		public static Event current { get; internal set; } = new Event();
	}

	public static class GUIUtility {
		/// <summary>
		/// Does nothing here, so GUI scaling has no effect, while Unity's ScaleAroundPivot changes
		/// GUI.matrix to scale later controls about the pivot.
		/// </summary>
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
	}

	public static class GUI {
		/// <summary>One recorded control of an OnGUI pass.</summary>
		public class Control {
			public string Kind;
			public string Text;
			public bool Off;
			public string State;
			public Color Color;
			public bool Clickable { get { return Kind != "label" && Kind != "window"; } }
		}

		public delegate void WindowFunction(int id);

		public static bool enabled = true;
		public static Color color = Color.white;
		private static GUISkin defaultSkin = new GUISkin { name = "default" };
		private static GUISkin currentSkin;
		public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }

		private static List<Control> current = new List<Control>();
		/// <summary>The controls of the last finished pass, in order; the index is the host's control number.</summary>
		public static List<Control> LastPass { get; private set; } = new List<Control>();
		private static int pendingIndex = -1;
		private static string pendingText;
		private static Vector2? pendingPoint;
		internal static readonly Stack<Vector2> areas = new Stack<Vector2>();

		/// <summary>Queues a click on control N for the next pass.</summary>
		public static void Click(int index) { pendingIndex = index; pendingText = null; }
		/// <summary>Queues text typed into text field N for the next pass.</summary>
		public static void Type(int index, string text) { pendingIndex = index; pendingText = text; }
		/// <summary>Queues a mouse click at a screen position for the next pass.</summary>
		public static void Point(float x, float y) { pendingPoint = new Vector2(x, y); }

		internal static void Reset() {
			LastPass = new List<Control>();
			current = new List<Control>();
			pendingIndex = -1;
			pendingText = null;
			pendingPoint = null;
			enabled = true;
			currentSkin = null;
			color = Color.white;
		}

		internal static void BeginPass() {
			current = new List<Control>();
			enabled = true;
			color = Color.white;
			currentSkin = null;
			areas.Clear();
			// Each pass sees one event: a MouseDown with clickCount 1 at the queued point, or else
			// Repaint, while Unity calls OnGUI once for each event, including separate Layout and
			// Repaint events.
			Event.current = pendingPoint.HasValue ? new Event { type = EventType.MouseDown, mousePosition = pendingPoint.Value, clickCount = 1 } : new Event();
		}

		internal static void EndPass() {
			LastPass = current;
			pendingIndex = -1;
			pendingText = null;
			pendingPoint = null;
			Event.current = new Event();
		}

		internal static string TextOf(GUIContent content) {
			if (content == null) return "";
			if (!string.IsNullOrEmpty(content.text)) return content.text;
			return content.image == null ? "" : content.image.name;
		}
		internal static string TextOf(Texture image) { return ReferenceEquals(image, null) ? "" : image.name; }

		/// <summary>Records a control; true when the host acted on it in this pass.</summary>
		internal static bool Record(string kind, string text, string state) {
			Control c = new Control { Kind = kind, Text = text, Off = !enabled, State = state, Color = color };
			current.Add(c);
			return current.Count - 1 == pendingIndex && c.Clickable && enabled;
		}
		internal static string TypedText { get { return pendingText; } }

		public static void Label(Rect position, string text) { Record("label", text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, null); }
		public static void Label(Rect position, Texture image) { Record("label", TextOf(image), null); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("label", TextOf(image), null); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("label", TextOf(content), null); }
		public static bool Button(Rect position, string text) { return Record("button", text, null); }
		public static bool Button(Rect position, Texture image) { return Record("button", TextOf(image), null); }
		/// <summary>
		/// Draws nothing and records nothing, unlike Unity, which draws the texture in the
		/// rectangle.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
		public static void BeginGroup(Rect position) { GUILayout.BeginArea(position); }
		public static void EndGroup() { GUILayout.EndArea(); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) {
			Record("window", text, null);
			GUILayout.BeginArea(clientRect);
			func(id);
			GUILayout.EndArea();
			return clientRect;
		}
	}

	public static class GUILayout {
		/// <summary>
		/// The width is ignored and the option carries no value, so layout sizes play no part here,
		/// unlike Unity, where the option fixes the control's width.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text, null); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", text, null); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", GUI.TextOf(image), null); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Record("label", GUI.TextOf(content), null); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", GUI.TextOf(content), null); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Record("button", text, null); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Record("button", text, null); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Record("button", GUI.TextOf(image), null); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.Record("button", GUI.TextOf(image), null); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Record("button", GUI.TextOf(content), null); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Record("button", GUI.TextOf(content), null); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) {
			return GUI.Record("toggle", text, value ? "on" : "off") ? !value : value;
		}

		public static string TextField(string text, params GUILayoutOption[] options) {
			if (GUI.Record("text field", text, null) && GUI.TypedText != null) return GUI.TypedText;
			return text;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) {
			int result = selected;
			for (int i = 0; i < texts.Length; i++) {
				if (GUI.Record("cell", texts[i], i == selected ? "selected" : null)) result = i;
			}
			return result;
		}

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		// Inside an area the mouse position is the area's own, as in Unity's GUI clips.
		public static void BeginArea(Rect screenRect) { GUI.areas.Push(new Vector2(screenRect.x, screenRect.y)); Event.current.mousePosition -= GUI.areas.Peek(); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { BeginArea(screenRect); }
		public static void EndArea() { Event.current.mousePosition += GUI.areas.Pop(); }
		/// <summary>
		/// Returns the position it was given, since nothing scrolls here, while Unity returns the
		/// position the user has scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
