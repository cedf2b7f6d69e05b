// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath.Collections
{
	/// <summary>A list of transformations (the texture placements of an element's materials ...).</summary>
	[Serializable]
	public class Transform3DList : List<Transform3D>
	{
		/// <summary>Takes the placements of the source in its place.</summary>
		public virtual void CopyValuesFrom(Transform3DList source)
		{
			Clear();
			if (source != null)
				AddRange(source);
		}
	}
}
