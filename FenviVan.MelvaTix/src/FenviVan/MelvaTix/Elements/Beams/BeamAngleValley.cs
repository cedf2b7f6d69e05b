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
	[Serializable]
	public class BeamAngleValley : BaseNcBeam
	{
		/// <summary>Read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BeamAngleValley(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual Line3 EdgeCoords { get; set; }

		public virtual CyRoofEdge roofEdgeReference { get; set; }

		/// <summary>The rafter's node on the roof edge (<see cref="BaseNcBeam.CreateEdgeNode"/>); the rafter keeps the edge's line and length.</summary>
		public virtual NcNode GetNcNode(CyRoofEdge rfe)
		{
			BeamAngleValleyProperties props = Properties.GetTypedObject(typeof(BeamAngleValleyProperties)) as BeamAngleValleyProperties;
			Line3 edge;
			NcNode node = CreateEdgeNode(rfe, props, out edge);
			if (node == null)
				return null;
			if (props != null)
				props.Length = (edge.P2 - edge.P1).Length;
			EdgeCoords = edge;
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
