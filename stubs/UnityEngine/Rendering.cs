// Stand-in for the Unity engine (not Unity's code): cameras, picking, and the rendering classes,
// which keep the values they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Perspective, 60 degrees high with the screen's aspect, at its transform's position, looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		static float HalfHeight { get { return (float)Math.Tan(Math.PI / 6); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			return transform.position + new Vector3((viewport.x * 2 - 1) * HalfHeight * Aspect * viewport.z, (viewport.y * 2 - 1) * HalfHeight * viewport.z, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 d = world - transform.position;
			return new Vector3((d.x / (d.z * HalfHeight * Aspect) + 1) / 2, (d.y / (d.z * HalfHeight) + 1) / 2, d.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 through = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 1));
			return new Ray(transform.position, (through - transform.position).normalized);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active sphere collider (radius times the largest scale) that the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach(Component c in C_Engine.m_Components)
			{
				if(!(c is SphereCollider sphere) || c.m_Destroyed || !c.gameObject.activeInHierarchy)
					continue;
				Vector3 scale = c.transform.localScale;
				float radius = sphere.radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
				Vector3 toCenter = c.transform.position - ray.origin;
				float along = toCenter.x * ray.direction.x + toCenter.y * ray.direction.y + toCenter.z * ray.direction.z;
				float apart = toCenter.magnitude * toCenter.magnitude - along * along;
				if(apart > radius * radius)
					continue;
				float distance = along - (float)Math.Sqrt(radius * radius - apart);
				if(distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material
		{
			// Returns the stored material itself, while Unity's getter first gives the renderer
			// its own copy of a shared material.
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.materials = new Material[materials.Length];
			for(int i = 0; i < materials.Length; i++)
				copy.materials[i] = materials[i] == null ? null : new Material(materials[i]);
			return copy;
		}
	}

	/// <summary>
	/// Keeps every value it is given in m_Values, so that a test can read them.
	/// </summary>
	public class Material : Object
	{
		public Shader shader;
		public Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; m_Values = new Dictionary<string, object>(source.m_Values); }

		public void SetColor(string propertyName, Color color) { m_Values[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { m_Values[propertyName] = texture; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Values[propertyName + " offset"] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Values[propertyName + " scale"] = scale; }
	}

	public class Shader : Object
	{
		public static Dictionary<string, object> m_Globals = new Dictionary<string, object>();

		/// <summary>
		/// Gives a new shader for any name and never null, while Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalFloat(string propertyName, float value) { m_Globals[propertyName] = value; }
		public static void SetGlobalTexture(string propertyName, Texture texture) { m_Globals[propertyName] = texture; }
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
		/// <summary>The material that Graphics.Blit drew this image with.</summary>
		public Material m_DrawnWith;

		/// <summary>
		/// Width, height and depth are dropped, while Unity's RenderTexture keeps them as
		/// properties.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { }
	}

	public static class Graphics
	{
		/// <summary>Draws nothing; notes on the destination which material drew it.</summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			if(dest != null)
				dest.m_DrawnWith = mat;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
