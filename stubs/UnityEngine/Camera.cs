// Stand-ins for UnityEngine's Camera, Light, Renderer, MeshRenderer, SkinnedMeshRenderer, Material and Font: their settings are kept; nothing is drawn.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] Color m_BackgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		[SerializeField] DepthTextureMode m_DepthTextureMode;

		// The first active, enabled camera tagged "MainCamera", else one named "MainCamera" or "Main Camera".
		public static Camera main
		{
			get
			{
				Camera named = null;
				foreach (Component c in EngineHost.components)
				{
					Camera cam = c as Camera;
					if ((object)cam == null || !cam.isActiveAndEnabled) continue;
					// Unity has no fallback by name: it returns null when no camera is tagged
					// "MainCamera".
					if (cam.gameObject.tag == "MainCamera") return cam;
					if ((object)named == null && (cam.name == "MainCamera" || cam.name == "Main Camera")) named = cam;
				}
				return named;
			}
		}

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
		public DepthTextureMode depthTextureMode { get { return m_DepthTextureMode; } set { m_DepthTextureMode = value; } }

		// Perspective: vertical field of view, aspect Screen.width / Screen.height, looking along transform.forward.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float tan = (float)Math.Tan(m_FieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 dir = new Vector3((pos.x / Screen.width * 2f - 1f) * tan * aspect, (pos.y / Screen.height * 2f - 1f) * tan, 1f);
			// The ray starts at the camera's position, unlike Unity, where it starts on the near
			// clip plane. The camera's viewport rect is ignored.
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1 }

	public class Light : Behaviour
	{
		[SerializeField] float m_Intensity = 1f;

		public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;

		public Material material { get { return m_Material; } set { m_Material = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}
}
