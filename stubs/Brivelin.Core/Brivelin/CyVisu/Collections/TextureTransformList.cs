// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>The texture placements of an element's materials.</summary>
	public class TextureTransformList : List<Transform3D>
	{
		/// <summary>Takes the placements of the source in its place.</summary>
		public virtual void CopyValuesFrom(TextureTransformList source)
		{
			Clear();
			if (source != null)
				AddRange(source);
		}
	}
}
