// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>The materials of an element's properties.</summary>
	[System.Serializable]
	public class AECMaterialList : List<AECMaterial>
	{
		/// <summary>Takes the materials of the source in its place.</summary>
		public virtual void CopyValuesFrom(AECMaterialList source)
		{
			Clear();
			if (source != null)
				AddRange(source);
		}

		/// <summary>
		/// Makes the renderer's materials of the list's materials. Drawing is the CAD engine's work: the
		/// stand-in's renderer keeps no materials of its own, so there are none to make.
		/// </summary>
		public virtual void InstantiateVisuMaterials(bool replace)
		{
		}

		/// <summary>Clones or makes the renderer's materials: as above, there are none to make.</summary>
		public virtual void CloneOrInstantiateVisuMaterials()
		{
		}

		/// <summary>Drops each material's link to its renderer's material (AECMaterial.ResetVisuMaterialIndex), so each gets a new one.</summary>
		public virtual void ResetVisuMaterialIndices()
		{
			foreach (AECMaterial material in this)
				material.ResetVisuMaterialIndex();
		}

		/// <summary>Hands the renderer's materials to an element's list: the stand-in holds none to hand.</summary>
		public virtual void UpdateVisuMaterials(Brivelin.CyVisu.Collections.MaterialList visuMaterials)
		{
		}
	}
}
