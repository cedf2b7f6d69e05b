/*
 * Manages a field of beams on an area: it holds divide parameters, builds the area's outline
 * geometry, and creates the beam child elements that fill it. ConstructSolidGeometry computes a
 * local rectangle from the divider's start, end, overhang and height values. Under a roof crease
 * it swaps in the crease's frame and clips the rectangle against the crease's roof surfaces. It
 * then stores the border, front and symbol polygons in world coordinates. RebuildTree regenerates
 * the beam children from GetBeams, unless a manual flag blocks it, and then calls
 * ConstructSolidGeometry. Insert2DRep draws those cached polygons, and Move and Transform keep
 * them in step with the element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.V3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Collections;
using Brivelin.CyRoof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.GeoTools;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.BeamTools;
using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// This class adds nothing of its own to the serialized data, so the polygon caches are not
    /// written with it; ConstructSolidGeometry fills them again.
    /// </summary>
    [Serializable()]
    public class BaseBeamArea : AECElement, ISerializable
    {
        /// <summary>
        /// Marked NonSerialized, so this tool reference is never written with the element.
        /// </summary>
        [NonSerialized]
        public ToolMulti3D multiTool3D = null;
        /// <summary>
        /// Vertical rectangle at local y = 0, spanning the start to end positions in x and minPosZ
        /// to maxPosZ in z, stored in world coordinates. It stays null until ConstructSolidGeometry
        /// runs, and Insert2DRep draws it in place of any vertical border polygon.
        /// </summary>
        public Poly3 frontPoly = null;
        /// <summary>
        /// Area outline in world coordinates: a single rectangle when there are no roof surfaces,
        /// otherwise every clipped piece with at least three points.
        /// </summary>
        public Poly3List borderPolyList = new Poly3List();
        /// <summary>
        /// Four-point zig-zag marks in world coordinates, drawn as dark grey line segments in the
        /// top view.
        /// </summary>
        public Poly3List symbolPolyList = new Poly3List();
        /// <summary>
        /// Scene node that Dispose releases; Move shifts its 3D lines directly.
        /// </summary>
        protected ISceneNode visuContainer = null;
        /// <summary>
        /// Created once on the first geometry build, coloured blue and registered in
        /// visualizationMaterials, then reused on later builds.
        /// </summary>
        protected IMaterial areaMaterial = null;

        /// <summary>
        /// The divide properties go into objectProps, because DivideProperties finds them there by
        /// type.
        /// </summary>
        public BaseBeamArea(Document doc, BeamDivideProperties properties, Matrix34 trans)
            : base(doc)
        {
            objectProps.Add(properties);
            Transformation.Matrix = new Matrix4(trans);
        }

        /// <summary>
        /// Polygon caches are deep copied via Clone. If a source list is null, the field
        /// initializer's empty list is kept; a null frontPoly stays null.
        /// </summary>
        public BaseBeamArea(BaseBeamArea src)
            : base(src)
        {
            if (src.borderPolyList != null)
                this.borderPolyList = src.borderPolyList.Clone() as Poly3List;
            if (src.frontPoly != null)
                this.frontPoly = src.frontPoly.Clone() as Poly3;
            if (src.symbolPolyList != null)
                this.symbolPolyList = src.symbolPolyList.Clone() as Poly3List;
        }

        public BaseBeamArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// A new guid makes the copy a distinct element rather than a second reference to the same
        /// identity.
        /// </summary>
        public override object Clone()
        {
            BaseBeamArea dolly = new BaseBeamArea(this);
            dolly.objectGuid = Guid.NewGuid();
            return dolly;
        }

        /// <summary>
        /// The undo copy is built by the base CloneWithChildren rather than the copy constructor,
        /// and no new guid is assigned here as Clone does.
        /// </summary>
        public override object CloneUndo()
        {
            return CloneWithChildren((TypeList)null, true, (Type)null, true) as BaseBeamArea;
        }

        /// <summary>
        /// LockDispose is cleared before the node is handed to SceneManager. The finally block
        /// makes base.Dispose run even if releasing the scene node throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.visuContainer != null)
                    {
                        this.visuContainer.LockDispose = false;
                        SceneManager.DisposeSceneNode(this.visuContainer);
                        this.visuContainer = null;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Status is built from zero with only the given flag set, so it replaces the previous
        /// ManuelStatus rather than adding to it; calling with NoCalcChildren and then
        /// CalcChildsOfArea leaves only the latter. Any exception, including the one thrown when
        /// there are no divide properties, is swallowed.
        /// </summary>
        public void SetManuel(ComponentManuelFlags flag)
        {
            try
            {
                int status = 0;
                FlagSet.SetFlag(ref status, (int)flag);
                this.DivideProperties.ManuelStatus = status;
            }
            catch { }
        }

        /// <summary>
        /// Order matters: the tree link is repaired first, children are regenerated next, and
        /// geometry is built last. Failures are only logged with their stack trace.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
        {
            try
            {
                // Prüfen, ob das Objekt noch zu einem Parent gehört
                AECElement parent = this.Parent as AECElement;
                // An element whose Parent is set but that is missing from the parent's Children is
                // re-added, so the rebuild works on a consistent tree.
                if (parent != null && !parent.Children.Contains(this))
                {
                    parent.AddChildElement(this, false);
                }

                // Children are regenerated only when neither NoCalcChildren nor CalcChildsOfArea
                // is set; with either flag, the existing children stay and only the geometry is
                // rebuilt.
                if (!FlagSet.AnyFlagsSet(this.DivideProperties.ManuelStatus, (int)ComponentManuelFlags.NoCalcChildren) &&
                    !FlagSet.AnyFlagsSet(this.DivideProperties.ManuelStatus, (int)ComponentManuelFlags.CalcChildsOfArea))
                {
                    // Old children are removed first, so repeated rebuilds do not stack duplicate
                    // beams. If GetBeams fails it returns null, the foreach throws, and the catch
                    // logs it, so ConstructSolidGeometry is skipped for that call.
                    RemoveChildren();
                    AECElementList beamList = GetBeams();
                    foreach (AECElement child in beamList)
                    {
                        AddChildElement(child, false);
                    }
                }
                ConstructSolidGeometry();
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, Brivelin.CyUtil.LoggingType.Error);
            }
        }

        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }

        public override void RemoveBough(AECElement treeElement, Document.UndoMode undoMode)
        {
            base.RemoveBough(treeElement, undoMode);
        }

        /// <summary>
        /// Only a non-reactive CHANGE event whose sender is a BaseBeamArea has an effect: it marks
        /// the nearest BaseRoofShapeEx ancestor as IsFreeTimberWork. All other descriptions only
        /// reach the base handler.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                base.UpdateModified(eventArgs);

                BaseObjectEventDescription descr = eventArgs.Description;
                if (descr != BaseObjectEventDescription.NULL)
                {
                    switch (descr)
                    {
                        case BaseObjectEventDescription.CHANGE:
                            if (!eventArgs.Reactive)
                            {
                                BaseBeamArea eventObject = eventArgs.Sender as BaseBeamArea;
                                if (eventObject != null)
                                {
                                    BaseRoofShapeEx shape = this.FindParent(typeof(BaseRoofShapeEx)) as BaseRoofShapeEx;
                                    if (shape != null)
                                        shape.ShapeProps.IsFreeTimberWork = true;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, Brivelin.CyUtil.LoggingType.Error);
            }
        }

        /// <summary>
        /// Returns no update data when the element is being detached from its parent; for every
        /// other reason it returns itself.
        /// </summary>
        public override object GetUpdateData(TreeMutationReason reason)
        {
            if (reason == TreeMutationReason.RemoveParent)
                return null;
            return this;
        }

        /// <summary>
        /// Under a roof crease, undo entries go to this element and update and rebuild calls go up
        /// the tree. On AddChild they go to the roof shape above the crease if there is one, else
        /// to the crease; for other reasons except Other they go to the crease. Reason Other, and
        /// any element outside a crease, use the base wiring.
        /// </summary>
        public override void InitDelegates(TreeMutationReason reason)
        {
            BaseRoofCrease parent = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (parent != null)
            {
                switch (reason)
                {
                    case TreeMutationReason.Other:
                        base.InitDelegates(reason);
                        break;
                    case TreeMutationReason.AddChild:
                        {
                            BaseRoofShape shape = parent.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            Tree.SetUndoEntryDelegate = this;
                            if (shape != null)
                            {
                                Tree.SetUpdateDelegates = shape;
                                Tree.SetRebuildDelegates = shape;
                            }
                            else
                            {
                                Tree.SetUpdateDelegates = parent;
                                Tree.SetRebuildDelegates = parent;
                            }
                            Tree.SetTransformedTreeDelegate = null;
                            Tree.SetGetUpdateDataDelegate = this;
                        }
                        break;
                    default:
                        Tree.SetUndoEntryDelegate = this;
                        Tree.SetUpdateDelegates = parent;
                        Tree.SetRebuildDelegates = parent;
                        Tree.SetTransformedTreeDelegate = null;
                        Tree.SetGetUpdateDataDelegate = this;
                        break;
                }
            }
            else
                base.InitDelegates(reason);
        }

        /// <summary>
        /// Only modifications that include TRANSLATION are accepted; a combined value passes as
        /// long as the TRANSLATION bit is set.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.TRANSLATION))
                return true;
            return false;
        }

        /// <summary>
        /// The geometry is rebuilt here only when the element is not inside a roof crease.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();

            BaseRoofCrease crease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (crease == null)
                ConstructSolidGeometry();
        }

        /// <summary>
        /// An NC node child has its solid geometry built right after insertion, so it is complete
        /// as soon as it joins the tree.
        /// </summary>
        public override int AddChildElement(IAECElement childElement, bool undoRedo)
        {
            int result = base.AddChildElement(childElement, undoRedo);

            AECNcNodeElement collisionObjectBase = childElement as AECNcNodeElement;
            if (collisionObjectBase != null)
                collisionObjectBase.ConstructSolidGeometry();

            return result;
        }

        /// <summary>
        /// Creates one beam per axis line from the divider and returns them without adding them to
        /// the tree; it returns null if anything throws. Under a crease, it may also update the
        /// divider's mBeamRotX as a side effect.
        /// </summary>
        public AECElementList GetBeams()
        {
            try
            {
                AECElementList result = new AECElementList();
                ParamFieldDivider divider = this.DivideProperties.Divider;

                // The application-wide beam template is used when it exists; otherwise a
                // free-timber default is made. Each beam gets its own clone, so per-beam sizes
                // never change the template.
                BaseNcBeamProperties basebeamProp = Application.BaseProps.FindBaseProperties(typeof(BaseNcBeamProperties), 0) as BaseNcBeamProperties;
                if (basebeamProp == null)
                {
                    basebeamProp = new BaseNcBeamProperties(typeof(BaseNcBeam), eNcBeamTypes.FreeTimber, true);
                }

                Matrix34 trans = this.Transformation.Matrix.GetMatrix34();
                Matrix34 invTrans = new Matrix34();


                Poly3List surfaces = new Poly3List();
                bool valid = false;
                BaseRoofCrease crease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease != null)
                {
                    // Roof surfaces are brought into this area's local frame with the inverse of
                    // its transformation, matching the frame the divider works in.
                    Matrix34 entInvTrans = Matrix34.Invert(trans);
                    BaseObjectCollList list = crease.FindAllRoofSurfaces(false);
                    foreach (BaseRoofSurface surface in list)
                    {
                        CyRoofSurface clippSurface = surface.GetRoofSurface(entInvTrans);
                        if (clippSurface != null)
                            surfaces.Add(clippSurface);
                    }
                    // valid is true whenever the crease has any roof surface, even if every
                    // GetRoofSurface call returned null.
                    valid = list.Count > 0;

                    // The crease frame is computed lazily before its axes are read.
                    if (crease.yy == null)
                        crease.ComputeCreaseFrame();
                    Vector3 creaseNormal = crease.yy.MultNormalNotNormalize(new Vector3(0, 1, 0));
                    Vector3 creaseDir = crease.yy.MultNormalNotNormalize(new Vector3(1, 0, 0));

                    // Slope direction in the local XY plane from mAngleZ: an angle of 0 gives
                    // (0,1,0), and π/2 gives (1,0,0).
                    Vector3 slopeToRot = new Vector3(Math.Sin(divider.mAngleZ), Math.Cos(divider.mAngleZ), 0);
                    Vector3 globalSlopeToRot = trans.MultNormalNotNormalize(slopeToRot);

                    // mBeamRotX is recomputed only when the slope direction is not parallel to the
                    // crease normal (|dot| differs from 1 by more than 1e-5); otherwise the stored
                    // value stays. The result is written into the shared divider, so it persists
                    // in the properties.
                    if (Util.Abs(Util.Abs(Vector3.DotProduct(Vector3.Normalize(globalSlopeToRot), creaseNormal)) - 1) > 0.00001)
                    {
                        Vector3 trafoToRot = Matrix34.FromTwoPoints(trans.Origin, trans.Origin + globalSlopeToRot).MultNormalNotNormalize(new Vector3(0, 1, 0));
                        Vector3 trafoToFlat = entInvTrans.MultNormalNotNormalize(trafoToRot);
                        if (Util.Abs(trafoToFlat.z) > 0.00001)
                        {
                            // Elevation of the direction above the local XY plane: for a direction
                            // of (3, 0, 4), the horizontal length is 5 and the angle is the one
                            // with tangent 4/3, about 0.927 rad.
                            double projectedLength = Math.Sqrt(trafoToFlat.x * trafoToFlat.x + trafoToFlat.y * trafoToFlat.y);
                            divider.mBeamRotX = Util.Atan2(trafoToFlat.z, projectedLength);
                        }
                        else
                            divider.mBeamRotX = 0.0;
                    }
                }

                Line3List beamLines = divider.GetBeamAxisList(invTrans, surfaces);
                foreach (Line3 beamLine in beamLines)
                {
                    BaseNcBeamProperties beamProp = basebeamProp.Clone() as BaseNcBeamProperties;
                    // The axis start point's tag carries the sizes (y = width, z = height);
                    // without a tag, the template sizes stay.
                    Vector3 beamSizes = beamLine.p1.Tag as Vector3;
                    if (beamSizes != null)
                    {
                        beamProp.Width = beamSizes.y;
                        beamProp.Height = beamSizes.z;
                    }
                    beamProp.AxisPosture = eAxisPosture.DRAUFGEST;

                    // The beam frame runs from p1 to p2 in area-local coordinates and is then
                    // carried into the world by the area transformation.
                    Matrix34 beamTrans = Matrix34.FromTwoPoints(beamLine.p1, beamLine.p2) * trans;
                    BaseNcBeam beam = null;
                    // Without any crease surfaces a plain BaseNcBeam is made; with them, the
                    // crease builds the rafter on the axis.
                    if (valid)
                    {
                        if (crease == null)
                            beam = new BeamRafter(this.Document, beamTrans, beamLine.Length, beamProp);
                        else
                            beam = crease.CreateRafterOnAxis(this.Document, beamTrans, beamLine.Length, beamProp);
                    }
                    else
                        beam = new BaseNcBeam(this.Document, beamTrans, beamLine.Length, beamProp);


                    result.Add(beam);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, Brivelin.CyUtil.LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Draws in the top view only. A border polygon lying vertical (normal z close to 0) is
        /// replaced by the front polygon. The symbol lines are drawn only when the first border
        /// polygon is not vertical.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            if (viewMan != null)
            {
                if (viewMan is ViewManTopView)
                {
                    if (this.borderPolyList != null)
                    {
                        for (int i = 0; i < this.borderPolyList.Count; i++)
                        {
                            Poly3 curSurf = this.borderPolyList[i];
                            if (Util.Abs(curSurf.GetPolygonPlane().Normal.z) < 0.00001)
                            {
                                Poly3Ex outlinePoly = new Poly3Ex(this.frontPoly);
                                viewMan.InsertPoly3Ex(this, outlinePoly, new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.SAPTS | V2DObjectBehaviorFlags.SAPATTRS);
                            }
                            else
                            {
                                Poly3Ex outlinePoly = new Poly3Ex(curSurf);
                                viewMan.InsertPoly3Ex(this, outlinePoly, new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.SAPTS | V2DObjectBehaviorFlags.SAPATTRS);
                                if (i == 0)
                                {
                                    LineProperties prop = new LineProperties();
                                    prop.LineColor = Color.DarkGray;
                                    prop.Width = 0.5f;
                                    foreach (Poly3 surface in this.symbolPolyList)
                                    {
                                        // Consecutive points are joined with no closing segment,
                                        // so a four-point symbol gives three lines.
                                        for (int j = 0; j < surface.Points.Count - 1; j++)
                                        {
                                            viewMan.InsertLineSegment(this, surface.Points[j], surface.Points[j + 1], prop, V2DObjectBehaviorFlags.SAPTS | V2DObjectBehaviorFlags.SAPATTRS);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No 3D representation is inserted here.
        /// </summary>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        /// <summary>
        /// The base visualization is made transparent, so the area does not hide the beams inside
        /// it.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            ISceneNode visualizationObject = base.GetVisualizationObject();
            if (visualizationObject != null)
            {
                visualizationObject.Transparent = true;
            }
            return visualizationObject;
        }

        /// <summary>
        /// The cached polygons and the existing scene lines are shifted directly, so the display
        /// follows without a rebuild. frontPoly is dereferenced, so ConstructSolidGeometry must
        /// have run first.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            foreach (Poly3 poly in borderPolyList)
            {
                poly.Translate(translation);
            }
            frontPoly.Translate(translation);
            symbolPolyList.Translate(translation);
            if (visuContainer != null)
            {
                foreach (ColoredLine3 c in visuContainer.Lines3D)
                {
                    c.Line.p1.Translate(translation);
                    c.Line.p2.Translate(translation);
                }
            }
            base.Move(translation, createUndoEntry);
        }

        /// <summary>
        /// The cached polygons are transformed in place; unlike Move, the scene node lines are left
        /// to the base call.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            foreach (Poly3 poly in borderPolyList)
            {
                poly.Transform(matrix);
            }
            frontPoly.Transform(matrix);
            symbolPolyList.Transform(matrix);

            base.Transform(matrix, createUndoEntry);
        }

        /// <summary>
        /// Returns the crease's global matrix. For a trapezoidal dormer crease, that matrix is
        /// re-based on edge 4 of the first roof surface, with x turned perpendicular to that edge
        /// in the crease plane. Any exception, such as an empty surface list, gives null.
        /// </summary>
        static internal Matrix34 GetCreaseMatrix(BaseRoofCrease crease)
        {
            try
            {
                Matrix34 trans = crease.GetGlobalMatrix();
                CyDormerCreaseTrapezoidal tp = crease.CreaseProperties.Data.CreaseReference as CyDormerCreaseTrapezoidal;
                if (tp != null)
                {
                    BaseObjectCollList baseSurfaces = crease.FindChildren(typeof(BaseRoofSurface), false);
                    if (baseSurfaces != null)
                    {
                        Matrix34 entInvTrans = Matrix34.Invert(trans);
                        // Index 0 assumes at least one surface; an empty list throws, and the
                        // catch returns null.
                        CyRoofEdge line = (baseSurfaces[0] as BaseRoofSurface).RoofSurface.FindEdge(4);
                        if (line != null)
                        {
                            double zAbsolute = ((crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape) as AECRoofElement).GetLevelZ();
                            // The edge is oriented so that p1 is its lower end in z.
                            Line3 tline = new Line3(line, line.P2);
                            if (line.P2.z < ((Vector3)line).z)
                                tline = new Line3(line.P2, line);
                            // The edge is lifted by the roof shape's level z, which brings it to
                            // global height before it is mapped into the crease frame.
                            tline.Translate(0, 0, zAbsolute);
                            RayXYZ ray3D = new RayXYZ(true, tline.p1, tline.p2);
                            ray3D = RayXYZ.TransCoordinates(ray3D, entInvTrans);
                            // The direction is turned 90° in XY, (dx, dy) → (−dy, dx); for
                            // example, (1,0,0) becomes (0,1,0).
                            RayXYZ transRay = new RayXYZ(false, ray3D.Org, new Vector3(-ray3D.Dir.y, ray3D.Dir.x, 0));

                            // New origin at the ray origin, with x toward the ray end, applied in
                            // front of the crease matrix.
                            trans = Matrix34.FromTwoPoints(transRay.Org, transRay.End) * trans;
                        }
                    }
                }
                return trans;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, Brivelin.CyUtil.LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Drops the old visualization and caches, computes local extents from the divider, and
        /// under a crease swaps in the crease frame and clips against its surfaces. It then
        /// rebuilds the border, front and symbol polygons in world coordinates. Errors are logged
        /// and leave the caches partly filled.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                if (this.visualizationObject != null)
                    DisposeVisualizationObject(false);
                this.symbolPolyList.Clear();
                this.ClearSolidGeometry();

                if (areaMaterial == null)
                {
                    areaMaterial = SceneManager.CreateBaseMaterial();
                    areaMaterial.BaseColor.CopyValuesFrom(Color.Blue);
                    this.visualizationMaterials.Add(areaMaterial);
                }

                BeamDivideProperties basevals = this.DivideProperties;
                ParamFieldDivider fieldvals = this.DivideProperties.Divider;

                // Local extents: x runs from start to end, and y from −overhang1 to areaLen +
                // overhang2. z starts at the support height and shifts with the height
                // orientation. For support 2.0 and beam height 0.2: center gives minPosZ 2.1 and
                // maxPosZ 1.9, bottom gives 2.2 and 2.0, and other values give 2.0 and 1.8.
                double startPosX = fieldvals.mStartPos;
                double endPosX = fieldvals.mEndPos;
                double minPosY = -fieldvals.mOverhang1;
                double maxPosY = fieldvals.mAreaLen + fieldvals.mOverhang2;
                double minPosZ = fieldvals.mSuppHeight;
                switch (fieldvals.mBeamHeightOrientation)
                {
                    case ePlacePosHeightTyp.center:
                        minPosZ += fieldvals.mBeamHeight * 0.5;
                        break;
                    case ePlacePosHeightTyp.bottom:
                        minPosZ += fieldvals.mBeamHeight;
                        break;
                    default:
                        break;
                }
                // maxPosZ is fixed before the crease branch resets minPosZ to 0, so under a crease
                // the front polygon spans from 0 down to this value.
                double maxPosZ = minPosZ - fieldvals.mBeamHeight;

                Poly3List surfs = new Poly3List();
                BaseRoofCrease crease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease != null)
                {
                    // Under a crease, the outline lies at z = 0 of the crease frame.
                    minPosZ = 0.0;
                    Matrix34 creaseTrans = crease.GetGlobalMatrix();
                    BaseObjectCollList list = crease.FindAllRoofSurfaces(false);
                    if (list != null)
                    {
                        Matrix34 entInvTrans = Matrix34.Invert(creaseTrans);

                        CyDormerCreaseTrapezoidal tp = crease.CreaseProperties.Data.CreaseReference as CyDormerCreaseTrapezoidal;
                        if (tp != null)
                        {
                            CyRoofEdge line = (list[0] as BaseRoofSurface).RoofSurface.FindEdge(4);
                            if (line != null)
                            {
                                double zAbsolute = ((crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape) as AECRoofElement).GetLevelZ();
                                Line3 tline = new Line3(line, line.P2);
                                if (line.P2.z < ((Vector3)line).z)
                                    tline = new Line3(line.P2, line);
                                tline.Translate(0, 0, zAbsolute);
                                RayXYZ ray3D = new RayXYZ(true, tline.p1, tline.p2);
                                ray3D = RayXYZ.TransCoordinates(ray3D, entInvTrans);
                                RayXYZ transRay = new RayXYZ(false, ray3D.Org, new Vector3(-ray3D.Dir.y, ray3D.Dir.x, 0));

                                creaseTrans = Matrix34.FromTwoPoints(transRay.Org, transRay.End) * creaseTrans;

                                // collision-system-bug: Beams direction always have to be like X
                                entInvTrans = Matrix34.Invert(creaseTrans);
                            }
                        }

                        foreach (IBaseObject surface in list)
                        {
                            CyRoofSurface clippSurface = (surface as BaseRoofSurface).GetRoofSurface(entInvTrans);
                            if (clippSurface != null)
                                surfs.Add(clippSurface);
                        }
                    }
                    // The element's own transformation is overwritten with the crease frame, which
                    // GetBeams later reads as the area frame.
                    this.Transformation.Matrix = new Matrix4(creaseTrans);
                }

                Poly3 poly = null;
                // Body
                if (surfs.Count > 0)
                {
                    // The y range is taken over all clipped surface points. The clip rectangle
                    // reaches 1.0 beyond it on each side, so in y only the surfaces limit the
                    // result, while x is cut to the start and end positions.
                    double minY = 1e99, maxY = -1e99;
                    foreach (Poly3 surface in surfs)
                    {
                        foreach (Vector3 point in surface.Points)
                        {
                            minY = Math.Min(minY, point.y);
                            maxY = Math.Max(maxY, point.y);
                        }
                    }

                    minPosY = minY;
                    maxPosY = maxY;

                    poly = new Poly3();
                    poly.Points.Add(new Vector3(startPosX, minY - 1.0, 0));
                    poly.Points.Add(new Vector3(endPosX, minY - 1.0, 0));
                    poly.Points.Add(new Vector3(endPosX, maxY + 1.0, 0));
                    poly.Points.Add(new Vector3(startPosX, maxY + 1.0, 0));

                    Poly3List clippList = new Poly3List();
                    clippList.Add(poly);

                    this.borderPolyList.Clear();
                    // Pieces with fewer than three points are dropped. The rest are lifted by
                    // minPosZ (0 under a crease) and then taken into world coordinates.
                    Poly3List resultList = Poly3W.Intersection(surfs, clippList);
                    if (resultList != null)
                    {
                        foreach (Poly3 result in resultList)
                        {
                            if (result.Points.Count > 2)
                            {
                                result.Translate(0, 0, minPosZ);
                                result.Transform(this.Transformation.Matrix);
                                this.borderPolyList.Add(result);
                            }
                        }
                    }
                }
                else
                {
                    poly = new Poly3();
                    poly.Points.Add(new Vector3(startPosX, minPosY, minPosZ));
                    poly.Points.Add(new Vector3(endPosX, minPosY, minPosZ));
                    poly.Points.Add(new Vector3(endPosX, maxPosY, minPosZ));
                    poly.Points.Add(new Vector3(startPosX, maxPosY, minPosZ));

                    // Overhangs can invert the y range; for example, areaLen 1, overhang1 −2 and
                    // overhang2 −1 give min 2 and max 0. The bounds are then swapped and the
                    // winding reversed.
                    if (maxPosY < minPosY)
                    {
                        double temp = minPosY;
                        minPosY = maxPosY;
                        maxPosY = temp;
                        poly.Revert();
                    }

                    this.borderPolyList.Clear();
                    Poly3 clonePoly = poly.Clone() as Poly3;
                    clonePoly.Transform(this.Transformation.Matrix);
                    this.borderPolyList.Add(clonePoly);
                }

                // Front
                poly = new Poly3();
                // The front polygon lies in the local plane y = 0, from minPosZ to maxPosZ.
                poly.Points.Add(new Vector3(startPosX, 0.0, minPosZ));
                poly.Points.Add(new Vector3(endPosX, 0.0, minPosZ));
                poly.Points.Add(new Vector3(endPosX, 0.0, maxPosZ));
                poly.Points.Add(new Vector3(startPosX, 0.0, maxPosZ));
                poly.Transform(this.Transformation.Matrix);
                this.frontPoly = poly;

                // Symbol
                double squareLen = 0.2, triangleLen = 0.4;
                // Symbols are made only when the y extent and Fieldbroad both exceed 0.5;
                // otherwise the list cleared above stays empty.
                if (Util.Abs(maxPosY - minPosY) > 0.5 && fieldvals.Fieldbroad > 0.5)
                {
                    this.symbolPolyList = CreateSymbolPolys(squareLen, triangleLen, startPosX, endPosX, minPosY, maxPosY, minPosZ, surfs);
                }

                // CreateSymbolPolys works in local coordinates, so the result is taken to world
                // coordinates here.
                this.symbolPolyList.Transform(this.Transformation.Matrix);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, Brivelin.CyUtil.LoggingType.Error);
            }
        }

        /// <summary>
        /// A single ray at the x midpoint, covering y1 to y2, is clipped by each surface, with
        /// holes for roof surfaces. Each remaining segment becomes a four-point zig-zag at height
        /// z1. With sizeX 0.2 and sizeY 0.4, a segment at x = 1 from y 0 to 3 gives (1.2,0.4),
        /// (1,0.2), (1,2.8), (0.8,2.6). An empty surface list leaves no segments and no symbols.
        /// </summary>
        static public Poly3List CreateSymbolPolys(double sizeX, double sizeY, double x1, double x2, double y1, double y2, double z1, Poly3List surfacePolys)
        {
            Poly3List resultList = new Poly3List();
            RayXYZ ray = new RayXYZ(0.5 * (x1 + x2), y1, 0, 0, y2 - y1, 0);
            RayXYZArray rayList = new RayXYZArray();
            rayList.Add(ray);

            RayXYZArray totalList = new RayXYZArray();
            foreach (Poly3 surface in surfacePolys)
            {
                RayXYZArray clippList = null;
                CyRoofSurface roofSurface = surface as CyRoofSurface;
                if (roofSurface != null)
                {
                    clippList = AxisClipping.ClippAxisList(rayList, roofSurface, roofSurface.Holes);
                }
                else
                {
                    clippList = AxisClipping.ClippAxisList(rayList, surface, null);
                }
                if (clippList != null)
                    totalList.AddRange(clippList);
            }

            foreach (RayXYZ realRay in totalList.Rays)
            {
                double realY1 = realRay.Org.y;
                double realY2 = realRay.End.y;
                Poly3 poly = new Poly3();

                poly.Points.Add(new Vector3(realRay.Org.x + sizeX, realY1 + sizeY, z1));
                poly.Points.Add(new Vector3(realRay.Org.x, realY1 + sizeX, z1));
                poly.Points.Add(new Vector3(realRay.Org.x, realY2 - sizeX, z1));
                poly.Points.Add(new Vector3(realRay.Org.x - sizeX, realY2 - sizeY, z1));

                resultList.Add(poly);
            }
            return resultList;
        }

        /// <summary>
        /// Returns the first BeamDivideProperties in objectProps, or null when there is none;
        /// callers that dereference it then throw inside their own try blocks.
        /// </summary>
        public BeamDivideProperties DivideProperties
        {
            get
            {
                foreach (object prop in this.objectProps)
                {
                    BeamDivideProperties realProp = prop as BeamDivideProperties;
                    if (realProp != null)
                    {
                        return realProp;
                    }
                }
                return null;
            }
        }
    }
}
