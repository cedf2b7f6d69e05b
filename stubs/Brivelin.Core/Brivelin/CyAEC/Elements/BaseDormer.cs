// Stand-in for the program's missing core framework.
using Brivelin.CySolid;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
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
using System.Linq;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseDormer : AECRoofElement
	{
		/// <summary>Opens the undo entry of a change of the dormer, holding the dormer as it is.</summary>
		protected virtual void InitializeUpdateUndo()
		{
			if (objectDocument == null || objectDocument.DocUndoManager == null)
				return;
			objectDocument.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.TRANSFORMATION, GetTypeName(TypeNameCase.LOWER_FORMAT));
			objectDocument.DocUndoManager.AddElement(this);
		}

		/// <summary>The crease whose roof surface (of the roof engine) holds the point in plan, or null.</summary>
		public virtual RoofCrease GetRoofCreaseAtPos(Vector3 pos)
		{
			foreach (AECRoofSurface surface in FindChildren(typeof(AECRoofSurface), true))
				if (surface.RoofSurface != null && surface.RoofSurface.Crease != null && surface.RoofSurface.IsPointInside(pos))
					return surface.RoofSurface.Crease.CreaseDataReference as RoofCrease;
			return null;
		}

		/// <summary>Overridden by the parts' shapes, whose sections are elements; the base dormer has none to set.</summary>
		public virtual void RoofsectionsSetParent()
		{
		}

		public virtual DormerBaseProperties DormerProperties { get; set; }

		/// <summary>The roof a dormer shown as a tool's cursor is laid in for the moment (not inserted), or null.</summary>
		public virtual AECRoofElement ParentRoofTemporary { get; set; }

		/// <summary>The properties of the dormer's front wall: those of its properties under the front's wall sub type, or null.</summary>
		public virtual BaseWallProperties FrontWallProps { get { return SideProps<BaseWallProperties>(WallLocation.FRONT); } }

		public virtual BaseWallProperties LeftWallProps { get { return SideProps<BaseWallProperties>(WallLocation.LEFT); } }

		public virtual BaseWallProperties RightWallProps { get { return SideProps<BaseWallProperties>(WallLocation.RIGHT); } }

		/// <summary>The dormer's properties of that kind under the side's <see cref="WallSubType"/>, or null.</summary>
		private T SideProps<T>(WallLocation location) where T : BaseProperties
		{
			return objectProps.OfType<T>().FirstOrDefault(p => p.ObjectSubType == WallSubType(location));
		}

		private BaseLayoutProperties frontWallLayoutProps;
		private BaseLayoutProperties leftWallLayoutProps;
		private BaseLayoutProperties rightWallLayoutProps;

		/// <summary>The layout of the dormer's front wall: the one set, else that of its properties under the front's wall sub type (the one its dialog edits), or null.</summary>
		public virtual BaseLayoutProperties FrontWallLayoutProps { get { return frontWallLayoutProps ?? SideProps<BaseLayoutProperties>(WallLocation.FRONT); } set { frontWallLayoutProps = value; } }

		public virtual BaseLayoutProperties LeftWallLayoutProps { get { return leftWallLayoutProps ?? SideProps<BaseLayoutProperties>(WallLocation.LEFT); } set { leftWallLayoutProps = value; } }

		public virtual BaseLayoutProperties RightWallLayoutProps { get { return rightWallLayoutProps ?? SideProps<BaseLayoutProperties>(WallLocation.RIGHT); } set { rightWallLayoutProps = value; } }

		/// <summary>Hands the dormer's data to the roof engine's style: the engine is the CAD system's, so nothing is handed.</summary>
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

		/// <summary>Overridden by the parts' shapes, which place their walls then; the base dormer has nothing to insert.</summary>
		public virtual void DocumentInsert(Document doc, BFoil foil)
		{
		}

		/// <summary>Builds the dormer's roof solids: the solid kernel's work, so none are made (false).</summary>
		protected virtual bool CreateSolids()
		{
			return default(bool);
		}

		/// <summary>Overridden by the parts' shapes; the base element has none of its own (nothing rebuilt: false).</summary>
		public virtual bool Rebuild()
		{
			return default(bool);
		}

		/// <summary>The outline where the dormer's roof meets the roof under it: the roof engine's intersection, so none (an empty list).</summary>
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
				// The dormer takes its own copies of the properties (the tool that made it goes on using its own for its cursor and the next dormer).
				foreach (object props in propsList)
					objectProps.Add((BaseProperties)((BaseProperties)props).Clone());
			}
		}

		public virtual RoofSection ParentSection { get; set; }

		/// <summary>
		/// The dormer's plan: its front edge, its width along its section's reference edge from its local position (the
		/// frame of its front section's edge); none without a section.
		/// </summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			RoofSection section = ParentSection ?? (DormerProperties == null ? null : DormerProperties.ParentSection);
			if (section == null || section.ReferenceEdge == null)
				return null;
			Line3 edge = section.ReferenceEdge;
			Matrix34 frame = Matrix34.Translation(DormerProperties.LocalPosition.x, DormerProperties.LocalPosition.y, 0.0) * Matrix34.RotationZ(-Brivelin.CyMath.Util.Atan2(edge.p2.y - edge.p1.y, edge.p2.x - edge.p1.x)) * Matrix34.Translation(edge.p1.x, edge.p1.y, edge.p1.z);
			return new Brivelin.CyMath.Geo2D.Poly2(new[] { new Vector2(frame.MultPoint(new Vector3())), new Vector2(frame.MultPoint(new Vector3(DormerProperties.Width, 0.0, 0.0))) });
		}

		public BaseDormer(BaseDormer source)
			: base(source)
		{
		}

		public BaseDormer(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}

		/// <summary>The object sub type under which the properties of the dormer's wall on a side are kept (1 front, 2 left, 3 right).</summary>
		public static int WallSubType(WallLocation location)
		{
			return (int)location + 1;
		}

		/// <summary>Places the walls that the dormer's sides ask for and it has not got yet (see <see cref="PlaceSingleWall"/>).</summary>
		public virtual void PlaceWalls(BFoil foil)
		{
			PlaceWalls(foil, false);
		}

		/// <summary>Sets up the dormer's roof solids for a rebuild: the solid kernel's work, the stand-in keeps none.</summary>
		public virtual void InitRoofSolids()
		{
		}

		/// <summary>Sets up the materials the dormer is drawn with: the renderer's work, the stand-in draws nothing.</summary>
		public virtual void InitMaterials()
		{
		}

		public virtual bool WithRoofStructure { get; set; }

		/// <summary>
		/// The plane of the main roof at the dormer's back, where its side walls end: that of the lowest crease of the
		/// section the dormer stands in, through the section's reference edge and rising inward (to the edge's left) at
		/// the crease's pitch; null without a section, edge or crease.
		/// </summary>
		public virtual PlanePN GetBackPlane()
		{
			RoofSection section = ParentSection ?? (DormerProperties == null ? null : DormerProperties.ParentSection);
			if (section == null || section.ReferenceEdge == null || section.RoofCreases == null || section.RoofCreases.Count == 0)
				return null;
			Vector3 inward = InwardOf(section.ReferenceEdge);
			if (inward == null)
				return null;
			double pitch = section.RoofCreases[0].Pitch;
			return new PlanePN(new Vector3(section.ReferenceEdge.p1), inward * -Math.Sin(pitch) + Vector3.unitZ * Math.Cos(pitch));
		}

		/// <summary>
		/// The wall's axis run to the plane: the end of the axis nearer to where the wall's top (its story's level and
		/// height) meets the plane goes there, at the axis' height; null without axis or plane, or when the axis runs
		/// along the plane (a front wall), the caller then keeps the wall's axis.
		/// </summary>
		public virtual Line3 GetWallAxis(BaseWall wall1, PlanePN pn1)
		{
			Line3 axis = wall1 == null ? null : wall1.CenterLine;
			if (axis == null || pn1 == null)
				return null;
			Vector3 dir = new Vector3(axis.p2.x - axis.p1.x, axis.p2.y - axis.p1.y, 0.0);
			double denom = Vector3.DotProduct(pn1.Normal, dir);
			if (Math.Abs(denom) < Brivelin.CyMath.Util.Epsilon)
				return null;
			Vector3 top = new Vector3(axis.p1.x, axis.p1.y, wall1.Level + wall1.Height);
			double t = Vector3.DotProduct(pn1.Normal, pn1.Point - top) / denom;
			Line3 result = new Line3(axis);
			Vector3 end = t >= 0.5 ? result.p2 : result.p1;
			end.x = axis.p1.x + t * dir.x;
			end.y = axis.p1.y + t * dir.y;
			return result;
		}

		/// <summary>The horizontal unit vector to the left of the edge in plan (into the roof), or null for an edge without length.</summary>
		private static Vector3 InwardOf(Line3 edge)
		{
			Vector3 along = new Vector3(edge.p2.x - edge.p1.x, edge.p2.y - edge.p1.y, 0.0);
			if (along.Length < Brivelin.CyMath.Util.Epsilon)
				return null;
			along = along.Normalized();
			return new Vector3(-along.y, along.x, 0.0);
		}

		/// <summary>The dormer's section on a side, or null.</summary>
		private RoofSection SideSection(WallLocation location)
		{
			if (DormerProperties == null)
				return null;
			return location == WallLocation.FRONT ? DormerProperties.SecFront : location == WallLocation.LEFT ? DormerProperties.SecLeft : DormerProperties.SecRight;
		}

		/// <summary>The height of the dormer's roof top above the level of its story.</summary>
		public virtual double GetMaxHeight()
		{
			return Roof == null ? 0.0 : Roof.Max.z - GetLevelZ();
		}

		/// <summary>
		/// Places the dormer's wall on a side as its child (a new one when none is handed in): along the side's section
		/// edge with its face on the edge (the axis half its thickness inward), a side wall run to the back plane
		/// (<see cref="GetWallAxis"/>), with the side's wall properties and, at auto height, the dormer's height; the
		/// section then names the wall.
		/// </summary>
		public virtual void PlaceSingleWall(BaseWall wall, PlanePN pn1, WallLocation location, bool undoRedo)
		{
			RoofSection section = SideSection(location);
			Vector3 inward = section == null || section.ReferenceEdge == null ? null : InwardOf(section.ReferenceEdge);
			if (inward == null)
				return;
			BaseWallProperties props = location == WallLocation.FRONT ? FrontWallProps : location == WallLocation.LEFT ? LeftWallProps : RightWallProps;
			BaseLayoutProperties layout = location == WallLocation.FRONT ? FrontWallLayoutProps : location == WallLocation.LEFT ? LeftWallLayoutProps : RightWallLayoutProps;
			if (wall == null)
			{
				var propsList = new List<BaseProperties>();
				if (props != null)
					propsList.Add((BaseProperties)props.Clone());
				if (layout != null)
					propsList.Add((BaseProperties)layout.Clone());
				double thickness = layout != null ? layout.Thickness : props != null ? props.Thickness : 0.0;
				Vector3 offset = inward * (0.5 * thickness);
				wall = new BaseWall(Document, ParentStory, section.ReferenceEdge.p1 + offset, section.ReferenceEdge.p2 + offset, 0.0, 0.0, propsList);
				if (wall.Thickness <= 0.0)
					wall.Thickness = thickness;
			}
			if (wall.Props == null || wall.Props.AutoHeight)
				wall.Height = GetMaxHeight();
			Line3 axis = GetWallAxis(wall, pn1);
			if (axis != null)
				wall.CenterLine.CopyValuesFrom(axis);
			AddChildElement(wall, undoRedo);
			section.WallInfo.WallGuid = wall.ObjectGuid;
		}

		/// <summary>Takes the dormer data of <paramref name="dormer"/> that a copy does not bring along: the walls' layouts set from its walls and whether it has a roof structure (its walls' properties and layouts are among its properties, which a copy brings).</summary>
		public virtual void CopyDormerDataFrom(BaseDormer dormer)
		{
			if (dormer == null)
				return;
			frontWallLayoutProps = dormer.frontWallLayoutProps;
			leftWallLayoutProps = dormer.leftWallLayoutProps;
			rightWallLayoutProps = dormer.rightWallLayoutProps;
			WithRoofStructure = dormer.WithRoofStructure;
		}

		/// <summary>The solid kernel's work: the stand-in makes no solid (null), the caller then leaves the roof solid as it is.</summary>
		public virtual Solid CreateInverseDormerSolid(Poly3List basePolygon, CyRoofStyle roofLayer, int matID)
		{
			return default(Solid);
		}

		/// <summary>Makes the walls the dormer's side walls: a side's section names the wall whose face lies on its edge (the wall's axis half its thickness inward).</summary>
		public virtual void AssignWalls(BaseObjectCollList walls)
		{
			foreach (WallLocation location in new[] { WallLocation.FRONT, WallLocation.LEFT, WallLocation.RIGHT })
			{
				RoofSection section = SideSection(location);
				if (section == null || section.ReferenceEdge == null || section.WallInfo == null)
					continue;
				RayXYZ edge = new RayXYZ(section.ReferenceEdge, null);
				foreach (BaseWall wall in walls)
				{
					if (wall.CenterLine == null)
						continue;
					RayXYZ face = new RayXYZ(wall.CenterLine, null);
					Vector3 dir = face.Dir.Normalized();
					face.Org -= new Vector3(-dir.y, dir.x, 0.0) * (0.5 * wall.Thickness);
					double distance = 0.001;
					if (RayXYZ.LineAboutLine(face, edge, 0.001, ref distance))
					{
						section.WallInfo.WallGuid = wall.ObjectGuid;
						break;
					}
				}
			}
		}

		public BaseDormer(AECProperties dormerProps)
		{
			objectProps.Add(dormerProps);
		}

		/// <summary>Places the walls that the dormer's sides ask for (their wall info's Create) and it has not got yet, run to its back plane.</summary>
		public virtual void PlaceWalls(BFoil foil, bool undoRedo)
		{
			if (DormerProperties == null)
				return;
			BaseObjectCollList walls = FindChildren(typeof(BaseWall), false);
			PlanePN backPlane = GetBackPlane();
			foreach (WallLocation location in new[] { WallLocation.LEFT, WallLocation.RIGHT, WallLocation.FRONT })
			{
				RoofSection section = SideSection(location);
				if (section == null || section.WallInfo == null || !section.WallInfo.Create)
					continue;
				Guid guid = section.WallInfo.WallGuid;
				if (!walls.OfType<BaseWall>().Any(wall => wall.ObjectGuid == guid))
					PlaceSingleWall(null, backPlane, location, undoRedo);
			}
		}
	}
}
