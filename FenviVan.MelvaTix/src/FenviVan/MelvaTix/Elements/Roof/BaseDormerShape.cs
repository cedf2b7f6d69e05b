/*
 * Defines a dormer element whose geometry comes from up to three child roof sections, indexed
 * front (0), left (1) and right (2). Opening the property dialog builds those sections from the
 * template sections; InsertIntoRoof then attaches the dormer to a section of an enclosing roof
 * shape and recomputes that roof. SetSectionCoordinates recalculates each child section's
 * reference edge from the parent section's edge, the dormer's local position and its width.
 * ConstructSolidGeometry then rebuilds creases, section solids, windows, panels and walls. Many
 * steps end by clearing the DormerShapeProperties buffer so later reads see the changed section
 * data.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using FenviVan.MelvaTix.Elements.Common;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Layer;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyAEC.Elements.Wall;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyCore.UndoRedo;
    using Brivelin.CyCore.V2D;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.CyUtil;
    using System.Linq;

    /// <summary>
    /// Implements IDifferentPasteable through CheckChildren at the end of the class.
    /// </summary>
    [Serializable]
    public class BaseDormerShape : BaseDormer, IAECTreeElement, IDifferentPasteable
    {
        /// <summary>
        /// Static, so every dormer instance shares the same subscribers. GetMutationTool raises it
        /// for pivot or vertex edits and returns the tool the handler writes into the out argument.
        /// </summary>
        public static event DormerObjectEventHandler DormerMove;
        /// <summary>
        /// Undo snapshot of the enclosing roof shape. PreparePageDialog sets it only when no
        /// template sections exist. While it is non-null, InitializeUpdateUndo records the roof
        /// instead of the dormer.
        /// </summary>
        private BaseRoofShape undoRoofShape;
        public BaseDormerShape(Document doc, RoofSection parent, bool cursoring, System.Collections.IList propsList) : base(doc, parent, cursoring, propsList)
        {
            // Sets the priority two steps above the wall drawing priority.
            this.drawingPriority = AECManager.wallDrawingPriority + 2;
            this.ParentSection = parent;
        }

        /// <summary>
        /// Used by both Clone and CloneUndo. Clone then assigns a fresh guid; CloneUndo does not,
        /// so an undo copy keeps whatever identity this constructor gives it.
        /// </summary>
        public BaseDormerShape(BaseDormerShape source) : base(source)
        {
        }

        protected BaseDormerShape(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public BaseDormerShape(DormerShapeProperties dormerProps) : base(dormerProps)
        {
        }

        public override object Clone()
        {
            return new BaseDormerShape(this) {
                objectGuid = Guid.NewGuid()
            };
        }

        /// <summary>
        /// With a roof snapshot, opens a transformation entry labelled with the lower-case type
        /// name and adds the whole roof to it, so undo restores the roof rather than only the
        /// dormer. If the document or its undo manager is missing, nothing is recorded and the base
        /// path is not taken either.
        /// </summary>
        protected override void InitializeUpdateUndo()
        {
            if (this.undoRoofShape != null)
            {
                if ((this.objectDocument != null) && (this.objectDocument.DocUndoManager != null))
                {
                    string typeName = this.GetTypeName(TypeNameCase.LOWER_FORMAT);
                    this.objectDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.TRANSFORMATION, typeName);
                    this.objectDocument.DocUndoManager.AddElement(this.undoRoofShape);
                }
            }
            else
            {
                base.InitializeUpdateUndo();
            }
        }

        public override object CloneUndo()
        {
            return new BaseDormerShape(this);
        }

        /// <summary>
        /// A null args returns null before the snapshot field is reset, so an earlier snapshot
        /// survives that call.
        /// </summary>
        public override System.Collections.IList PreparePageDialog(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return null;
            }
            // Reset first, so a snapshot from an earlier dialog cannot leak into this one.
            this.undoRoofShape = null;
            if ((DormerProperties.TemplateRoofSections != null) && (DormerProperties.TemplateRoofSections.Count > 0))
            {
                this.CreateShapeStructure();
            }
            else
            {
                // The snapshot is taken before CreateShapeStructure adds sections, so it captures
                // the roof as it was before this change.
                BaseRoofShape shape = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                if (shape != null)
                {
                    this.undoRoofShape = shape.CloneUndo() as BaseRoofShape;
                }
                this.CreateShapeStructure();
            }
            return base.PreparePageDialog(args);
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so a failed draw can leave a partial
        /// representation in the view.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            try
            {
                if (viewMan != null)
                {
                    // Special case dormer
                    if (viewMan is ViewManTopView)
                    {
                        // find the top viewmap
                        ViewMap2D topViewMap = null;
                        // The first non-null view map supplies the view's AEC properties. If there
                        // is none, the active view map of the application is used instead.
                        foreach (ViewMap2D vm in viewMan)
                        {
                            if (vm != null)
                            {
                                topViewMap = vm;
                                break;
                            }
                        }
                        ViewAECProperties properties;
                        if (topViewMap != null)
                        {
                            properties = topViewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                        }
                        else
                        {
                            properties = Application.ActiveViewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                        }

                        // With view properties available, RoofReplacementDraw produces the
                        // drawing. Without them, each roof surface below this dormer is drawn
                        // directly as a transparent polygon.
                        if (properties != null)
                        {
                            RoofReplacementDraw drawData = new RoofReplacementDraw(this);
                            drawData.Draw(viewMan, properties);
                        }
                        else
                        {
                            // Replacement not possible - draw the original ones.
                            // Search the roof surface children - draw a poly3DEx
                            foreach (BaseRoofSurface surface in this.FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer)))
                            {
                                CyRoofSurface roofSurface = surface.RoofSurface;
                                if (roofSurface != null)
                                {
                                    viewMan.InsertPoly3Ex(this, new Poly3Ex(roofSurface), new LineProperties(), new Brivelin.CyCore.Hatchures.HatchFillProperties(), V2DObjectBehaviorFlags.TRANSPARENT);
                                // Also insert "dormer created holes" as visible polygons - not as structure with AEC methods.
                                    if (roofSurface.Holes != null)
                                    {
                                        foreach (Poly3 holePoly in roofSurface.Holes)
                                        {
                                            // A hole is drawn only if it has at least three points
                                            // and is a CyRoofSurface flagged as coming from a
                                            // dormer; all other holes are left out of the plan.
                                            if (holePoly.Points.Count >= 3)
                                            {
                                                CyRoofSurface s = holePoly as CyRoofSurface;
                                                if ((s != null) && s.IsFromDormer)
                                                {
                                                    viewMan.InsertPoly3Ex(this, new Poly3Ex(holePoly), new LineProperties(), new Brivelin.CyCore.Hatchures.HatchFillProperties(), V2DObjectBehaviorFlags.TRANSPARENT);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Section views get the solid-based representation instead, drawn with default
                    // line and hatch properties.
                    if (viewMan is ViewManSection)
                    {
                        this.InsertSolid2DRep(viewMan, new LineProperties(), new Brivelin.CyCore.Hatchures.HatchFillProperties());
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, e, LoggingType.CONSOLE);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            // Nothing is inserted when the solid list is null or empty.
            if ((this.solids != null) && (this.solids.Count > 0))
            {
                base.Insert3DRep(viewMan);
            }
        }

        public override Tool GetMutationTool(Modifications modification)
        {
            // Only pivot or vertex modifications, and only with a subscriber, produce a tool.
            // Every other case returns null. With several subscribers, the out value left by the
            // last handler is the one returned.
            if ((DormerMove != null) && FlagSet.AnyFlagsSet(modification, Modifications.PIVOT | Modifications.VERTEX))
            {
                DormerObjectEventArgs dormerObjectEventArgs;
                DormerMove(this, out dormerObjectEventArgs);
                return dormerObjectEventArgs.Tool;
            }
            return null;
        }

        public override int AddChildElement(IAECElement childElement, bool undoRedo)
        {
            // The index from the base add is returned unchanged. The roof-shape insert hook runs
            // after the child is already in the tree.
            int index = base.AddChildElement(childElement, undoRedo);
            BaseRoofShape.OnInsert(childElement, this);
            return index;
        }

        public override bool IsMutableBy(Modifications modification)
        {
            // Any of the internal, internal-guid or fixed flags makes the dormer mutable; every
            // other combination returns false.
            if (FlagSet.AnyFlagsSet(modification, Modifications.INTERNAL | Modifications.INTERNAL_GUID | Modifications.FIXED))
            {
                return true;
            }
            return false;
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                // Base failures are logged with no source object and swallowed, so callers never
                // see them.
                base.UpdateModified(eventArgs);
            }
            catch (Exception exception)
            {
                Logging.Log(null, MethodBase.GetCurrentMethod().Name, exception, LoggingType.CONSOLE);
            }
        }

        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            // Re-links DormerProperties.ParentSection to the same section data object the parent
            // element holds. This is skipped when the parent is not a BaseRoofSection.
            BaseRoofSection parent = this.Parent as BaseRoofSection;
            if (parent != null)
            {
                this.DormerProperties.ParentSection = (RoofSection)parent.SectionProperties.Data;
            }
        }

        /// <summary>
        /// Left empty, so no solids are built during reference reconstruction. Solids come from
        /// CreateSolids and ConstructSolidGeometry.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
        }

        public override void InitDelegates(TreeMutationReason reason)
        {
            // When initialisation with the roof as root fails, base initialisation runs. When it
            // succeeds on document open, section coordinates are recomputed and the dormer
            // registers for both update data and updates. For any other non-default reason it
            // registers only for updates, and the default reason registers nothing.
            if (!BaseRoofShape.InitDelegatesWithRoofAsRoot(true, this, reason))
            {
                base.InitDelegates(reason);
            }
            else if (reason == TreeMutationReason.DOCUMENT_OPEN)
            {
                this.SetSectionCoordinates(this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
                base.Tree.SetGetUpdateDataDelegate = this;
                base.Tree.SetUpdateDelegates = this;
            }
            else if (reason != default(TreeMutationReason))
            {
                base.Tree.SetUpdateDelegates = this;
            }
        }

        public virtual void RebuildTree(AECElement sender, object data)
        {
            // Only a roof panel or roof window sender triggers a full solid rebuild; all other
            // senders are ignored.
            if (sender is BaseRoofPanel || sender is BaseRoofWindow)
            {
                this.ConstructSolidGeometry();
            }
        }

        public override void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
        {
            // Section reference edges are refreshed from the current parent before the base
            // update, so the update works from the current coordinates.
            this.SetSectionCoordinates(this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
            base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
        }

        public override AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver)
        {
            // The caller's type filter and recursive flag are not passed on: children are cloned
            // with a null type list and recursion switched on. The new guids are set before
            // RefreshSectionReferences, which re-links the clone's sections to the clone's own
            // walls.
            BaseDormerShape clone = base.CloneWithChildren(null, true, recursiveStop, guidsBeOver) as BaseDormerShape;
            BaseRoofShape.SetNewGuids(clone, this);
            if (clone != null)
            {
                clone.RefreshSectionReferences(this);
            }
            return clone;
        }

        public BaseRoofSection FindRoofSection(Guid sectionReference)
        {
            // Searches direct child sections only and returns the first whose guid matches, or
            // null if none does.
            foreach (BaseRoofSection section in base.FindChildren(typeof (BaseRoofSection), false))
            {
                if ((section as BaseRoofSection).ObjectGuid == sectionReference)
                {
                    return section;
                }
            }
            return null;
        }

        public BaseRoofSection GetRoofSection(int index)
        {
            // Index follows direct-child order: 0 front, 1 left, 2 right, as laid out by
            // GetSectionReferences. An out-of-range index returns null.
            BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
            if ((index >= 0) && (index < sections.Count))
            {
                return (sections[index] as BaseRoofSection);
            }
            return null;
        }

        public override RoofCrease GetRoofCreaseAtPos(Vector3 pos)
        {
            try
            {
                // Creases are searched recursively and the first crease whose IsPosInside yields a
                // surface wins.
                BaseObjectCollList creases = base.FindChildren(typeof (BaseRoofCrease), true, null);
                double levelZ = base.GetLevelZ();
                foreach (BaseRoofCrease crease in creases)
                {
                    BaseRoofSurface surface = crease.IsPosInside(pos);
                    if (surface != null)
                    {
                        Plane plane = (surface.RoofSurface).GetPolygonPlane();
                        // A vertical plane (normal z near zero) gives no usable height, so z is
                        // then left as passed before the level is added. For example, a plane
                        // height of 1.0 at (x, y) with level 3.0 gives z = 4.0.
                        if (!Util.NearZero(plane.Normal.z))
                        {
                            pos.z = plane.GetZHeightAt(pos.x, pos.y);
                        }
                        pos.z += levelZ;
                        return crease.CreaseProperties.Data;
                    }
                }
                return null;
            }
            catch (Exception exception1)
            {
                // Any failure is logged and treated as "no crease found".
                Logging.Log(this, exception1);
                return null;
            }
        }

        public override void RoofsectionsSetParent()
        {
            try
            {
                DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
                if (dormerProps != null)
                {
                    // The buffer is cleared before the roof property handles are set, so the
                    // handles are built from current data.
                    dormerProps.ClearBuffer();
                }
                BaseRoofShape.SetRoofPropertyHandles(this);
            }
            catch (Exception exception1)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
            }
        }

        public override DormerBaseProperties DormerProperties
        {
            get
            {
                try
                {
                    // Returns null when no DormerShapeProperties object is stored or when the
                    // lookup throws.
                    return (base.objectProps.GetTypedObject(typeof (DormerShapeProperties)) as DormerBaseProperties);
                }
                catch (Exception exception1)
                {
                    Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
                    return null;
                }
            }
        }

        public override RoofStyleBaseProperties RoofProps
        {
            get
            {
                // Same lookup as DormerProperties but without its exception guard, so a failed
                // lookup propagates to the caller.
                return (base.objectProps.GetTypedObject(typeof (DormerShapeProperties)) as RoofStyleBaseProperties);
            }
        }

        private BaseLayoutProperties GetLayoutFromWallProperty(Guid wallGuid)
        {
            // Looks only at direct child walls, keyed by guid; returns null if no such wall
            // exists.
            BaseWall wall = base.FindChildren(typeof (BaseWall), false).GetByKey(wallGuid) as BaseWall;
            if (wall != null)
            {
                return wall.LayoutProps;
            }
            return null;
        }

        public override BaseWallProperties FrontWallProps
        {
            get
            {
                BaseWallProperties wallProps = base.FrontWallProps;
                if (wallProps == null)
                {
                    // Falls back to the application-wide default wall properties registered for
                    // this dormer type and the front wall subtype. The left and right getters
                    // below follow the same pattern.
                    wallProps = Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.FRONT), typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
                }
                return wallProps;
            }
        }

        public override BaseWallProperties LeftWallProps
        {
            get
            {
                BaseWallProperties wallProps = base.LeftWallProps;
                if (wallProps == null)
                {
                    wallProps = Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.LEFT), typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
                }
                return wallProps;
            }
        }

        public override BaseWallProperties RightWallProps
        {
            get
            {
                BaseWallProperties wallProps = base.RightWallProps;
                if (wallProps == null)
                {
                    wallProps = Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.RIGHT), typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
                }
                return wallProps;
            }
        }

        public override BaseLayoutProperties FrontWallLayoutProps
        {
            get
            {
                try
                {
                    // Tried in order: the base value, then the layout of the child wall the front
                    // section points at, then the application defaults. Any exception, such as a
                    // missing front section, yields null.
                    BaseLayoutProperties layoutProps = base.FrontWallLayoutProps;
                    if (layoutProps != null)
                    {
                        return layoutProps;
                    }
                    
                    return this.GetLayoutFromWallProperty(this.DormerProperties.SecFront.WallInfo.WallGuid) 
                        ?? Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.FRONT), typeof(BaseLayoutProperties)) as BaseLayoutProperties;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Stores through the base. A later get returns the base value first whenever it is
                // non-null.
                base.FrontWallLayoutProps = value;
            }
        }

        public override BaseLayoutProperties LeftWallLayoutProps
        {
            get
            {
                try
                {
                    BaseLayoutProperties layoutProps = base.LeftWallLayoutProps;
                    if (layoutProps != null)
                    {
                        return layoutProps;
                    }
                    return this.GetLayoutFromWallProperty(this.DormerProperties.SecLeft.WallInfo.WallGuid) 
                        ?? Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.LEFT), typeof(BaseLayoutProperties)) as BaseLayoutProperties;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                base.LeftWallLayoutProps = value;
            }
        }

        public override BaseLayoutProperties RightWallLayoutProps
        {
            get
            {
                try
                {
                    BaseLayoutProperties layoutProps = base.RightWallLayoutProps;
                    if (layoutProps != null)
                    {
                        return layoutProps;
                    }
                    return this.GetLayoutFromWallProperty(this.DormerProperties.SecRight.WallInfo.WallGuid) 
                        ?? Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.RIGHT), typeof(BaseLayoutProperties)) as BaseLayoutProperties;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                base.RightWallLayoutProps = value;
            }
        }

        public void CreateShapeStructure(RoofSectionList sections)
        {
            try
            {
                foreach (RoofSection sectionData in sections)
                {
                    // Sections whose reference edge is no longer than 0.0001 are skipped as
                    // degenerate. Template order fixes child order, and with it the front, left
                    // and right roles.
                    if (sectionData.ReferenceEdge.Length > 0.0001)
                    {
                        sectionData.SetParents();
                        BaseRoofSection sectionElement = new BaseRoofSection(this.Document, sectionData);
                        // Added without undo; any undo for the structure change comes from the
                        // roof snapshot taken in PreparePageDialog.
                        this.AddChildElement(sectionElement, false);
                        sectionElement.ChangeSectionShapeStructure(sectionElement.SectionProperties.Data);
                    }
                }
                // Runs only after every section has been added. An exception mid-loop skips it and
                // leaves the sections added so far in place.
                this.DormerProperties.Clear();
            }
            catch (Exception exception1)
            {
                Logging.Log(null, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
            }
        }

        public void CreateShapeStructure()
        {
            try
            {
                this.CreateShapeStructure(this.DormerProperties.TemplateRoofSections);
            }
            catch (Exception exception1)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
            }
        }

        public override void CopyValuesToCyRoof(CyRoofSection parentSection, CyRoofStyle destination, int dormerIndex)
        {
            BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
            // With no child sections the dormer is treated as still being placed with the cursor,
            // and the base copy handles it.
            if (sections.Count < 1)
            {
                Trace.WriteLine("CopyValuesToCyRoof : Cursoring");
                base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
            }
            else
            {
                DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
                if (dormerProps != null)
                {
                    try
                    {
                        // The buffer is cleared first, so the base copy reads section data
                        // refreshed from the elements.
                        dormerProps.ClearBuffer();
                        // Only the first three sections are filled. An exception here, including
                        // one from indexing, is logged and the base copy below still runs.
                        for (int i = 0; i < 3; i++)
                        {
                            BaseRoofSection sectionElement = sections[i] as BaseRoofSection;
                            if (sectionElement != null)
                            {
                                IxreTia.Section sectionData = sectionElement.SectionProperties.Data;
                                sectionElement.CreateAndFillSectionData(ref sectionData);
                                // Stamps element guids into the section and crease data.
                                // GetSectionElement and PlaceRoofWindows use these back-references
                                // to map computed roof data back to elements.
                                sectionData.BaseObjectReference = sectionElement.ObjectGuid;
                                foreach (BaseRoofCrease crease in sectionElement.FindChildren(typeof(BaseRoofCrease), false))
                                {
                                    crease.CreaseProperties.Data.BaseObjectReference = crease.ObjectGuid;
                                }
                            }
                        }
                    }
                    catch (Exception exception1)
                    {
                        Logging.Log(this, exception1);
                    }
                    base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
                }
                else
                {
                    base.CopyValuesToCyRoof(parentSection, destination, dormerIndex);
                }
            }
        }

        public override AECElement GetSectionElement(RoofSection parentSection)
        {
            IxreTia.Section sectionData = parentSection as IxreTia.Section;
            if (sectionData == null)
            {
                return null;
            }
            BaseRoofShape roofShape = sectionData.ParentObject as BaseRoofShape;
            if (roofShape == null)
            {
                return null;
            }
            // ParentSection is set before the lookup, so it changes even when no matching section
            // element is found.
            this.ParentSection = sectionData;
            return roofShape.FindRoofSection(sectionData.BaseObjectReference);
        }

        public override bool InsertIntoRoof(AECElement roofSection)
        {
            try
            {
                // Requires a BaseRoofSection that sits inside a BaseRoofShape; otherwise the
                // method returns false.
                BaseRoofSection sectionElement = roofSection as BaseRoofSection;
                if (sectionElement == null)
                {
                    return false;
                }
                BaseRoofShape roofShape = sectionElement.FindParent(typeof (BaseRoofShape)) as BaseRoofShape;
                if (roofShape == null)
                {
                    return false;
                }
                // Uses the dormer's current parent. If it has no BaseRoofSection parent yet, null
                // is passed and GetSectionReferences leaves the sections unchanged.
                this.SetSectionCoordinates(this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
                // Already a child of this section: the roof only needs its values copied and a
                // recompute. Otherwise the dormer is added and the surfaces are rebuilt.
                if (sectionElement.FindChildren(typeof(BaseDormerShape), false).Contains(this))
                {
                    roofShape.CopyValuesTo(roofShape.Roof);
                    return roofShape.Roof.ComputeRoof();
                }
                sectionElement.AddChildElement(this, false);
                if (roofShape.RebuildSurfaces(true))
                {
                    // Walls are placed in the roof's foil only after a successful surface rebuild;
                    // a failed rebuild returns false without walls.
                    this.PlaceWalls(roofShape.Foil, false);
                    return true;
                }
                return false;
            }
            catch (Exception exception1)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
                return false;
            }
        }

        public override bool InsertIntoRoof(RoofSection parentSection, bool addChild)
        {
            bool disabled = false;
            try
            {
                // View managers stay disabled for the whole insert; the finally block re-enables
                // them only if this call disabled them.
                disabled = this.Document.DisableAllViewMans(ViewManEnableToggleFlags.UPDATE_UNDO);
                IxreTia.Section sectionData = parentSection as IxreTia.Section;
                if (sectionData == null)
                {
                    return false;
                }
                BaseRoofShape roofShape = sectionData.ParentObject as BaseRoofShape;
                if (roofShape == null)
                {
                    return false;
                }
                // The entry records the roof's state before ParentSection and the tree change, and
                // is closed at once, so undo returns to the roof without this dormer. Unlike the
                // element overload, this path places no walls.
                TreeUndoEntry undoEntry = new TreeUndoEntry(this.Document, UndoManager.UndoType.TRANSFORMATION, FenviVan.MelvaTix.ResourceHelper.GetString("strInsertDormer"));
                undoEntry.AddUndoElement(roofShape);
                undoEntry.CloseEntry();
                this.ParentSection = sectionData;
                BaseRoofSection sectionElement = roofShape.FindRoofSection(sectionData.BaseObjectReference);
                if (sectionElement == null)
                {
                    return false;
                }
                this.SetSectionCoordinates(this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
                if (sectionElement.FindChildren(typeof(BaseDormerShape), false).Contains(this))
                {
                    roofShape.CopyValuesTo(roofShape.Roof);
                    return roofShape.Roof.ComputeRoof();
                }
                sectionElement.AddChildElement(this, false);
                return roofShape.RebuildSurfaces(true);
            }
            catch (Exception exception1)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
                return false;
            }
            finally
            {
                if (disabled)
                {
                    this.Document.EnableAllViewMans(true);
                }
            }
        }

        public override void DocumentInsert(Document doc, BFoil foil)
        {
            // Acts only when the dormer sits in a section inside a roof shape: the whole roof is
            // replaced in the document, then the walls are placed in the given foil.
            BaseRoofSection parent = this.FindParent(typeof (BaseRoofSection)) as BaseRoofSection;
            if (parent != null)
            {
                BaseRoofShape roofShape = parent.FindParent(typeof (BaseRoofShape)) as BaseRoofShape;
                if (roofShape != null)
                {
                    roofShape.ReplaceRoofInDocument(true, foil);
                    base.PlaceWalls(foil);
                }
            }
        }

        protected override bool CreateSolids()
        {
            // Always reports success. Any failure inside ConstructSolidGeometry is only logged.
            this.ConstructSolidGeometry();
            return true;
        }

        internal void GetSectionReferences(BaseRoofSection clone, BaseObjectCollList cloneSections, DormerShapeProperties dormerSourceProps)
        {
            if (clone != null)
            {
                Line3 edge = clone.SectionProperties.Data.ReferenceEdge;
                Vector3 edgeDir = edge.p2 - edge.p1;
                // The frame combines the dormer's local offset, a rotation by the negated angle of
                // the parent edge's direction, and a translation to the edge start. It maps
                // dormer-local coordinates onto the parent edge. For example, an edge from
                // (10,0,0) along +x with local position (3,0) and width 2 maps the local front
                // edge (0,0,0)-(2,0,0) to (13,0,0)-(15,0,0).
                Matrix34 frame = (Matrix34.Translation(dormerSourceProps.LocalPosition.x, dormerSourceProps.LocalPosition.y, 0.0) * Matrix34.RotationZ(-Util.Atan2(edgeDir.y, edgeDir.x))) * Matrix34.Translation(edge.p1.x, edge.p1.y, edge.p1.z);
                // Local edges in section order: front along x from 0 to the width, left from y=1
                // down to the origin, and right from (width,0) up to (width,1).
                Line3[] localEdges = new Line3[] { new Line3(0.0, 0.0, 0.0, dormerSourceProps.Width, 0.0, 0.0), new Line3(0.0, 1.0, 0.0, 0.0, 0.0, 0.0), new Line3(dormerSourceProps.Width, 0.0, 0.0, dormerSourceProps.Width, 1.0, 0.0) };
                for (int i = 0; i < 3; i++)
                {
                    // Sections beyond the three edges are left untouched, as are missing or
                    // non-section children.
                    if (i < cloneSections.Count)
                    {
                        BaseRoofSection section = cloneSections[i] as BaseRoofSection;
                        if (section != null)
                        {
                            IxreTia.Section sectionData = section.SectionProperties.Data;
                            sectionData.ReferenceEdge.p1 = frame.MultPoint(localEdges[i].p1);
                            sectionData.ReferenceEdge.p2 = frame.MultPoint(localEdges[i].p2);
                        }
                    }
                }
            }
        }

        public void SetSectionCoordinates(BaseRoofSection parentSectionElement)
        {
            DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
            if (dormerProps != null)
            {
                BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
                this.GetSectionReferences(parentSectionElement, sections, dormerProps);
                // The buffer is cleared even when the parent is null and no edge changed.
                dormerProps.ClearBuffer();
            }
        }

        public override void ConstructSolidGeometry()
        {
            try
            {
                // Starts from scratch each time: the visualisation is disposed and the solids
                // cleared before anything is rebuilt.
                if (this.visualizationObject != null)
                {
                    this.DisposeVisualizationObject(false);
                }
                base.ClearSolidGeometry();
                base.InitRoofSolids();
                base.InitMaterials();
                BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
                // Left and right are paired as opposite sections only when exactly three sections
                // exist. With any other count, no pairing is set.
                if (sections.Count == 3)
                {
                    BaseRoofSection leftSection = sections[1] as BaseRoofSection;
                    BaseRoofSection rightSection = sections[2] as BaseRoofSection;
                    leftSection.SectionProperties.Data.OppoSection = rightSection.SectionProperties.Data;
                    rightSection.SectionProperties.Data.OppoSection = leftSection.SectionProperties.Data;
                }
                foreach (BaseRoofSection section in sections)
                {
                    foreach (BaseRoofCrease crease in section.FindChildren(typeof (BaseRoofCrease), true))
                    {
                        // Crease internals and corners are recomputed before each section builds
                        // its solids, which depend on them.
                        crease.UpdateInternals();
                        crease.ComputeCorners();
                    }
                    section.ConstructSolidGeometry();
                }
                // Roof structure is generated only inside a roof shape that is not free
                // timberwork; standalone dormers get none.
                base.WithRoofStructure = false;
                BaseRoofShape roofShape = base.FindParent(typeof (BaseRoofShape)) as BaseRoofShape;
                if ((roofShape != null) && !roofShape.ShapeProps.IsFreeTimberWork)
                {
                    base.WithRoofStructure = true;
                }
                // Windows and panels are placed before the base solids are created, so those
                // solids can account for them.
                this.PlaceRoofWindows();
                this.PlaceRoofPanels();
                base.CreateSolids();
                // Walls are removed before PlaceWalls, so a side switched to no wall loses its
                // wall, while sides still set to create get any missing wall added.
                this.RemovePotentialWallConnections();
                this.PlaceWalls();
                BaseObjectCollList walls = base.FindChildren(typeof (BaseWall), false);
                if (walls.Count > 0)
                {
                    PlanePN backPlane = base.GetBackPlane();
                    foreach (BaseWall wall in walls)
                    {
                        // Each child wall's centre line is aligned to the axis computed against
                        // the dormer's back plane. Walls with auto height take the dormer's
                        // maximum height.
                        Line3 axis = base.GetWallAxis(wall, backPlane);
                        if (axis != null)
                        {
                            wall.CenterLine.CopyValuesFrom(axis);
                        }
                        if (wall.Props.AutoHeight)
                        {
                            wall.Height = base.GetMaxHeight();
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                Logging.Log(this, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
            }
        }

        public override bool Rebuild()
        {
            // Always reports that no rebuild took place.
            return false;
        }

        private void PlaceRoofWindows()
        {
            try
            {
                BaseObjectCollList windows = base.FindChildren(typeof (BaseRoofWindow), false);
                if (windows.Count >= 1)
                {
                    // Creases are collected recursively, so windows can attach to creases of any
                    // section.
                    BaseObjectCollList creases = base.FindChildren(typeof (BaseRoofCrease), true);
                    DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
                    if (dormerProps != null)
                    {
                        dormerProps.ClearBuffer();
                    }
                    foreach (BaseRoofWindow window in windows)
                    {
                        window.OnParentChanged();
                        IxreTia.Crease crease = window.ParentRoofCrease as IxreTia.Crease;
                        if (crease != null)
                        {
                            // A window is placed only when its crease's back-reference names a
                            // crease inside this dormer; windows tied to other creases stay where
                            // they are.
                            if (creases.GetByKey(crease.BaseObjectReference) is BaseRoofCrease)
                            {
                                crease.PlaceRoofWindow(window);
                            }
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                Logging.Log(this, exception1);
            }
        }

        private void PlaceRoofPanels()
        {
            try
            {
                // Unlike windows, panels are placed on their crease without checking that the
                // crease belongs to this dormer.
                foreach (IAECElement child in base.Children)
                {
                    BaseRoofPanel panel = (AECElement)child as BaseRoofPanel;
                    if (panel != null)
                    {
                        panel.OnParentChanged();
                        IxreTia.Crease crease = panel.ParentRoofCrease as IxreTia.Crease;
                        if (crease != null)
                        {
                            crease.PlaceRoofPanel(panel);
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                Logging.Log(this, exception1);
            }
        }

        private void PlaceWalls()
        {
            BaseObjectCollList walls = base.FindChildren(typeof (BaseWall), false);
            PlanePN backPlane = this.GetBackPlane();
            // A side gets a new wall only when its section asks for one and no child wall carries
            // that section's wall guid, which prevents duplicates. Walls are placed in the order
            // left, right, front.
            if ((this.DormerProperties.SecLeft.WallInfo.Create == true) && !walls.OfType<BaseWall>().Any<BaseWall>(wall => wall.ObjectGuid == this.DormerProperties.SecLeft.WallInfo.WallGuid))
            {
                base.PlaceSingleWall(null, backPlane, WallLocation.LEFT, false);
            }
            if ((this.DormerProperties.SecRight.WallInfo.Create == true) && !walls.OfType<BaseWall>().Any<BaseWall>(wall => wall.ObjectGuid == this.DormerProperties.SecRight.WallInfo.WallGuid))
            {
                base.PlaceSingleWall(null, backPlane, WallLocation.RIGHT, false);
            }
            if ((this.DormerProperties.SecFront.WallInfo.Create == true) && !walls.OfType<BaseWall>().Any<BaseWall>(wall => wall.ObjectGuid == this.DormerProperties.SecFront.WallInfo.WallGuid))
            {
                base.PlaceSingleWall(null, backPlane, WallLocation.FRONT, false);
            }
        }

        private void RemovePotentialWallConnections()
        {
            BaseObjectCollList walls = base.FindChildren(typeof (BaseWall), false);
            BaseObjectCollList wallsToRemove = new BaseObjectCollList();
            if (walls.Count > 0)
            {
                foreach (BaseWall wall in walls.OfType<BaseWall>())
                {
                    // Marks every child wall referenced by a section whose wall info says not to
                    // create a wall. Sections without wall info are ignored.
                    foreach (RoofSection sectionData in this.DormerProperties.RoofSections)
                    {
                        if (((sectionData.WallInfo != null) && !sectionData.WallInfo.Create) && (sectionData.WallInfo.WallGuid == wall.ObjectGuid))
                        {
                            wallsToRemove.Add(wall);
                        }
                    }
                }
            }
            // Removal runs after the scan, so the child list is not changed while it is being
            // enumerated.
            foreach (BaseWall wall in wallsToRemove.OfType<BaseWall>())
            {
                this.RemoveChildElement(wall, false);
            }
        }

        internal void AssignWallLayouts(BaseObjectCollList walls)
        {
            try
            {
                BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
                double distance = 0.001;
                foreach (BaseWall wall in walls)
                {
                    RayXYZ wallRay = new RayXYZ(wall.CenterLine, null);
                    Vector3 dir = wallRay.Dir.Normalized();
                    // Rotates the wall direction by +90° in the plane and scales it to half the
                    // thickness, so the ray moves from the centre line to one face. For example,
                    // direction (1,0,0) and thickness 0.3 move the origin by (0,-0.15,0).
                    Vector3 halfThickness = new Vector3(-dir.y, dir.x, 0.0) * (0.5 * wall.Thickness);
                    wallRay.Org -= halfThickness;
                    foreach (BaseRoofSection section in sections)
                    {
                        RayXYZ edgeRay = new RayXYZ(section.SectionProperties.Data.ReferenceEdge, null);
                        // The first section whose reference edge lies on that face line within
                        // 0.001 takes the wall's layout; the break stops the search for this wall.
                        if (RayXYZ.LineAboutLine(wallRay, edgeRay, 0.001, ref distance))
                        {
                            // The section's wall link is cleared, because its layout is now stored
                            // on the dormer instead.
                            section.SectionProperties.Data.WallInfo.WallGuid = Guid.Empty;
                            switch (wall.LayoutProps.BaseObjectSubType)
                            {
                                // Subtypes 0/100, 1/101 and 2/102 select front, left and right
                                // layouts. Any other subtype leaves the layouts unchanged.
                                case 0:
                                case 100:
                                    this.FrontWallLayoutProps = wall.LayoutProps;
                                    break;
                                case 1:
                                case 101:
                                    this.LeftWallLayoutProps = wall.LayoutProps;
                                    break;
                                case 2:
                                case 102:
                                    this.RightWallLayoutProps = wall.LayoutProps;
                                    break;
                            }
                            break;
                        }
                    }
                }
                DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
                if (dormerProps != null)
                {
                    dormerProps.ClearBuffer();
                }
            }
            catch (Exception exception1)
            {
                Logging.Log(null, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
            }
        }

        internal void RefreshSectionReferences(BaseDormerShape source)
        {
            BaseObjectCollList sections = base.FindChildren(typeof (BaseRoofSection), false);
            BaseObjectCollList sourceSections = source.FindChildren(typeof (BaseRoofSection), false);
            BaseObjectCollList walls = base.FindChildren(typeof (BaseWall), false);
            BaseObjectCollList sourceWalls = source.FindChildren(typeof (BaseWall), false);
            // Maps each source section's wall to the clone by position. For example, if source
            // section 1 points at sourceWalls[2], clone section 1 gets the guid of walls[2]. This
            // relies on the clone's walls being in the source's order.
            for (int i = 0; i < 3; i++)
            {
                // Each index is guarded on its own, so a missing section at one index is logged
                // and the remaining indices are still processed.
                try
                {
                    BaseRoofSection sourceSection = sourceSections[i] as BaseRoofSection;
                    BaseRoofSection section = sections[i] as BaseRoofSection;
                    if ((sourceSection != null) && (section != null))
                    {
                        int wallIndex = sourceWalls.IndexOfKey(sourceSection.SectionProperties.Data.WallInfo.WallGuid);
                        if ((wallIndex >= 0) && (wallIndex < walls.Count))
                        {
                            BaseWall wall = walls[wallIndex] as BaseWall;
                            if (wall != null)
                            {
                                section.SectionProperties.Data.WallInfo.WallGuid = wall.ObjectGuid;
                            }
                        }
                    }
                }
                catch (Exception exception1)
                {
                    Logging.Log(null, MethodBase.GetCurrentMethod().Name, exception1, LoggingType.CONSOLE);
                }
            }
            DormerShapeProperties dormerProps = this.DormerProperties as DormerShapeProperties;
            if (dormerProps != null)
            {
                dormerProps.ClearBuffer();
            }
        }

        public bool CheckChildren(BaseObjectCollList objects, out PasteObjectEventArgs args)
        {
            // Accepts every paste; the arguments just wrap the given objects.
            args = new PasteObjectEventArgs(objects);
            return true;
        }
    }
}
