// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodePyramid : CsgNodeSolid
	{
		public CsgNodePyramid(double width, double depth, double height) : base("Pyramid", width, depth, height) { }

		/// <summary>A four-sided pyramid over the width x depth base.</summary>
		protected override void BuildCentered(Solid solid)
		{
			double w = 0.5 * SolidWidth, d = 0.5 * SolidDepth, h = 0.5 * SolidHeight;
			Vector3 apex = new Vector3(0, 0, h);
			Vector3[] b = { new Vector3(-w, -d, -h), new Vector3(w, -d, -h), new Vector3(w, d, -h), new Vector3(-w, d, -h) };
			Poly3List faces = new Poly3List();
			faces.Add(new Poly3(new[] { b[3], b[2], b[1], b[0] }));
			for (int i = 0; i < 4; i++)
			{
				faces.Add(new Poly3(new[] { b[i], b[(i + 1) % 4], apex }));
			}
			solid.Construct(faces);
		}
	}
}
