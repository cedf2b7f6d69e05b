// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CySolid;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using System;
using Brivelin.CyCore;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
	public class AECRoofElement : AECElement, Brivelin.CyCore.Quantities.IAreaProvider, Brivelin.CyCore.Quantities.ILengthProvider
	{
		/// <summary>The topmost roof element at or above the element (a section's roof), or null when it is none.</summary>
		public static AECRoofElement TopRoofElement(AECElement element)
		{
			AECRoofElement roof = element as AECRoofElement;
			while (roof != null && roof.Parent is AECRoofElement)
				roof = (AECRoofElement)roof.Parent;
			return roof;
		}

		/// <summary>Hands the roof's data to the roof engine's style; the engine is the CAD system's, so nothing is handed.</summary>
		public virtual void CopyValuesTo(CyRoofStyle destination)
		{
		}

		/// <summary>The NC tree of the roof's timber structure; building it is the CAD engine's work, so the tree is empty.</summary>
		public virtual Brivelin.CyNcStruct.NcTree CreateRoofStructureTree()
		{
			return new Brivelin.CyNcStruct.NcTree();
		}

		private RoofStyleBaseProperties roofProps;

		/// <summary>The roof's properties; a part of a roof (a section, a crease) without its own has its roof's.</summary>
		public virtual RoofStyleBaseProperties RoofProps
		{
			get { return roofProps ?? (Parent is AECRoofElement ? ((AECRoofElement)Parent).RoofProps : null); }
			set { roofProps = value; }
		}

		/// <summary>The level of the story the element stands on (that of its roof, or the story it is inserted in).</summary>
		public virtual double GetLevelZ()
		{
			Brivelin.CyAEC.Model.BStory story = ParentStory ?? Brivelin.CyAEC.AECManager.GetStoryFromFoil(Foil);
			return story != null ? story.Level : 0.0;
		}

		public virtual CyRoofStyle Roof { get; set; } = new CyRoofStyle();

		/// <summary>
		/// The polygons of the roof's surfaces in the model (those of a dormer below it stay with the
		/// dormer); computing them from the roof's outline is the roof engine's work, done before.
		/// </summary>
		/// <summary>The area of the roof's surfaces.</summary>
		public virtual Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
		{
			var polygons = new Poly3ExList();
			foreach (Poly3 polygon in GetRoofPolygons(Roof))
				polygons.Add(new Poly3Ex(polygon));
			return new Brivelin.CyCore.Quantities.AreaResult(polygons);
		}

		public virtual double GetArea(params object[] parameters)
		{
			return GetAreaResult(parameters).Area;
		}

		/// <summary>The edges of one kind (a <see cref="RoofLengthType"/>): telling eaves from ridges is the roof engine's work, so none in the stand-in.</summary>
		public virtual Brivelin.CyCore.Quantities.LengthResult GetLengthResult(params object[] parameters)
		{
			return new Brivelin.CyCore.Quantities.LengthResult(new Poly3List());
		}

		public virtual double GetLength(params object[] parameters)
		{
			double length = 0.0;
			foreach (Poly3 polygon in GetLengthResult(parameters).Polygons)
				length += polygon.Length;
			return length;
		}

		public virtual Poly3List GetRoofPolygons(CyRoofStyle roof)
		{
			Poly3List polygons = new Poly3List();
			CollectRoofPolygons(this, roof, polygons);
			return polygons;
		}

		// Surfaces are not searched for the finish plates below them, nor dormers for theirs. A surface that lies on
		// another style (a layer of the roof: a wind zone lies on the bottom cladding's) is not one of this style's.
		private static void CollectRoofPolygons(IBaseObject parent, CyRoofStyle roof, Poly3List polygons)
		{
			foreach (IBaseObject child in parent.BaseObjectList)
			{
				AECRoofSurface surface = child as AECRoofSurface;
				CyRoofStyle style = surface == null || surface.RoofSurface == null || surface.RoofSurface.Crease == null || surface.RoofSurface.Crease.ParentSection == null
					? null : surface.RoofSurface.Crease.ParentSection.ParentRoof;
				if (surface != null && surface.RoofSurface != null && (style == null || style == roof))
					polygons.Add(surface.RoofSurface);
				else if (surface == null && !(child is BaseDormer) && child.BaseObjectList != null)
					CollectRoofPolygons(child, roof, polygons);
			}
		}

		public virtual CyRoofStyle RoofCladdingBottom { get; set; } = new CyRoofStyle();

		public virtual CyRoofStyle RoofCladdingTop { get; set; } = new CyRoofStyle();

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool RebuildSurfaces(bool allLayers)
		{
			return default(bool);
		}

		/// <summary>The solid above a roof surface that cuts what reaches through it: the solid kernel's work, so none (callers cut nothing).</summary>
		public static Solid CreateRoofsurfaceInvertSolid(bool boolean, CyRoofStyle layerInfo, CyRoofSurface surface, int dataIndex, int int32)
		{
			return null;
		}

		/// <summary>Closes the gaps between the edges of a layer's surfaces: the roof engine's work, the stand-in's layers are left as they are.</summary>
		public static void RemoveSpacesBetweenEdges(CyRoofStyle layerInfo)
		{
		}

		/// <summary>The solid kernel's work: the stand-in makes no solid (null), the caller then unites nothing.</summary>
		public virtual Solid CreateInverseRoofSolid(bool toTop, CyRoofStyle roofLayer, object eDefault, int matID, int matID2, double value)
		{
			return default(Solid);
		}

		private Brivelin.CyAEC.Model.BStory parentStory;

		/// <summary>The story the roof stands on; an element of a roof (a dormer, a surface) has its roof's.</summary>
		public virtual Brivelin.CyAEC.Model.BStory ParentStory
		{
			get
			{
				if (parentStory != null)
					return parentStory;
				AECRoofElement roof = FindParent(typeof(AECRoofElement)) as AECRoofElement;
				return roof != null ? roof.ParentStory : null;
			}
			set { parentStory = value; }
		}

		public virtual Brivelin.CyAEC.Materials.AECMaterial MatRafter { get; set; }

		public virtual Brivelin.CyAEC.Materials.AECMaterial MatRidgePurlin { get; set; }

		/// <summary>Overridden by the parts' shapes, which trim the purlins to their sections' outline; the base element has no outline.</summary>
		public virtual void ClippPurlins(RayXYZArray rafterAxises)
		{
		}

		/// <summary>Adds the polygon's outline to the list as a face of a solid (its openings are not cut).</summary>
		public static void AddFacePoly(Poly3List polyList, Poly3 inv)
		{
			if (inv != null && inv.Points.Count >= 3)
				polyList.Add(new Poly3(inv));
		}

		public AECRoofElement()
		{
		}

		public AECRoofElement(Document doc)
			: base(doc)
		{
		}

		public AECRoofElement(AECRoofElement source)
			: base(source)
		{
		}

		protected AECRoofElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
