// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcNode : NcBaseNode
	{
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

		/// <summary>The node's frame in the model: its own matrix placed by its parents' (none is the identity).</summary>
		public virtual Matrix34 ComputeGlobalMatrix()
		{
			Matrix34 local = Matrix as Matrix34 ?? new Matrix34();
			NcNode parent = Parent as NcNode;
			return parent == null ? local : local * parent.ComputeGlobalMatrix();
		}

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
