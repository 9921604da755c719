// Stand-in for Unity's Renderer, TrailRenderer, Material, Texture and Texture2D (UnityEngine): nothing is drawn;
// materials keep their colours.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture {
		// A blank texture; no pixels are kept.
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		// The renderer this copy was made for by Renderer.material.
		internal Renderer instanceOwner;

		public Material() { name = "Default-Material"; }
		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { Color c; return colors.TryGetValue("_Color", out c) ? c : Color.white; } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Renderer : Component {
		Material sharedMaterial;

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
		}
	}

	public class TrailRenderer : Renderer { }
}
