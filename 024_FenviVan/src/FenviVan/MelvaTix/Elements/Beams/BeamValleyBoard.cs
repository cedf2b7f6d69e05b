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
	public class BeamValleyBoard : BaseNcBeam
	{
		public virtual Line3 EdgeCoords { get; set; }

		public virtual void SetManuel(object geometrical)
		{
		}

		/// <summary>
		/// The board's node on the roof edge: its axis runs from the edge's start to its end (at level
		/// zero), with the board's section and the edge's length; the board keeps the edge's line.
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
			BeamValleyBoardProperties props = Properties.GetTypedObject(typeof(BeamValleyBoardProperties)) as BeamValleyBoardProperties;
			NcNode node = new NcNode(null);
			node.Name = props != null && props.Bough != null ? props.Bough.Name : null;
			node.Matrix = Matrix34.FromTwoPoints(p1, p2);
			node.SetParaDouble("LX", length);
			if (props != null)
			{
				node.SetParaDouble("WY", props.Width);
				node.SetParaDouble("HZ", props.Height);
			}
			EdgeCoords = new Line3(p1, p2);
			return node;
		}

		public static Vector3List GetNeighbourEdges(CyRoofEdge rfe, object parentSurface)
		{
			return new Vector3List();
		}

		public BeamValleyBoard()
		{
		}

		public BeamValleyBoard(Document document, BeamValleyBoardProperties dProps)
			: base(document)
		{
			objectProps.Add(dProps);
		}

		public static Vector3List GetRefValleyEdges(CyRoofEdge info, CyRoofSurface roofSurface)
		{
			return new Vector3List();
		}
	}
}
