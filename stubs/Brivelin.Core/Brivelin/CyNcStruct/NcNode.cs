// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcNode : NcBaseNode
	{
		/// <summary>The node's solid as one object (null where the node works with its solid list).</summary>
		public virtual object SolidObject { get; set; }

		/// <summary>The tree the node hangs in: its topmost parent.</summary>
		public object GetParentTree()
		{
			NcBaseNode node = this;
			while (node.Parent != null)
				node = node.Parent;
			return node;
		}

		/// <summary>The box of the beam in its own coordinates; computing it needs the CNC solids, so the stand-in gives none (false).</summary>
		public bool BeamGetLocalBox(bool workWithSolids, out Brivelin.CyMath.Vector3 min, out Brivelin.CyMath.Vector3 max, out Brivelin.CyMath.Matrix34 matrix)
		{
			min = null;
			max = null;
			matrix = null;
			return false;
		}

		public NcNode(NcBaseNode parent)
			: base(parent)
		{
		}

		public virtual dynamic Typ { get; set; }

		/// <summary>Hangs the bough under this node; returns it.</summary>
		public virtual NcBough InsertBough(NcBough bough)
		{
			if (bough != null)
				Clients.Add(bough);
			return bough;
		}

		public virtual dynamic Matrix { get; set; }

		public virtual void TransformCoordinates(bool boolean, object value)
		{
		}

		public virtual NcNode CreateBeamNode(bool boolean, string strName, RayXYZ xr, object hor, double x, double y, object matRafter)
		{
			return default(NcNode);
		}

		public virtual void SetParaDouble(string value, object width)
		{
		}

		public virtual bool CNC_IsCutNode(int cutTypeOpposite)
		{
			return default(bool);
		}

		public virtual dynamic BeamTrimOnPlane(Vector3 pt, PlanePN plane, object value, int int32, object none)
		{
			return null;
		}

		public virtual dynamic CNC_PlaceMachineOperation(object value, object locPt)
		{
			return null;
		}

	}
}
