// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using System.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
	public class AECRoofSurface : AECRoofElement
	{
		/// <summary>Overridden by the parts' surface elements that change their shape; the base surface has none to change.</summary>
		public virtual void DoMutation()
		{
		}

		public virtual CyRoofSurface RoofSurface { get; set; }

		/// <summary>The surface's plan: its roof surface seen from above (none without one).</summary>
		public override Poly2 GetPoly2D(Brivelin.CyCore.ViewMan2D viewMan)
		{
			return RoofSurface == null || RoofSurface.PointCount < 3 ? null : RoofSurface.Flatten(Brivelin.CyMath.Util.AxisType.Z);
		}

		public virtual RoofSection ParentRoofSectionData { get; set; }

		public virtual void AddChildElement(AECElement area, bool boolean)
		{
			base.AddChildElement(area, boolean);
		}

		/// <summary>A copy of the surface (its edges, openings and crease) with each point moved by the matrix; null for null.</summary>
		public static CyRoofSurface SurfacePolyCloneFrom(CyRoofSurface srcPoly, Matrix34 m)
		{
			if (srcPoly == null)
				return null;
			CyRoofSurface copy = new CyRoofSurface();
			foreach (Vector3 p in srcPoly.Points)
			{
				Vector3 q = m != null ? m.MultPoint(p) : new Vector3(p);
				CyRoofEdge edge = p as CyRoofEdge;
				copy.Points.Add(edge != null ? new CyRoofEdge(q.x, q.y, q.z, edge.Info) : q);
			}
			copy.Closed = srcPoly.Closed;
			copy.Crease = srcPoly.Crease;
			copy.IsFromDormer = srcPoly.IsFromDormer;
			copy.Tag = srcPoly.Tag;
			if (srcPoly.Holes != null)
			{
				foreach (Brivelin.CyMath.Geo3D.Poly3 hole in srcPoly.Holes)
				{
					if (hole is CyRoofSurface)
						copy.AddHole(SurfacePolyCloneFrom((CyRoofSurface)hole, m));
				}
			}
			return copy;
		}

		public AECRoofSurface()
		{
		}

		public AECRoofSurface(Document doc)
			: base(doc)
		{
		}

		public AECRoofSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public virtual IMaterialList VisualizationMaterials { get; set; }

		/// <summary>The data the surface's dialog edits: copies of its properties (as BaseObject.PreparePageDialog).</summary>
		public virtual IList AddDialogPages(CyDialogPageArgs args)
		{
			return GetDataFromObject(true);
		}

		/// <summary>A copy of the surface with all its children (<see cref="AECElement.CloneWithChildren(TypeList, bool, Type, bool)"/>).</summary>
		public virtual AECElement CloneWithChildren()
		{
			return CloneWithChildren(null, true, null, false);
		}

		/// <summary>Takes the openings (roof windows, panels, chimneys) out of the surface, before they are cut in again.</summary>
		public virtual void ResetRoofSurface()
		{
			if (RoofSurface != null && RoofSurface.Holes != null)
				RoofSurface.Holes.Clear();
		}

		public AECRoofSurface(AECRoofSurface src)
			: base(src)
		{
		}
	}
}
