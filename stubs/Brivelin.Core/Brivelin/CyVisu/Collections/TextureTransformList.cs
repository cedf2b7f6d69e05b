// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>The texture placements of an element's materials.</summary>
	[System.Serializable]
	public class TextureTransformList : Brivelin.CyMath.Collections.Transform3DList
	{
	}
}
