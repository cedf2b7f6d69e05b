// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>The materials of an element's properties.</summary>
	public class AECMaterialList : List<AECMaterial>
	{
		/// <summary>Takes the materials of the source in its place.</summary>
		public virtual void CopyValuesFrom(AECMaterialList source)
		{
			Clear();
			if (source != null)
				AddRange(source);
		}
	}
}
