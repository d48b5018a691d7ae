// Stand-in for the engine's rendering: cameras, renderers, materials, textures and meshes keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;

		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.Objects())
				{
					Camera camera = go.GetComponent<Camera>();
					if (go.activeFlag && go.tag == "MainCamera" && camera != null && camera.enabledFlag)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>x and y from 0 at the bottom left to 1 at the top right of the view, z the distance in front of the camera; the view is 60 degrees high.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 eye = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			// The field of view is fixed here. Unity uses the camera's own fieldOfView, which
			// starts at 60.
			float tan = Mathf.Tan(30f * Mathf.Deg2Rad);
			return new Vector3((eye.x / (eye.z * tan * aspect) + 1f) * 0.5f, (eye.y / (eye.z * tan) + 1f) * 0.5f, eye.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>After each enabled camera has rendered, sends OnPostRender, then OnRenderImage to the image effects, on its object.</summary>
		internal static void Render()
		{
			Renderer.Cull();
			foreach (GameObject go in Runtime.Objects())
			{
				Camera camera = go.GetComponent<Camera>();
				if (go.activeFlag && camera != null && camera.enabledFlag)
				{
					foreach (string message in new string[] { "OnPostRender", "OnRenderImage" })
					{
						foreach (Component c in go.components.ToArray())
						{
							if (c is MonoBehaviour && ((Behaviour)c).enabledFlag && c.awoken)
							{
								// Both messages go with no argument. Unity passes OnRenderImage
								// its source and destination textures, and this runtime's method
								// lookup never finds a method with two parameters.
								Runtime.Call(c, message, null);
							}
						}
					}
				}
			}
		}
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2
	}

	public class Renderer : Component
	{
		internal bool enabledFlag = true;

		internal Material[] materialList = new Material[1];

		internal bool isVisible;

		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		public Material material
		{
			// Gives the shared material itself. Unity's getter first replaces it with a copy owned
			// by this renderer.
			get { return materialList.Length == 0 ? null : materialList[0]; }
			set
			{
				if (materialList.Length == 0)
				{
					materialList = new Material[1];
				}
				materialList[0] = value;
			}
		}

		/// <summary>A renderer is visible while an enabled camera has its centre in view; OnBecameVisible and OnBecameInvisible tell the changes.</summary>
		internal static void Cull()
		{
			List<GameObject> objects = Runtime.Objects();
			List<Camera> cameras = new List<Camera>();
			foreach (GameObject go in objects)
			{
				Camera camera = go.GetComponent<Camera>();
				if (go.activeFlag && camera != null && camera.enabledFlag)
				{
					cameras.Add(camera);
				}
			}
			foreach (GameObject go in objects)
			{
				foreach (Renderer renderer in go.GetComponents<Renderer>())
				{
					// Only the object's position is tested. Unity tests the renderer's bounds
					// against each camera's view.
					bool visible = go.activeFlag && renderer.enabledFlag && cameras.Exists(c => InView(c.WorldToViewportPoint(renderer.transform.position)));
					if (visible != renderer.isVisible)
					{
						renderer.isVisible = visible;
						go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
					}
				}
			}
		}

		static bool InView(Vector3 viewport)
		{
			return viewport.z > 0f && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
		}

		public Material[] materials
		{
			// Hands out the stored array itself, so writing into it changes the renderer. Unity
			// returns a new array.
			get { return materialList; }
		}

		public Bounds bounds
		{
			// A box centred on the object and sized by its world scale. Unity bounds the rendered
			// mesh in world space.
			get { return new Bounds(transform.position, transform.lossyScale); }
		}

		internal override void CopiedFrom(Component original)
		{
			materialList = (Material[])((Renderer)original).materialList.Clone();
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;

		public Transform[] bones = new Transform[0];
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public Vector3[] normals = new Vector3[0];

		public Vector2[] uv = new Vector2[0];

		public Color[] colors = new Color[0];

		public int[] triangles = new int[0];

		public BoneWeight[] boneWeights = new BoneWeight[0];

		public Matrix4x4[] bindposes = new Matrix4x4[0];

		public Bounds bounds;

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices)
			{
				b.Encapsulate(v);
			}
			bounds = b;
		}
	}

	public struct BoneWeight
	{
		public int boneIndex0;

		public float weight0;
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Any name gives a new shader. Unity returns null for a shader it cannot find.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return Get<Texture>("_MainTex", null); }
			set { properties["_MainTex"] = value; }
		}

		T Get<T>(string name, T fallback)
		{
			object value;
			return properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
		}

		public bool HasProperty(string propertyName)
		{
			// True only once a value has been set on this material. Unity asks whether the shader
			// declares the property.
			return properties.ContainsKey(propertyName);
		}

		public Color GetColor(string propertyName)
		{
			return Get(propertyName, Color.clear);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public bool SetPass(int pass)
		{
			return true;
		}
	}

	public class Texture : Object
	{
		internal int pixelWidth;

		internal int pixelHeight;

		public int width
		{
			get { return pixelWidth; }
		}

		public int height
		{
			get { return pixelHeight; }
		}
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			pixelWidth = width;
			pixelHeight = height;
		}
	}

	public sealed class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public sealed class Projector : Behaviour
	{
		public float farClipPlane = 100f;
	}

	/// <summary>Draws nothing.</summary>
	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void LoadOrtho()
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void TexCoord2(float x, float y)
		{
		}

		public static void Vertex3(float x, float y, float z)
		{
		}
	}

	public static class GUI
	{
		/// <summary>True on the frame that the left mouse button is let go over the button; GUI positions start at the top left.</summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 mouse = Input.mousePosition;
			return Input.GetKeyUp(KeyCode.Mouse0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	/// <summary>The player starts at the default level, Good, with its shadow distance.</summary>
	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;

		public static float shadowDistance = 40f;

		public static void IncreaseLevel()
		{
			if (currentLevel < QualityLevel.Fantastic)
			{
				currentLevel++;
			}
		}

		public static void DecreaseLevel()
		{
			if (currentLevel > QualityLevel.Fastest)
			{
				currentLevel--;
			}
		}
	}

	public enum QualityLevel
	{
		Fastest = 0,
		Fast = 1,
		Simple = 2,
		Good = 3,
		Beautiful = 4,
		Fantastic = 5
	}

	/// <summary>
	/// What a player's machine reports: a shader model 3 graphics card with 512 MB whose fill rate the
	/// engine does not know (-1), and the machine's processors.
	/// </summary>
	public static class SystemInfo
	{
		public static int graphicsMemorySize = 512;

		public static int graphicsPixelFillrate = -1;

		public static int graphicsShaderLevel = 30;

		public static int processorCount = System.Environment.ProcessorCount;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			return EngineHost.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}
}
