// Stand-in for the program's missing core framework.
using System.Runtime.Serialization;
using Brivelin.CyAEC.Model;
using Brivelin.CyNcStruct;
using Brivelin.CySolid;
using Brivelin.CyNcStruct.Lib3D;
using System.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseRoof : AECRoofElement
	{
		/// <summary>Raised when a document with roofs of an older kind has been loaded, for the plug-ins to convert them.</summary>
		public static event ConvertRoofEventHandler OnConvertRoof;

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool RebuildSurfaces()
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes, which pick their layers' surfaces by the flags; the base roof has no layers (none).</summary>
		public virtual Poly3List GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags surfaceFlags)
		{
			return new Poly3List();
		}

		/// <summary>The crease whose roof surface (of the roof engine) holds the point in plan, or null.</summary>
		public virtual RoofCrease GetRoofCreaseAtPos(Vector3 pos)
		{
			foreach (AECRoofSurface surface in FindChildren(typeof(AECRoofSurface), true))
				if (surface.RoofSurface != null && surface.RoofSurface.Crease != null && surface.RoofSurface.IsPointInside(pos))
					return surface.RoofSurface.Crease.CreaseDataReference as RoofCrease;
			return null;
		}

		/// <summary>Overridden by the parts' shapes, which rebuild their tree after a transform; the base roof has no tree of its own.</summary>
		public virtual void TransformedTree()
		{
		}

		/// <summary>The roof's plan: the polygon of its sections' eaves (none with fewer than three).</summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			IEnumerable<RoofSection> sections = RoofProps == null ? null : RoofProps.RoofSections as IEnumerable<RoofSection>;
			var plan = new Brivelin.CyMath.Geo2D.Poly2();
			if (sections != null)
				foreach (RoofSection section in sections)
					if (section.ReferenceEdge != null)
						plan.Points.Add(new Vector2(section.ReferenceEdge.p1));
			plan.Closed = true;
			return plan.PointCount < 3 ? null : plan;
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing changed: false).</summary>
		public virtual bool ChangeRoofSection(RoofSection section, RoofSection newData)
		{
			return default(bool);
		}

		/// <summary>The roof's layer that the help element asks for: the roof's style at the element's distances, with its layer properties (null without an element).</summary>
		public virtual CyRoofStyle CreateLayer(RoofSolidHelpElement helpEle)
		{
			return helpEle == null ? null : CyRoofStyle.CreateLayer(Roof, helpEle.distance, helpEle.layerProps);
		}

		/// <summary>Overridden by the parts' shapes; the base roof keeps nothing that depends on its foil.</summary>
		public virtual void OnFoilChangedObject(BFoil sourceFoil, BFoil destinationFoil)
		{
		}

		/// <summary>Overridden by the parts' shapes, which know their outline; the base roof keeps every collar.</summary>
		public virtual void ClearOutsideCollars(ref RayXYZArray collars)
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no solid: null).</summary>
		public virtual Solid CreateInverseRoofSolid(bool withDormers, bool toTop, CyRoofStyle roofLayer, int matID)
		{
			return default(Solid);
		}

		/// <summary>Overridden by the parts' shapes; the base roof holds no dormer references.</summary>
		public virtual void OnReconstructDormerReferences()
		{
		}

		/// <summary>Overridden by the parts' shapes, which have a timber list; the base roof has none to show.</summary>
		public virtual void ShowTimberPartsList()
		{
		}

		/// <summary>Sets up the roof's layer solids for a rebuild: the solid kernel's work, the stand-in keeps none.</summary>
		protected virtual void InitRoofLayers()
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no layers computed: false).</summary>
		protected virtual bool ComputeLayers()
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes, which compute their cladding layers; the base roof has none.</summary>
		protected virtual void ComputeRoofCladdingBottom()
		{
		}

		/// <summary>Overridden by the parts' shapes, whose sections are elements; the base roof has none to pair.</summary>
		protected virtual void SetOppositeSections()
		{
		}

		/// <summary>Builds the roof's layer solids: the solid kernel's work, so none are made (false).</summary>
		protected virtual bool CreateSolids()
		{
			return false;
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool Rebuild()
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes, whose sections are elements; the base roof has none to set.</summary>
		public virtual void RoofsectionsSetParent()
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no new roof: null).</summary>
		public virtual AECRoofElement NewRoof(RoofStyleBaseProperties props, bool createVisuMats)
		{
			return default(AECRoofElement);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no chimneys: false).</summary>
		public virtual bool GetAssignedChimneys(bool newAssign, out List<BaseChimney> chimList, out List<Solid> solidsToClipp)
		{
			chimList = default;
			solidsToClipp = default;
			return default(bool);
		}

		public BaseRoof()
		{
		}

		public BaseRoof(Document doc, BStory story, object value, object value2)
			: base(doc)
		{
			ParentStory = story;
		}

		public BaseRoof(BaseRoof source)
			: base(source)
		{
			ParentStory = source.ParentStory;
		}

		public BaseRoof(RoofStyleBaseProperties properties, bool boolean)
		{
		}

		/// <summary>
		/// Trims the purlins in plan to the roof's outline (the edges' start points in turn): each keeps the stretch
		/// from its first to its last point inside; one with nothing inside stays as it is.
		/// </summary>
		public virtual void ClippPurlins(Line2List edges, RayXYZArray purlins)
		{
			if (edges == null || purlins == null || edges.Count < 3)
				return;
			var outline = new Brivelin.CyMath.Geo2D.Poly2();
			foreach (Brivelin.CyMath.Geo2D.Line2 edge in edges)
				outline.Points.Add(new Vector2(edge.p1.x, edge.p1.y));
			outline.Closed = true;
			foreach (RayXYZ purlin in purlins)
			{
				Vector3 org = purlin.Org, dir = purlin.Dir;
				var axis = new Brivelin.CyMath.Geo2D.Line2(new Vector2(org.x, org.y), new Vector2(org.x + dir.x, org.y + dir.y));
				var cuts = new List<double> { 0.0, 1.0 };
				foreach (Brivelin.CyMath.Geo2D.Line2 edge in edges)
				{
					Brivelin.CyMath.Geo2D.IntersectionResult hit = axis.Intersection(edge);
					if (hit.IsIntersecting && hit.LambdaA > 0.0 && hit.LambdaA < 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						cuts.Add(hit.LambdaA);
				}
				cuts.Sort();
				double first = -1.0, last = -1.0;
				for (int i = 0; i + 1 < cuts.Count; i++)
				{
					double mid = 0.5 * (cuts[i] + cuts[i + 1]);
					if (cuts[i + 1] - cuts[i] > 1e-9 && outline.IsPointInside(new Vector2(org.x + dir.x * mid, org.y + dir.y * mid)))
					{
						if (first < 0.0)
							first = cuts[i];
						last = cuts[i + 1];
					}
				}
				if (first < 0.0)
					continue;
				purlin.Org = org + dir * first;
				purlin.Dir = dir * (last - first);
			}
		}

		protected CyRoofStyle roofDoubleLayer;

		public BaseRoof(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>The openings (roof windows, chimneys …) among the roof's children.</summary>
		public virtual BaseObjectCollList Openings
		{
			get { return FindChildren(typeof(BaseOpening), true); }
		}
	}
}
