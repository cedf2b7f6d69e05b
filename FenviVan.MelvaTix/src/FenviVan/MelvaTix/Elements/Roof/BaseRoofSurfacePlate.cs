/*
 * Builds roof finish plates as thin solids and keeps the living-area and outside-area plate
 * children of a roof surface in step with the roof outline. The one-argument
 * FinishRoofSurfaceUpdateFinishRoofSurface picks default properties and calls the typed overload,
 * once for the whole surface or once per rung. That overload gets the cut outlines from a dormer
 * or roof shape ancestor and calls FinishRoofSurfacePlateList. That method clips in 2D through
 * FinishRoofSurfaceList2DList and lifts the result back onto the roof plane. The overload then
 * reuses, creates or removes plate children, and each touched plate rebuilds its solid through
 * ConstructSolidGeometry. A ref counter shared across calls tracks how many existing plates the
 * earlier rungs have used up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.LayoutGUI;
using Brivelin.CyGUI.LayoutGUI.Nodes;
using Brivelin.CyGUI.Resources;
using Brivelin.CyGUI.Tools;

using Brivelin.CyCore;
using Brivelin.CyCore.Actions;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Commands;
using Brivelin.CyCore.Geometry;
using Brivelin.CyCore.IO;
using Brivelin.CyCore.Resources.Someday;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Workspaces;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.IO;
using WindingRule = Brivelin.CyMath.Util.WindingRule;

using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CyRoof;

using Brivelin.CySolid;

using Brivelin.CyUtil;

using Brivelin.CyVisu.Public;

using Brivelin.CyCore.Server.Transports;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Resources;
using Brivelin.CyGUI.Properties;
using Brivelin.CyGUI;
using Brivelin.CyCore.Text;
using Brivelin.CyVisu;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.IxreTia;


namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Plate element whose geometry is its roof surface polygon extruded into a slab 0.03 thick
	/// along the polygon normal, with roof holes cut out.
	/// </summary>
	[Serializable]
    public class BaseRoofSurfacePlate : BaseRoofSurface
    {
        public BaseRoofSurfacePlate(Document doc, RoofSurfacePlateProperties props, CyRoofSurface surPoly)
            : base(doc, props, surPoly)
        { }

        public BaseRoofSurfacePlate(BaseRoofSurfacePlate src)
            : base(src)
        {
        }

		protected BaseRoofSurfacePlate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Returns null when the stored properties are not RoofSurfacePlateProperties, because an
        /// `as` cast is used.
        /// </summary>
        public RoofSurfacePlateProperties SurfacePlateProperties
        {
            get
            {
                return objectProps.GetTypedObject(typeof(RoofSurfacePlateProperties)) as RoofSurfacePlateProperties;
            }
        }

        /// <summary>
        /// The clone gets a fresh GUID so it is distinct from the source; Parent is left as the
        /// copy constructor set it.
        /// </summary>
        public override object Clone()
        {
            BaseRoofSurfacePlate clonedObject = new BaseRoofSurfacePlate(this);
            clonedObject.objectGuid = Guid.NewGuid();
            return clonedObject;
        }

        public override object CloneUndo()
        {
            return new BaseRoofSurfacePlate(this);
        }

        /// <summary>
        /// Skips insertion when a BaseRoofShape ancestor exists and is not free timber work; plates
        /// with no such ancestor are always inserted. The current selection state is copied onto
        /// the scene node before it is handed to the view.
        /// </summary>
        public override void Insert3DRep(Brivelin.CyCore.ViewMan3D viewMan)
		{
			try
			{
                BaseRoofShape shape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
				if (shape!=null && !(shape.ShapeProps.IsFreeTimberWork))
				{
					return;
				}
				ISceneNode visu=GetVisualizationObject();
				if (visu != null)
				{
					visu.Selected = objectSelected;
					viewMan.InsertVisualizationObject(this, visu);
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
        /// <summary>
        /// Throws away the cached visualization and old solids first, so the next
        /// GetVisualizationObject call rebuilds from the new solids. Errors are logged and leave
        /// the solids list empty or only partly filled.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                if (visualizationObject != null)
                    DisposeVisualizationObject(false);

                ClearSolidGeometry();

                // Vertical lift taken from the level Z of the AECRoofElement ancestor; it stays 0
                // when there is none.
                double offset = 0.0;
               
                AECRoofElement roof = FindParent(typeof(AECRoofElement)) as AECRoofElement;
                if (roof != null)
                {
                    offset = roof.GetLevelZ();

                    double min = roof.Roof.Min.z;
                    double max = roof.Roof.Max.z;
                }

                // Degenerate surfaces (two or fewer points, or area 0.001 or less) produce no
                // solid.
                if (mCyRoofSurface != null && mCyRoofSurface.PointCount > 2 && mCyRoofSurface.Area > 0.001)
                {
                    double thickness = 0.03;
                    thickness = Util.Max(thickness, 0.001);

                    // A surface without rungs becomes one slab with holes; a surface with rungs
                    // becomes one slab per rung, with no hole cutting.
                    if (mCyRoofSurface.Rungs == null)
                    {
                        Solid solid = new Solid();

                        Vector3 n = mCyRoofSurface.GetPolygonPlane().Normal;
                        Vector3 v = n * thickness;

                        // Sweeping the surface by v and then translating by -v puts the slab under
                        // the surface along its normal. With normal (0,0,1) and thickness 0.03,
                        // the slab runs from the surface z minus 0.03 up to the surface z, and is
                        // then raised by offset.
                        solid.Sweep(mCyRoofSurface, v);

                        Matrix4 mat = Matrix4.Translation(v * (-1.0));
                        mat *= Matrix4.Translation(0, 0, offset);

                        solid.Transform(mat);

                        if (mCyRoofSurface.Holes != null)
                        {
                            foreach (Poly3 hole in mCyRoofSurface.Holes)
                            {
                                Poly3 p3 = ((CyRoofSurface)hole);
                                Poly3 poly = new Poly3(p3);

                                Vector3 n1 = p3.GetPolygonPlane().Normal;
                                // A dot product below 0.999 means the hole's normal differs from
                                // the surface normal. The hole copy is reversed so that the cutter
                                // is swept consistently.
                                double angle = Vector3.DotProduct(n, n1);

                                Solid toBeRemoved = new Solid();

                                if (angle < 0.999)
                                    poly.Revert();

                                // The cutter is five thicknesses deep and is moved back by half
                                // that depth. It reaches 2.5 thicknesses on each side of the hole
                                // polygon, e.g. ±0.075 for a thickness of 0.03.
                                Vector3 v2 = v * 5.0;
                                try
                                {
                                    poly.RemoveDuplicates();
                                    poly.RemoveUnnecessaryPoints();

                                    if (poly.PointCount > 2)
                                    {
                                        toBeRemoved.Sweep(poly, v2);
                                        toBeRemoved.Translate(v2 * (-0.5));

                                        solid.Difference(toBeRemoved);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing hole is logged and skipped, and the remaining
                                    // holes are still cut.
                                    Logging.Log(this, ex);
                                }
                            }
                        }

                        solids.Add(solid);
                    }
                    else
                    {
                        foreach (Poly3 poly3 in mCyRoofSurface.Rungs)
                        {
                            CyRoofSurface poly = (CyRoofSurface)poly3;

                            Solid solid = new Solid();

                            // Each rung uses its own plane normal, so slabs follow rungs that are
                            // tilted differently.
                            Vector3 v = poly.GetPolygonPlane().Normal * thickness;

                            solid.Sweep(poly, v);

                            Matrix4 mat = Matrix4.Translation(v * (-1.0));
                            mat *= Matrix4.Translation(0, 0, offset);

                            solid.Transform(mat);

                            solids.Add(solid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Builds the scene group lazily and caches it until ConstructSolidGeometry disposes it.
        /// Every solid is shown plain white, untextured and opaque, whatever its materials set.
        /// LockDispose is set on the group.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            if (visualizationObject == null && Solids != null)
			{
				IGroupNode groupNode = SceneManager.CreateGroupNode();
				((ISceneNode)groupNode).GUID = base.ObjectGuid;

				foreach (Solid solid in solids)
				{
					ISceneNode solidGroup = solid.VisualizationObject(base.VisualizationMaterials);

					if (solidGroup.Material != null)
					{
                        solidGroup.Material.BaseColor = new Color4(1, 1, 1);
						solidGroup.Material.BaseTexture = null;
                        solidGroup.Material.Transparency = 0.0;
					}

                    groupNode.AddChild(solidGroup);
				}

                visualizationObject = groupNode;
                
                groupNode.Selectable = true;
                groupNode.LockDispose = true;
			}

            return visualizationObject;
        }

        /// <summary>
        /// Turns the clipped 2D outlines into 3D plate polygons on the roof plane, each with its
        /// holes. Returns null if an exception occurs, and an empty list if nothing survives the
        /// size filters.
        /// </summary>
        internal static Poly3List FinishRoofSurfacePlateList(eFinishRoofSurfaceTyp tyb, Poly2List originCutList, CyRoofSurface roofSurface)
        {
            try
            {
                Poly3List polyList = new Poly3List();
                Matrix34 plane = roofSurface.Crease.ComputeMatrix();

                // Reference plane through the crease origin, whose normal is the crease frame's
                // local z axis.
                PlanePN roofRad = new PlanePN(plane.Origin, plane.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                Poly2 roofSurfaceWithoutDormer = RoofSurfaceListData.GetRoofSurface2DWithoutDormer(roofSurface);

                // This is the same PlanePN object as roofRad, so copying a rung normal into it
                // also changes roofRad.
                PlanePN roofSurfaceWithoutDormer2Pn = roofRad;

                // A rung uses its own polygon normal instead, unless that normal's length is
                // 0.0001 or less.
                if (roofSurface.IsRung)
                {
                    Plane tst = roofSurface.GetPolygonPlane();
                    if (tst != null)
                    {
                        if ((tst.Normal.Length > 0.0001))
                            roofSurfaceWithoutDormer2Pn.Normal.CopyValuesFrom(tst.Normal);
                    }
                }

                Poly2ExList cutList = FinishRoofSurfaceList2DList(tyb, roofSurfaceWithoutDormer, originCutList);
				foreach (Poly2Ex poly in cutList)
				{
					foreach (Poly2 area in poly.Contours)
					{
                        // Only positive contours start a plate. Each 2D point is lifted onto the
                        // plane with PiercingVertialWidthPlane.
                        if (area.Winding == WindingRule.Positive)
						{
							CyRoofSurface roofSfcList = new CyRoofSurface();
							foreach (Vector2 v2 in area.Points)
							{
                                Vector3 p3 = Vector3.PiercingVertialWidthPlane(new Vector3(v2), roofSurfaceWithoutDormer2Pn.Point, roofSurfaceWithoutDormer2Pn.Normal);
								roofSfcList.Points.Add(new CyRoofEdge(p3.x, p3.y, p3.z, (new CyRoofEdgeInfo(roofSurface))));
							}

								// Each negative contour is added once as a hole of the plate.
								foreach (Poly2 poly2 in poly.Contours)
								{
                                    if (poly2.Winding == WindingRule.Negative)
									{
										CyRoofSurface roofSfcRemover = new CyRoofSurface();

                                        poly2.RemoveDuplicates();
                                        poly2.RemoveUnnecessaryPoints();

                                        if (poly2.PointCount > 2 && poly2.Area > 0.0001)
										{
											foreach (Vector2 v2removed in poly2.Points)
											{
                                                Vector3 p3removed = Vector3.PiercingVertialWidthPlane(new Vector3(v2removed), roofSurfaceWithoutDormer2Pn.Point, roofSurfaceWithoutDormer2Pn.Normal);
												roofSfcRemover.Points.Add(new CyRoofEdge(p3removed.x, p3removed.y, p3removed.z, (new CyRoofEdgeInfo(roofSurface))));

											}

                                            // The first edge of the hole is tagged with the
                                            // contour's index within poly.Contours.
                                            roofSfcRemover[0].Tag = poly.Contours.IndexOf(poly2);
											roofSfcList.AddHole(roofSfcRemover);
                                        }
									}
								}



							// Existing roof holes are also reduced to 2D and intersected with this
							// plate's area, so only the part of each hole inside the plate is cut.
							if (roofSurface.Holes != null)
							{
								Poly2List holes = new Poly2List();

                                foreach (Poly3 poly3 in roofSurface.Holes)
								{
                                    Poly2 test = RoofSurfaceListData.GetRoofSurface2DWithoutDormer((CyRoofSurface)poly3);
									if (test != null && test.Points.Count > 2)
									{
										holes.Add(test);
									}
								}

                                // holeId advances for every hole in the filtered list, hit or not.
                                // The tag therefore equals the hole's position in that list; e.g.
                                // a plate that meets only the third hole gets tag 2.
                                int holeId = 0;
								foreach (Poly2 hole in holes)
								{
									Poly2List rest = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, area, hole);
									
									if (rest == null)
									{
										holeId++;
									}
									else
									{
										CyRoofSurface roofSfcHole = new CyRoofSurface();
										// The points of all intersection pieces are appended into
										// one hole polygon.
										foreach (Poly2 restPlane in rest)
										{
											foreach (Vector2 v2hole in restPlane.Points)
											{
                                                Vector3 p3hole = Vector3.PiercingVertialWidthPlane(new Vector3(v2hole), roofSurfaceWithoutDormer2Pn.Point, roofSurfaceWithoutDormer2Pn.Normal);
												roofSfcHole.Points.Add(new CyRoofEdge(p3hole.x, p3hole.y, p3hole.z, (new CyRoofEdgeInfo(roofSurface))));

											}
										}

										roofSfcHole[0].Tag = holeId;

                                        if (roofSfcHole.PointCount > 2 && roofSfcHole.Area > 0.0001)
											roofSfcList.AddHole(roofSfcHole);

										holeId++;
									}
								}
							}

                            // Plates with two or fewer points, or with area 0.0001 or less, are
                            // dropped.
                            if (roofSfcList.PointCount > 2 && roofSfcList.Area > 0.0001)
								polyList.Add(roofSfcList);
						}

					}

				}
                
                return polyList;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
                return null;
            }
        }

        /// <summary>
        /// Clips the roof outline against the cut outlines in 2D. Null inputs give an empty list,
        /// and an exception gives whatever had been collected so far.
        /// </summary>
        internal static Poly2ExList FinishRoofSurfaceList2DList(eFinishRoofSurfaceTyp tyb, Poly2 originEstimate, Poly2List originCutList)
        {
            Poly2ExList list = new Poly2ExList();

            if (originEstimate == null || originCutList == null)
            {
                return list;
            }

            try
            {
                // Outside area: the outline minus all cuts together. Only the first qualifying
                // positive piece is kept as the outer contour; qualifying negative pieces become
                // its holes, and any further positive pieces are not returned. For example, a 10×6
                // outline minus a 4×6 strip on one side gives a single 6×6 result.
                if (tyb == eFinishRoofSurfaceTyp.outsideArea)
                {

                    if (originEstimate.PointCount > 0 && originCutList.Count > 0)
                    {

						Poly2List results = Poly2Clipper.Clip((Poly2Clipper.OperationType.Difference), new Poly2Ex(originEstimate), originCutList);

                        if ((results != null) && (results.Count > 0))
                        {
                            Poly2Ex p2Ex = null;

							foreach (Poly2 r in results)
							{
                                if (r.PointCount > 2 && r.Area > 0.001 && r.Winding == WindingRule.Positive)
								{
									p2Ex = new Poly2Ex(r);
									break;
								}
							}

							if (p2Ex != null)
							{
								foreach (Poly2 r in results)
								{
                                    if (r.PointCount > 2 && r.Area > 0.001 && r.Winding == WindingRule.Negative)
										p2Ex.AddHole(r);
								}

								list.Add(p2Ex);
							}
                        }
                    }
                }
                else if (tyb == eFinishRoofSurfaceTyp.livingArea)
                {
                    if (originEstimate.PointCount > 0 && originCutList.Count > 0)
                    {
                        foreach (Poly2 l in originCutList)
                        {
							Poly2Ex result = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, new Poly2Ex(originEstimate), new Poly2Ex(l));
                            if (result != null)
                            {
                                if (result.Area > 0)
                                    list.Add(result);
                            }
                        }
                    }
                }

				return list;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
                return list;
            }
        }


        /// <summary>
        /// Removes every living-area and outside-area plate child of the surface, whether or not it
        /// was placed manually.
        /// </summary>
        internal static void FinishRoofSurfaceRemoveFromElementDrawMirrored(BaseRoofSurface roofSurface)
        {
            foreach (IBaseObject baseObject in roofSurface.FindChildren(typeof(BaseRoofLivingSurface), false))
            {
                BaseRoofSurfacePlate plate = (BaseRoofSurfacePlate)baseObject;
                roofSurface.RemoveChildElement(plate, false);
            }

            foreach (IBaseObject baseObject in roofSurface.FindChildren(typeof(BaseRoofOuterSurface), false))
            {
                BaseRoofSurfacePlate plate = (BaseRoofSurfacePlate)baseObject;
                roofSurface.RemoveChildElement(plate, false);
            }
        }

        /// <summary>
        /// Entry point used to rebuild the finish plates. It does nothing when the surface has no
        /// polygon.
        /// </summary>
        internal static void FinishRoofSurfaceUpdateFinishRoofSurface(BaseRoofSurface roofSurface)
        {
			try
			{
				if (roofSurface.RoofSurface == null)
					return;

                // Uses the registered default properties for each plate type, or new ones when
                // none are registered.
                RoofLivingSurfaceProperties delLivingPlateArea = (RoofLivingSurfaceProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofLivingSurface), 0, typeof(RoofLivingSurfaceProperties));
                if (delLivingPlateArea == null)
                    delLivingPlateArea = new RoofLivingSurfaceProperties(typeof(BaseRoofLivingSurface), 0);

                RoofOuterSurfaceProperties delOutsidePlate = (RoofOuterSurfaceProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofOuterSurface), 0, typeof(RoofOuterSurfaceProperties));
				if (delOutsidePlate == null)
					delOutsidePlate = new RoofOuterSurfaceProperties(typeof(BaseRoofOuterSurface), 0);

                // A surface with rungs gets its finish plates rebuilt per rung, each rung's plates
                // following those of the rungs before. Otherwise, the whole surface is used.
                int living = 0, outside = 0, rung = 0;
                if (roofSurface.RoofSurface.Rungs != null)
                {
                    foreach (Poly3 poly3 in roofSurface.RoofSurface.Rungs)
                    {
                        CyRoofSurface rSf = (CyRoofSurface)(poly3);
                        // last is true only for the final rung, e.g. rung 3 of 3, so surplus
                        // plates are removed once after all rungs have claimed theirs.
                        bool last = ++rung == roofSurface.RoofSurface.Rungs.Count;

                        FinishRoofSurfaceUpdateFinishRoofSurface(eFinishRoofSurfaceTyp.livingArea, delLivingPlateArea, roofSurface, rSf, ref living, last);
                        FinishRoofSurfaceUpdateFinishRoofSurface(eFinishRoofSurfaceTyp.outsideArea, delOutsidePlate, roofSurface, rSf, ref outside, last);
                    }
                }
                else
                { 
                    FinishRoofSurfaceUpdateFinishRoofSurface(eFinishRoofSurfaceTyp.livingArea, delLivingPlateArea, roofSurface, roofSurface.RoofSurface, ref living, true);
                    FinishRoofSurfaceUpdateFinishRoofSurface(eFinishRoofSurfaceTyp.outsideArea, delOutsidePlate, roofSurface, roofSurface.RoofSurface, ref outside, true);
                }

			}
			catch (Exception ex)
			{
				Logging.Log(null, ex);
			}
        }

        /// <summary>
        /// Matches plates to generated outlines by position, from plate index first on, and moves
        /// first past them. The next N existing plates are updated, extra outlines get new plates,
        /// and on the last call surplus plates are removed. Plates found by
        /// FindChildrenOnlyNotGeometricManuel are the only ones touched.
        /// </summary>
        internal static void FinishRoofSurfaceUpdateFinishRoofSurface(eFinishRoofSurfaceTyp tyb, RoofSurfacePlateProperties delLivingPlateArea, BaseRoofSurface roofSurface, CyRoofSurface rSurface, ref int first, bool last)
        {
            try
            {
                Poly2List list = null;
                AECRoofElement roof = null;
                // The cut outlines come from a dormer's base polygon projected onto the zx axes
                // when there is a dormer ancestor; otherwise from the roof shape's side-face
                // outlines.
                BaseDormerShape shape = roofSurface.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;

                if (shape != null)
				{
                    list = new Poly2List();

                    Poly3List pols = shape.GetBasePolygon(shape.Roof, 0);
                    if (pols != null)
					{
                        foreach (Poly3 p3 in pols)
						{
                            list.Add(new Poly2(p3, AxisType.zx));
						}
					}

                    roof = shape;
				}
                else
                {
                    BaseRoofShape roofShape = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    list = roofShape.RoofList2DFromRoofSideFace;
                    roof = roofShape;
                }

                BaseObjectCollList typedPlateList = null;
                if (tyb == eFinishRoofSurfaceTyp.livingArea)
                {
                    typedPlateList = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(roofSurface, typeof(BaseRoofLivingSurface), false);
                }
                else if (tyb == eFinishRoofSurfaceTyp.outsideArea)
                {
                    typedPlateList = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(roofSurface, typeof(BaseRoofOuterSurface), false);
                }

                // Surface types other than living and outside area have no plate list, so nothing
                // is done for them.
                if (typedPlateList == null)
                    return;

                Poly3List polyList = FinishRoofSurfacePlateList(tyb, list, rSurface);

                if (polyList != null && polyList.Count > 0)
                {
                    // Example: first=2 with 3 matching plates and 2 outlines. Outline 0 updates
                    // plate 2, outline 1 gets a new plate because 3 is not below 3, and first
                    // becomes 4.
                    for (int i = 0; i < polyList.Count; i++)
                    {

                            if (first + i < typedPlateList.Count)
                            {
                               
                                if (tyb == eFinishRoofSurfaceTyp.livingArea)
                                {
                                    BaseRoofLivingSurface doAgain = typedPlateList[first + i] as BaseRoofLivingSurface;
                                    doAgain.RoofSurface = polyList[i] as CyRoofSurface;
                                    // The plate takes the rung's crease, so later plane
                                    // calculations for it use the same frame.
                                    doAgain.RoofSurface.Crease = rSurface.Crease;

                                    doAgain.RoofSurface.RemoveDuplicates();
                                    doAgain.RoofSurface.RemoveUnnecessaryPoints();

                                    // The solid is rebuilt at once because the polygon has just
                                    // been replaced.
                                    doAgain.ConstructSolidGeometry();
                                }
                                else if (tyb == eFinishRoofSurfaceTyp.outsideArea)
                                {
                                    BaseRoofOuterSurface doAgain = typedPlateList[first + i] as BaseRoofOuterSurface;
                                    doAgain.RoofSurface = polyList[i] as CyRoofSurface;
                                    doAgain.RoofSurface.Crease = rSurface.Crease;

                                    doAgain.RoofSurface.RemoveDuplicates();
                                    doAgain.RoofSurface.RemoveUnnecessaryPoints();

                                    doAgain.ConstructSolidGeometry();
                                }

                            }
                            else
                            {
                                CyRoofSurface surface = polyList[i] as CyRoofSurface;
                                surface.Crease = rSurface.Crease;
                                surface.RemoveDuplicates();
                                surface.RemoveUnnecessaryPoints();

                                if (tyb == eFinishRoofSurfaceTyp.livingArea)
                                {
                                    // New plates are added as children before their solid is
                                    // built. They are not in typedPlateList, so the removal loop
                                    // below never touches them.
                                    BaseRoofLivingSurface plateArea = new BaseRoofLivingSurface(roof.Document, delLivingPlateArea as RoofLivingSurfaceProperties, surface);

                                    roofSurface.AddChildElement(plateArea, false);
                                    plateArea.ConstructSolidGeometry();
                                }
                                else if (tyb == eFinishRoofSurfaceTyp.outsideArea)
                                {
                                    // The same properties parameter is cast to the outer type
                                    // here; the caller passes the matching properties for each
                                    // type.
                                    BaseRoofOuterSurface outerSurface = new BaseRoofOuterSurface(roof.Document, delLivingPlateArea as RoofOuterSurfaceProperties, surface);

                                    roofSurface.AddChildElement(outerSurface, false);
                                    outerSurface.ConstructSolidGeometry();
                                }
                                
                            }

					}
				}

                // Removes plates beyond the generated count on the last call. This line dereferences
                // polyList, so a null result from FinishRoofSurfacePlateList ends in the catch.
                first += polyList.Count;
                // Example: first=0, five plates, two outlines. first becomes 2, and on the last
                // call plates 2, 3 and 4 are removed.
                for (int i = first; last && i < typedPlateList.Count; i++)
				{
					roofSurface.RemoveChildElement(typedPlateList[i] as AECElement, false);
				}

				

            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
            }

        }
    }
}
