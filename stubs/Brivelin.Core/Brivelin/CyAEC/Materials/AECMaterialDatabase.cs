// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>The materials of the AEC elements by name, and the names of the default materials by their keys.</summary>
	public class AECMaterialDatabase
	{
		public List<AECMaterial> Materials { get; } = new List<AECMaterial>();

		/// <summary>The name of the material by key ("aecMatCeilingCommon" ...).</summary>
		public Dictionary<string, string> DefaultMaterialNames { get; } = new Dictionary<string, string>();

		/// <summary>The material of the name, or null.</summary>
		public AECMaterial FindMaterial(string name)
		{
			return Materials.Find(m => m.Name == name);
		}

		/// <summary>
		/// A new material of the name: a copy of the database's material of that name where there is one
		/// (a visualisation material made where it has none and instantiateVisuMaterial is set, or one of its own
		/// where cloneVisuMaterial is set), else an empty one of the name.
		/// </summary>
		public AECMaterial CreateMaterial(string name, bool instantiateVisuMaterial, bool cloneVisuMaterial)
		{
			AECMaterial found = FindMaterial(name);
			AECMaterial material = found == null ? new AECMaterial { Name = name } : new AECMaterial(found);
			if (instantiateVisuMaterial && material.VisuMaterial == null)
				material.VisuMaterial = new Brivelin.CyVisu.SceneGraph.Material { Name = name };
			else if (cloneVisuMaterial)
				material.CloneVisuMaterial();
			return material;
		}

		/// <summary>The name of the default material of the key; the key itself where none is set.</summary>
		public string GetDefaultMaterialName(string key)
		{
			string name;
			return DefaultMaterialNames.TryGetValue(key, out name) ? name : key;
		}
	}
}
