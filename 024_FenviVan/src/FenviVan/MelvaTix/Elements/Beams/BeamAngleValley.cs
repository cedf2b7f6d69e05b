using Brivelin.CyCore;
using Brivelin.CyMath;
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

		/// <summary>
		/// The rafter's node on the roof edge: its axis runs from the edge's start to its end (at level
		/// zero), with the rafter's section and the edge's length; the rafter keeps the edge's line.
		/// </summary>
		public virtual NcNode GetNcNode(CyRoofEdge rfe)
		{
			if (rfe == null || rfe.P2 == null)
				return null;
			Vector3 p1 = new Vector3(rfe);
			Vector3 p2 = new Vector3(rfe.P2);
			double length = (p2 - p1).Length;
			if (length < 1e-6)
				return null;
			BeamAngleValleyProperties props = Properties.GetTypedObject(typeof(BeamAngleValleyProperties)) as BeamAngleValleyProperties;
			NcNode node = new NcNode(null);
			node.Name = props != null && props.Bough != null ? props.Bough.Name : null;
			node.Matrix = Matrix34.FromTwoPoints(p1, p2);
			node.SetParaDouble("LX", length);
			if (props != null)
			{
				node.SetParaDouble("WY", props.Width);
				node.SetParaDouble("HZ", props.Height);
				props.Length = length;
			}
			EdgeCoords = new Line3(p1, p2);
			roofEdgeReference = rfe;
			return node;
		}

		public BeamAngleValley()
		{
		}

		public BeamAngleValley(Document document, BeamAngleValleyProperties dProps)
			: base(document)
		{
			objectProps.Add(dProps);
		}

	}
}
