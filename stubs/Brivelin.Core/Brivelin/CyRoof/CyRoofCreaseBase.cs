// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Geo2D;
using System;
using Brivelin.CyMath;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class CyRoofCreaseBase
	{
		public virtual int GetSurfaceCount()
		{
			return Surfaces == null ? 0 : Surfaces.Count;
		}

		public virtual CyRoofSurface GetSurface(int i)
		{
			return Surfaces[i];
		}

		public virtual CyRoofSection ParentSection { get; set; }

		public virtual double EavesHeight { get; set; }

		public virtual double Overhang { get; set; }

		/// <summary>The rafter's line in the section's profile: from <see cref="Pos"/> one unit up the slope at <see cref="Pitch"/>.</summary>
		public virtual Line2 GetRafterLine()
		{
			Vector2 start = Pos ?? new Vector2();
			return new Line2(new Vector2(start), new Vector2(start.x + Math.Cos(Pitch), start.y + Math.Sin(Pitch)));
		}

		public virtual bool IsVerge { get; set; }

		/// <summary>The level direction up the crease's slope (into the roof, square to its eaves).</summary>
		public virtual Vector3 SweepVector { get; set; }

		public virtual List<CyRoofSurface> Surfaces { get; set; }

		/// <summary>Adds a surface to the crease; the surface then belongs to it.</summary>
		public virtual void AddSurface(CyRoofSurface surface)
		{
			if (Surfaces == null)
				Surfaces = new List<CyRoofSurface>();
			Surfaces.Add(surface);
			surface.Crease = this;
		}

		/// <summary>
		/// The crease's frame: origin at the first point of its first surface, z axis the surface's
		/// upward normal, x axis level along the surface; the identity while it has no surface.
		/// </summary>
		public virtual Matrix34 ComputeMatrix()
		{
			Plane plane = Surfaces != null && Surfaces.Count > 0 ? Surfaces[0].GetPolygonPlane() : null;
			if (plane == null)
				return new Matrix34();
			Vector3 z = new Vector3(plane.Normal);
			if (z.z < 0)
				z = z * -1.0;
			Vector3 x = Vector3.CrossProduct(Vector3.unitZ, z);
			if (x.Length < Util.Epsilon)
				x = new Vector3(Vector3.unitX);
			x.Normalize();
			Vector3 y = Vector3.CrossProduct(z, x).Normalized();
			Vector3 o = Surfaces[0].Points[0];
			return new Matrix34(x.x, x.y, x.z, y.x, y.y, y.z, z.x, z.y, z.z, o.x, o.y, o.z);
		}

		public virtual void RemoveSurface(CyRoofSurface value)
		{
			if (Surfaces != null && Surfaces.Remove(value))
				value.Crease = null;
		}

		/// <summary>The crease data (the roof element's crease) this crease was made from.</summary>
		public virtual object CreaseDataReference { get; set; }

		/// <summary>Where the crease starts in its section's profile (x across the eaves, y up).</summary>
		public virtual Vector2 Pos { get; set; } = new Vector2();

		/// <summary>The pitch, in radians.</summary>
		public virtual double Pitch { get; set; }

		/// <summary>The edges of the crease's surfaces (see <see cref="CyRoofSurface.GetEdges"/>).</summary>
		public virtual RayXYZArray GetEdges(bool closed)
		{
			var rays = new RayXYZArray();
			if (Surfaces != null)
				foreach (CyRoofSurface surface in Surfaces)
					foreach (RayXYZ ray in surface.GetEdges(closed).Rays)
						rays.Add(ray);
			return rays;
		}

		/// <summary>The points of a curved crease's profile; null for a straight crease.</summary>
		public virtual Brivelin.CyMath.Collections.Vector3List CurvePoints { get; set; }
	}
}
