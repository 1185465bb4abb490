// Stand-in for the Unity engine (UnityEngine): the pointer (Input, touches, iPhoneInput), picking of
// colliders under it (OnMouseDown/Up/Exit), and the immediate-mode GUI, which records every control
// drawn in a frame (kind, text or texture name, rectangle in top-left screen coordinates).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public struct iPhoneTouch
	{
		public iPhoneTouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		static Vector2 pos, delta, pressPos;
		static bool held, down, up;
		static string typed = string.Empty;
		static Collider pressed, over;

		// Driven by the host, in screen coordinates (bottom-left origin).
		public static void Press(Vector2 p) { pos = pressPos = p; held = down = true; }
		public static void Move(Vector2 p) { delta = p - pos; pos = p; }
		public static void Release() { held = false; up = true; }
		public static void Type(string text) { typed += text; }

		public static Vector3 mousePosition { get { return pos; } }
		/// <summary>
		/// The button number is ignored: every button reads as the one pointer, where Unity tells
		/// the mouse buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		/// <summary>
		/// The pointer counts as one touch while held and on its release frame; in Unity a mouse
		/// adds no touches.
		/// </summary>
		public static int touchCount { get { return held || up ? 1 : 0; } }

		internal static TouchPhase Phase { get { return down ? TouchPhase.Began : up ? TouchPhase.Ended : delta.magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { new Touch { phase = Phase, position = pos, deltaPosition = delta } }; } }

		internal static Vector2 Gui(Vector2 p) { return new Vector2(p.x, Screen.height - p.y); }
		internal static Vector2 GuiPos { get { return Gui(pos); } }
		internal static Vector2 GuiPress { get { return Gui(pressPos); } }
		internal static Vector2 GuiDelta { get { return new Vector2(delta.x, -delta.y); } }
		internal static bool Down { get { return down; } }
		internal static bool Up { get { return up; } }
		internal static bool Held { get { return held; } }

		internal static string TakeTyped() { string t = typed; typed = string.Empty; return t; }

		internal static void Reset() { held = down = up = false; typed = string.Empty; pressed = over = null; delta = Vector2.zero; }

		internal static void EndFrame() { down = up = false; delta = Vector2.zero; }

		// The collider under the pointer: the nearest hit of a ray from the main camera through it.
		internal static Collider Under()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			return cam != null && Physics.Cast(cam.ScreenPointToRay(pos), out hit, float.MaxValue, false) ? hit.collider : null;
		}

		internal static void Pick()
		{
			if (!down && !up && !held) return;
			Collider now = up ? null : Under();
			// Only OnMouseDown, OnMouseUp and OnMouseExit are sent, and only while the pointer is
			// pressed or just released; Unity also sends OnMouseEnter, OnMouseOver and
			// OnMouseDrag.
			if (over && over != now) Engine.SendAll(over.gameObject, "OnMouseExit");
			over = now;
			if (down && now) { pressed = now; Engine.SendAll(now.gameObject, "OnMouseDown"); }
			if (up && pressed) Engine.SendAll(pressed.gameObject, "OnMouseUp");
			if (up) pressed = null;
		}
	}

	public static class iPhoneInput
	{
		public static int touchCount { get { return Input.touchCount; } }
		public static iPhoneTouch[] touches
		{
			get { return Input.touches.Select(t => new iPhoneTouch { phase = (iPhoneTouchPhase)(int)t.phase, position = t.position, deltaPosition = t.deltaPosition }).ToArray(); }
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public RectOffset overflow = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 contentOffset;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			alignment = other.alignment;
			contentOffset = other.contentOffset;
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
		}
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		internal string Name { get { return !string.IsNullOrEmpty(text) ? text : image != null ? image.name : string.Empty; } }
	}

	public class Event
	{
		public EventType type;
		public Vector2 mousePosition, delta;
		public bool isMouse { get { return type != EventType.Repaint; } }
		public static Event current { get; internal set; }
	}

	// One control drawn in a frame, as the host prints it.
	public class Drawn
	{
		public string kind, text;
		public Rect rect;
		public override string ToString() { return kind + " \"" + (text.Length > 60 ? text.Substring(0, 57) + "..." : text) + "\" " + rect; }
	}

	public static class GUI
	{
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static List<Drawn> lastFrame = new List<Drawn>();
		static List<Drawn> frame = new List<Drawn>();
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static string nextName = string.Empty, focused = string.Empty;
		static bool focusTaken, clickUsed;

		internal static void Reset() { frame.Clear(); lastFrame.Clear(); focused = nextName = string.Empty; offsets.Clear(); }

		internal static void BeginFrame()
		{
			frame = new List<Drawn>();
			clickUsed = false;
			offsets.Clear();
			GUILayout.Reset();
			// OnGUI runs once a frame with this single event, the input's or Repaint; Unity calls
			// OnGUI for a layout and a repaint event as well as for each input event.
			EventType type = Input.Down ? EventType.MouseDown : Input.Up ? EventType.MouseUp : Input.Held && Input.GuiDelta.magnitude > 0 ? EventType.MouseDrag : EventType.Repaint;
			Event.current = new Event { type = type, mousePosition = Input.GuiPos, delta = Input.GuiDelta };
		}

		internal static void EndFrame()
		{
			if (Input.Up && !focusTaken) focused = string.Empty;
			focusTaken = false;
			lastFrame = frame;
		}

		static Vector2 Offset { get { return offsets.Count == 0 ? Vector2.zero : offsets.Peek(); } }

		internal static Rect Record(string kind, string text, Rect r)
		{
			r = new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height);
			frame.Add(new Drawn { kind = kind, text = text ?? string.Empty, rect = r });
			return r;
		}

		// A click goes to the first control that takes it in the frame.
		static bool Clicked(Rect r)
		{
			if (clickUsed || !Input.Up || !r.Contains(Input.GuiPress) || !r.Contains(Input.GuiPos)) return false;
			return clickUsed = true;
		}

		/// <summary>
		/// Style arguments are ignored throughout this stub; Unity draws with them.
		/// </summary>
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Clicked(Record("Button", content.Name, r)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text), style); }
		public static bool Button(Rect r, string text) { return Button(r, new GUIContent(text), null); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, new GUIContent(image), style); }

		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", text, r); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("Label", content.Name, r); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", text, r); }

		public static void DrawTexture(Rect r, Texture image) { Record("Texture", image == null ? null : image.name, r); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }

		public static void SetNextControlName(string name) { nextName = name; }
		public static string GetNameOfFocusedControl() { return focused; }

		// Takes typed text while it has focus; a tap on it gives it focus.
		public static string TextField(Rect r, string text, GUIStyle style)
		{
			string name = nextName;
			nextName = string.Empty;
			// Typed text reaches only a field named with SetNextControlName and focused by a tap
			// released on it; Unity focuses any text field on mouse down.
			if (Clicked(new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height))) { focused = name; focusTaken = true; }
			if (focused == name && name != string.Empty) text += Input.TakeTyped();
			Record("TextField", text, r);
			return text;
		}

		public static float HorizontalSlider(Rect r, float value, float min, float max, GUIStyle slider, GUIStyle thumb)
		{
			r = Record("Slider", value.ToString("0.#"), r);
			if ((Input.Held || Input.Up) && r.Contains(Input.GuiPress))
				value = Mathf.Clamp(min + (Input.GuiPos.x - r.x) / r.width * (max - min), min, max);
			return value;
		}

		public static Vector2 BeginScrollView(Rect view, Vector2 position, Rect content)
		{
			position.x = Mathf.Clamp(position.x, 0, Mathf.Max(0, content.width - view.width));
			position.y = Mathf.Clamp(position.y, 0, Mathf.Max(0, content.height - view.height));
			offsets.Push(new Vector2(Offset.x + view.x - position.x, Offset.y + view.y - position.y));
			return position;
		}

		public static void EndScrollView() { offsets.Pop(); }

		internal static void PushOffset(Vector2 o) { offsets.Push(o); }
	}

	public class GUILayoutOption
	{
		internal string kind;
		internal float value;
	}

	// Lays its controls out top-down (or left to right inside a horizontal group).
	public static class GUILayout
	{
		class Group { public bool horizontal; public float x, y, w, h; public bool scroll; }
		static Stack<Group> groups = new Stack<Group>();

		internal static void Reset() { groups.Clear(); groups.Push(new Group()); }

		public static GUILayoutOption Width(float v) { return new GUILayoutOption { kind = "w", value = v }; }
		public static GUILayoutOption Height(float v) { return new GUILayoutOption { kind = "h", value = v }; }
		/// <summary>
		/// MaxWidth and MaxHeight act as fixed sizes here; in Unity they only cap a size chosen
		/// from the content.
		/// </summary>
		public static GUILayoutOption MaxWidth(float v) { return Width(v); }
		public static GUILayoutOption MaxHeight(float v) { return Height(v); }

		static float Option(GUILayoutOption[] options, string kind, float otherwise)
		{
			var o = options.FirstOrDefault(x => x.kind == kind);
			return o != null ? o.value : otherwise;
		}

		static Rect Place(float w, float h)
		{
			Group g = groups.Peek();
			Rect r = g.horizontal ? new Rect(g.x + g.w, g.y, w, h) : new Rect(g.x, g.y + g.h, w, h);
			if (g.horizontal) { g.w += w; g.h = Mathf.Max(g.h, h); }
			else { g.h += h; g.w = Mathf.Max(g.w, w); }
			return r;
		}

		static void Begin(bool horizontal)
		{
			Group g = groups.Peek();
			groups.Push(new Group { horizontal = horizontal, x = g.horizontal ? g.x + g.w : g.x, y = g.horizontal ? g.y : g.y + g.h });
		}

		static void End()
		{
			Group g = groups.Pop();
			if (g.scroll) GUI.EndScrollView();
			else Place(g.w, g.h);
		}

		public static void BeginVertical() { Begin(false); }
		public static void EndVertical() { End(); }
		public static void BeginHorizontal() { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void Space(float pixels) { if (groups.Peek().horizontal) Place(pixels, 0); else Place(0, pixels); }

		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("Box", image == null ? null : image.name, Place(Option(options, "w", 100), Option(options, "h", 100)));
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			float width = groups.Peek().scroll ? groups.Peek().w : Option(options, "w", Screen.width);
			// The height is estimated from the character count, font size and width; Unity
			// measures the text with its font.
			float lines = Mathf.Ceil(text.Length * style.fontSize * 0.5f / width) + text.Count(c => c == '\n');
			GUI.Record("Label", text, Place(width, lines * style.fontSize * 1.2f));
		}

		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options)
		{
			Rect view = Place(Option(options, "w", Screen.width), Option(options, "h", Screen.height));
			// Only a negative position is clamped here; Unity also keeps it from scrolling past
			// the content.
			position.y = Mathf.Max(0, position.y);
			GUI.Record("ScrollView", position.y.ToString("0"), view);
			GUI.PushOffset(new Vector2(view.x, view.y - position.y));
			groups.Push(new Group { scroll = true, w = view.width });
			return position;
		}

		public static void EndScrollView() { End(); }
	}
}
