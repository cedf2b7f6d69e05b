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
	public class BaseRoof : AECRoofElement
	{
		/// <summary>Raised when a document with roofs of an older kind has been loaded, for the plug-ins to convert them.</summary>
		public static event ConvertRoofEventHandler OnConvertRoof;

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool RebuildSurfaces()
		{
			return default(bool);
		}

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

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no layer: null).</summary>
		public virtual CyRoofStyle CreateLayer(RoofSolidHelpElement helpEle)
		{
			return default(CyRoofStyle);
		}

		public virtual void OnFoilChangedObject(BFoil sourceFoil, BFoil destinationFoil)
		{
		}

		public virtual void ClearOutsideCollars(ref RayXYZArray collars)
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no solid: null).</summary>
		public virtual Solid CreateInverseRoofSolid(bool withDormers, bool toTop, CyRoofStyle roofLayer, int matID)
		{
			return default(Solid);
		}

		public virtual void OnReconstructDormerReferences()
		{
		}

		public virtual void ShowTimberPartsList()
		{
		}

		protected virtual void InitRoofLayers()
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no layers computed: false).</summary>
		protected virtual bool ComputeLayers()
		{
			return default(bool);
		}

		protected virtual void ComputeRoofCladdingBottom()
		{
		}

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

		public virtual void ClippPurlins(Line2List edges, RayXYZArray purlins)
		{
		}

		/// <summary>The solid kernel's work: the stand-in makes no solid (null); callers log the failure and go on.</summary>
		public virtual Solid CreateInverseRoofSolid(bool toTop, CyRoofStyle roofLayer, object eNoDormers, int matID, int matID2, int int32)
		{
			return default(Solid);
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
