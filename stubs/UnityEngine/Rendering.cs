// Stand-in for the Unity engine's rendering objects. The renderer is a device: meshes, materials,
// shaders, textures, trails, lines, particles, fog and gizmos hold their settings and draw nothing.
// Mesh bounds are computed from the vertices and Renderer.bounds is the mesh's box in world space;
// MeshFilter.mesh and Renderer.material make per-object copies, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];
		Bounds m_Bounds;

		public Mesh() { }

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.m_Vertices = m_Vertices;
			m.m_Normals = m_Normals;
			m.m_Uv = m_Uv;
			m.m_Colors = m_Colors;
			m.m_Triangles = m_Triangles;
			m.m_Bounds = m_Bounds;
			return m;
		}

		// The getters hand out copies and the setters take copies, as the engine does.
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public int vertexCount { get { return m_Vertices.Length; } }

		public Bounds bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			m_Bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += f;
				n[b] += f;
				n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}

		/// <summary>
		/// Empty body that records nothing; in Unity this is only a hint that the mesh will be
		/// updated often, so no visible state differs.
		/// </summary>
		public void MarkDynamic() { }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Uv = new Vector2[0];
			m_Colors = new Color[0];
			m_Triangles = new int[0];
			m_Bounds = new Bounds();
		}
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		[NonSerialized] bool m_Owned;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; m_Owned = false; }
		}

		// This filter's own mesh: the shared mesh is copied on first use (an empty mesh is made if
		// there is none).
		public Mesh mesh
		{
			get
			{
				if (!m_Owned || m_Mesh == null)
				{
					Mesh m = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
					if (m_Mesh != null) m.name = m_Mesh.name + " Instance";
					m_Mesh = m;
					m_Owned = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Owned = true; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		[NonSerialized] bool m_OwnsMaterial;

		public bool enabled { get; set; } = true;

		/// <summary>
		/// This checks only the enabled flag and whether the object is active. In Unity, isVisible
		/// is true only when some camera actually renders the renderer, so an enabled renderer off
		/// screen reads false there but true here.
		/// </summary>
		public bool isVisible { get { return enabled && m_GameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
				m_OwnsMaterial = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_OwnsMaterial = false; }
		}

		// This renderer's own copy of its first material, made on first use.
		public Material material
		{
			get
			{
				Material shared = sharedMaterial;
				if (shared == null) return null;
				if (!m_OwnsMaterial)
				{
					Material m = new Material(shared);
					m.name = shared.name + " (Instance)";
					m_Materials[0] = m;
					m_OwnsMaterial = true;
				}
				return m_Materials[0];
			}
			set
			{
				sharedMaterial = value;
				m_OwnsMaterial = true;
			}
		}

		internal virtual Mesh RenderedMesh() { return null; }

		// The mesh's box in world space (a point at the object's position when there is no mesh).
		public Bounds bounds
		{
			get
			{
				Mesh mesh = RenderedMesh();
				Transform t = transform;
				if (mesh == null) return new Bounds(t.position, Vector3.zero);
				Bounds local = mesh.bounds;
				Vector3 c = local.center, e = local.extents;
				Bounds world = new Bounds(t.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					world.Encapsulate(t.TransformPoint(corner));
				}
				return world;
			}
		}
	}

	public sealed class MeshRenderer : Renderer
	{
		internal override Mesh RenderedMesh()
		{
			MeshFilter mf = m_GameObject.GetComponent<MeshFilter>();
			return mf != null ? mf.sharedMesh : null;
		}
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		internal override Mesh RenderedMesh() { return sharedMesh; }
	}

	public sealed class TrailRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		[NonSerialized] Vector3[] m_Positions = new Vector3[0];

		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;

		public void SetVertexCount(int count) { Array.Resize(ref m_Positions, count); }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// The count is ignored and nothing is emitted, whereas Unity spawns that many particles.
		/// isPlaying is likewise only a flag set by Play and Stop.
		/// </summary>
		public void Emit(int count) { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();

		Shader(string name) { this.name = name; }

		// A blank shader of that name (the same object for the same name).
		public static Shader Find(string name)
		{
			Shader s;
			// Any name, known or not, gets a shader made on first request. Unity's Shader.Find
			// returns null for a shader it does not have.
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader(name);
			return s;
		}

		public static void SetGlobalFloat(string name, float value) { s_GlobalFloats[name] = value; }

		internal static void ClearCache()
		{
			s_Shaders.Clear();
			s_GlobalFloats.Clear();
		}
	}

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		[NonSerialized] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		[NonSerialized] Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		[NonSerialized] Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : new Color(0f, 0f, 0f, 0f); }
		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }
		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		// A texture of the size that a PNG file's header gives (8x8 for other data, as the
		// engine's "unreadable image" texture).
		internal static Texture2D FromImageBytes(byte[] bytes, string name)
		{
			int w = 8, h = 8;
			// Only a PNG header is read, so a JPEG file always gets 8x8 here, whereas Unity
			// decodes the JPEG and takes its real size.
			if (bytes != null && bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G')
			{
				w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
				h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
			}
			Texture2D t = new Texture2D(w, h);
			t.name = name;
			return t;
		}

		/// <summary>
		/// Empty body: no pixels are read. Unity copies the given screen or render-target area into
		/// the texture, and this stub keeps no pixel data at all.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		/// <summary>
		/// Empty body; in Unity this uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		// A valid, blank (transparent) PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteBE(ihdr, 0, m_Width);
			WriteBE(ihdr, 4, m_Height);
			ihdr[8] = 8;   // bit depth
			ihdr[9] = 6;   // RGBA
			WriteChunk(png, "IHDR", ihdr);
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + m_Width * 4];
				for (int y = 0; y < m_Height; y++) z.Write(row, 0, row.Length);
			}
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBE(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBE(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			byte[] crcInput = new byte[4 + data.Length];
			Array.Copy(head, 4, crcInput, 0, 4);
			Array.Copy(data, 0, crcInput, 4, data.Length);
			byte[] crc = new byte[4];
			WriteBE(crc, 0, (int)Crc32.Compute(crcInput));
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(crc, 0, 4);
		}
	}

	public sealed class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored. In Unity it sets the bits of the depth buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
		}
	}

	internal static class Crc32
	{
		static readonly uint[] s_Table = MakeTable();

		static uint[] MakeTable()
		{
			uint[] t = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t[n] = c;
			}
			return t;
		}

		internal static uint Compute(byte[] data)
		{
			uint c = 0xFFFFFFFFu;
			foreach (byte b in data) c = s_Table[(c ^ b) & 0xFF] ^ (c >> 8);
			return c ^ 0xFFFFFFFFu;
		}
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	// Editor drawing: does nothing in a player.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public bool dynamic { get; set; } = true;
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return WWW.DecodeText(m_Bytes); } }
		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public override string ToString() { return text; }
	}

	public class Animator : Behaviour
	{
		// A stable hash of the name (CRC-32 of its UTF-8 bytes).
		public static int StringToHash(string name) { return (int)Crc32.Compute(System.Text.Encoding.UTF8.GetBytes(name)); }
	}
}
