// Plain stand-in for Unity's immediate GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Font), written for this project.
// Nothing is drawn: every call is kept in GUI.DrawList for the frame, and GUI.Button answers the stand-in's mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum EventType { Repaint = 7, Layout = 8 }

	// the GUI event being handled: OnGUI runs once a frame here, as the repaint; outside OnGUI there is none
	public class Event
	{
		public EventType type;
		public static Event current;
	}

	public class Font : Object
	{
		public Font () { }
		public Font (string name) { this.name = name; }
	}

	public static class GUI
	{
		public class DrawCall
		{
			public string Kind;
			public Rect Rect;
			public string Text;
			public Texture Texture;
			public Color Color;
			public int Depth;
			public GUIStyle Style;
			public override string ToString () { return Kind + " " + Rect + " " + (Text ?? (Texture != null ? Texture.name : "")); }
		}
		public static List<DrawCall> DrawList = new List<DrawCall> ();

		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		/// <summary>
		/// Unity draws lower depth on top across scripts; here depth is only copied into each
		/// DrawCall.
		/// </summary>
		public static int depth;
		public static bool enabled = true;
		public static bool changed;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static GUISkin m_Skin;
		internal static readonly GUISkin DefaultSkin = new GUISkin { name = "GameSkin" };
		public static GUISkin skin { get { return m_Skin ?? DefaultSkin; } set { m_Skin = value; } }

		// stand-in only: called by EngineLoop before the OnGUI calls of a frame
		public static void BeginFrame ()
		{
			DrawList.Clear ();
			color = backgroundColor = contentColor = Color.white;
			matrix = Matrix4x4.identity;
			enabled = true;
			changed = false;
			GUILayout.Reset ();
		}

		internal static DrawCall Add (string kind, Rect r, string text, Texture tex, GUIStyle style)
		{
			if (Event.current == null) throw new System.ArgumentException ("You can only call GUI functions from inside OnGUI.");
			DrawCall d = new DrawCall { Kind = kind, Rect = r, Text = text, Texture = tex, Color = color, Depth = depth, Style = style };
			DrawList.Add (d);
			return d;
		}
		static DrawCall Add (string kind, Rect r, GUIContent c, GUIStyle style) { return Add (kind, r, c.text, c.image, style); }

		// the mouse in GUI space (y down), through the inverse of GUI.matrix
		internal static bool Clicked (Rect r)
		{
			if (!enabled || !Input.GetMouseButtonDown (0)) return false;
			Vector3 m = Input.mousePosition;
			Vector3 p = new Vector3 (m.x, Screen.height - m.y, 0);
			if (matrix != Matrix4x4.identity) p = matrix.inverse.MultiplyPoint3x4 (p);
			return r.Contains (p);
		}

		public static void Label (Rect r, string text) { Add ("Label", r, text, null, skin.label); }
		public static void Label (Rect r, string text, GUIStyle style) { Add ("Label", r, text, null, style); }
		public static void Label (Rect r, Texture image) { Add ("Label", r, null, image, skin.label); }
		public static void Label (Rect r, Texture image, GUIStyle style) { Add ("Label", r, null, image, style); }
		public static void Label (Rect r, GUIContent content) { Add ("Label", r, content, skin.label); }
		public static void Label (Rect r, GUIContent content, GUIStyle style) { Add ("Label", r, content, style); }

		public static void Box (Rect r, string text) { Add ("Box", r, text, null, skin.box); }
		public static void Box (Rect r, string text, GUIStyle style) { Add ("Box", r, text, null, style); }
		public static void Box (Rect r, Texture image) { Add ("Box", r, null, image, skin.box); }
		public static void Box (Rect r, Texture image, GUIStyle style) { Add ("Box", r, null, image, style); }
		public static void Box (Rect r, GUIContent content) { Add ("Box", r, content, skin.box); }
		public static void Box (Rect r, GUIContent content, GUIStyle style) { Add ("Box", r, content, style); }

		public static bool Button (Rect r, string text) { return Button (r, new GUIContent (text), skin.button); }
		public static bool Button (Rect r, string text, GUIStyle style) { return Button (r, new GUIContent (text), style); }
		public static bool Button (Rect r, Texture image) { return Button (r, new GUIContent (image), skin.button); }
		public static bool Button (Rect r, Texture image, GUIStyle style) { return Button (r, new GUIContent (image), style); }
		public static bool Button (Rect r, GUIContent content) { return Button (r, content, skin.button); }
		/// <summary>
		/// Unity's GUI.Button reports a click when the mouse button is released over it; here it is
		/// true on the frame the left button goes down inside the rectangle.
		/// </summary>
		public static bool Button (Rect r, GUIContent content, GUIStyle style)
		{
			Add ("Button", r, content, style);
			bool c = Clicked (r);
			if (c) changed = true;
			return c;
		}

		public static void DrawTexture (Rect r, Texture image) { Add ("DrawTexture", r, null, image, null); }
		/// <summary>
		/// Unity fits or crops by scaleMode and uses alphaBlend and texCoords; these overloads
		/// ignore those arguments and record only rect and texture.
		/// </summary>
		public static void DrawTexture (Rect r, Texture image, ScaleMode scaleMode) { Add ("DrawTexture", r, null, image, null); }
		public static void DrawTexture (Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) { Add ("DrawTexture", r, null, image, null); }
		public static void DrawTexture (Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Add ("DrawTexture", r, null, image, null); }
		public static void DrawTextureWithTexCoords (Rect r, Texture image, Rect texCoords) { Add ("DrawTexture", r, null, image, null); }

		public static string TextField (Rect r, string text) { return TextField (r, text, -1, skin.textField); }
		public static string TextField (Rect r, string text, int maxLength) { return TextField (r, text, maxLength, skin.textField); }
		public static string TextField (Rect r, string text, GUIStyle style) { return TextField (r, text, -1, style); }
		/// <summary>
		/// Unity returns the edited text cut to maxLength; this stub reads no keys and ignores
		/// maxLength, so it always returns text unchanged.
		/// </summary>
		public static string TextField (Rect r, string text, int maxLength, GUIStyle style)
		{
			Add ("TextField", r, text, null, style);
			return text;
		}
		public static bool Toggle (Rect r, bool value, string text) { return Toggle (r, value, text, skin.toggle); }
		public static bool Toggle (Rect r, bool value, string text, GUIStyle style)
		{
			Add ("Toggle", r, text, null, style);
			if (Clicked (r)) { changed = true; return !value; }
			return value;
		}
	}

	public sealed class GUILayoutOption
	{
		internal float width = -1, height = -1;
	}

	// a plain vertical flow: each element takes one line of the area
	public static class GUILayout
	{
		static Rect area;
		static float cursor;
		internal static void Reset () { area = new Rect (0, 0, Screen.width, Screen.height); cursor = 0; }
		public static GUILayoutOption Width (float w) { return new GUILayoutOption { width = w }; }
		public static GUILayoutOption Height (float h) { return new GUILayoutOption { height = h }; }
		/// <summary>
		/// Unity sizes layout elements from style and content; here each is 20 high unless a Height
		/// option says otherwise, as wide as the area unless Width does, and the next starts 2
		/// below, so two buttons in a fresh area sit at y 0 and y 22.
		/// </summary>
		static Rect Next (GUILayoutOption[] options)
		{
			float w = area.width, h = 20f;
			if (options != null)
				foreach (GUILayoutOption o in options) { if (o.width >= 0) w = o.width; if (o.height >= 0) h = o.height; }
			Rect r = new Rect (area.x, area.y + cursor, w, h);
			cursor += h + 2f;
			return r;
		}
		public static void BeginArea (Rect r) { area = r; cursor = 0; }
		/// <summary>
		/// Unity restores the enclosing area when areas are nested; this stub always falls back to
		/// the whole screen.
		/// </summary>
		public static void EndArea () { Reset (); }
		/// <summary>
		/// Groups and FlexibleSpace have empty bodies here, so elements inside a horizontal group
		/// still stack downward, unlike Unity's rows.
		/// </summary>
		public static void BeginHorizontal (params GUILayoutOption[] options) { }
		public static void EndHorizontal () { }
		public static void BeginVertical (params GUILayoutOption[] options) { }
		public static void EndVertical () { }
		public static void Space (float pixels) { cursor += pixels; }
		public static void FlexibleSpace () { }
		public static void Label (string text, params GUILayoutOption[] options) { GUI.Label (Next (options), text); }
		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label (Next (options), text, style); }
		public static void Label (Texture image, params GUILayoutOption[] options) { GUI.Label (Next (options), image); }
		public static void Box (string text, params GUILayoutOption[] options) { GUI.Box (Next (options), text); }
		public static bool Button (string text, params GUILayoutOption[] options) { return GUI.Button (Next (options), text); }
		public static bool Button (string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button (Next (options), text, style); }
		public static bool Button (Texture image, params GUILayoutOption[] options) { return GUI.Button (Next (options), image); }
		public static string TextField (string text, params GUILayoutOption[] options) { return GUI.TextField (Next (options), text); }
		public static bool Toggle (bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle (Next (options), value, text); }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
		public GUIStyleState () { }
		internal GUIStyleState (GUIStyleState o) { background = o.background; textColor = o.textColor; }
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState (), focused = new GUIStyleState ();
		public GUIStyleState onNormal = new GUIStyleState (), onHover = new GUIStyleState (), onActive = new GUIStyleState (), onFocused = new GUIStyleState ();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public Vector2 contentOffset;

		public GUIStyle () { }
		public GUIStyle (GUIStyle other)
		{
			if (other == null) return;
			name = other.name;
			normal = new GUIStyleState (other.normal); hover = new GUIStyleState (other.hover);
			active = new GUIStyleState (other.active); focused = new GUIStyleState (other.focused);
			onNormal = new GUIStyleState (other.onNormal); onHover = new GUIStyleState (other.onHover);
			onActive = new GUIStyleState (other.onActive); onFocused = new GUIStyleState (other.onFocused);
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; contentOffset = other.contentOffset;
		}
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
		public static implicit operator GUIStyle (string str) { return GUI.skin.GetStyle (str); }
		/// <summary>
		/// Unity takes line height from the font; this stub uses 1.2 times fontSize, or 14.4 when
		/// fontSize is 0.
		/// </summary>
		public float lineHeight { get { return (fontSize > 0 ? fontSize : 12) * 1.2f; } }
		// rough size: half the font size per character
		public Vector2 CalcSize (GUIContent content)
		{
			float fs = fontSize > 0 ? fontSize : 12;
			string t = content != null && content.text != null ? content.text : "";
			return new Vector2 (fixedWidth > 0 ? fixedWidth : t.Length * fs * 0.5f, fixedHeight > 0 ? fixedHeight : lineHeight);
		}
		public override string ToString () { return name; }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, toggle = new GUIStyle { name = "toggle" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle (string styleName)
		{
			foreach (GUIStyle s in new[] { box, label, button, textField, textArea, toggle, window })
				if (s != null && string.Equals (s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			if (customStyles != null)
				foreach (GUIStyle s in customStyles)
					if (s != null && string.Equals (s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
		readonly Dictionary<string, GUIStyle> missing = new Dictionary<string, GUIStyle> ();
		// a missing style is a blank one named as asked (Unity warns and gives GUIStyle.none); warned once
		public GUIStyle GetStyle (string styleName)
		{
			GUIStyle s = FindStyle (styleName);
			if (s != null) return s;
			if (!missing.TryGetValue (styleName, out s)) {
				Debug.LogWarning ("Unable to find style '" + styleName + "' in skin '" + name + "'");
				missing[styleName] = s = new GUIStyle { name = styleName };
			}
			return s;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent () { }
		public GUIContent (string text) { this.text = text; }
		public GUIContent (Texture image) { this.image = image; }
		public GUIContent (string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent (string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent (GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
		public static GUIContent none { get { return new GUIContent (""); } }
	}
}
