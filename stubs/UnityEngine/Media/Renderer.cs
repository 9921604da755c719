// Stand-in for Unity's Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer, Material, Texture and Texture2D
// (UnityEngine): nothing is drawn; materials keep their colours and textures, renderers their settings.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture {
		internal Texture2D() { }
		// A blank texture; no pixels are kept.
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		public void Apply() { }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		// The renderer this copy was made for by Renderer.material.
		internal Renderer instanceOwner;

		// A blank material, for the host's placeholders.
		public Material() { name = "Default-Material"; }
		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName) || floats.ContainsKey(propertyName); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public Material sharedMaterial;
		internal override bool IsEnabled { get { return enabled; } }

		// As in Unity, the first use makes this renderer its own copy of the shared material.
		public Material material {
			get {
				if (sharedMaterial == null || sharedMaterial.instanceOwner != this) {
					Material m = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					m.name += " (Instance)";
					m.instanceOwner = this;
					sharedMaterial = m;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
		public Material[] sharedMaterials {
			get { return sharedMaterial != null ? new[] { sharedMaterial } : new Material[0]; }
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}
		public Material[] materials {
			get { return new[] { material }; }
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer {
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public bool autodestruct;
	}
}
