// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using Brivelin.CyNcStruct.Lib3D;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct.CAM
{
	public class NcPage
	{
		public NcPage()
		{
		}

		/// <summary>The page's extent along its axes.</summary>
		public virtual double sizeX { get; set; }

		/// <summary>The page of the node's body: its frame is the node's (the body's other pages are the NC engine's).</summary>
		public NcPage(NcNode bough, eRefPageTyp page, bool boolean)
		{
			node = bough;
		}

		private readonly NcNode node;

		/// <summary>The page of the node's solid it lies on; pages are the NC engine's, its stand-in gives the global one.</summary>
		public static eRefPageTyp GetBottomPage(NcNode info)
		{
			return eRefPageTyp.Global;
		}

		public static eRefPageTyp Page(int bottomPage)
		{
			return (eRefPageTyp)bottomPage;
		}

		public virtual double sizeZ { get; set; }

		/// <summary>NC machining, the CAD engine's work: the stand-in has no page geometry (null), as GetRay.</summary>
		public virtual PlanePN GetPlaneXY(double sizeZ = 0.0)
		{
			return default(PlanePN);
		}

		public virtual Matrix34 matrixInvers { get; set; }

		public virtual double sizeY { get; set; }

		/// <summary>NC machining, the CAD engine's work: the stand-in has no page geometry (null), as GetRay.</summary>
		public virtual PlanePN GetPlaneXZ(double offsetY)
		{
			return default(PlanePN);
		}

		public NcPage(NcNode ncPage, eRefPageTyp xyPlane)
		{
		}

		public virtual Matrix34 matrix { get; set; }

		/// <summary>The ray along the node's axis (its frame's x) through (<paramref name="u"/>, <paramref name="v"/>) across it (its y and z); null without a node frame.</summary>
		public virtual RayXYZ GetRay(double u, double v)
		{
			if (node == null || node.Matrix == null)
				return null;
			Matrix34 frame = node.ComputeGlobalMatrix();
			return new RayXYZ(false, frame.Origin + frame.YAxis * u + frame.ZAxis * v, new Vector3(frame.m11, frame.m12, frame.m13));
		}
	}
}
