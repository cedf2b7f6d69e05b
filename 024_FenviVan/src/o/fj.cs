using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace o
{
	public class fj
	{
		public static bool FromNode(NcNode ncNode, out RayXYZ ray, out fj axis)
		{
			ray = default;
			axis = default;
			return default(bool);
		}

		public virtual CyRoofEdge mEdgeOnBegin { get; set; }

		public virtual CyRoofEdge mEdgeOnEnd { get; set; }

		public static fj FromAxis(RayXYZ rafterRay)
		{
			return default(fj);
		}

		public fj()
		{
		}

		public fj(CyRoofEdge edge, CyRoofEdge edgeAtEnd)
		{
		}
	}
}
