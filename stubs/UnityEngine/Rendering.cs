// Stand-in for Unity's rendering types (renderers, materials, textures, cameras, lights, GL): data holders, no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		// As in Unity, the first read gives this renderer its own copies of its materials.
		public Material material
		{
			get
			{
				InstanceMaterials();
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				if (m_Materials[0] == null) m_Materials[0] = new Material(Shader.Find("Standard"));
				return m_Materials[0];
			}
			set
			{
				sharedMaterial = value;
				m_Instanced = true;
			}
		}

		public Material[] materials
		{
			get
			{
				InstanceMaterials();
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				m_Instanced = true;
			}
		}

		void InstanceMaterials()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
			{
				if (m_Materials[i] == null) continue;
				Material copy = new Material(m_Materials[i]);
				copy.name = m_Materials[i].name + " (Instance)";
				m_Materials[i] = copy;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = { Vector3.zero, Vector3.forward };
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] Color m_EndColor = Color.white;
		[SerializeField] float m_StartWidth = 1f;
		[SerializeField] float m_EndWidth = 1f;
		[SerializeField] float m_WidthMultiplier = 1f;

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
		}

		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public Color endColor { get { return m_EndColor; } set { m_EndColor = value; } }
		public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
		public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
		public float widthMultiplier { get { return m_WidthMultiplier; } set { m_WidthMultiplier = value; } }

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public void SetWidth(float start, float end)
		{
			m_StartWidth = start;
			m_EndWidth = end;
		}

		public void SetVertexCount(int count) { positionCount = count; }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			m_Positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.GetPosition index out of bounds!");
				return Vector3.zero;
			}
			return m_Positions[index];
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		// Every shader name is found: the same Shader object for the same name.
		public static Shader Find(string name)
		{
			Shader shader;
			// Unlike Unity, where Find returns null for a name that matches no shader, this stub
			// never returns null: an unknown name makes and caches a new Shader.
			if (!s_Shaders.TryGetValue(name ?? "", out shader))
			{
				shader = new Shader();
				shader.name = name ?? "";
				s_Shaders[shader.name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		[SerializeField] Texture m_MainTexture;
		// Replaced, never changed in place, so that copies of a material do not share their values.
		Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material(Shader shader)
		{
			m_Shader = shader;
			m_Vectors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_MainTexture = source.m_MainTexture;
			m_Vectors = source.m_Vectors;
			m_Floats = source.m_Floats;
			name = source.name;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }

		/// <summary>
		/// This stub always returns true. Unity returns false when the pass cannot be used, and the
		/// caller should then draw nothing.
		/// </summary>
		public bool SetPass(int pass) { return true; }

		public void SetVector(string name, Vector4 value)
		{
			Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>(m_Vectors);
			vectors[name] = value;
			m_Vectors = vectors;
		}

		public void SetColor(string name, Color value) { SetVector(name, value); }

		public Color GetColor(string name)
		{
			Vector4 value;
			return m_Vectors.TryGetValue(name, out value) ? (Color)value : new Color(0f, 0f, 0f, 0f);
		}

		public void SetFloat(string name, float value)
		{
			Dictionary<string, float> floats = new Dictionary<string, float>(m_Floats);
			floats[name] = value;
			m_Floats = floats;
		}

		public float GetFloat(string name)
		{
			float value;
			return m_Floats.TryGetValue(name, out value) ? value : 0f;
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public class Texture : Object
	{
		[SerializeField] internal int m_Width;
		[SerializeField] internal int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		[SerializeField] TextureFormat m_Format;
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			// mipChain is ignored, so this stub keeps no mip levels, whereas Unity builds a mip
			// chain when it is true.
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Format = textureFormat;
		}

		public void Apply() { }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			if (m_Pixels == null) m_Pixels = new Color[m_Width * m_Height];
			m_Pixels[y * m_Width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels == null || m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
			// This stub always clamps out-of-range coordinates. Unity clamps or repeats them by
			// the texture's wrap mode, which defaults to repeat.
			x = Math.Min(Math.Max(x, 0), m_Width - 1);
			y = Math.Min(Math.Max(y, 0), m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		// Nothing is drawn here, so the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width, h = (int)source.height;
			for (int y = destY; y < destY + h; y++)
				for (int x = destX; x < destX + w; x++)
					SetPixel(x, y, Color.black);
		}

		// A real PNG of the pixels (8 bits a channel, RGB for RGB24, else RGBA).
		public byte[] EncodeToPNG()
		{
			bool alpha = m_Format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			byte[] raw = new byte[(m_Width * channels + 1) * m_Height];
			int o = 0;
			for (int row = m_Height - 1; row >= 0; row--)
			{
				raw[o++] = 0;
				for (int x = 0; x < m_Width; x++)
				{
					Color c = GetPixel(x, row);
					raw[o++] = ToByte(c.r);
					raw[o++] = ToByte(c.g);
					raw[o++] = ToByte(c.b);
					if (alpha) raw[o++] = ToByte(c.a);
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
			byte[] header = new byte[13];
			WriteInt(header, 0, m_Width);
			WriteInt(header, 4, m_Height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float v) { return (byte)Math.Round(Math.Min(Math.Max(v, 0f), 1f) * 255f); }

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
			Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			WriteInt(chunk, data.Length + 8, (int)~crc);
			s.Write(chunk, 0, chunk.Length);
		}
	}

	public class Sprite : Object
	{
	}

	public class Light : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] float m_Intensity = 1f;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
	}

	[Flags]
	public enum CameraType
	{
		Game = 1,
		SceneView = 2,
		Preview = 4,
		VR = 8,
		Reflection = 16,
	}

	// Projection math over the whole screen from the camera's position and rotation, as Unity does.
	public class Camera : Behaviour
	{
		[SerializeField] Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] float m_FarClipPlane = 1000f;
		[SerializeField] float m_Depth;
		[SerializeField] int m_CullingMask = -1;

		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		/// <summary>
		/// This stub reads aspect from the whole screen and gives it no setter. In Unity, aspect
		/// can be set and otherwise follows the camera's viewport rect.
		/// </summary>
		public float aspect { get { return (float)ScreenWidth() / ScreenHeight(); } }

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in StandInEngine.SceneObjects())
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
					foreach (Component c in go.m_Components)
						if (c is Camera && !c.m_Destroyed && ((Camera)c).enabled) return (Camera)c;
				}
				return null;
			}
		}

		// Nothing renders here, so the camera "being rendered" is the main one.
		public static Camera current { get { return main; } }

		static int ScreenWidth() { return Math.Max(1, Screen.width); }
		static int ScreenHeight() { return Math.Max(1, Screen.height); }

		float HalfHeightAt(float distance)
		{
			return m_Orthographic ? m_OrthographicSize : (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeightAt(local.z);
			float halfW = halfH * aspect;
			return new Vector3(0.5f + 0.5f * local.x / halfW, 0.5f + 0.5f * local.y / halfH, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * ScreenWidth(), v.y * ScreenHeight(), v.z);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeightAt(position.z);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / ScreenWidth(), position.y / ScreenHeight(), position.z));
		}

		// From the near plane, away from the camera (along its forward when orthographic).
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			Vector3 direction = m_Orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientLight { get { return ambientSkyColor; } set { ambientSkyColor = value; } }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogEndDistance { get; set; } = 300f;
		public static Material skybox { get; set; }
	}

	// Immediate-mode drawing: draws nothing.
	public static class GL
	{
		public const int LINES = 1;
		public const int TRIANGLES = 4;
		public const int QUADS = 7;

		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
	}
}
