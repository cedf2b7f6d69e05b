using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamValleyBoard : BaseNcBeam
	{
		public virtual Line3 EdgeCoords { get; set; }

		public virtual dynamic FindParent(Type type)
		{
			return null;
		}

		public virtual void SetManuel(object geometrical)
		{
		}

		public virtual bool IsManuel(object geometrical)
		{
			return default(bool);
		}

		public virtual NcNode GetNcNode(CyRoofEdge rfe)
		{
			return default(NcNode);
		}

		public virtual NcNode Bough { get; set; }

		public static Vector3List GetNeighbourEdges(CyRoofEdge rfe, object parentSurface)
		{
			return new Vector3List();
		}

		public virtual CyRoofEdge Tag { get; set; }

		public virtual void ConstructSolidGeometry()
		{
		}

		public BeamValleyBoard()
		{
		}

		public BeamValleyBoard(Document document, BeamValleyBoardProperties dProps)
		{
		}

		public virtual void CopyMaterialFrom(object value)
		{
		}

		public static Vector3List GetRefValleyEdges(CyRoofEdge info, CyRoofSurface roofSurface)
		{
			return new Vector3List();
		}
	}
}
