// The host's typed-command loop: one command a line, each followed by a print of the screen.
// Coordinates are screen points with the origin top-left, as the print gives them.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each Engine.Frame call advances game time by one Engine.FrameTime step.
	/// </summary>
	static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

	// After an input, a few frames so that a scene it loads is built and drawn.
	static void Settle() { Frames(3); }

	/// <summary>
	/// Flips a top-left host y into the bottom-left screen space that Input expects; with the
	/// screen 480 high, y=100 becomes 380, and the GUI flips it back when testing controls.
	/// </summary>
	static Vector2 Point(float x, float y) { return new Vector2(x, UnityEngine.Screen.height - y); }

	public static void TapAt(float x, float y)
	{
		// Press and release fall on separate frames, so one frame sees the button go down and the
		// next sees it come up, which is the frame on which a GUI button reports its click.
		Input.Press(Point(x, y));
		Engine.Frame();
		Input.Release();
		Engine.Frame();
		Settle();
	}

	public static void Tap(string text)
	{
		// Only the buttons and text fields of the last drawn frame are searched, exact text first
		// and then ignoring case, so 'tap play' finds 'Play' when no control reads exactly 'play'.
		var controls = GUI.lastFrame.Where(c => c.kind == "Button" || c.kind == "TextField").ToList();
		Drawn control = controls.FirstOrDefault(c => c.text == text) ?? controls.FirstOrDefault(c => string.Equals(c.text, text, StringComparison.OrdinalIgnoreCase));
		if (control == null) throw new ArgumentException("nothing drawn with the text \"" + text + "\"");
		// Taps the control's centre; its rect is already in the host's top-left coordinates.
		TapAt(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
	}

	public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.3f)
	{
		Input.Press(Point(x1, y1));
		Engine.Frame();
		// One move per frame over the given time, at least one: 0.3 s at 0.02 s a frame gives 15
		// moves, each 1/15 of the way, the last landing exactly on the end point.
		int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 1; i <= steps; i++)
		{
			Input.Move(Point(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps));
			Engine.Frame();
		}
		Input.Release();
		Engine.Frame();
		Settle();
	}

	public static void Type(string text)
	{
		Input.Type(text);
		Settle();
	}

	/// <summary>
	/// 0.1 s is 5 frames; Math.Round rounds halves to even, so 0.01 s gives no frame at all.
	/// </summary>
	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine("== " + Application.loadedLevelName + "  t=" + Time.time.ToString("0.00") + "s");
		foreach (Drawn d in GUI.lastFrame) sb.AppendLine("  " + d);
		Camera cam = Camera.main;
		// Clickable world objects are listed too: colliders on an object with a script that has an
		// OnMouseDown method, in front of the camera and inside the screen, with y flipped to
		// top-left so the numbers can be passed to tap X Y.
		if (cam != null)
			foreach (Collider c in (Collider[])UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
				if (c.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod("OnMouseDown") != null))
				{
					Vector3 p = cam.WorldToScreenPoint(c.transform.position);
					if (p.z > 0 && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height)
						sb.AppendLine("  World \"" + c.name + "\" at " + (int)p.x + "," + (int)(UnityEngine.Screen.height - p.y));
				}
		return sb.ToString();
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest is everything after the command word with its inner spaces kept, so 'tap Play Game'
		// taps the control 'Play Game'; Main passes only trimmed, non-blank lines, so w[0] exists.
		string rest = line.Substring(line.IndexOf(w[0]) + w[0].Length).Trim();
		float n;
		switch (w[0])
		{
			case "tap":
				// Exactly two numbers mean a point; anything else, such as 'tap 5', is looked up
				// as text.
				if (w.Length == 3 && float.TryParse(w[1], out n) && float.TryParse(w[2], out n)) TapAt(float.Parse(w[1]), float.Parse(w[2]));
				else Tap(rest);
				break;
			case "drag":
				Drag(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]), w.Length > 5 ? float.Parse(w[5]) : 0.3f);
				break;
			case "type": Type(rest); break;
			case "wait": Wait(float.Parse(w[1])); break;
			// Nothing to do, since Main prints the screen after every command.
			case "screen": break;
			default: throw new ArgumentException("commands: tap TEXT | tap X Y | drag X1 Y1 X2 Y2 [SECONDS] | type TEXT | wait SECONDS | screen | quit");
		}
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// The first command-line argument, when given, picks the starting scene.
		Scenes.Start(args.Length > 0 ? args[0] : "00_Splash_scene");
		Host.Wait(0.1f);
		Console.WriteLine(Host.Screen());
		Console.Out.Flush();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// The inner exception's message is printed where there is one, and the loop then goes
			// on to print the screen and read the next line.
			try { Host.Run(line.Trim()); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
			Console.WriteLine(Host.Screen());
			Console.Out.Flush();
		}
	}
}
