// Stand-in for the program's missing core framework.
using Brivelin.CySolid;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore;
using System.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseDormer : AECRoofElement
	{
		protected virtual void InitializeUpdateUndo()
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no mutation tool: null).</summary>
		public virtual Tool GetMutationTool(Modifications modification)
		{
			return default(Tool);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no crease: null).</summary>
		public virtual RoofCrease GetRoofCreaseAtPos(Vector3 pos)
		{
			return default(RoofCrease);
		}

		public virtual void RoofsectionsSetParent()
		{
		}

		public virtual DormerBaseProperties DormerProperties { get; set; }

		/// <summary>The roof a dormer shown as a tool's cursor is laid in for the moment (not inserted), or null.</summary>
		public virtual AECRoofElement ParentRoofTemporary { get; set; }

		public virtual BaseWallProperties FrontWallProps { get; set; }

		public virtual BaseWallProperties LeftWallProps { get; set; }

		public virtual BaseWallProperties RightWallProps { get; set; }

		public virtual BaseLayoutProperties FrontWallLayoutProps { get; set; }

		public virtual BaseLayoutProperties LeftWallLayoutProps { get; set; }

		public virtual BaseLayoutProperties RightWallLayoutProps { get; set; }

		public virtual void CopyValuesToCyRoof(CyRoofSection parentSection, CyRoofStyle destination, int dormerIndex)
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no section element: null).</summary>
		public virtual AECElement GetSectionElement(RoofSection parentSection)
		{
			return default(AECElement);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (not inserted: false).</summary>
		public virtual bool InsertIntoRoof(AECElement roofSection)
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (not inserted: false).</summary>
		public virtual bool InsertIntoRoof(RoofSection parentSection, bool addChild)
		{
			return default(bool);
		}

		public virtual void DocumentInsert(Document doc, BFoil foil)
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no solids made: false).</summary>
		protected virtual bool CreateSolids()
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool Rebuild()
		{
			return default(bool);
		}

		public virtual Poly3List GetBasePolygon(CyRoofStyle roof, double height)
		{
			return new Poly3List();
		}

		public BaseDormer()
		{
		}

		public BaseDormer(Document doc, RoofSection parent, bool cursoring, IList propsList)
			: base(doc)
		{
			if (propsList != null)
			{
				foreach (object props in propsList)
					objectProps.Add((BaseProperties)props);
			}
		}

		public virtual RoofSection ParentSection { get; set; }

		public BaseDormer(BaseDormer source)
			: base(source)
		{
		}

		public BaseDormer(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (no type name: null).</summary>
		public virtual string GetTypeName(object lOWER_FORMAT)
		{
			return default(string);
		}

		/// <summary>The object sub type under which the properties of the dormer's wall on a side are kept (1 front, 2 left, 3 right).</summary>
		public static int WallSubType(WallLocation location)
		{
			return (int)location + 1;
		}

		public virtual void PlaceWalls(BFoil foil)
		{
		}

		public virtual void InitRoofSolids()
		{
		}

		public virtual void InitMaterials()
		{
		}

		public virtual bool WithRoofStructure { get; set; }

		/// <summary>Dormer geometry the core would compute (left undone in the stand-in): null, callers then place no back wall.</summary>
		public virtual PlanePN GetBackPlane()
		{
			return default(PlanePN);
		}

		/// <summary>Dormer geometry the core would compute (left undone in the stand-in): null, the caller then keeps the wall's axis.</summary>
		public virtual Line3 GetWallAxis(BaseWall wall1, PlanePN pn1)
		{
			return default(Line3);
		}

		/// <summary>The height of the dormer's roof top above the level of its story.</summary>
		public virtual double GetMaxHeight()
		{
			return Roof == null ? 0.0 : Roof.Max.z - GetLevelZ();
		}

		public virtual void PlaceSingleWall(object value, PlanePN pn1, object lEFT, bool boolean)
		{
		}

		public virtual void RemoveChildElement(BaseWall wall2, bool boolean)
		{
		}

		public virtual void CopyDormerDataFrom(BaseDormer dormer)
		{
		}

		/// <summary>The solid kernel's work: the stand-in makes no solid (null), the caller then leaves the roof solid as it is.</summary>
		public virtual Solid CreateInverseDormerSolid(Poly3List basePolygon, CyRoofStyle roofLayer, int matID)
		{
			return default(Solid);
		}

		public virtual void AssignWalls(BaseObjectCollList walls)
		{
		}

		public BaseDormer(AECProperties dormerProps)
		{
			objectProps.Add(dormerProps);
		}

		public virtual void PlaceWalls(BFoil foil, bool boolean)
		{
		}
	}
}
