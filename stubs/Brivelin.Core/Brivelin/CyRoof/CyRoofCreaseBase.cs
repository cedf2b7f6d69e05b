// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath;

namespace Brivelin.CyRoof
{
	public class CyRoofCreaseBase
	{
		public virtual int GetSurfaceCount()
		{
			return default(int);
		}

		public virtual CyRoofSurface GetSurface(int i)
		{
			return default(CyRoofSurface);
		}

		public virtual dynamic ParentSection { get; set; }

		public virtual double EavesHeight { get; set; }

		public virtual int Overhang { get; set; }

		public virtual Line2 GetRafterLine()
		{
			return default(Line2);
		}

		public virtual bool IsVerge { get; set; }

		public virtual List<CyRoofSurface> Surfaces { get; set; }

		/// <summary>Adds a surface to the crease; the surface refers to its crease.</summary>
		public virtual void AddSurface(CyRoofSurface surface)
		{
			(Surfaces = Surfaces ?? new List<CyRoofSurface>()).Add(surface);
			surface.Crease = this;
		}

		/// <summary>
		/// The frame of the crease's roof plane: origin at the first point of its first surface, x axis along
		/// that surface's first edge, z axis its normal turned upwards. Without a surface, the identity.
		/// </summary>
		public virtual Matrix34 ComputeMatrix()
		{
			CyRoofSurface surface = Surfaces == null ? null : Surfaces.FirstOrDefault(s => s.Points.Count >= 3);
			Plane plane = surface == null ? null : surface.GetPolygonPlane();
			if (plane == null)
			{
				return new Matrix34();
			}
			Vector3 origin = surface.Points[0];
			Vector3 zAxis = plane.Normal.z < 0.0 ? plane.Normal * -1.0 : plane.Normal;
			Vector3 xAxis = (surface.Points[1] - origin).Normalize();
			Vector3 yAxis = Vector3.CrossProduct(zAxis, xAxis).Normalize();
			return new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, zAxis.x, zAxis.y, zAxis.z, origin.x, origin.y, origin.z);
		}

		public virtual void RemoveSurface(object value)
		{
		}

		public virtual dynamic CreaseDataReference { get; set; }

		public virtual dynamic Pos { get; set; }

		public virtual dynamic Pitch { get; set; }

		public virtual RayXYZArray GetEdges(bool boolean)
		{
			return new RayXYZArray();
		}

		public virtual dynamic CurvePoints { get; set; }
	}
}
