/*
 * Drawing of the preview for the building-extension tool: it shows where the selected walls,
 * supports, chimneys and roof reference edges would land once moved by the tool's current
 * translation. Draw builds 2D outline lines and Draw3D builds a 3D scene node, both from the
 * owning ExtendBuildingTool's HittedObjects, ChooseRect and Translation. Endpoints inside the
 * selection rectangle are moved and endpoints outside stay put, so a wall or roof edge crossing
 * the rectangle border is shown stretched. Supports and chimneys are copied whole. Draw calls
 * UpdateTranslation before reading Translation, so the 2D preview follows the mouse point it is
 * given.
 */
using System;
using System.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	public class ExtendBuildingCursor : Cursor
	{
		private Vector3 startPoint;
		/// <summary>
		/// Height that Draw3D puts in place of the cursor node's z; the tool passes its minZ, the
		/// lowest story or foil level among the stories it searched.
		/// </summary>
		private double z;
		/// <summary>
		/// Given to the geometry node when DrawCursor first creates it; later calls reuse that node
		/// through Cursor3D and keep this identifier.
		/// </summary>
		private Guid guid;

		public ExtendBuildingCursor(Tool Tool, Vector3 startPoint, double z) : base(Tool)
		{
			this.startPoint = startPoint;
			this.z = z;
			this.guid = Guid.NewGuid();
		}

		/// <summary>
		/// Adds a closed box to gn that runs along the line, kSideLength on each side of it in plan
		/// and kHeight tall from the line's start height. Example: a=(0,0), b=(1,0) gives ux=(1,0),
		/// corners offset 0.02 to each side, a box 1 long, 0.04 wide and 0.04 high. Each face is
		/// four AddVertex calls closed by AddFace.
		/// </summary>
		private void DrawBeamCursor(Line3 line, IGeometryNode gn)
		{
			double kSideLength = 0.02;
			double kHeight = 0.04;
			double kDelta = 0;

			if (line == null)
			{
				return;
			}

			// Both ends use p1's height, so a sloped reference edge still gives a level box.
			double z = line.p1.z;
			Vector3 a = line.p1;
			Vector3 b = line.p2;

			Vector2 ux = new Vector2(b-a).Normalized();

			Vector2 pa = new Vector2(a);
			Vector2 pb = new Vector2(b);

			Vector2 px = ux.Perpendiculared();
			Vector2 py = ux.PerpendicularedRight();

			// a1 and b1 lie on one side of the line and a2 and b2 on the other; the six faces
			// below are the four walls of the box, then its bottom and its top.
			Vector2 a1 = pa.AddedToPoint(kSideLength, py);
			Vector2 b1 = pb.AddedToPoint(kSideLength, py);
			Vector2 b2 = pb.AddedToPoint(kSideLength, px);
			Vector2 a2 = pa.AddedToPoint(kSideLength, px);

			gn.AddVertex(a1.x, a1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b1.x, b1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b1.x, b1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(a1.x, a1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddFace();
			
			gn.AddVertex(b1.x, b1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b2.x, b2.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b2.x, b2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(b1.x, b1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddFace();

			gn.AddVertex(b2.x, b2.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(a2.x, a2.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(a2.x, a2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(b2.x, b2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddFace();

			gn.AddVertex(a2.x, a2.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(a1.x, a1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(a1.x, a1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(a2.x, a2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddFace();
			
			// Bottom face at height z.
			gn.AddVertex(a1.x, a1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b1.x, b1.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(b2.x, b2.y, z - kDelta, kDelta, kDelta);
			gn.AddVertex(a2.x, a2.y, z - kDelta, kDelta, kDelta);
			gn.AddFace();
			
			// Top face
			gn.AddVertex(a1.x, a1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(b1.x, b1.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(b2.x, b2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddVertex(a2.x, a2.y, z + kHeight - kDelta, kDelta, kDelta);
			gn.AddFace();
		}

		/// <summary>
		/// Rebuilds the 3D preview node from the tool's chosen objects and stores it in Cursor3D.
		/// Unlike Draw, it does not call UpdateTranslation and uses whatever translation the tool
		/// already holds.
		/// </summary>
		private void DrawCursor(Vector3 point, IViewMapGeo viewMap, ExtendBuildingTool tool)
		{
			ViewMan3D vm = viewMap.ViewMan as ViewMan3D;
			if (tool != null && tool.HittedObjects != null && tool.ChooseRect != null)
			{
				IGeometryNode geometryNode;
				if (Cursor3D == null)
				{
					geometryNode = SceneManager.CreateGeometryNode();
					geometryNode.GUID = guid;
				}
				else
				{
					// An existing Cursor3D that is not a geometry node stops the method, so
					// nothing is drawn and Cursor3D is not replaced.
					geometryNode = Cursor3D as IGeometryNode;
					if (geometryNode == null)
					{
						return;
					}

					// A reused node is emptied first so each call shows only the current frame's
					// geometry.
					geometryNode.RemoveChildren();
					geometryNode.ClearGeometry();
				}

				foreach (IBaseObject obj in tool.HittedObjects)
				{
					BaseObject bo = (BaseObject)obj;
					BaseWall wall = bo as BaseWall;
					if (wall != null)
					{
						// The centre line is copied so moving its endpoints does not change the
						// wall itself.
						Line3 line3 = new Line3(wall.CenterLine);
						if (tool.ChooseRect.IsPointInside(line3.p1, true, true))
						{
							line3.p1.Translate(tool.Translation);
						}
						if (tool.ChooseRect.IsPointInside(line3.p2, true, true))
						{
							line3.p2.Translate(tool.Translation);
						}

						// When the wall adds no 3D cursor, the object goes on to the support,
						// chimney and roof checks below.
						if (wall.AddCursor3D(line3, geometryNode))
						{
							continue;
						}
					}

					BaseSupport support = bo as BaseSupport;
					if (support != null)
					{
						// Supports and chimneys are shown by a copy of their cursoring object or
						// visualization; no translation is applied to these clones here.
						ISceneNode clone = vm.GetCursoringObject(support);
						if (clone == null)
						{
							ISceneNode visualization = support.GetVisualizationObject();
							if (visualization != null)
							{
								clone = (ISceneNode)visualization.Clone();
							}
						}
						if (clone != null)
						{
							geometryNode.AddChild(clone);
						}

						continue;
					}

					BaseChimney chimney = bo as BaseChimney;
					if (chimney != null)
					{
						ISceneNode clone = vm.GetCursoringObject(chimney);
						if (clone == null)
						{
							ISceneNode visualization = chimney.GetVisualizationObject();
							if (visualization != null)
							{
								clone = (ISceneNode)visualization.Clone();
							}
						}
						if (clone != null)
						{
							geometryNode.AddChild(clone);
						}

						continue;
					}

					BaseRoof roof = bo as BaseRoof;
					if (roof != null)
					{
						// Only direct roof sections are searched (the false argument), and each
						// section is shown through its reference edge.
						foreach (IBaseObject section in roof.FindChildren(typeof(BaseRoofSection), false))
						{
							BaseRoofSection roofSection = ((BaseObject) section) as BaseRoofSection;
							if (roofSection != null)
							{
								bool chosen = false;
								Line3 reference = ((RoofSection) roofSection.SectionProperties.Data).ReferenceEdge;
								Line3 translatedReference = new Line3(reference);
								if (tool.ChooseRect.IsPointInside(reference.p1, true, true))
								{
									chosen = true;
									translatedReference.p1.Translate(tool.Translation);
								}
								if (tool.ChooseRect.IsPointInside(reference.p2, true, true))
								{
									chosen = true;
									translatedReference.p2.Translate(tool.Translation);
								}

								// A section with neither end inside the rectangle is left out of
								// the preview.
								if (chosen)
								{
									DrawBeamCursor(translatedReference, geometryNode);
								}
							}
						}
					}
				}

				Cursor3D = geometryNode;
			}
		}

		/// <summary>
		/// Builds the 2D preview into Lines3D, which is cleared first so nothing from the last
		/// frame remains. It runs only for a 2D view map with a view manager.
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			Lines3D.Clear();
			
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null)
			{
				return; // Only draw this cursor in 2D
			}
			if (viewMap2D.ViewMan == null)
			{
				return;
			}

			ExtendBuildingTool ebt = Tool as ExtendBuildingTool;
			if (ebt != null && ebt.HittedObjects != null && ebt.ChooseRect != null)
			{
				// Brings the tool's translation up to the current mouse point before any geometry
				// is moved by it.
				ebt.UpdateTranslation(point);

				foreach (IBaseObject obj in ebt.HittedObjects)
				{
					BaseObject bo = (BaseObject)obj;
					BaseWall wall = bo as BaseWall;
					if (wall != null)
					{
						Line3 line3 = new Line3(wall.CenterLine);
						if (ebt.ChooseRect.IsPointInside(line3.p1, true, true))
						{
							line3.p1.Translate(ebt.Translation);
						}
						if (ebt.ChooseRect.IsPointInside(line3.p2, true, true))
						{
							line3.p2.Translate(ebt.Translation);
						}

						// A null result lets the object fall through to the support, chimney and
						// roof checks below.
						Poly3ExList polys = wall.CursorPolys(line3, viewMap);
						if (polys != null)
						{
							Lines3DAddPolys(polys);
							continue;
						}
					}

					BaseSupport support = bo as BaseSupport;
					if (support != null)
					{
						if (support.FacesPolys.Count > 0)
						{
							// The face polygons are copied before translating so the support's own
							// faces stay where they are; the whole support moves, with no check
							// against the rectangle.
							Poly3ExList polys = new Poly3ExList();
							foreach (Poly3Ex poly in support.FacesPolys)
							{
								polys.Add(new Poly3Ex(poly));
							}
							polys.Translate(ebt.Translation);
							Lines3DAddPolys(polys);
						}

						continue;
					}

					BaseChimney chimney = bo as BaseChimney;
					if (chimney != null)
					{
						if (chimney.FacesPolys.Count > 0)
						{
							Poly3ExList polys = new Poly3ExList();
							foreach (Poly3Ex poly in chimney.FacesPolys)
							{
								polys.Add(new Poly3Ex(poly));
							}
							polys.Translate(ebt.Translation);
							Lines3DAddPolys(polys);
						}

						continue;
					}

					BaseRoof roof = bo as BaseRoof;
					if (roof != null)
					{
						foreach (IBaseObject section in roof.FindChildren(typeof(BaseRoofSection), false))
						{
							BaseRoofSection roofSection = ((BaseObject) section) as BaseRoofSection;
							if (roofSection != null)
							{
								bool chosen = false;
								Line3 reference = ((RoofSection) roofSection.SectionProperties.Data).ReferenceEdge;
								Line3 translatedReference = new Line3(reference);
								if (ebt.ChooseRect.IsPointInside(reference.p1, true, true))
								{
									chosen = true;
									translatedReference.p1.Translate(ebt.Translation);
								}
								if (ebt.ChooseRect.IsPointInside(reference.p2, true, true))
								{
									chosen = true;
									translatedReference.p2.Translate(ebt.Translation);
								}

								if (chosen)
								{
									// Roof edges appear in 2D as a plain line, where the 3D
									// preview draws a box.
									Lines3DAddLine(translatedReference);
								}
							}
						}
					}
				}

				// A zero vector is passed in place of the mouse point; the translation is already
				// applied to the collected lines.
				base.Draw(graphics, viewMap, new Vector3());
			}
		}

		/// <summary>
		/// Builds the 3D preview node, then draws it at the node's world position with its height
		/// set to this cursor's z.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			ExtendBuildingTool ebt = Tool as ExtendBuildingTool;
			if (ebt != null)
			{
				DrawCursor(point, viewMap, ebt);

				if (Cursor3D != null)
				{
					Vector3 pos = Cursor3D.GetWorldPosition();
					pos.z = z;
					base.Draw3D(viewMap, pos);
				}
			}
		}

		public Vector3 StartPoint
		{
			get
			{
				return startPoint;
			}
		}
	}
}
