// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	[Serializable]
	public class NcNode : NcBaseNode
	{
		/// <summary>The node's solid as one object (null where the node works with its solid list).</summary>
		public virtual object SolidObject { get; set; }

		/// <summary>The box solid the NC engine builds for the node (for collision tests); null until built.</summary>
		public virtual SolidObj boxObject { get; set; }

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

		protected NcNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			Typ = info.GetInt32("typ");
			Matrix = (Matrix34)info.GetValue("matrix", typeof(Matrix34));
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("typ", Typ);
			info.AddValue("matrix", Matrix);
		}

		public virtual int Typ { get; set; }

		/// <summary>Hangs the bough under this node; returns it.</summary>
		/// <summary>Hangs <paramref name="node"/> under this node; returns it.</summary>
		public virtual NcNode AddClient(NcNode node)
		{
			if (node != null)
			{
				node.mParent = this;
				Clients.Add(node);
			}
			return node;
		}

		public virtual NcNode InsertBough(NcNode bough)
		{
			if (bough != null)
				Clients.Add(bough);
			return bough;
		}

		public virtual Matrix34 Matrix { get; set; }

		/// <summary>The node's frame in the model: its own matrix placed by its parents' (none is the identity).</summary>
		public virtual Matrix34 ComputeGlobalMatrix()
		{
			Matrix34 local = Matrix ?? new Matrix34();
			foreach (NcMovementTranslation translation in Movements)
			{
				local = local * Matrix34.Translation(translation.Vector.x, translation.Vector.y, translation.Vector.z);
			}
			NcNode parent = Parent as NcNode;
			return parent == null ? local : local * parent.ComputeGlobalMatrix();
		}

		/// <summary>Puts the node's coordinates into the frame <paramref name="value"/>.</summary>
		public virtual void TransformCoordinates(bool boolean, object value)
		{
			Matrix34 frame = value as Matrix34;
			if (frame != null)
				Matrix = frame;
		}

		/// <summary>NC machining, the CAD engine's work: the stand-in has no NC tree to add a beam node to (null).</summary>
		public virtual NcNode CreateBeamNode(bool boolean, string strName, RayXYZ xr, object hor, double x, double y, object matRafter)
		{
			return default(NcNode);
		}

		/// <summary>Sets the named parameter (adds it where the node has none).</summary>
		/// <summary>
		/// A beam node hung under this one: its axis frame <paramref name="matrix"/>, its length along x and its
		/// section (width, height) as parameters LX, WY, HZ. Its solid is the timber engine's work.
		/// </summary>
		public virtual NcNode CreateBeamNode(bool boolean, string strName, Matrix34 matrix, object posture, double length, double width, double height, int int32)
		{
			NcNode node = new NcNode(this);
			node.Name = strName;
			node.Matrix = matrix;
			node.SetParaDouble("LX", length);
			node.SetParaDouble("WY", width);
			node.SetParaDouble("HZ", height);
			Clients.Add(node);
			return node;
		}

		/// <summary>A beam node along <paramref name="edge"/>, its section <paramref name="width"/> by <paramref name="height"/>.</summary>
		public virtual NcNode CreateBeamNode(bool boolean, string strName, Matrix34 matrix, double length, Brivelin.CyMath.Collections.Vector3List edge, double width, double height, int int32)
		{
			return CreateBeamNode(boolean, strName, matrix, null, length, width, height, int32);
		}

		/// <summary>A beam node of the cross-section <paramref name="section"/> (its box gives width and height).</summary>
		public virtual NcNode CreateBeamNode(bool boolean, string strName, Matrix34 matrix, double length, Brivelin.CyMath.Collections.Vector3List edge, Brivelin.CyMath.Geo2D.Poly2 section, int int32)
		{
			Brivelin.CyMath.Geo2D.BBox2 box = section.GetBBox();
			return CreateBeamNode(boolean, strName, matrix, null, length, box.Width, box.Height, int32);
		}

		/// <summary>A node without geometry hung under this one, grouping the nodes put under it.</summary>
		public virtual NcNode CreateLogicalNode(string strName)
		{
			NcNode node = new NcNode(this);
			node.Name = strName;
			Clients.Add(node);
			return node;
		}

		public virtual void SetParaDouble(string value, double width)
		{
			NcPara para = Parameter.Find(value);
			if (para == null)
				Parameter.Add(new NcPara(value, width));
			else
				para.mVal.dVal = width;
		}

		/// <summary>NC machining, the CAD engine's work: the stand-in has no cut nodes (false).</summary>
		public virtual bool CNC_IsCutNode(int cutTypeOpposite)
		{
			return default(bool);
		}

		/// <summary>NC machining, the CAD engine's work: the stand-in places no saw cut (null).</summary>
		public virtual object BeamTrimOnPlane(Vector3 pt, PlanePN plane, object value, int int32, object none)
		{
			return null;
		}

		/// <summary>NC machining, the CAD engine's work: the stand-in places no operation (null).</summary>
		public virtual object CNC_PlaceMachineOperation(object value, object locPt)
		{
			return null;
		}

	}
}
