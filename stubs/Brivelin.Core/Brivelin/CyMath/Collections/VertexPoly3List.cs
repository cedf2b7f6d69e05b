// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Polygons whose vertices carry normals and texture coordinates; the stand-in keeps their points.
	/// </summary>
	[Serializable]
	public class VertexPoly3List : BaseList<Poly3>
	{
		public VertexPoly3List() { }

		public VertexPoly3List(IEnumerable<Poly3> collection) : base(collection) { }
	}
}
