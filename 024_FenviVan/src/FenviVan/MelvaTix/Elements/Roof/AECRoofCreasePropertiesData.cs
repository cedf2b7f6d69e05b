using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class AECRoofCreasePropertiesData
	{
		public class ConstructionAxis
		{
			public ConstructionAxis()
			{
			}

			public ConstructionAxis(int typ, Matrix34 mPurlin, TemplatePurlin purlin, BaseRoofCrease crease, int purlinIndex)
			{
			}

			public ConstructionAxis(int int32, Matrix34 mPurlinOld, TemplatePurlin ridgePurlin, BaseRoofCrease crease)
			{
			}

			public virtual bool IsInsideSurface { get; set; }

			public virtual dynamic crease { get; set; }

			public virtual dynamic jointedAxisBegin { get; set; }

			public virtual dynamic jointedAxisEnd { get; set; }

			public virtual dynamic purlin { get; set; }

			public virtual dynamic tag { get; set; }

			public virtual int typ { get; set; }

			public ConstructionAxis(AECRoofCreasePropertiesData.ConstructionAxis crossAxis)
			{
			}
		}

		public class JackRafterEdges
		{
			public virtual CyRoofEdge mEdgeOnBegin { get; set; }

			public virtual CyRoofEdge mEdgeOnEnd { get; set; }

			public JackRafterEdges()
			{
			}

			public JackRafterEdges(CyRoofEdge buildEdge1, CyRoofEdge buildEdge2)
			{
			}
		}
	}
}
