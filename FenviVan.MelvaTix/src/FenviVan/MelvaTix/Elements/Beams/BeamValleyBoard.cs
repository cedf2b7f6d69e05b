using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamValleyBoard : BaseNcBeam
	{
		/// <summary>Read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BeamValleyBoard(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual Line3 EdgeCoords { get; set; }

		/// <summary>The board's node on the roof edge (<see cref="BaseNcBeam.CreateEdgeNode"/>); the board keeps the edge's line.</summary>
		public virtual NcNode GetNcNode(CyRoofEdge rfe)
		{
			Line3 edge;
			NcNode node = CreateEdgeNode(rfe, Properties.GetTypedObject(typeof(BeamValleyBoardProperties)) as BeamValleyBoardProperties, out edge);
			if (node != null)
				EdgeCoords = edge;
			return node;
		}

		/// <summary>The other edges of the surface and of its neighbour across the edge that lie on the edge's line (its parts where the edge is split).</summary>
		public static Vector3List GetNeighbourEdges(CyRoofEdge rfe, CyRoofSurface parentSurface)
		{
			return EdgesOnLine(rfe, parentSurface);
		}

		/// <summary>The edges of the surface and of its neighbour across the edge, other than the edge itself, whose ends both lie on the edge's line.</summary>
		private static Vector3List EdgesOnLine(CyRoofEdge rfe, CyRoofSurface surface)
		{
			Vector3List edges = new Vector3List();
			Vector3 end = rfe == null ? null : rfe.P2 ?? rfe.NextEdge;
			if (end == null)
				return edges;
			Vector3 dir = end - rfe;
			if (dir.Length < 1e-9)
				return edges;
			dir = dir * (1.0 / dir.Length);
			List<CyRoofSurface> surfaces = new List<CyRoofSurface> { surface };
			if (rfe.Info != null)
				surfaces.Add(rfe.Info.NeighbourSurface);
			foreach (CyRoofSurface s in surfaces)
			{
				if (s == null)
					continue;
				foreach (CyRoofEdge edge in s.GetEdgeList(true))
				{
					Vector3 edgeEnd = edge.P2 ?? edge.NextEdge;
					if (edge != rfe && edgeEnd != null && !edges.Contains(edge) && OnLine(rfe, dir, edge) && OnLine(rfe, dir, edgeEnd))
						edges.Add(edge);
				}
			}
			return edges;
		}

		private static bool OnLine(Vector3 org, Vector3 dir, Vector3 p)
		{
			Vector3 d = p - org;
			return (d - dir * d.DotProduct(dir)).Length < 1e-3;
		}

		public BeamValleyBoard()
		{
		}

		public BeamValleyBoard(Document document, BeamValleyBoardProperties dProps)
			: base(document)
		{
			objectProps.Add(dProps);
		}

		/// <summary>The valley's edges that refer to the board on the edge: those of the surface and its neighbour on the edge's line.</summary>
		public static Vector3List GetRefValleyEdges(CyRoofEdge info, CyRoofSurface roofSurface)
		{
			return EdgesOnLine(info, roofSurface);
		}
	}
}
