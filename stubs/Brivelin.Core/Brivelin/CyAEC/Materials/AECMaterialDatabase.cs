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

		/// <summary>The name of the default material of the key; the key itself where none is set.</summary>
		public string GetDefaultMaterialName(string key)
		{
			string name;
			return DefaultMaterialNames.TryGetValue(key, out name) ? name : key;
		}
	}
}
