// Stand-in for the engine's Renderer and Material: they keep their state (enabled, materials,
// render queue, colour) and draw nothing.
namespace UnityEngine
{
	public class Material : Object
	{
		public int renderQueue = 2000;
		public Color color = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool hasOwnMaterials;

		public Material sharedMaterial {
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		// As in the engine, reading materials gives this renderer its own copies of the shared ones.
		public Material[] materials {
			get {
				if (!hasOwnMaterials) {
					Material[] own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++)
						if (sharedMaterials[i] != null) own[i] = new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
					sharedMaterials = own;
					hasOwnMaterials = true;
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { sharedMaterials = value; hasOwnMaterials = true; }
		}

		public Material material {
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { materials = new Material[] { value }; }
		}
	}
}
