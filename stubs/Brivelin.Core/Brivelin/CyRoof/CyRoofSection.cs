// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofSection
	{
		public virtual CyRoofCreaseBase GetCrease(int int32)
		{
			return default(CyRoofCreaseBase);
		}

		public virtual Line3 BaseLine { get; set; }

		public virtual int GetCreaseCount()
		{
			return default(int);
		}

		public virtual bool IsDormer { get; set; }

		public CyRoofSection()
		{
		}

		public CyRoofSection(object referenceEdge)
		{
		}
	}
}
