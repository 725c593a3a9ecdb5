// Stand-in for UnityEngine's rendering types: renderers, materials, textures, cameras and texts keep their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public Shader(string name = "") { this.name = name; }

		public static Shader Find(string name)
		{
			Shader s;
			// Any name gives a shader, made and kept on the first request, while Unity returns
			// null for a shader it cannot find.
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader(name);
			return s;
		}
	}

	public class Texture : Object
	{
		public int width, height;

		public Texture(string name = "") { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Sprite(string name = "") { this.name = name; }
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name = "") { this.name = name; }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		static T Get<T>(Dictionary<string, T> d, string key, T def)
		{
			T v;
			return d.TryGetValue(key, out v) ? v : def;
		}

		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { return Get(colors, property, Color.white); }
		public void SetFloat(string property, float f) { floats[property] = f; }
		public float GetFloat(string property) { return Get(floats, property, 0f); }
		public void SetVector(string property, Vector4 v) { vectors[property] = v; }
		public Vector4 GetVector(string property) { return Get(vectors, property, new Vector4()); }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture GetTexture(string property) { return Get(textures, property, null); }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { return Get(offsets, property, Vector2.zero); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		bool instanced;

		// As in Unity, reading material gives this renderer its own copy of the shared one, kept from then on.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					mat = mat == null ? new Material("Default-Material (Instance)") : new Material(mat) { name = mat.name + " (Instance)" };
					instanced = true;
				}
				return mat;
			}
			set { mat = value; instanced = true; }
		}

		public Material sharedMaterial
		{
			get { return mat; }
			set { mat = value; instanced = false; }
		}

		// A copy made by Instantiate shares the original's material until it reads its own.
		internal override void Cloned() { instanced = false; }

		/// <summary>
		/// This is true while the renderer is enabled and active, whether or not any camera sees
		/// it, while Unity's isVisible needs some camera to render it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		// A box at the transform's position sized by its world scale; a text mesh spans its text, 0.5 characterSize a
		// character, to the right of its position.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				TextMesh tm = GetComponent<TextMesh>();
				if (tm == null) return new Bounds(transform.position, s);
				float w = (tm.text ?? "").Length * 0.5f * tm.characterSize * s.x;
				return new Bounds(transform.position + new Vector3(w / 2, 0, 0), new Vector3(w, tm.characterSize * s.y, 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public bool isOrthoGraphic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public float fieldOfView = 60;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		Material mat;

		public Material material
		{
			get { return mat ?? (mat = new Material("Font Material")); }
			set { mat = value; }
		}
	}
}
