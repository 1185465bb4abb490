// Stand-in for the Unity engine (UnityEngine): assets and devices. Resources.Load gives blank
// placeholders; renderers and audio sources keep what they are given; PlayerPrefs live in a small file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		Dictionary<(int, int), Color> pixels = new Dictionary<(int, int), Color>();
		public Texture2D(int width, int height) { }
		public Texture2D(string name) : base(name) { }
		public void SetPixel(int x, int y, Color c) { pixels[(x, y)] = c; }
		public Color GetPixel(int x, int y) { Color c; return pixels.TryGetValue((x, y), out c) ? c : Color.white; }
		public void Apply() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string property, Color c) { colors[property] = c; if (property == "_Color") color = c; }
		internal Material Copy() { var m = (Material)MemberwiseClone(); m.colors = new Dictionary<string, Color>(colors); return m; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		// As in Unity, a renderer's material is its own copy once asked for.
		public Material material
		{
			get { if (!own) { shared = shared == null ? new Material() : shared.Copy(); own = true; } return shared; }
			set { shared = value; own = true; }
		}

		public Material[] materials { get { return new[] { material }; } }
		internal override void Copied() { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[0];
		public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying in this stub and nothing clears it, while in Unity it turns
		/// false once a clip that does not loop has finished.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>
		/// This stub always gives a new Texture2D named by the path; Unity gives null where no
		/// asset is found.
		/// </summary>
		public static Object Load(string name) { return new Texture2D(name); }

		public static Object Load(string name, Type type)
		{
			if (type == typeof(Material)) return new Material { name = name, mainTexture = new Texture2D(name) };
			var o = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, type == typeof(Texture) ? new object[] { name } : null);
			o.name = name;
			return o;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class PlayerPrefs
	{
		public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TailgateFootball", "PlayerPrefs.txt");

		static Dictionary<string, int> Read()
		{
			if (!File.Exists(path)) return new Dictionary<string, int>();
			return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static int GetInt(string key) { int v; return Read().TryGetValue(key, out v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			var all = Read();
			int old;
			if (all.TryGetValue(key, out old) && old == value) return;
			all[key] = value;
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 320 by 480 pixels and 160 dpi here, where Unity reports the actual display.
		/// </summary>
		public static int width = 320;
		public static int height = 480;
		public static float dpi = 160;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 256;
	}

	public enum iPhoneGeneration { iPhone, iPhone3G, iPhone3GS, iPhone4, iPhone4S, iPhone5, iPad1Gen, iPad2Gen, iPad3Gen, iPad4Gen, iPadMini1Gen, iPadUnknown }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone3GS;
	}
}

namespace UnityEngine
{
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type type) { }
	}

	public class GUIText : Behaviour
	{
		public int fontSize;
	}
}
