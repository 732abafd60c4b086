// Plain stand-in for Unity's rendering types (Texture, Material, Shader, Renderer, TextMesh, Light, RenderSettings), written for this project.
// Nothing is drawn: these keep their state for the scripts to read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D (int width, int height)
		{
			m_Width = width; m_Height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
		}
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : this (width, height) { }
		// nothing is rendered here: the screen reads back blank
		public void ReadPixels (Rect source, int destX, int destY) { }
		/// <summary>
		/// This stub always clamps out-of-range coordinates. Unity clamps or repeats them by the
		/// texture's wrap mode, which is Repeat by default.
		/// </summary>
		public Color GetPixel (int x, int y) { return pixels[Mathf.Clamp (y, 0, m_Height - 1) * m_Width + Mathf.Clamp (x, 0, m_Width - 1)]; }
		public void SetPixel (int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) pixels[y * m_Width + x] = c; }
		public Color[] GetPixels () { return (Color[])pixels.Clone (); }
		public void SetPixels (Color[] colors) { if (colors.Length == pixels.Length) pixels = (Color[])colors.Clone (); }
		/// <summary>
		/// Does nothing here. In Unity, Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply () { }
		/// <summary>
		/// This stub makes a new texture on each read, whereas Unity gives one shared built-in
		/// texture.
		/// </summary>
		public static Texture2D whiteTexture { get { return new Texture2D (4, 4) { name = "white" }; } }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader> ();
		// every shader exists here: a blank one named as asked
		public static Shader Find (string name)
		{
			Shader s;
			// Unlike Unity, which gives null for a shader it cannot find, this stub makes and
			// caches one for any name.
			if (!found.TryGetValue (name, out s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

		Material () { }
		public Material (Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material (Material source)
		{
			name = source.name; shader = source.shader; renderQueue = source.renderQueue;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		}
		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public Texture mainTexture { get { return GetTexture ("_MainTex"); } set { SetTexture ("_MainTex", value); } }
		public void SetColor (string prop, Color c) { colors[prop] = c; }
		public Color GetColor (string prop) { Color c; return colors.TryGetValue (prop, out c) ? c : Color.white; }
		public void SetFloat (string prop, float v) { floats[prop] = v; }
		public float GetFloat (string prop) { float v; return floats.TryGetValue (prop, out v) ? v : 0f; }
		public void SetTexture (string prop, Texture t) { textures[prop] = t; }
		public Texture GetTexture (string prop) { Texture t; return textures.TryGetValue (prop, out t) ? t : null; }
		/// <summary>
		/// Always true here, whereas Unity checks whether the material's shader has the property.
		/// </summary>
		public bool HasProperty (string prop) { return true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool castShadows, receiveShadows;
		Material[] m_Materials;
		readonly List<Material> own = new List<Material> ();

		public Material sharedMaterial {
			get { return m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; }
		}
		public Material[] sharedMaterials { get { return m_Materials ?? new Material[0]; } set { m_Materials = value; } }
		// like Unity: the first use gives this renderer its own copies of the shared materials
		public Material material {
			get {
				if (m_Materials == null || m_Materials.Length == 0) { m_Materials = new[] { new Material (Shader.Find ("Diffuse")) }; own.Add (m_Materials[0]); }
				MakeOwn ();
				return m_Materials[0];
			}
			set { sharedMaterial = value; own.Add (value); }
		}
		public Material[] materials {
			get { MakeOwn (); return (Material[])sharedMaterials.Clone (); }
			set { m_Materials = value; if (value != null) own.AddRange (value); }
		}
		void MakeOwn ()
		{
			if (m_Materials == null) return;
			for (int i = 0; i < m_Materials.Length; i++) {
				Material m = m_Materials[i];
				if (m == null || own.Contains (m)) continue;
				m_Materials = (Material[])m_Materials.Clone ();
				m_Materials[i] = new Material (m) { name = m.name + " (Instance)" };
				own.Add (m_Materials[i]);
			}
		}
		/// <summary>
		/// Unity reports whether any camera sees the renderer. This stub counts only the enabled
		/// flag and whether the object is active in the hierarchy.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
		// a unit quad scaled by the transform
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds (transform.position, new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public TextAnchor anchor;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public Font font;
	}

	public enum LightType { Spot, Directional, Point, Area }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color (0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = new Color (0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f;
		public static Material skybox;
	}
}
