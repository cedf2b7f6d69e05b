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

		public virtual IList PreparePageDialog(CyDialogPageArgs args)
		{
			return default(IList);
		}

		public virtual void Insert2DRep(ViewMan2D viewMan)
		{
		}

		public virtual void Insert3DRep(ViewMan3D viewMan)
		{
		}

		public virtual Tool GetMutationTool(Modifications modification)
		{
			return default(Tool);
		}

		public virtual bool IsMutableBy(Modifications modification)
		{
			return default(bool);
		}

		public virtual void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public virtual void OnReconstructReferences()
		{
		}

		public virtual void OnReconstructSolidGeometry()
		{
		}

		public virtual AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver)
		{
			return default(AECElement);
		}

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

		public virtual AECElement GetSectionElement(RoofSection parentSection)
		{
			return default(AECElement);
		}

		public virtual bool InsertIntoRoof(AECElement roofSection)
		{
			return default(bool);
		}

		public virtual bool InsertIntoRoof(RoofSection parentSection, bool addChild)
		{
			return default(bool);
		}

		public virtual void DocumentInsert(Document doc, BFoil foil)
		{
		}

		protected virtual bool CreateSolids()
		{
			return default(bool);
		}

		public virtual void ConstructSolidGeometry()
		{
		}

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

		public virtual string GetTypeName(object lOWER_FORMAT)
		{
			return default(string);
		}

		public virtual void InsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, HatchFillProperties hatchFillProperties)
		{
		}

		/// <summary>The object sub type under which the properties of the dormer's wall on a side are kept (1 front, 2 left, 3 right).</summary>
		public static int WallSubType(WallLocation location)
		{
			return (int)location + 1;
		}

		public virtual void PlaceWalls(BFoil foil)
		{
		}

		public virtual void DisposeVisualizationObject(bool boolean)
		{
		}

		public virtual void ClearSolidGeometry()
		{
		}

		public virtual void InitRoofSolids()
		{
		}

		public virtual void InitMaterials()
		{
		}

		public virtual bool WithRoofStructure { get; set; }

		public virtual PlanePN GetBackPlane()
		{
			return default(PlanePN);
		}

		public virtual Line3 GetWallAxis(BaseWall wall1, PlanePN pn1)
		{
			return default(Line3);
		}

		/// <summary>The height of the dormer's roof top above the level of its story.</summary>
		public virtual double GetMaxHeight()
		{
			return Roof == null ? 0.0 : Roof.Max.z - GetLevelZ();
		}

		public virtual List<IAECElement> Children { get; set; }

		public virtual void PlaceSingleWall(object value, PlanePN pn1, object lEFT, bool boolean)
		{
		}

		public virtual void RemoveChildElement(BaseWall wall2, bool boolean)
		{
		}

		public virtual void CopyDormerDataFrom(BaseDormer dormer)
		{
		}

		public virtual Solid CreateInverseDormerSolid(Poly3List basePolygon, CyRoofStyle roofLayer, int matID)
		{
			return default(Solid);
		}

		public virtual List<BaseProperties> Properties { get; set; }

		public virtual void AssignWalls(BaseObjectCollList walls)
		{
		}

		public virtual IEnumerable<Solid> Solids { get; set; }

		public BaseDormer(AECProperties dormerProps)
		{
			objectProps.Add(dormerProps);
		}

		public virtual void PlaceWalls(BFoil foil, bool boolean)
		{
		}
	}
}
