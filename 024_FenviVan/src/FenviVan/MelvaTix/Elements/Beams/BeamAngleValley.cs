using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamAngleValley : BaseNcBeam
	{
		public virtual Line3 EdgeCoords { get; set; }

		public virtual CyRoofEdge roofEdgeReference { get; set; }

		public virtual void SetManuel(object geometrical)
		{
		}

		public virtual NcNode GetNcNode(CyRoofEdge rfe)
		{
			return default(NcNode);
		}

		public BeamAngleValley()
		{
		}

		public BeamAngleValley(Document document, BeamAngleValleyProperties dProps)
		{
		}

	}
}
