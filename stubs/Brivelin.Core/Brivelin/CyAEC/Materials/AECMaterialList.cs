// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>The materials of an element's properties.</summary>
	public class AECMaterialList : List<AECMaterial>
	{
		/// <summary>Takes the materials of the source in its place.</summary>
		/// <summary>Creates the materials' visualisation materials for the renderer; the stand-in draws nothing, so there are none to create.</summary>
		public virtual void InstantiateVisuMaterials(bool createNew)
		{
		}

		public virtual void CopyValuesFrom(AECMaterialList source)
		{
			Clear();
			if (source != null)
				AddRange(source);
		}
	}
}
