/*
 * Models a roof as a ring of sections, one per outline edge, each holding creases whose computed
 * surfaces make up the roof, and rebuilds it in two stages. RebuildSurfaces copies the sections
 * into the Roof style, computes it and derives the double-roof and cladding layers.
 * ConstructSolidGeometryEx then prepares purlins, windows, panels and chimney holes and builds the
 * timber structure and solids. Dialog edits go to a deep clone kept in ShapeProps.TheRoofBuffer;
 * ReplaceRoof later takes sections over from that clone, and RestoreSectionReferences re-points
 * their data at the new owner. Move, rotate and transform take the tree out of the document,
 * change the section reference edges, rebuild and reinsert it. Static state queues plain BaseRoof
 * objects found while loading and converts them once the document has loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.Resources;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;
using Trace = System.Diagnostics.Trace;

namespace FenviVan.MelvaTix.Elements.Roof {
    [Serializable]
    public partial class BaseRoofShape
        : BaseRoof, IAECTreeElement, IReshapeable {

        /// <summary>
        /// Chimneys gathered from the top-level objects of every foil of every story of the current
        /// building, at most one per plan position within 0.1. CollectChimneys replaces this list;
        /// CutChimneyHoles and GetAssignedChimneys read it.
        /// </summary>
        internal BaseObjectCollList chimneyList;
        /// <summary>
        /// Not serialized, and reset to null each time InitRoofLayers runs.
        /// </summary>
        [NonSerialized]
        internal CyRoofStyle layerBuffer;
        /// <summary>
        /// Layer built by ComputeDoubleRoofLayers with zero projection for double-roof and verge
        /// creases. It stays null when no crease has a double roof, because that method returns
        /// before building it.
        /// </summary>
        protected CyRoofStyle roofDoubleLayerBottom;
        /// <summary>
        /// Set only while ConstructSolidGeometryEx runs with showProgress true: PrepareConstruction
        /// creates it and the finally block there closes it and sets it back to null.
        /// </summary>
        [NonSerialized]
        protected CyProgressDialog progressDialog;
        /// <summary>
        /// Outline contours of the parent story, read again at the start of every construction and
        /// null when the roof has no story. Exposed through OutlineContours.
        /// </summary>
        protected Poly2List tempOutLineConturs;
        /// <summary>
        /// Plain BaseRoof objects waiting for conversion after load. A non-null list means
        /// OnDocumentLoadedConvertRoofs is currently subscribed to DocumentLoaded.
        /// </summary>
        private static List<BaseRoof> roofsToConvert;

        /// <summary>
        /// Same as the five-argument constructor with createShapeStructure true, so one section is
        /// created per outline edge.
        /// </summary>
        public BaseRoofShape(Document doc,
                             BStory story,
                             Poly3 inputPolygon,
                             RoofShapeProperties props)
            : this(doc, story, inputPolygon, props, true) { }


        /// <summary>
        /// Normalizes the input outline and optionally creates one section per edge. The polygon is
        /// closed, a repeated closing point is dropped, the polygon is flattened to XY and turned
        /// counterclockwise. The properties are cloned so the caller's defaults are never shared
        /// with this roof.
        /// </summary>
        public BaseRoofShape(Document doc,
                             BStory story,
                             Poly3 inputPolygon,
                             RoofShapeProperties props,
                             bool createShapeStructure)
            : base(doc, story, null, null) {
            // With no edges the constructor returns before any properties are added, so ShapeProps
            // stays null on such an instance.
            if (inputPolygon.EdgeCount == 0) {
                return;
            }

            drawingPriority = AECManager.wallDrawingPriority + 1;
            double h = story.CurrentFoil.WorkingPlane.PlanePoint.z;
            double H = story.Foil.WorkingPlane.PlanePoint.z;
            inputPolygon.Closed = true;

            // A closing point equal to the first would produce a zero-length edge. For
            // (0,0),(4,0),(4,3),(0,3),(0,0) the last point is removed, leaving four points and,
            // later, four sections.
            if (inputPolygon.Points[0].Equals(inputPolygon.Points[inputPolygon.Points.Count - 1])) {
                inputPolygon.Points.RemoveAt(inputPolygon.Points.Count - 1);
            }

            double z = inputPolygon.Points[0].z;
            Poly2 poly = inputPolygon.Flatten(Util.AxisType.Z);

            // Sections are always created in counterclockwise order. A clockwise input such as
            // (0,0),(0,3),(4,3),(4,0) is reversed before the edges are taken.
            if (poly.Winding == Util.WindingRule.Clockwise) {
                poly.Points.Reverse();
            }

            // The clone, not props, goes into objectProps, so later edits to this roof do not
            // reach the caller's default properties.
            RoofShapeProperties newProps = props.Clone() as RoofShapeProperties;
            objectProps.Add(newProps);

            CloneAndUpdateVisuMaterials();
            InitMaterials();
            if (createShapeStructure) {
                // The flattened 2D polygon becomes the 3D polygon whose edges CreateShapeStructure
                // walks.
                CreateShapeStructure(new Poly3(poly));
            }
        }


        /// <summary>
        /// Creates a roof without sections; ConvertIntoShapeStructure adds them afterwards. Unlike
        /// the outline constructor, props is added as given, not cloned.
        /// </summary>
        public BaseRoofShape(Document doc,
                             BStory story,
                             RoofShapeProperties props)
            : base(doc, story, null, null) {
            drawingPriority = AECManager.wallDrawingPriority + 1;

            objectProps.Add(props);
            ParentStory = story;
            CloneAndUpdateVisuMaterials();
        }


        /// <summary>A copy whose properties' section data (copies of the source's, their values kept) are on its own sections (the outline moves with them).</summary>
        public BaseRoofShape(BaseRoofShape source)
            : base(source) {
            ShapeProps?.InitSectionData(true);
        }


        /// <summary>
        /// Builds the element from the properties alone and always asks the base to create
        /// visualization materials.
        /// </summary>
        public BaseRoofShape(RoofShapeProperties properties,
                             BaseRoofShape source)
            : base(properties, true) {
        }


        /// <summary>
        /// NewRoof uses this with createVisuMats false to build an empty roof, then fills in
        /// sections through ReplaceRoof.
        /// </summary>
        public BaseRoofShape(RoofShapeProperties properties,
                             bool createVisuMats)
            : base(properties, createVisuMats) {
        }

        /// <summary>
        /// Deserialization constructor. It reads nothing beyond what the base reads, matching
        /// GetObjectData.
        /// </summary>
        protected BaseRoofShape(SerializationInfo info,
                                StreamingContext context)
            : base(info, context) {
        }

        /// <summary>
        /// Returns the surface polygon of each BaseRoofSurface descendant. Surfaces whose
        /// RoofSurface is null are skipped, so the list can be empty. Without eCalcOffset the
        /// surfaces' own polygon objects are added. On any exception the error is logged and null
        /// is returned.
        /// </summary>
        public override Poly3List GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags surfaceFlags) {
            try {
                BaseObjectCollList surfaces;
                // eExcludeDormers passes BaseDormer as a stop type to FindChildren, so surfaces
                // below dormers are left out.
                if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.eExcludeDormers)) {
                    surfaces = FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer));
                }
                else {
                    surfaces = FindChildren(typeof(BaseRoofSurface), true);
                }
                Poly3List polies = new Poly3List();

                Matrix34 lev = null;
                // With eCalcOffset each polygon is cloned and lifted by the level height. For
                // GetLevelZ() = 3.0, a surface vertex at z 2.5 appears at z 5.5.
                if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.eCalcOffset)) {
                    lev = Matrix34.Translation(0, 0, GetLevelZ());
                }

                foreach (BaseRoofSurface st in surfaces) {
                    if (st.RoofSurface == null) {
                        continue;
                    }
                    if (lev == null) {
                        polies.Add(st.RoofSurface);
                    }
                    else {
                        polies.Add(AECRoofSurface.SurfacePolyCloneFrom(st.RoofSurface, lev));
                    }
                }
                return polies;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return null;
        }


        /// <summary>
        /// Finds the first crease outside dormers whose surface contains pos and returns that
        /// crease's data. Before returning, it writes into pos.z the height on that surface plus
        /// the level height. Returns null when no crease matches or on an error.
        /// </summary>
        public override RoofCrease GetRoofCreaseAtPos(Vector3 pos) {
            try {
                BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer));
                double h = GetLevelZ();
                foreach (BaseRoofCrease c in creases) {
                    BaseRoofSurface sf = c.IsPosInside(pos);
                    if (sf != null) {
                        Plane pl = sf.RoofSurface.GetPolygonPlane();
                        // A vertical plane has a normal with z near zero and gives no height at
                        // (x, y). In that case pos.z is kept and only the level height is added.
                        if (!Util.NearZero(pl.Normal.z)) {
                            pos.z = pl.GetZHeightAt(pos.x, pos.y);
                        }
                        pos.z += h;
                        return c.CreaseProperties.Data;
                    }
                }
                return null;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return null;
        }

        /// <summary>
        /// Points the tree's undo, update, rebuild, update-data and transformed-tree delegates at
        /// the owning roof, so a change anywhere below a roof rebuilds that roof. Inside a merge
        /// group the rebuild delegate goes to the group instead. Returns false when no
        /// BaseRoofShape ancestor exists or the reason is undo, and the caller then keeps its own
        /// default delegates.
        /// </summary>
        public static bool InitDelegatesWithRoofAsRoot(bool maybeGroup, AECElement theElement, TreeMutationReason reason) {
            AECElement parentRoof = theElement.FindParent(typeof(BaseRoofShape)) as AECElement;
            if (parentRoof == null) {
                return false;
            }

            if (maybeGroup) {
                BaseRoofMergeGroup group = parentRoof.FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
                if (group != null) {
                    if (reason == TreeMutationReason.eUndo) {
                        return false;
                    }
                    // The undo entry stays with the changed element itself; only update, update
                    // data and transform handling move up to the roof.
                    theElement.Tree.SetUndoEntryDelegate = theElement;
                    theElement.Tree.SetUpdateDelegates = parentRoof;
                    theElement.Tree.SetRebuildDelegates = group;
                    theElement.Tree.SetGetUpdateDataDelegate = parentRoof;
                    theElement.Tree.SetTransformedTreeDelegate = parentRoof;
                    return true;
                }
            }

            if (reason == TreeMutationReason.eUndo) {
                return false;
            }
            theElement.Tree.SetUndoEntryDelegate = theElement;
            theElement.Tree.SetUpdateDelegates = parentRoof;
            theElement.Tree.SetRebuildDelegates = parentRoof;
            theElement.Tree.SetGetUpdateDataDelegate = parentRoof;
            theElement.Tree.SetTransformedTreeDelegate = parentRoof;
            return true;
        }


        /// <summary>
        /// Falls back to the base delegates when no roof ancestor is found or the mutation is an
        /// undo.
        /// </summary>
        public override void InitDelegates(TreeMutationReason reason) {
            if (!InitDelegatesWithRoofAsRoot(true, this, reason)) {
                base.InitDelegates(reason);
            }
        }

        /// <summary>
        /// The roof passes itself as update data. RebuildTree relies on this to find a
        /// dialog-edited copy in ShapeProps.TheRoofBuffer.
        /// </summary>
        public override object GetUpdateData(TreeMutationReason reason) {
            return this;
        }

        /// <summary>
        /// Windows, beam areas, angle valleys and valley boards change the timber or openings but
        /// not the roof surfaces, so RebuildTree skips the surface computation for them. Any other
        /// sender, including null, returns true.
        /// </summary>
        internal static bool RequiresSurfaceRebuild(AECElement changedElement) {
            if (changedElement is BaseRoofWindow) {
                return false;
            }

            if (changedElement is BaseBeamArea) {
                return false;
            }

            if (changedElement is BeamAngleValley) {
                return false;
            }

            if (changedElement is BeamValleyBoard) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the visualization material list from the shape properties' materials. The list
        /// is cleared first so no stale entries remain.
        /// </summary>
        public void UpdateVisuMaterials() {
            visualizationMaterials.Clear();
            ShapeProps.Materials.CloneOrInstantiateVisuMaterials();
            ShapeProps.Materials.UpdateVisuMaterials(visualizationMaterials);
        }


        /// <summary>
        /// Main rebuild entry for the tree. A waiting buffer roof in data replaces the sections;
        /// otherwise the surfaces are recomputed when the sender requires it. After that the
        /// geometry is constructed and the walls below the roof are updated. Clipping is disabled
        /// for the whole run and restored in finally.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, Object data)
        {
            // A beam area passed as data is rebuilt on its own before the roof work starts.
            if (data is BaseBeamArea) {
                (data as BaseBeamArea).RebuildTree(null, null);           
            }

            CyProgressDialog progress = null;
            bool clip = AECManager.DisableClipping();
            // Clears the dormer tool's cached roof surfaces so no pick works on surfaces from
            // before the rebuild.
            DormerToolBase.ClearRoofSurfaceBuffer();
            try {
               
                bool isLowLevel = RequiresSurfaceRebuild(sender);
                BaseObjectCollList croco = FindChildren(typeof(BaseRoofCrease), true);
                progress = new CyProgressDialog();
                progress.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                progress.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                progress.ShowBothBars = false;

                // Because && binds tighter than ||, this reads (isLowLevel && more than 10
                // creases) || carpentry plugin. With 12 creases and a window as sender, isLowLevel
                // is false, so the dialog only shows when the plugin exists.
                if (isLowLevel && croco.Count > 10 || RoofUtils.TestExistCarpentryPlugin(this)) {
                    progress.Show(Application.MDIWindow);
                }

                int count = 8;
                progress.OverallMaximum = count;

                BaseRoofShape srcRoof = null;

                // The buffer is read from the roof passed as data, which is this roof when
                // GetUpdateData supplied it.
                if (data is BaseRoofShape && (data as BaseRoofShape).ShapeProps != null) {
                    srcRoof = (data as BaseRoofShape).ShapeProps.TheRoofBuffer;
                }

                if (srcRoof != null) {
                    progress.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                    progress.OverallValue++;
                    // Sections are taken over from the dialog copy. Surfaces are computed only
                    // when isLowLevel is true.
                    ReplaceRoof(srcRoof, isLowLevel);


                    (data as BaseRoofShape).ShapeProps.TheRoofBuffer = null;
                    progress.OverallValue++;
                }
                else {
                    progress.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                    progress.OverallValue++;
                    // Without a buffer, senders listed in RequiresSurfaceRebuild skip the surface
                    // computation and go straight to geometry construction.
                    if (isLowLevel) {
                        RebuildRoofSurfaces();
                    }
                    progress.OverallValue++;
                }

                // The answer is passed as calcTimberDetails; false makes PrepareConstruction
                // restrict the NC generation levels.
                bool createSplitJoists = RoofUtils.AskTimberDetailsRestrict(this);

                progress.OverallText = ResourceHelper.GetString("strProgressRoofInsertComponents");
                progress.OverallValue++;

                // showProgress is false because this method already shows its own dialog.
                ConstructSolidGeometryEx(true, createSplitJoists, false);

                progress.OverallValue++;
                progress.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
                progress.OverallValue++;

                UpdateWalls();
                progress.OverallValue++;

                return;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            finally {
                // The dialog is closed on every path. Clipping is turned back on only if
                // DisableClipping reported that this call turned it off.
                if (progress != null) {
                    progress.Close();
                    progress = null;
                }

                if (clip) {
                    AECManager.EnableClipping();
                }
            }
        }


        /// <summary>
        /// After a transform, if the tree's rebuild element for eTransform resolves to an ancestor
        /// other than this roof, the roof takes itself out of the document, rebuilds and goes back
        /// onto the same foil.
        /// </summary>
        public override void TransformedTree() {
            base.TransformedTree();

            AECElement e = Tree.GetRebuildElement(TreeMutationReason.eTransform) as AECElement;
            if (e != null) {
                e = FindParent(e) as AECElement;
                if (e != null) {
                    if (!e.Equals(this)) {
                        // The foil is read before removal and passed back to the insert, so the
                        // roof returns to where it was.
                        BFoil foil = Foil;
                        Tree.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                        Tree.RebuildTree(null);
                        Tree.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil);
                    }
                }
            }
        }



        /// <summary>
        /// Opens the roof dialog when the selection holds a sheet element, cladding area, coupling
        /// purlin area or an object of exactly type BaseRoofSurface (subclasses do not count) that
        /// lies under a roof. The first such roof found is used.
        /// </summary>
        public static void ReroutePropertiesDialog(ReroutePropertiesDialogEventArgs e) {
            BaseRoofShape roof = null;
            try {
                foreach (IBaseObject o in e.SelectedObjects) {
                    BaseObject obj = (BaseObject)o;
                    AECElement ele = null;
                    if (obj is SheetBaseElement ||
                        obj is SheetCladdingAreaElement ||
                        obj is BeamCouplingPurlinArea ||
                        obj.GetType() == typeof(BaseRoofSurface)) {
                        ele = obj as AECElement;
                    }

                    if (ele != null) {
                        roof = ele.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    }

                    if (roof != null) {
                        break;
                    }
                }

                if (roof != null) {
                    RoofShapeProperties props = roof.ShapeProps;
                    e.DialogResult = roof.ShowDialog(Application.MDIWindow);

                    // Only an accepted dialog reports the roof as changed.
                    if (e.DialogResult == DialogResult.OK) {
                        e.ChangedObjects.Add(roof);
                    }
                }

            }
            catch {
                // Any exception clears the reported changes and reports Cancel.
                e.ChangedObjects.Clear();
                e.DialogResult = DialogResult.Cancel;
            }
            finally {
                // called is true whenever a roof was found, even when the dialog threw.
                e.called = (roof != null);
            }
        }

        /// <summary>
        /// True when no crease outside dormer shapes has a fixed width above 0.0001; for example,
        /// creases with FixWidth 0 and 0.5 give false. The getter returns false on an error.
        /// Setting true zeroes every FixWidth; setting false freezes each crease's current
        /// SectionWidth as its fixed width.
        /// </summary>
        public bool SectionWidthAutomatic {
            get {
                try {
                    foreach (BaseRoofCrease c in FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape))) {
                        if (c.CreaseProperties.Data.FixWidth > 0.0001) {
                            return false;
                        }
                    }
                    return true;
                }
                catch (Exception e) {
                    Logging.Log(this, e);
                }
                return false;
            }
            set {
                try {
                    foreach (BaseRoofCrease c in FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape))) {
                        if (value) {
                            c.CreaseProperties.Data.FixWidth = 0;
                        }
                        else {
                            c.CreaseProperties.Data.FixWidth = c.CreaseProperties.Data.SectionWidth;
                        }
                    }
                }

                catch (Exception e) {
                    Logging.Log(this, e);
                }
            }
        }


        /// <summary>
        /// Recomputes the surfaces. If the roof has both BaseRoofDragg and BaseRoofTileSeperate
        /// elements, a first pass without layers runs so each tile can take its layer distances
        /// from the fresh first surface of its parent crease. A second pass with all layers
        /// follows. Otherwise one full pass runs. Returns the result of the last pass, or false on
        /// an error.
        /// </summary>
        private bool RebuildRoofSurfaces() {
            try {
                bool rt = false;
                BaseObjectCollList rList = FindChildren(typeof(BaseRoofDragg), true);
                BaseObjectCollList tList = FindChildren(typeof(BaseRoofTileSeperate), true);

                if (rList.Count > 0 && tList.Count > 0) {
                    // If the first pass fails, the tiles are not touched and the method returns
                    // false.
                    if (RebuildSurfaces(false)) {
                        foreach (BaseRoofTileSeperate tile in tList) {
                            BaseRoofCrease parent = tile.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            if (parent != null) {
                                parent.InitMatRefsFromSectData();

                                BaseObjectCollList child = parent.FindChildren(typeof(BaseRoofSurface), false);
                                if (child.Count > 0) {
                                    // Only the first surface child of the crease is used for the
                                    // tile's distances.
                                    tile.TileProperties.InitLayerDistances(child[0] as BaseRoofSurface);
                                }
                            }
                        }
                        rt = RebuildSurfaces(true);
                    }
                }
                else {
                    rt = RebuildSurfaces(true);
                }
                return rt;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }

        /// <summary>
        /// Sets this roof as the parent of every roof window in Openings and notifies it.
        /// ReplaceRoof calls this after swapping sections, so windows follow the new crease data.
        /// </summary>
        private void ReattachRoofWindows() {
            try {
                foreach (BaseOpening o in Openings) {
                    BaseRoofWindow w = o as BaseRoofWindow;
                    if (w != null) {
                        w.Parent = this;
                        w.OnParentChanged();
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Does the same for the roof panels among the direct children.
        /// </summary>
        private void ReattachRoofPanels() {
            try {
                foreach (IAECElement ee in Children) {
                    BaseRoofPanel p = ee as BaseRoofPanel;
                    if (p != null) {
                        p.Parent = this;
                        p.OnParentChanged();
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Replaces this roof's direct sections with deep clones of the sections of src, then
        /// restores their references and dormer data. With compute true, surfaces are rebuilt and
        /// windows and panels reattached. If src is null or this roof, only the optional rebuild
        /// runs. Returns true without computing, and false on an error.
        /// </summary>
        public bool ReplaceRoof(BaseRoofShape src, bool compute) {
            try {
                if (src != null && !Equals(src)) {
                    // The old sections are removed without undo entries; the undo state comes from
                    // the caller's update.
                    foreach (BaseRoofSection section in FindChildren(typeof(BaseRoofSection), false)) {
                        RemoveChildElement(section, false);
                    }

                    foreach (BaseRoofSection section in src.FindChildren(typeof(BaseRoofSection), false)) {
                        // Clones are added in the order of src, which RestoreSectionReferences
                        // needs because it pairs sections by index.
                        BaseRoofSection newSection = section.CloneWithChildren(null, true, null, true) as BaseRoofSection;
                        AddChildElement(newSection, false);
                    }
                    RestoreSectionReferences(this, src);

                    src.CopyDormerDataTo(this);
                    // The properties' section data (their values kept) go onto the new sections, so the outline moves with them.
                    ShapeProps?.InitSectionData(true);

                    // Windows and panels are reattached only after the surfaces exist, so they can
                    // find their creases.
                    if (compute) {
                        bool b = RebuildRoofSurfaces();
                        ReattachRoofWindows();
                        ReattachRoofPanels();
                        return b;
                    }
                    else {
                        return true;
                    }
                }
                else {
                    if (compute) {
                        return RebuildRoofSurfaces();
                    }
                    else {
                        return true;
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }

        /// <summary>
        /// Replaces the sections from newRoof, recomputes the surfaces and builds the full geometry
        /// with timber details and no progress dialog. A null argument throws inside the try, is
        /// logged and gives false. The result of ReplaceRoof is not checked, so a completed run
        /// returns true.
        /// </summary>
        public bool Replace(BaseRoofShape newRoof) {
            try {
                if (newRoof == null) {
                    throw new BaseArgumentNullException();
                }

                ReplaceRoof(newRoof, true);
                ConstructSolidGeometryEx(true, false);
                return true;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }

        /// <summary>
        /// Updates every wall below the roof, such as dormer walls, one by one. A failure is logged
        /// and the remaining walls still run. Returns whether any wall exists; clipping is
        /// re-enabled in finally only if this call disabled it.
        /// </summary>
        private bool UpdateWalls() {
            bool disClip = AECManager.DisableClipping();
            try {
                BaseObjectCollList walls = FindChildren(typeof(BaseWall), true);
                if (walls.Count > 0) {
                    foreach (BaseWall w in walls) {
                        try {
                            AECManager.UpdateOneWall(w, false);
                        }
                        catch (Exception e) {
                            Logging.Log(this, e);
                        }
                    }
                }
                return (walls.Count > 0);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            finally {
                if (disClip) {
                    AECManager.EnableClipping();
                }
            }
            return false;
        }



        /// <summary>
        /// Rebuilds the roof outside the document and puts it back. Members of a merge group hand
        /// the work to the group. Otherwise the tree is removed, surfaces are optionally
        /// recomputed, geometry is constructed, and the tree is reinserted on the given foil or the
        /// one stored under FoilGuid. Returns true only on the non-group path when it completes.
        /// </summary>
        public bool ReplaceRoofInDocument(bool computeRoofsurfaces, BFoil foil) {
            DormerToolBase.ClearRoofSurfaceBuffer();
            CyProgressDialog progress = null;
            bool disClip = AECManager.DisableClipping();
            bool isActivated = false;
            bool treeRemoved = false;
            BFoil foi = null;
            try {

                BaseRoofMergeGroup group = Parent as BaseRoofMergeGroup;
                if (group != null) {
                    BaseRoofMergeGroup.DocumentReplaceParameter p = new BaseRoofMergeGroup.DocumentReplaceParameter();
                    p.oldRoof = null;
                    p.computeSurfaces = computeRoofsurfaces;
                    return group.ReplaceRoofInDocument(p);
                }
                else {

                    // An explicit foil wins; otherwise the roof's own foil is looked up by its
                    // guid.
                    foi = foil ?? (Document.FindBaseObjectByGuid(FoilGuid) as BFoil);
                    progress = new CyProgressDialog();
                    progress.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                    progress.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                    progress.ShowBothBars = false;
                    progress.Show(Application.MDIWindow);

                    // Nine progress steps, plus two when surfaces are recomputed.
                    int count = 9;
                    if (computeRoofsurfaces) {
                        count += 2;
                    }

                    progress.OverallMaximum = count;

                    // The returned flag tells whether the views were disabled here; only then does
                    // finally enable them again.
                    isActivated = BatiUtils.GetDisableAllViewMans(Document);
                    progress.OverallValue++;
                    RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                    // This flag covers the time between removal and reinsertion, so the catch
                    // block can put the roof back into the document after a failure.
                    treeRemoved = true;
                    progress.OverallValue++;
                    if (computeRoofsurfaces) {
                        progress.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                        progress.OverallValue++;
                        RebuildRoofSurfaces();
                        progress.OverallValue++;
                    }

                    progress.OverallText = ResourceHelper.GetString("strRoofMergeProgressConstructSolidGeometry");
                    progress.OverallValue++;
                    ConstructSolidGeometryEx(true, false);

                    progress.OverallValue++;
                    progress.OverallText = ResourceHelper.GetString("strProgressRoofInsertComponents");
                    progress.OverallValue++;
                    InsertTreeToDocument(TreeArgs.defaultTreeArgs, foi, true);
                    treeRemoved = false;

                    progress.OverallValue++;
                    progress.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
                    progress.OverallValue++;

                    UpdateWalls();
                    progress.OverallValue++;

                    progress.OverallValue++;

                    return true;
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
                if (treeRemoved) {
                    try {
                        InsertTreeToDocument(TreeArgs.defaultTreeArgs, foi, true);
                    }
                    catch (Exception e2) {
                        Logging.Log(this, e2);
                    }
                }
            }
            finally {
                // The views are enabled again here, also when an exception happens.
                if (isActivated) {
                    Document.EnableAllViewMans(true);
                }
                if (progress != null) {
                    progress.Close();
                    progress = null;
                }

                if (disClip) {
                    AECManager.EnableClipping();
                }
            }

            return false;
        }


        /// <summary>
        /// Linear search of the roof's sections by guid; the flag is passed through as
        /// FindChildren's second argument. Returns null when nothing matches.
        /// </summary>
        public BaseRoofSection FindRoofSection(Guid sectionReference, bool searchInExtensionsTo) {
            foreach (BaseObject child in FindChildren(typeof(BaseRoofSection), searchInExtensionsTo)) {
                BaseRoofSection section = child as BaseRoofSection;
                if (section.ObjectGuid == sectionReference) {
                    return section;
                }
            }
            return null;
        }



        /// <summary>
        /// Searches the direct sections only. Several methods here call this overload to map
        /// section data back to section elements.
        /// </summary>
        public BaseRoofSection FindRoofSection(Guid sectionReference) {
            foreach (BaseObject child in FindChildren(typeof(BaseRoofSection), false)) {
                BaseRoofSection section = child as BaseRoofSection;
                if (section.ObjectGuid == sectionReference) {
                    return section;
                }
            }
            return null;
        }


        /// <summary>
        /// Deep search over all creases, looked up by guid through GetByKey.
        /// </summary>
        public BaseRoofCrease FindRoofCrease(Guid creaseReference) {
            return FindChildren(typeof(BaseRoofCrease), true).GetByKey(creaseReference) as BaseRoofCrease;
        }


        /// <summary>
        /// Position of sec among the direct sections, in the same order CopyValuesTo and
        /// GeometricData use.
        /// </summary>
        public int FindRoofSectionIndex(BaseRoofSection sec) {
            return FindChildren(typeof(BaseRoofSection), false).IndexOf(sec);
        }

        /// <summary>
        /// Applies new data to the section that section refers to through BaseObjectReference.
        /// Non-Section arguments give false. If no section matches, the null access is caught and
        /// logged, and the result is false.
        /// </summary>
        public override bool ChangeRoofSection(RoofSection section, RoofSection newData) {
            try {
                Section sect = section as Section;
                if (sect != null) {
                    BaseRoofSection rSection = FindRoofSection(sect.BaseObjectReference);
                    return rSection.ChangeSectionShapeStructure(newData as Section);
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }


        /// <summary>
        /// A merge group gets the first chance to build the layer; the base builds it when there is
        /// no group or the group returns null.
        /// </summary>
        public override CyRoofStyle CreateLayer(RoofSolidHelpElement helpEle) {
            BaseRoofMergeGroup group = Parent as BaseRoofMergeGroup;
            if (group != null) {
                CyRoofStyle p = group.CreateLayer(this, helpEle);
                if (p != null) {
                    return p;
                }
            }

            return base.CreateLayer(helpEle);
        }


        /// <summary>
        /// Finds the section by sectionData's reference and applies the data to it. Any failure,
        /// including a missing section, is logged and gives false.
        /// </summary>
        internal bool ChangeSectionStructure(Section sectionData) {
            try {
                BaseRoofSection rSection = FindRoofSection(sectionData.BaseObjectReference);
                return rSection.ChangeSectionShapeStructure(sectionData);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }


        /// <summary>
        /// Looks up each of the two section data objects by its reference and changes each matching
        /// section on its own. Returns true when at least one change succeeded.
        /// </summary>
        public bool ChangeRoofShapeStructure(Section sectionData1, Section sectionData2) {
            try {
                Guid g1 = Guid.Empty;
                Guid g2 = Guid.Empty;

                if (sectionData1 != null) {
                    g1 = sectionData1.BaseObjectReference;
                }
                if (sectionData2 != null) {
                    g2 = sectionData2.BaseObjectReference;
                }

                BaseRoofSection rSection1 = FindRoofSection(g1);
                bool b1 = false;
                if (rSection1 != null) {
                    b1 = rSection1.ChangeSectionShapeStructure(sectionData1);
                }

                BaseRoofSection rSection2 = FindRoofSection(g2);
                bool b2 = false;
                if (rSection2 != null) {
                    b2 = rSection2.ChangeSectionShapeStructure(sectionData2);
                }

                if (!b1 && !b2) {
                    return false;
                }

                return true;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }

        /// <summary>
        /// Creates one BaseRoofSection per polygon edge longer than 0.0001, each with one crease
        /// copied from the default crease. The section data is then initialized. Zero-length edges
        /// are skipped, so a 10 x 6 rectangle gives four sections, and a duplicated vertex gives
        /// one section fewer than there are points.
        /// </summary>
        protected void CreateShapeStructure(Poly3 ply) {
            try {
                RoofShapeProperties roofProps = RoofProps as RoofShapeProperties;
                if (roofProps == null) {
                    return;
                }
                Section secData = roofProps.DefaultSection;
                Crease crData = roofProps.DefaultCrease as Crease;

                // Creases are computed on the default section first, so every new section starts
                // from computed crease data.
                secData.CalcCreases();

                for (int i = 0; i < ply.EdgeCount; i++) {
                    Line3 edge = ply.GetEdge(i);
                    if (edge.Length > 0.0001) {
                        // The 0 argument and secData configure the new section's properties.
                        RoofSectionProperties prop = new RoofSectionProperties(typeof(BaseRoofSection), edge, 0, secData);
                        BaseRoofSection section = new BaseRoofSection(Document, prop);

                        // AddChildElement also runs SetSectionParent, so the section data points
                        // at this roof before the crease is attached.
                        AddChildElement(section, false);

                        // Each crease is built on its own section's data and only copies values
                        // from the default, so sections never share a crease object.
                        Crease cr = new Crease(prop.Data);
                        cr.CopyValuesFrom(crData);
                        cr.OnReconstructReferences();
                        section.AddNewCrease(cr);
                    }
                }
                roofProps.InitSectionData();
            }

            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Finds which surface a view ray hits first. Each surface's plane is intersected; the hit
        /// point must lie inside the surface's XY projection. Among the hits, the smallest ray
        /// parameter wins, and outInterPt is set to that point. With no hit, null is returned and
        /// outInterPt keeps its value.
        /// </summary>
        public static AECRoofSurface PickRoofSurface(List<AECRoofSurface> surfaceList, Ray viewRay, ref Vector3 outInterPt) {
            try {
                RayXYZ ray = new RayXYZ(false, viewRay.origin, viewRay.direction);

                DoubleCollection lmbds = new DoubleCollection();
                List<AECRoofSurface> surList = new List<AECRoofSurface>();
                foreach (AECRoofSurface s in surfaceList) {
                    CyRoofSurface roofSur = s.RoofSurface;
                    if (roofSur == null) {
                        continue;
                    }
                    // The plane passes through the first vertex and uses the polygon's normal.
                    PlanePN plPN = new PlanePN(roofSur.Points[0], roofSur.GetPolygonPlane().Normal);
                    double lambda = ray.GetLambdaInterSection(plPN);
                    // A lambda of 1e100 or more marks no intersection, for example a ray parallel
                    // to the plane.
                    if (lambda < 1e100) {
                        Vector3 interPt = ray.Org + ray.Dir * lambda;
                        Poly2 plyRoofSur = new Poly2();
                        foreach (Vector3 v in roofSur.Points) {
                            plyRoofSur.Points.Add(new Vector2(v.x, v.y));
                        }

                        if (plyRoofSur.IsPointInside(new Vector2(interPt.x, interPt.y), true, false)) {
                            lmbds.Add(lambda);
                            surList.Add(s);
                        }
                    }
                }
                // Example: hits at lambda 3.2 and 5.0 give the surface at 3.2 and the point origin
                // + direction * 3.2. A single hit skips the comparison.
                if (surList.Count == 1) {
                    outInterPt = ray.Org + ray.Dir * lmbds[0].Value;
                    return surList[0];
                }
                else if (surList.Count > 1) {
                    AECRoofSurface rt = null;
                    double minLambda = 1e100;
                    for (int i = 0; i < surList.Count; i++) {
                        if (lmbds[i].Value < minLambda) {
                            minLambda = lmbds[i].Value;
                            outInterPt = ray.Org + ray.Dir * minLambda;
                            rt = surList[i];
                        }
                    }
                    return rt;
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            return null;
        }

        /// <summary>
        /// Same picking as PickRoofSurface, over raw CyRoofSurface polygons. The result is the
        /// AECRoofSurface stored in the Tag of the chosen polygon, so each candidate is expected to
        /// be a Poly3W.
        /// </summary>
        public static AECRoofSurface PickRoofSurfaceGlobal(List<CyRoofSurface> surfaceList, Ray viewRay, ref Vector3 outInterPt) {
            try {
                RayXYZ ray = new RayXYZ(false, viewRay.origin, viewRay.direction);

                DoubleCollection lmbds = new DoubleCollection();
                List<CyRoofSurface> surList = new List<CyRoofSurface>();
                foreach (CyRoofSurface s in surfaceList) {
                    if (s == null) {
                        continue;
                    }
                    PlanePN plPN = new PlanePN(s.Points[0], s.GetPolygonPlane().Normal);
                    double lambda = ray.GetLambdaInterSection(plPN);
                    if (lambda < 1e100) {
                        Vector3 interPt = ray.Org + ray.Dir * lambda;
                        Poly2 plyRoofSur = new Poly2();

                        foreach (Vector3 v in s.Points) {
                            plyRoofSur.Points.Add(new Vector2(v.x, v.y));
                        }

                        if (plyRoofSur.IsPointInside(new Vector2(interPt.x, interPt.y), true, false)) {
                            lmbds.Add(lambda);
                            surList.Add(s);
                        }
                    }
                }
                if (surList.Count == 1) {
                    outInterPt = ray.Org + ray.Dir * lmbds[0].Value;
                    Poly3W poly = surList[0] as Poly3W;

                    return (poly.Tag as AECRoofSurface);
                }
                else if (surList.Count > 1) {
                    AECRoofSurface rt = null;
                    double minLambda = 1e100;
                    for (int i = 0; i < surList.Count; i++) {
                        if (lmbds[i].Value < minLambda) {
                            minLambda = lmbds[i].Value;
                            outInterPt = ray.Org + ray.Dir * minLambda;
                            Poly3W poly = surList[i] as Poly3W;
                            rt = (poly.Tag as AECRoofSurface);
                        }
                    }
                    return rt;
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            return null;
        }

        /// <summary>
        /// Hands roofNew to the old roof as its buffer between InitializeUpdate and FinalizeUpdate;
        /// RebuildTree reads that buffer when it gets the roof as update data. The buffer is
        /// cleared in finally even when the update throws. There is no catch, so exceptions reach
        /// the caller.
        /// </summary>
        public static bool UpdateRoof(BaseRoofShape roofOld, BaseRoofShape roofNew) {
            try {
                DormerToolBase.ClearRoofSurfaceBuffer();
                roofOld.InitializeUpdate();
                roofOld.ShapeProps.TheRoofBuffer = roofNew;
                roofOld.FinalizeUpdate(true);
                return true;
            }
            finally {
                if (roofOld != null && roofOld.ShapeProps != null) {
                    roofOld.ShapeProps.TheRoofBuffer = null;
                }
            }
        }

        /// <summary>
        /// Opens the dialog on a temporary roof built from roofPoly. On OK, this roof leaves the
        /// document and the dialog's buffer roof becomes the new roof. The buffer first takes
        /// materials, rafter divide type, default crease and hall flag from the temporary roof,
        /// then is rebuilt, built, added to the story and inserted with undoText. On cancel the
        /// temporary roof is disposed and this roof stays.
        /// </summary>
        public void CreateAndInsertRoof(Document doc,
                                        BFoil foil,
                                        string undoText,
                                        Poly3 roofPoly,
                                        RoofShapeProperties defaultProperties) {
            bool appActivated = false;
            try {
                BStory story = AECManager.GetStoryFromFoil(doc, foil);

                BaseRoofShape newRoof = new BaseRoofShape(doc, story, roofPoly, defaultProperties);
                // ShowDialog goes through PreparePageDialog, which stores a deep clone in
                // ShapeProps.TheRoofBuffer; the code below takes that clone as the roof to insert.
                bool accepted = (DialogResult.OK == newRoof.ShowDialog(Application.MDIWindow));

                if (accepted) {
                    appActivated = doc.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeBarScaled);
                    Document.Remove(this);

                    // The caller's default properties also take the materials chosen in the
                    // dialog.
                    defaultProperties.Materials.CopyValuesFrom(newRoof.RoofProps.Materials);
                    newRoof.ShapeProps.TheRoofBuffer.RoofProps.Materials.CopyValuesFrom(newRoof.RoofProps.Materials);

                    newRoof.ShapeProps.TheRoofBuffer.RoofProps.DefaultRafterDivideType = newRoof.RoofProps.DefaultRafterDivideType;
                    newRoof.RoofProps.DefaultCrease.CopyValuesTo(newRoof.ShapeProps.TheRoofBuffer.RoofProps.DefaultCrease);

                    newRoof.ShapeProps.TheRoofBuffer.ShapeProps.IsHallConstruction = newRoof.ShapeProps.IsHallConstruction;

                    // From here newRoof refers to the buffer clone.
                    newRoof = newRoof.ShapeProps.TheRoofBuffer;

                    newRoof.UpdateVisuMaterials();
                    newRoof.ShapeProps.TheRoofBuffer = null;
                    newRoof.Document = doc;
                    newRoof.RebuildSurfaces(true);

                    // Listeners get the before-construct event before the geometry is built.
                    AECEvents.FireOnInsertBaseObject(newRoof, new AECEventArgs(null, eAECEventArgsDescription.eBeforeConstructGeometrie));

                    // Full construction with statical structure and a progress dialog, which uses
                    // the three-argument overload with timber details.
                    newRoof.ConstructSolidGeometryEx(true, true);
                    if (story != null) {
                        story.AddRoof(newRoof);
                    }
                    doc.Insert(newRoof, foil, undoText);
                }
                else {
                    newRoof.Dispose();
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            finally {
                if (appActivated) {
                    doc.EnableAllViewMans(true);
                }
            }

        }

        /// <summary>
        /// Copies through the copy constructor and then gives the copy a new guid, so the original
        /// and the copy differ in identity.
        /// </summary>
        public override object Clone() {
            BaseRoofShape clone = new BaseRoofShape(this);
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Overwrites the guid directly. Section data and crease references that hold the old guid
        /// are not updated here.
        /// </summary>
        public void SetObjectGuid(Guid g) {
            objectGuid = g;
        }


        /// <summary>
        /// Gives the i-th crease data of sectionData the guid of the i-th crease element of
        /// section, so both lists must be in the same order. Null entries are skipped. An error is
        /// logged and stops the remaining pairs.
        /// </summary>
        private static void AssignCreaseGuids(BaseRoofSection section, Section sectionData) {
            try {
                BaseObjectCollList bosl = section.FindChildren(typeof(BaseRoofCrease), false);
                for (int i = 0; i < sectionData.RoofCreases.Count; i++) {
                    Crease cr = sectionData.RoofCreases[i] as Crease;
                    BaseRoofCrease creaseElement = bosl[i] as BaseRoofCrease;

                    if (cr != null && creaseElement != null) {
                        cr.BaseObjectReference = creaseElement.ObjectGuid;
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// Walks the original tree and its clone clonedTree in parallel. Where secData1 or secData2 references a section
        /// of tree, the reference is moved to the matching section of clonedTree, together with its crease
        /// guids. Dormer sections are searched recursively the same way.
        /// </summary>
        private static void MapSectionGuids(AECElement tree, Section secData1, Section secData2, AECElement clonedTree) {
            BaseObjectCollList sections = tree.FindChildren(typeof(BaseRoofSection), false);
            BaseObjectCollList clonedSections = clonedTree.FindChildren(typeof(BaseRoofSection), false);

            // clonedSections must have at least as many entries as sections. This method has no catch, so a
            // shorter clone throws to the caller.
            for (int i = 0; i < sections.Count; i++) {
                BaseRoofSection section = sections[i] as BaseRoofSection;
                BaseRoofSection clonedSection = clonedSections[i] as BaseRoofSection;

                if (section != null && clonedSection != null) {
                    // Checking secData1 before secData2 lets both be remapped in one pass, even when both refer
                    // to the same section.
                    if (secData1 != null && secData1.BaseObjectReference == section.ObjectGuid) {
                        secData1.BaseObjectReference = clonedSection.ObjectGuid;
                        AssignCreaseGuids(clonedSection, secData1);
                    }

                    if (secData2 != null && secData2.BaseObjectReference == section.ObjectGuid) {
                        secData2.BaseObjectReference = clonedSection.ObjectGuid;
                        AssignCreaseGuids(clonedSection, secData2);
                    }


                    // Dormers are paired by index too, so the clone must list its dormers in the
                    // same order and at least as many.
                    BaseObjectCollList col1 = section.FindChildren(typeof(BaseDormerShape), false);
                    BaseObjectCollList col2 = clonedSection.FindChildren(typeof(BaseDormerShape), false);
                    for (int n = 0; n < col1.Count; n++) {
                        AECElement e1 = col1[n] as AECElement;
                        AECElement e2 = col2[n] as AECElement;
                        MapSectionGuids(e1, secData1, secData2, e2);
                    }
                }
            }
        }


        /// <summary>
        /// Used after cloning roof into clonedRoof, so the caller's section data for one or two
        /// sections refers to the clone's sections and creases from then on.
        /// </summary>
        public static void GetSectionGuidsFromClonedRoof(BaseRoofShape roof,
                                                         Section secData1,
                                                         Section secData2,
                                                         BaseRoofShape clonedRoof) {
            MapSectionGuids(roof, secData1, secData2, clonedRoof);
        }


        /// <summary>
        /// Looks among the direct sections of a roof or dormer shape; any other element type gives
        /// null.
        /// </summary>
        private static BaseRoofSection FindRoofSectionOf(AECRoofElement roofElement, Guid guid) {
            if (roofElement is BaseRoofShape) {
                return (roofElement as BaseRoofShape).FindRoofSection(guid);
            }

            if (roofElement is BaseDormerShape) {
                return (roofElement as BaseDormerShape).FindRoofSection(guid);
            }
            return null;
        }

        /// <summary>
        /// Rewrites the links of section and crease data after target's sections were cloned from
        /// source. It sets parents, section guids, opposite sections found by index, crease
        /// heights, guids and parent sections, and, for roof sources, the dormer sections one level
        /// down. Each failing section is logged and the loop goes on.
        /// </summary>
        internal static void RestoreSectionReferences(AECRoofElement target, AECRoofElement source) {
            try {
                BaseObjectCollList l1 = target.FindChildren(typeof(BaseRoofSection), false);
                BaseObjectCollList l2 = source.FindChildren(typeof(BaseRoofSection), false);

                // Sections are paired by index: l1[i] in target corresponds to l2[i] in source. This assumes
                // both lists have the same order, as left by a deep clone. If target has fewer sections
                // than source, l1[i] throws; that exception is caught per section and logged.
                for (int i = 0; i < l2.Count; i++) {
                    try {
                        BaseRoofSection roofSection1 = l1[i] as BaseRoofSection;
                        BaseRoofSection roofSection2 = l2[i] as BaseRoofSection;
                        if (roofSection1 == null || roofSection2 == null) {
                            continue;
                        }

                        roofSection1.Parent = target;
                        Section s = roofSection1.SectionProperties.Data;
                        // Every back reference of the section data is pointed at the new owner target.
                        // Opposite links are cleared first so none still point into source.
                        s.BaseObjectReference = roofSection1.ObjectGuid;
                        s.OppositeSection = null;
                        s.OppoSection = null;
                        s.ParentObject = target;
                        s.SetParents();

                        RoofSectionProperties prop = roofSection2.SectionProperties;
                        if (prop.Data.OppositeSection != null) {
                            Section refSectionData = prop.Data.OppositeSection as Section;
                            if (refSectionData != null) {
                                BaseRoofSection otherSec = FindRoofSectionOf(source, refSectionData.BaseObjectReference);
                                // The opposite section is found in source and translated to target by its
                                // index. When it is not among source's direct sections, index is -1 and
                                // the link stays null.
                                int index = l2.IndexOf(otherSec);

                                if (index >= 0) {
                                    BaseRoofSection otherSecFortheOldSect = l1[index] as BaseRoofSection;
                                    if (otherSecFortheOldSect != null) {
                                        s.OppositeSection = otherSecFortheOldSect.SectionProperties.Data;
                                    }
                                }
                            }
                        }



                        // Each crease's Height is set from GetCutPointHeight; its guid and parent
                        // section then point at target's copies.
                        foreach (BaseRoofCrease creasebase in roofSection1.FindChildren(typeof(BaseRoofCrease), false)) {
                            try {
                                Crease data = creasebase.CreaseProperties.Data;
                                data.Height = data.GetCutPointHeight;
                                data.BaseObjectReference = creasebase.ObjectGuid;
                                data.ParentSection = s;
                            }
                            catch (Exception e) {
                                Logging.Log(source, e);
                            }

                        }

                        // Only a roof source recurses into dormers. In that call the source is a
                        // dormer shape, so dormers nested below dormers are not visited.
                        if (source is BaseRoofShape) {
                            BaseObjectCollList dormers1 = roofSection1.FindChildren(typeof(BaseDormerShape), false);
                            BaseObjectCollList dormers2 = roofSection2.FindChildren(typeof(BaseDormerShape), false);

                            for (int n = 0; n < dormers1.Count; n++) {
                                BaseDormerShape dormerShape1 = dormers1[n] as BaseDormerShape;
                                BaseDormerShape dormerShape2 = dormers2[n] as BaseDormerShape;
                                if (dormerShape1 != null) {
                                    dormerShape1.ParentSection = roofSection1.SectionProperties.Data;
                                    RestoreSectionReferences(dormerShape1, dormerShape2);
                                    DormerShapeProperties props = dormerShape1.DormerProperties as DormerShapeProperties;
                                    if (props != null) {
                                        // Dormer property buffers are cleared so cached values
                                        // from before the move are not used.
                                        props.ClearBuffer();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e) {
                        Logging.Log(source, e);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(source, e);
            }

        }

        /// <summary>
        /// Always deep-clones every child, whatever types and recursive say. The clone gets this
        /// roof's document and story, its own visualization materials and no pending buffer. Its
        /// section data is re-linked to its own sections and dormer data is copied over.
        /// CopyValuesTo followed by Clear leaves the clone's Roof style empty, so the parameterless
        /// RebuildSurfaces refills it later.
        /// </summary>
        public override AECElement CloneWithChildren(TypeList types,
                                                     bool recursive,
                                                     Type recursiveStop,
                                                     bool guidsBeOver) {
            BaseRoofShape roof = base.CloneWithChildren(null, true, recursiveStop, guidsBeOver) as BaseRoofShape;
            roof.Document = Document;
            roof.ParentStory = ParentStory;
            roof.CloneAndUpdateVisuMaterials();

            if (roof.ShapeProps != null) {
                // A clone of a roof whose dialog is open must not carry the dialog's buffer with
                // it.
                roof.ShapeProps.TheRoofBuffer = null;
            }

            roof.RoofsectionsSetParent();
            roof.CopyValuesTo(roof.Roof);
            roof.Roof.Clear();

            RestoreSectionReferences(roof, this);
            CopyDormerDataTo(roof);
            // The clone's properties' section data (copies, their values kept) are on its own sections (under the ids it keeps).
            roof.ShapeProps?.InitSectionData(true);

            return roof;
        }



        /// <summary>
        /// Copies dormer data pair by pair, in deep-search order, into target's dormers; the order
        /// must match, as it does after a clone. A failing pair is logged and the rest continue.
        /// </summary>
        private void CopyDormerDataTo(BaseRoofShape target)
        {
            BaseObjectCollList targetDormers = target.FindChildren(typeof(BaseDormerShape), true);
            BaseObjectCollList dormers = FindChildren(typeof(BaseDormerShape), true);
            for (int i = 0; i < dormers.Count; i++)
            {
                try
                {
                    BaseDormerShape dormer = dormers[i] as BaseDormerShape;
                    (targetDormers[i] as BaseDormerShape).CopyDormerDataFrom(dormer);
                }
                catch (Exception e)
                {
                    Logging.Log(null, e);
                }
            }
        }

        /// <summary>
        /// Every kind of reshape is allowed.
        /// </summary>
        public bool IsModifiableBy(ReshapeModifications modification) {
            return true;
        }

        /// <summary>
        /// The roof outline for reshaping: one point per direct section, the start point of its
        /// reference edge, in section order, closed. Four sections give a four-point polygon, which
        /// Reshape compares against the edited outline.
        /// </summary>
        public IGeo3D GeometricData {
            get {
                Poly3 poly = new Poly3();
                foreach (BaseObject child in FindChildren(typeof(BaseRoofSection), false)) {
                    BaseRoofSection section = child as BaseRoofSection;
                    if (section != null) {
                        poly.Points.Add(new Vector3(section.SectionProperties.Data.ReferenceEdge.p1));
                    }
                }
                poly.Closed = true;
                return poly;
            }
        }

        /// <summary>
        /// Reshaping works in the horizontal plane through the origin, matching the top-view-only
        /// setting below.
        /// </summary>
        public Plane ReshapePlane {
            get {
                return new Plane(Vector3.unitZ, Vector3.zeroVector);
            }
        }

        public bool IsReshapeableNumeric {
            get {
                return false;
            }
        }

        /// <summary>
        /// The setter ignores its value; reshaping stays limited to the top view.
        /// </summary>
        public AllowedReshapeViews AllowedViews {
            get {
                return AllowedReshapeViews.eTopView;
            }
            set {
            }
        }

        /// <summary>
        /// Moves each direct AECElement child from sourceFoil to destinationFoil. The child leaves
        /// the active document's views before the move and comes back after it; deeper children
        /// move through MoveChildrenToFoil.
        /// </summary>
        public override void OnFoilChangedObject(BFoil sourceFoil, BFoil destinationFoil) {
            foreach (AECElement child in ((IEnumerable)Children).OfType<AECElement>()) {
                Application.ActiveDocument.ViewManRemove(child, false);
                sourceFoil.RemoveBaseObject(child);
                destinationFoil.AddBaseObject(child);
                Application.ActiveDocument.ViewManInsert(child, false);
                if (child.Children.Count > 0) {
                    MoveChildrenToFoil(child, sourceFoil, destinationFoil);
                }
            }
        }

        /// <summary>
        /// Only when AskForChangeExistPosNumbers returns true does the dialog open; otherwise no
        /// pages are returned. Edits go to a deep clone stored as TheRoofBuffer, so the live roof
        /// stays unchanged until the buffer replaces its sections. IsDialogActive stops the
        /// parameterless RebuildSurfaces while the dialog runs.
        /// </summary>
        public override IList PreparePageDialog(CyDialogPageArgs args) {
            if (BatiUtils.AskForChangeExistPosNumbers(Document)) {
                ShapeProps.TheRoofBuffer = CloneWithChildren(null, true, null, true) as BaseRoofShape;
                ShapeProps.IsDialogActive = true;
                return base.PreparePageDialog(args);
            }
            return null;
        }

        /// <summary>
        /// For each section data in p, the creases are set up, parents set, creases computed and
        /// crease references refreshed before the data is pushed to the matching section element.
        /// ChangeSectionStructure needs the computed creases, so this order matters.
        /// </summary>
        public virtual void CopySectionPropertiesToTheRoofShapeStructure(RoofShapeProperties p) {
            foreach (RoofSection roofSection in p.RoofSections) {
                Section section = (Section)roofSection;
                section.InitCreasesOfSection();
                section.SetParents();
                section.CalcCreases();
                section.UpdateCreaseReferences();
                ChangeSectionStructure(section);
            }
        }

        /// <summary>
        /// A null p is ignored; errors are logged and not thrown.
        /// </summary>
        public virtual void ApplyDataToRoofShape(RoofShapeProperties p) {
            try {
                if (p == null) {
                    return;
                }
                CopySectionPropertiesToTheRoofShapeStructure(p);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Applies dialog data to the buffer roof, not to this roof. The default crease's cladding
        /// is also copied into every crease of the buffer outside BaseDormer. Nothing happens
        /// without properties or a buffer.
        /// </summary>
        internal void ApplyDataToRoofBuffer(RoofShapeProperties props) {
            if (props == null || props.TheRoofBuffer == null) {
                return;
            }
            props.TheRoofBuffer.ApplyDataToRoofShape(props);
            props.TheRoofBuffer.CopyCladdingData(props.DefaultCrease as Crease);
        }

        public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs) {
            ApplyDataToRoofBuffer(data as RoofShapeProperties);
            return base.ApplyDataToObject(data, eventArgs);
        }

        /// <summary>
        /// Uses the first RoofShapeProperties in the list; when none is present,
        /// ApplyDataToRoofBuffer receives null and does nothing.
        /// </summary>
        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs) {
            RoofShapeProperties props = null;
            foreach (object o in dataObjects) {
                props = o as RoofShapeProperties;
                if (props != null) {
                    break;
                }
            }
            ApplyDataToRoofBuffer(props);
            return base.ApplyDataToObject(dataObjects, eventArgs);
        }

        /// <summary>
        /// The dialog may edit separate property objects, so the active flag is cleared on this
        /// roof's properties and on every RoofShapeProperties passed in.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs) {
            base.OnAppliedData(eventArgs);
            ShapeProps.IsDialogActive = false;
            if (eventArgs.DataObjects != null) {
                foreach (object o in eventArgs.DataObjects) {
                    RoofShapeProperties props = o as RoofShapeProperties;
                    if (props != null) {
                        props.IsDialogActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// The undo snapshot is a full deep clone with all children, built through
        /// CloneWithChildren.
        /// </summary>
        public override object CloneUndo() {
            return CloneWithChildren(null, true, null, true) as BaseRoofShape;
        }

        /// <summary>
        /// Adds no entries of its own, so this class's fields are not written here.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Keeps only collars whose start and end both lie inside the outline made from the section
        /// start points. For example, a collar running from the middle of the roof to a point
        /// beyond an eave is dropped. With fewer than three sections the array stays as it is;
        /// otherwise the caller's array is replaced.
        /// </summary>
        public override void ClearOutsideCollars(ref RayXYZArray collars) {
            BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
            Poly3 outline = new Poly3();
            foreach (BaseRoofSection section in sections) {
                outline.Points.Add(section.SectionProperties.Data.ReferenceEdge.p1);
            }
            if (outline.Points.Count < 3) {
                return;
            }

            RayXYZArray insideCollars = new RayXYZArray();
            foreach (RayXYZ collar in collars.Rays) {
                bool orgOutside = !outline.IsPointInside(collar.Org);
                bool endOutside = !outline.IsPointInside(collar.End);
                if (!orgOutside && !endOutside) {
                    insideCollars.Add(collar);
                }
            }
            collars = insideCollars;
        }

        /// <summary>
        /// Purlins are clipped against the 2D reference edges of the direct sections, in section
        /// order.
        /// </summary>
        public override void ClippPurlins(RayXYZArray purlins) {
            try {
                Line2List edges = new Line2List();
                foreach (BaseRoofSection section in FindChildren(typeof(BaseRoofSection), false)) {
                    Line2 edge = new Line2(section.SectionProperties.Data.ReferenceEdge);
                    edges.Add(edge);
                }
                base.ClippPurlins(edges, purlins);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Builds the inverse roof solid without dormers, then adds the dormers. A dormer with a
        /// base polygon has its inverse solid subtracted (toTop) or united. A dormer without one
        /// has its own inverse roof solid united, with the layer's z range widened by 1 on each
        /// side for that call. With withDormers false, the base solid is returned unchanged.
        /// Returns null on an error.
        /// </summary>
        public override Solid CreateInverseRoofSolid(bool withDormers, bool toTop, CyRoofStyle roofLayer, int matID) {
            try {
                Solid solid = base.CreateInverseRoofSolid(toTop, roofLayer, eRoofSolidDormerType.eNoDormers, matID, matID, 0);
                bool withOffset = false;
                BaseObjectCollList dormers = FindChildren(typeof(BaseDormerShape), true);
                for (int i = 0; i < dormers.Count; i++) {
                    BaseDormerShape dormer = (BaseDormerShape)dormers[i];
                    Poly3List basePolygon = dormer.GetBasePolygon(roofLayer, roofLayer.Min.z - 1);
                    if (withDormers && basePolygon != null) {
                        Solid dormerSolid = dormer.CreateInverseDormerSolid(basePolygon, roofLayer, matID);
                        if (dormerSolid != null) {
                            if (toTop) {
                                solid.Difference(dormerSolid);
                            }
                            else {
                                solid.Union(dormerSolid);
                            }
                        }
                    }
                    else if (withDormers && basePolygon == null) {
                        // The widening is undone right after the call, so roofLayer returns to its
                        // original range.
                        roofLayer.Min.z--;
                        roofLayer.Max.z++;
                        Solid dormerRoofSolid = ((AECRoofElement)dormer).CreateInverseRoofSolid(toTop, roofLayer, eRoofSolidDormerType.eDefault, matID, matID, withOffset ? 0.001 : 0);
                        roofLayer.Min.z++;
                        roofLayer.Max.z--;
                        Solid backup = (Solid)solid.Clone();
                        if (dormerRoofSolid != null) {
                            solid.Union(dormerRoofSolid);
                            // If the union breaks the solid's integrity and no offset has been
                            // used yet, everything restarts once with offset 0.001. Setting i to
                            // -1 makes the loop continue with the first dormer, on a freshly built
                            // base solid.
                            if (!withOffset && !solid.IntegrityTest) {
                                withOffset = true;
                                i = -1;
                                dormerRoofSolid.Dispose();
                                solid.Dispose();
                                solid = base.CreateInverseRoofSolid(toTop, roofLayer, eRoofSolidDormerType.eNoDormers, matID, matID, 0.001);
                                continue;
                            }
                        }
                        backup.Dispose();
                    }
                }
                return solid;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return null;
        }

        /// <summary>
        /// Rejects a roof window (returns -1) if its crease belongs to another roof, or if a direct
        /// window already sits within 0.005 in plan. For example, origins (2.000, 3.000) and
        /// (2.003, 3.000) are 0.003 apart, so the second window is rejected. Errors during these
        /// checks are logged and the window is added anyway. Sections get their data re-linked
        /// after adding.
        /// </summary>
        public override int AddChildElement(IAECElement childElement, bool undoRedo) {
            BaseRoofWindow window = childElement as BaseRoofWindow;
            if (window != null) {
                try {
                    if (!window.ParentRoofCrease.ParentRoof.Equals(this)) {
                        Trace.WriteLine("WARNING: wrong parent roof");
                        return -1;
                    }
                    BaseObjectCollList windows = FindChildren(typeof(BaseRoofWindow), false);
                    if (windows.Count > 0) {
                        Vector2 pos = new Vector2(window.Transformation.Matrix.Origin);
                        foreach (BaseRoofWindow w in windows) {
                            if (new Vector2(w.Transformation.Matrix.Origin).GetDistanceTo(pos) < 0.005) {
                                return -1;
                            }
                        }
                    }
                }
                catch (Exception e) {
                    Logging.Log(this, e);
                }
            }
            int index = base.AddChildElement(childElement, undoRedo);
            SetSectionParent(childElement, this);
            return index;
        }

        /// <summary>
        /// For a section child, points its data at parent and at the section's own guid, and sets
        /// the parent section of its direct dormer shapes. Other children are ignored.
        /// </summary>
        internal static void SetSectionParent(IAECElement child, AECElement parent) {
            try {
                BaseRoofSection section = child as BaseRoofSection;
                if (section != null) {
                    Section data = section.SectionProperties.Data;
                    data.ParentObject = parent;
                    data.BaseObjectReference = section.ObjectGuid;
                    data.SetParents();
                    foreach (BaseDormerShape dormer in section.FindChildren(typeof(BaseDormerShape), false)) {
                        dormer.ParentSection = section.SectionProperties.Data;
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// Top views use view properties from the first non-null view map, or from the active view
        /// map. With properties, the replacement outline and hatch are drawn when subtype 0 is
        /// visible and that option is on; otherwise the solids are drawn. Without properties, each
        /// surface outside dormers is outlined, together with holes of at least three points
        /// flagged as coming from a dormer. Section views always draw the solids.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan) {
            try {
                if (viewMan != null) {
                    if (viewMan is ViewManTopView) {
                        ViewMap2D viewMap = null;
                        foreach (ViewMap2D map in viewMan) {
                            if (map != null) {
                                viewMap = map;
                                break;
                            }
                        }
                        ViewAECProperties viewProps = null;
                        try {
                            if (viewMap != null) {
                                viewProps = viewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                            }
                            else {
                                viewProps = Application.ActiveViewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                            }
                        }
                        catch (Exception e) {
                            Logging.Log(this, e);
                        }

                        if (viewProps != null) {
                            if (viewMan.ViewVisibilities.IsObjectSubTypeVisible(this, 0) && viewProps.RoofUseReplacementDraw) {
                                RoofReplacementDraw draw = new RoofReplacementDraw(this);
                                draw.DrawOutline(viewMan, viewProps);
                                draw.DrawHatch(viewMan, viewProps);
                            }
                            else {
                                InsertSolid2DRep(viewMan, viewProps.RoofSurfaceLineProps, viewProps.RoofSurfaceFillProps);
                            }
                        }
                        else {
                            foreach (BaseRoofSurface surface in FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer))) {
                                CyRoofSurface roofSurface = surface.RoofSurface;
                                if (roofSurface == null) {
                                    continue;
                                }
                                viewMan.InsertPoly3Ex(this, new Poly3Ex(roofSurface), new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.eAll);
                                if (roofSurface.Holes != null) {
                                    foreach (Poly3 hole in roofSurface.Holes) {
                                        if (hole.Points.Count >= 3) {
                                            CyRoofSurface holeSurface = hole as CyRoofSurface;
                                            if (holeSurface != null && holeSurface.IsFromDormer) {
                                                viewMan.InsertPoly3Ex(this, new Poly3Ex(hole), new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.eAll);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (viewMan is ViewManSection) {
                        InsertSolid2DRep(viewMan, LineProperties.Default, HatchFillProperties.Default);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan) {
            base.Insert3DRep(viewMan);
        }

        /// <summary>
        /// Move, rotate, mirror and reshape are each allowed on their own; any other request is
        /// refused.
        /// </summary>
        public override bool IsMutableBy(Modifications modification) {
            if (FlagSet.AnyFlagsSet(modification, Modifications.eMove)) {
                return true;
            }
            if (FlagSet.AnyFlagsSet(modification, Modifications.eRotate | Modifications.eMirror)) {
                return true;
            }
            if (FlagSet.AnyFlagsSet(modification, Modifications.eReshape)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies matrix to the roof's stored geometry without rebuilding it. Section reference
        /// edges are transformed, dormers take new coordinates from their sections, and every NC
        /// node element below the roof is transformed. Property buffers are cleared and chimneys
        /// gathered again first. Callers rebuild afterwards.
        /// </summary>
        private void TransformSections(Matrix4 matrix) {
            try {
                ShapeProps.ClearBuffer();
                CollectChimneys();
                foreach (BaseRoofSection section in FindChildren(typeof(BaseRoofSection), false)) {
                    section.SectionProperties.Data.ReferenceEdge.Transform(matrix);
                    foreach (BaseDormerShape dormer in section.FindChildren(typeof(BaseDormerShape), false)) {
                        dormer.SetSectionCoordinates(section);
                    }
                }
                foreach (BaseObject child in FindChildren(null, true)) {
                    AECNcNodeElement node = child as AECNcNodeElement;
                    if (node != null) {
                        node.TransformCoordinates(matrix);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Sections move only by the x and y of the translation; the z part reaches base.Move only.
        /// RebuildTree gets this roof as sender, so RequiresSurfaceRebuild is true and the surfaces
        /// are recomputed before the tree returns to the same foil.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry) {
            base.Move(translation, createUndoEntry);
            BFoil foil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
            TransformSections(Matrix4.Translation(translation.x, translation.y, 0));
            RebuildTree(this, null);
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
        }

        /// <summary>
        /// The undo entry is recorded before anything changes, so undo restores the pre-rotation
        /// state.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry) {
            if (createUndoEntry) {
                Document.DocUndoManager.AddElement(this);
            }
            Matrix4 matrix = Matrix4.Rotation(center, axis, angle);
            BFoil foil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
            TransformSections(matrix);
            RebuildTree(this, null);
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
        }

        /// <summary>
        /// A mirror reverses the outline's orientation, so sections cannot be transformed one by
        /// one. The outline of section start points is mirrored and forced counterclockwise, then
        /// handed back to the sections as consecutive edges. NC nodes are mirrored, and surfaces,
        /// geometry and the tree are updated in place without leaving the document.
        /// </summary>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry) {
            if (createUndoEntry) {
                Document.DocUndoManager.AddElement(this);
            }
            Matrix4 matrix = new Matrix4();
            matrix.InitMirrored(center, axis);

            Poly3 outline = new Poly3();
            BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection section in sections) {
                outline.Points.Add(new Vector3(section.SectionProperties.Data.ReferenceEdge.p1));
            }
            outline.Closed = true;
            outline.Transform(matrix);
            outline.Winding = Util.WindingRule.CounterClockwise;

            // Assignment starts at the last point. With four points P0..P3, section 0 gets P3 to
            // P0, section 1 gets P0 to P1, section 2 gets P1 to P2 and section 3 gets P2 to P3.
            int current = outline.PointCount - 1;
            int count = 0;
            foreach (BaseRoofSection section in sections) {
                if (count >= outline.PointCount) {
                    break;
                }
                int next = current + 1;
                if (next >= outline.PointCount) {
                    next = 0;
                }
                section.SectionProperties.Data.ReferenceEdge.p1.CopyValuesFrom(outline.Points[current]);
                section.SectionProperties.Data.ReferenceEdge.p2.CopyValuesFrom(outline.Points[next]);
                current++;
                if (current >= outline.PointCount) {
                    current = 0;
                }
                count++;
                foreach (BaseDormerShape dormer in section.FindChildren(typeof(BaseDormerShape), false)) {
                    dormer.SetSectionCoordinates(section);
                }
            }

            foreach (BaseObject child in FindChildren(null, true)) {
                AECNcNodeElement node = child as AECNcNodeElement;
                if (node != null) {
                    node.TransformCoordinates(matrix);
                }
            }

            // Delegates are set for eMirror before the rebuild, so UpdateTree sends the update to
            // the right owner.
            InitDelegates(TreeMutationReason.eMirror);
            RebuildSurfaces(true);
            ConstructSolidGeometryEx(true, false);
            object updateData = GetUpdateData(TreeMutationReason.eMirror);
            UpdateTree(Document.UndoMode.eNone, updateData, false, true, false);
        }

        /// <summary>
        /// General transform with the same remove, transform, rebuild and reinsert order as Rotate.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry) {
            if (createUndoEntry) {
                Document.DocUndoManager.AddElement(this);
            }
            BFoil foil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
            TransformSections(matrix);
            RebuildTree(this, null);
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
        }

        /// <summary>
        /// If the edit changes the point count of an exact BaseRoofShape, a new roof is created
        /// from default properties through CreateAndInsertRoof, which opens the dialog and removes
        /// this roof. Otherwise each section i is moved to run from point i to point i+1, wrapping
        /// around: with four points, section 3 runs P3 to P0. A count that differs from the section
        /// count is ignored.
        /// </summary>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry) {
            base.Reshape(reshapeData, createUndoEntry);
            Poly3 newPoly = reshapeData.newGeo as Poly3;
            Poly3 oldPoly = reshapeData.oldGeo as Poly3;

            if (GetType() == typeof(BaseRoofShape) && newPoly != null && oldPoly != null && newPoly.PointCount != oldPoly.PointCount) {
                BFoil foil = Foil;
                // Registered default properties are used when present; otherwise fresh ones get
                // default materials.
                RoofShapeProperties props = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0) ?? new RoofShapeProperties();
                if (props.Materials == null || props.Materials.Count <= 0) {
                    props.CreateDefaultMaterials();
                }
                props.Materials.InstantiateVisuMaterials(true);
                CreateAndInsertRoof(Document, foil, Strings.strChangedRoof, newPoly, props);
                return;
            }

            if (newPoly == null) {
                return;
            }

            BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
            if (newPoly.PointCount != sections.Count) {
                return;
            }

            for (int i = 0; i < sections.Count; i++) {
                BaseRoofSection section = sections[i] as BaseRoofSection;
                if (section != null) {
                    int next = (i + 1) % newPoly.PointCount;
                    section.SectionProperties.Data.ReferenceEdge.p1.CopyValuesFrom(newPoly.Points[i]);
                    section.SectionProperties.Data.ReferenceEdge.p2.CopyValuesFrom(newPoly.Points[next]);
                }
            }
            UpdateTree(Document.UndoMode.eNone, this, false, true, false);
        }

        /// <summary>
        /// Raises the modified event with the dialog description and no data.
        /// </summary>
        public void FireBaseObjectModifiedEventObjectChanged() {
            FireBaseObjectModifiedEvent(BaseObjectEventDescription.eDialog, null, true);
        }

        /// <summary>
        /// Sends a dialog update carrying the buffer roof; UpdateModified then hands it to Replace.
        /// </summary>
        public void CallUpdateModifiedObjectChanged(BaseRoofShape roofBuffer) {
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.eDialog, roofBuffer));
        }

        /// <summary>
        /// Records one modify undo entry first, then takes the roof out of the document, adds the
        /// window, rebuilds surfaces and geometry with progress, and reinserts on foil. A window
        /// refused by AddChildElement still goes through the full rebuild. Views are re-enabled in
        /// finally only if they were disabled here.
        /// </summary>
        public void InsertRoofWindow(Document doc, BFoil foil, BaseRoofWindow window, string undoText) {
            bool disAV = BatiUtils.GetDisableAllViewMans(doc);
            try {
                Document.DocUndoManager.AddOneEntry(UndoManager.UndoType.eModify, this, undoText);
                RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                AddChildElement(window, false);
                RebuildSurfaces(true);
                ConstructSolidGeometryEx(true, true);
                InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            finally {
                if (disAV) {
                    doc.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Sets the references of the angle and valley elements through a fresh statical structure
        /// of this roof.
        /// </summary>
        public void SetAngelAndValleyReferences() {
            RoofStaticalStructure structure = new RoofStaticalStructure(this);
            structure.AngelAndValleySetReferences();
        }

        public override string GetTypeName(TypeNameCase nameCase) {
            return ResourceHelper.GetString("strBaseRoofShape");
        }

        /// <summary>
        /// Computes edge info for the main roof style and for each cladding layer that exists.
        /// </summary>
        internal void CalcEdgeInfos() {
            try {
                if (Roof != null) {
                    CalcRoofEdgeInfo info = new CalcRoofEdgeInfo(Roof);
                    info.Calc();
                }
                if (RoofCladdingBottom != null) {
                    CalcRoofEdgeInfo info = new CalcRoofEdgeInfo(RoofCladdingBottom);
                    info.Calc();
                }
                if (RoofCladdingTop != null) {
                    CalcRoofEdgeInfo info = new CalcRoofEdgeInfo(RoofCladdingTop);
                    info.Calc();
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// If the base update throws, nothing roof-specific runs. For events sent by a roof: a
        /// dialog event carrying a roof replaces this roof's sections from it, with views other
        /// than 3D disabled meanwhile. A reactive update event recomputes surfaces and angle/valley
        /// references, then builds the geometry without statical structure, timber details or
        /// progress.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs) {
            try {
                base.UpdateModified(eventArgs);
            }
            catch (Exception e) {
                Logging.Log(this, e);
                return;
            }

            try {
                if (eventArgs.Sender is BaseRoofShape) {
                    DormerToolBase.ClearRoofSurfaceBuffer();
                    switch (eventArgs.Description) {
                        case BaseObjectEventDescription.eDialog:
                            bool disAVM = Document.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeView3D);
                            if (eventArgs.Data is BaseRoofShape) {
                                Replace(eventArgs.Data as BaseRoofShape);
                                AECManager.EnableClipping();
                                AECManager.ChangeElement(this, false);
                            }
                            if (disAVM) {
                                Document.EnableAllViewMans(true);
                            }
                            break;
                        case BaseObjectEventDescription.eUpdate:
                            if (eventArgs.Reactive) {
                                RebuildRoofSurfaces();
                                SetAngelAndValleyReferences();
                                ConstructSolidGeometryEx(false, false, false);
                            }
                            break;
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        public override void OnReconstructReferences() {
            base.OnReconstructReferences();
        }

        public override void OnReconstructDormerReferences() {
            Trace.WriteLine("---> TODO::BaseRoofShape::OnReconstructDormerReferences");
        }

        /// <summary>
        /// A roof with fewer than three sections cannot form a closed outline. It subscribes to
        /// remove itself once the document has loaded, and nothing is built. A roof inside a merge
        /// group stops after the before-construct event and does not build its own surfaces or
        /// geometry here. Any other roof gathers chimneys, rebuilds surfaces and, if that succeeds,
        /// builds the geometry and angle/valley references.
        /// </summary>
        public override void OnReconstructSolidGeometry() {
            if (FindChildren(typeof(BaseRoofSection), false).Count < 3) {
                Application.DocManager.DocumentLoaded += OnDocumentLoadedRemoveRoof;
                return;
            }

            FireBeforeConstructGeometrie();
            if (FindParent(typeof(BaseRoofMergeGroup)) != null) {
                return;
            }

            CollectChimneys();
            if (RebuildSurfaces(true)) {
                ConstructSolidGeometryEx(false, false);
                SetAngelAndValleyReferences();
            }
        }


        /// <summary>
        /// Gives each surface element its polygon from its parent crease. The polygon is chosen by
        /// the surface's index among the crease's surface elements: the third surface element gets
        /// the third polygon of Crease.GetSurfaces. Verge surfaces get null. An index outside the
        /// polygon list leaves the surface as it is. Wind zone elements, surfaces without a crease
        /// and surfaces under nested roof elements are skipped.
        /// </summary>
        internal static void AssignSurfacesFromCreases(AECRoofElement roofElement) {
            foreach (BaseRoofSurface s in roofElement.FindChildren(typeof(BaseRoofSurface), true, typeof(AECRoofElement))) {
                try {
                    BaseRoofCrease c = s.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (c == null || s is RoofWindZoneElement) {
                        continue;
                    }

                    Crease crease = c.CreaseProperties.Data;
                    if (crease.IsVerge) {
                        s.RoofSurface = null;
                    }
                    else {
                        BaseObjectCollList sL = CreaseSurfaces(c);
                        Poly3List polies = crease.GetSurfaces();
                        int index = sL.IndexOf(s);
                        if (index >= 0 && index < polies.Count) {
                            s.RoofSurface = polies[index] as CyRoofSurface;
                        }
                    }
                    s.ConstructSolidGeometry();
                }
                catch (Exception e) {
                    Logging.Log(roofElement, e);
                }
            }
        }

        /// <summary>
        /// Surfaces are reattached to their creases once deserialization has finished.
        /// </summary>
        public override void OnDeserializationFinished() {
            base.OnDeserializationFinished();

            AssignSurfacesFromCreases(this);
        }


        /// <summary>
        /// Roofs without free timber work copy their sections into the Roof style and build the
        /// tree from it. Free timber work instead collects the Bough of every NC node element below
        /// the roof under one root. An error gives an empty tree.
        /// </summary>
        public override NcTree CreateRoofStructureTree() {
            try {
                if (!(ShapeProps.IsFreeTimberWork)) {
                    RoofsectionsSetParent();
                    CopyValuesTo(Roof);

                    return CreateTree();

                }
                else {
                    NcTree t = new NcTree();
                    BaseObjectCollList l = FindChildren(null, true, null);
                    foreach (BaseObject o in l) {
                        AECNcNodeElement ele = o as AECNcNodeElement;
                        if (ele == null) {
                            continue;
                        }
                        t.Root.InsertBough(ele.Bough);
                    }
                    return t;
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
                return new NcTree();
            }
        }

        /// <summary>
        /// The parts list form only opens when building solids from the tree returns something.
        /// </summary>
        public override void ShowTimberPartsList() {
            try {
                NcTree tree = CreateRoofStructureTree();
                if (tree != null) {
                    if (tree.CreateSolids(null) != null) {
                        FormTimberPartsListExample form = new FormTimberPartsListExample(tree);
                        form.ShowDialog();
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Rebuilds destination from scratch: one CyRoofSection per direct section, in section
        /// order. Dormers write into the style with a part number that runs across the whole roof.
        /// Two dormers on section 0 and one on section 2 get 1, 2 and 3.
        /// </summary>
        public override void CopyValuesTo(CyRoofStyle destination) {
            destination.Clear();
            destination.BaseObjectReference = this;
            int partCounter = 1;

            foreach (BaseObject child in FindChildren(typeof(BaseRoofSection), false)) {
                BaseRoofSection section = child as BaseRoofSection;
                CyRoofSection cySec = new CyRoofSection(section.SectionProperties.Data.ReferenceEdge);

                section.CopyValuesTo(cySec);
                destination.AddSection(cySec);

                BaseObjectCollList dormers = section.FindChildren(typeof(BaseDormerShape), false);
                if (dormers.Count > 0) {
                    foreach (BaseDormerShape dorm in dormers) {
                        dorm.CopyValuesToCyRoof(cySec, destination, partCounter);
                        partCounter++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the Roof style only when it has no sections and no dialog is active, for example
        /// after CloneWithChildren emptied it. Always returns true.
        /// </summary>
        public override bool RebuildSurfaces() {
            if (Roof.Sections.Count < 1 && !ShapeProps.IsDialogActive) {
                RebuildSurfaces(true);
            }
            return true;
        }

        /// <summary>
        /// The layer buffer is dropped each time the base resets the roof layers.
        /// </summary>
        protected override void InitRoofLayers() {
            base.InitRoofLayers();
            layerBuffer = null;
        }

        /// <summary>
        /// Builds the double-roof layers. The top layer is offset below each double-roof crease by
        /// its distance plus height; with DoubleRoofDistance 0.1 and DoubleRoofHeight 0.2 the
        /// offset is -0.3. Crease data is linked to its layer creases, tie pieces are re-pointed,
        /// and a bottom layer is built. Returns false when there are no creases or no double-roof
        /// crease.
        /// </summary>
        private bool ComputeDoubleRoofLayers() {
            roofDoubleLayer = null;
            roofDoubleLayerBottom = null;

            BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
            if (creases.Count < 1) {
                return false;
            }

            ArrayList layerDistances = new ArrayList();

            foreach (BaseRoofCrease c in creases) {
                // Old links are cleared first, so a crease that lost its double roof keeps no link
                // to an earlier layer.
                c.CreaseProperties.Data.DoubleRoofCreaseReference = null;
                if (c.CreaseProperties.Data.WithDoubleRoof) {
                    CyRoofLayerDistance d = new CyRoofLayerDistance();
                    d.distance = -c.CreaseProperties.Data.DoubleRoofDistance - c.CreaseProperties.Data.DoubleRoofHeight;
                    d.creaseReference = c.CreaseProperties.Data.CreaseReference;
                    layerDistances.Add(d);
                }
            }

            if (layerDistances.Count < 1) {
                return false;
            }

            CyRoofLayerProperties layerProperties = new CyRoofLayerProperties();
            roofDoubleLayer = CyRoofStyle.CreateLayer(Roof, layerDistances, layerProperties);

            for (int i = 0; i < roofDoubleLayer.GetSectionCount(); i++) {
                CyRoofSection s = roofDoubleLayer.GetSection(i);
                for (int j = 0; j < s.GetCreaseCount(); j++) {
                    CyRoofCreaseBase c = s.GetCrease(j);
                    Crease cc = c.CreaseDataReference as Crease;
                    if (cc != null) {
                        cc.DoubleRoofCreaseReference = c;
                    }
                }
            }

            // Each tie piece under a crease points to that crease's double-roof crease, or to null
            // when the crease has none.
            foreach (BaseObject child in FindChildren(typeof(Beams.BaseTiePiece), true)) {
                Beams.BaseTiePiece tp = child as Beams.BaseTiePiece;
                BaseRoofCrease crease = tp.Parent as BaseRoofCrease;
                if (crease != null) {
                    tp.CreaseProperties.Data.CreaseReference = crease.CreaseProperties.Data.DoubleRoofCreaseReference;
                }
            }

            #region Bottom
            ArrayList layerDistances2 = new ArrayList();

            foreach (BaseRoofCrease c in creases) {
                // The bottom layer also takes verge creases, with zero projection and no distance
                // set.
                if (c.CreaseProperties.Data.WithDoubleRoof ||
                    c.CreaseProperties.Data.IsVerge) {
                    CyRoofLayerDistance d = new CyRoofLayerDistance();
                    d.projectionZero = true;
                    d.creaseReference = c.CreaseProperties.Data.CreaseReference;
                    layerDistances2.Add(d);
                }
            }
            roofDoubleLayerBottom = CyRoofStyle.CreateLayer(Roof, layerDistances2, layerProperties);
            if (roofDoubleLayerBottom != null) {
                for (int i = 0; i < roofDoubleLayerBottom.GetSectionCount(); i++) {
                    CyRoofSection s = roofDoubleLayerBottom.GetSection(i);
                    for (int j = 0; j < s.GetCreaseCount(); j++) {
                        CyRoofCreaseBase c = s.GetCrease(j);
                        Crease cc = c.CreaseDataReference as Crease;
                        if (cc != null) {
                            cc.DoubleRoofCreaseReferenceBottom = c;
                        }
                    }
                }
            }
            #endregion Bottom


            return (roofDoubleLayer != null);
        }


        /// <summary>
        /// Layer offset for each crease. With hall purlins the offset is -(PurlinHeight +
        /// RoofDistance) - offset, or -RoofDistance - offset for type 2. Otherwise a nonzero offset
        /// gives -offset, except inside a dormer, which uses the negated dormer cladding thickness.
        /// Creases with no offset are left out. Example: PurlinHeight 0.16, RoofDistance 0.04,
        /// offset 0.02 gives -0.22.
        /// </summary>
        private ArrayList CreateLayerDistances(double offset, bool canProjectionZero) {
            BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
            ArrayList layerDistanceList = new ArrayList();

            foreach (BaseRoofCrease c in creases) {
                CyRoofLayerDistance layerDistance = null;
                HallPurlins hp = c.CreaseProperties.Data.HallPurlins;
                if (hp != null && hp.CreateHallPurlin) {
                    layerDistance = new CyRoofLayerDistance();
                    int purlinType = hp.TypVarValue;
                    if (purlinType == 2) {
                        layerDistance.distance = -(hp.RoofDistance) - offset;
                    }
                    else {
                        layerDistance.distance = -(hp.PurlinHeight + hp.RoofDistance) - offset;
                    }
                    layerDistance.creaseReference = c.CreaseProperties.Data.CreaseReference;
                }
                else if (Math.Abs(offset) > 0.0001) {
                    layerDistance = new CyRoofLayerDistance();
                    layerDistance.distance = -offset;
                    BaseDormerShape dormer = c.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
                    if (dormer != null) {
                        layerDistance.distance = -dormer.RoofProps.DefaultCrease.RoofCladdingThickness;
                    }
                    layerDistance.creaseReference = c.CreaseProperties.Data.CreaseReference;
                }
                if (layerDistance != null) {
                    // With a sheet profile, the offset drops further by LedgeHeight - offset. In
                    // the example above, a ledge of 0.035 turns -0.22 into -0.235.
                    if (canProjectionZero) {
                        ISheetProfileData sp = c.CreaseProperties.Data.CurrentSheetProfileData;
                        if (sp != null) {
                            layerDistance.distance -= sp.LedgeHeight - offset;
                        }
                    }
                    layerDistanceList.Add(layerDistance);
                }
            }

            return layerDistanceList;
        }

        /// <summary>
        /// Builds the bottom cladding layer, then the top layer offset by the cladding thickness
        /// with sheet-profile ledges. Any exception gives false and is not logged.
        /// </summary>
        protected override bool ComputeLayers() {
            try {
                ComputeRoofCladdingBottom();
                double offset = RoofProps.CladdingProps.CladdingThickness;
                ArrayList layerDistanceList = CreateLayerDistances(offset, true);
                CyRoofLayerProperties properties = new CyRoofLayerProperties();
                RoofCladdingTop = CyRoofStyle.CreateLayer(Roof, layerDistanceList, properties);
                return true;
            }
            catch {
                return false;
            }

        }


        /// <summary>
        /// With offset 0 and no ledge adjustment, only creases with hall purlins get an offset in
        /// this layer.
        /// </summary>
        protected override void ComputeRoofCladdingBottom() {
            ArrayList layerDistanceList = CreateLayerDistances(0, false);

            CyRoofLayerProperties properties = new CyRoofLayerProperties();
            RoofCladdingBottom = CyRoofStyle.CreateLayer(Roof, layerDistanceList, properties);
            return;
        }


        /// <summary>
        /// Order matters: materials, layers and solids are reset, section parents set and sections
        /// copied into the Roof style before ComputeRoof. Only after a successful compute are the
        /// property buffers cleared and the double-roof layers built, plus the cladding layers when
        /// allLayers is true. RebuildRoofSurfaces uses false for its first pass. Errors are logged
        /// and give false.
        /// </summary>
        public override bool RebuildSurfaces(bool allLayers) {
            try {
                InitMaterials();
                InitRoofLayers();
                InitRoofSolids();

                RoofsectionsSetParent();
                CopyValuesTo(Roof);
                if (ComputeRoof()) {
                    ShapeProps.ClearBuffer();
                    ComputeDoubleRoofLayers();
                    if (allLayers) {
                        return ComputeLayers();
                    }

                    return true;
                }

                return false;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }


        /// <summary>
        /// A child whose parent is another element is removed through that parent, so deeply nested
        /// elements can be removed through the roof.
        /// </summary>
        public override void RemoveChildElement(IAECElement childElement, bool undoRedo) {
            if (childElement.Parent != null && childElement.Parent != this) {
                childElement.Parent.RemoveChildElement(childElement, undoRedo);
                return;
            }
            base.RemoveChildElement(childElement, undoRedo);
        }

        /// <summary>
        /// Clears every opposite link, then for each crease surface looks at the edge FindEdge(2)
        /// returns. If that edge has a neighbouring surface whose crease has data, the neighbour's
        /// parent section becomes this section's opposite. When several surfaces match, the last
        /// one processed wins.
        /// </summary>
        protected override void SetOppositeSections() {
            BaseObjectCollList coll = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection s in coll) {
                s.SectionProperties.Data.OppositeSection = null;
            }

            foreach (BaseRoofSection s in coll) {
                Section sec = s.SectionProperties.Data;
                foreach (BaseRoofCrease crease in s.FindChildren(typeof(BaseRoofCrease), false)) {
                    Poly3List surfaces = crease.CreaseProperties.Data.GetSurfaces();
                    foreach (Poly3 p in surfaces) {
                        CyRoofSurface surface = p as CyRoofSurface;
                        if (surface == null) {
                            continue;
                        }
                        CyRoofEdge e = surface.FindEdge(2);
                        if (e != null && e.Info.NeighbourSurface != null) {
                            CyRoofCreaseBase nCrease = e.Info.NeighbourSurface.Crease;
                            if (nCrease != null) {
                                RoofCrease rc = nCrease.CreaseDataReference as RoofCrease;
                                if (rc != null) {
                                    sec.OppositeSection = rc.ParentSection;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Does no work here. ConstructSolidGeometryEx calls base.CreateSolids directly when both
        /// cladding layers exist.
        /// </summary>
        protected override bool CreateSolids() {
            return true;
        }

        /// <summary>
        /// Re-links each direct roof window to the current data of the crease whose guid its old
        /// crease data holds, then places it on that crease. Windows whose crease is no longer
        /// found are left as they are.
        /// </summary>
        private void PlaceRoofWindows() {
            try {
                BaseObjectCollList windows = FindChildren(typeof(BaseRoofWindow), false);
                if (windows.Count < 1) {
                    return;
                }

                BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
                ShapeProps.ClearBuffer();
                foreach (BaseRoofWindow w in windows) {
                    Crease r = w.ParentRoofCrease as Crease;
                    if (r != null) {
                        BaseRoofCrease c = creases.GetByKey(r.BaseObjectReference) as BaseRoofCrease;
                        if (c != null) {
                            w.SetParentRoofCrease(c.CreaseProperties.Data);
                            w.OnParentChanged();
                            r.PlaceRoofWindow(w);
                        }
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Notifies each direct panel child and places it on its parent crease when that crease is
        /// a Crease.
        /// </summary>
        private void PlaceRoofPanels() {
            try {
                foreach (IAECElement ee in Children) {
                    BaseRoofPanel rp = ee as BaseRoofPanel;
                    if (rp != null) {
                        rp.OnParentChanged();
                        Crease crease3 = rp.ParentRoofCrease as Crease;
                        if (crease3 != null) {
                            crease3.PlaceRoofPanel(rp);
                        }
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Tells every direct child that implements IRoofElement that the roof was rebuilt.
        /// </summary>
        private void NotifyParentRebuilt() {
            try {
                foreach (IAECElement ee in Children) {
                    IRoofElement re = ee as IRoofElement;
                    if (re != null) {
                        re.OnParentRebuilt();
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }


        /// <summary>
        /// Adds a hole for chimney to each non-verge surface whose flattened outline
        /// IsAnyPointInside reports for the chimney's base rectangle. The hole is recorded in both
        /// the surface and its section's hole list, which PrepareConstruction clears before each
        /// construction.
        /// </summary>
        private void CutChimneyHole(BaseObjectCollList surfaces, BaseChimney chimney) {
            try {
                Poly2 poly = BaseRoofSurface.ChimneyBaseRectangle(chimney);
                foreach (BaseRoofSurface s in surfaces) {
                    if (s.ParentCreaseElement.CreaseProperties.Data.IsVerge) {
                        continue;
                    }
                    Poly2 s2 = s.RoofSurface.Flatten(Util.AxisType.Z);    // used to check if the chimney is inside.
                    if (!s2.IsAnyPointInside(poly)) {
                        continue;
                    }

                    CyRoofSurface holeSurface = s.ChimneyAddBase(poly, chimney);
                    if (holeSurface != null) {
                        s.RoofSurface.AddHole(holeSurface);
                        s.ParentSectionElement.HoleSurfaces.Add(holeSurface as Poly3);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        private void CutChimneyHoles(BaseObjectCollList surfaces) {
            try {
                if (chimneyList == null || chimneyList.Count < 1) {
                    return;
                }
                foreach (BaseChimney chimney in chimneyList) {
                    CutChimneyHole(surfaces, chimney);
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Skips a chimney whose plan origin is closer than 0.1 to one already listed, because the
        /// squared distance is compared with 0.01. Origins (5.00, 2.00) and (5.05, 2.05) give
        /// 0.005, so the second chimney is skipped.
        /// </summary>
        private static void AddChimneyIfNew(BaseChimney chimney, BaseObjectCollList chimneys) {
            Vector3 tr = chimney.Transformation.Matrix.Origin;
            Vector2 vec = new Vector2(tr.x, tr.y);

            foreach (BaseChimney o in chimneys) {
                tr = o.Transformation.Matrix.Origin;

                double dx = vec.x - tr.x;
                double dy = vec.y - tr.y;

                if (Util.Abs(dx * dx + dy * dy) < 0.01) {
                    return;
                }
            }

            chimneys.Add(chimney);
        }

        /// <summary>
        /// Always replaces chimneys with a new list, which stays empty without a current building.
        /// Only the top-level objects of each foil are scanned. An error is logged and the list
        /// keeps whatever was collected before it.
        /// </summary>
        internal void CollectChimneys(ref BaseObjectCollList chimneys) {
            try {
                chimneys = new BaseObjectCollList();
                BEnvironment env = AECManager.GetEnvironment(Document);
                if (env.CurrentBuilding != null) {
                    foreach (BStory story in env.CurrentBuilding.Stories) {
                        foreach (BaseObject o in story.Foils.BaseObjectList) {
                            BFoil foil = o as BFoil;
                            foreach (BaseObject o1 in foil.BaseObjectList) {
                                BaseObject ob = o1 as BaseObject;
                                if (ob is BaseChimney) {
                                    AddChimneyIfNew(ob as BaseChimney, chimneys);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        private void CollectChimneys() {
            CollectChimneys(ref chimneyList);
        }

        /// <summary>
        /// Inserts tie pieces only when at least one crease calls for them and the structure can
        /// build their axes; trimmer joists follow on the second axis list.
        /// </summary>
        internal void InsertTiePieces(RoofStaticalStructure structure) {
            BaseObjectCollList col = RoofStaticalStructure.FindTiePieceCreases(this, null);
            if (col.Count <= 0) {
                return;
            }
            RayXYZArray interAxisList, tAxis;
            if (structure.TiePiecesCreateAxisArray(out interAxisList, out tAxis)) {
                structure.TiePiecesInsertIntoRoof(interAxisList, col, false);
                structure.TiePiecesInsertTrimmerJoists(tAxis);
            }
        }


        /// <summary>
        /// Builds each direct section and its dormer shapes first. With a structure, rafters are
        /// then cut at every crease and at each crease's double-roof tie piece, so all sections
        /// must exist before any cutting.
        /// </summary>
        internal void ConstructSections(BaseObjectCollList sections, RoofStaticalStructure structure) {
            foreach (BaseRoofSection sec in sections) {
                sec.ConstructSolidGeometry();
                foreach (BaseDormerShape dormerShape in sec.FindChildren(typeof(BaseDormerShape), false)) {
                    dormerShape.ConstructSolidGeometry();
                }
            }

            if (structure != null) {
                foreach (BaseObject child in FindChildren(typeof(BaseRoofCrease), true)) {
                    BaseRoofCrease crease = child as BaseRoofCrease;
                    structure.CutRafters(crease);

                    Beams.BaseTiePiece td = crease.DoubleRoofTiePiece;
                    if (td != null) {
                        structure.CutRafters(td);
                    }
                }
            }
        }

        private void ResetRoofSurfaces(BaseObjectCollList surfaces) {
            foreach (BaseRoofSurface s in surfaces) {
                s.ResetRoofSurface();
            }
        }



        /// <summary>
        /// Unless the beam's material was set by hand, picks a roof material slot by beam type.
        /// Rafters, tie pieces, trimmers, angle valleys and valley boards use slot 7. Purlins use
        /// slot 4 or 8 by their "Purlin" attribute, and 0 otherwise. Other beam types keep their
        /// material. The material is copied only when its name differs.
        /// </summary>
        private void UpdateBeamMaterial(AECNcNodeElement beam) {
            try {
                if (beam == null) {
                    return;
                }

                NcNode bough = beam.Bough;
                NcAttribute attribut = null;
                if (!beam.IsManuel(MelvaTix.Elements.Common.ComponentManuelFlags.material)) {
                    int matindex = -1;
                    AECMaterial mat;
                    switch (beam.BeamDrawingType) {
                        case eBeamDrawingType.eBeamAngleValley:
                        case eBeamDrawingType.eBeamRafter:
                        case eBeamDrawingType.eBeamTiePiece:
                        case eBeamDrawingType.eBeamTrimmerJoint:
                        case eBeamDrawingType.eBeamValleyBoard:
                            matindex = 7;
                            break;
                        case eBeamDrawingType.eBeamPurlin:
                            attribut = (beam.Bough as NcBaseNode).Attributes.Find("Purlin");

                            if (attribut == null) {
                                matindex = 0;
                            }
                            else {
                                switch (attribut.mVal) {
                                    case "TypInfPurlin":
                                        matindex = 4;
                                        break;
                                    case "TypRidgePurlin":
                                        matindex = 8;
                                        break;
                                    default:
                                        matindex = 0;
                                        break;
                                }
                            }
                            break;
                    }

                    if (matindex < 0) {
                        return;
                    }
                    mat = RoofProps.Materials[matindex] as AECMaterial;

                    if (mat != null && mat.Name != beam.Material.Name) {
                        beam.CopyMaterialFrom(mat);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }

        private void UpdateBeamMaterials() {
            foreach (BaseObject b in FindChildren(null, true)) {
                UpdateBeamMaterial(b as AECNcNodeElement);
            }
        }


        /// <summary>
        /// Convenience overload that always computes timber details.
        /// </summary>
        public void ConstructSolidGeometryEx(bool calcStaticalStructure, bool showProgress) {
            ConstructSolidGeometryEx(calcStaticalStructure, true, showProgress);
        }


        /// <summary>
        /// Limits NC generation to three levels sharing one element. The list is static, so it
        /// applies to every tree until ConstructSolidGeometryEx clears it in finally.
        /// </summary>
        public void SetRestrictGenLevelList() {
            NcGenLevelElement ele = new NcGenLevelElement(eNcGenLevelType.TreePositionFlag);
            NcTree.GenLevelListClear();
            NcTree.GenLevelListAdd(200, ele);
            NcTree.GenLevelListAdd(210, ele);
            NcTree.GenLevelListAdd(400, ele);
        }

        /// <summary>
        /// Full geometry build. PrepareConstruction resets creases, purlins, windows, panels and
        /// chimney holes. With statical structure, free timber work computes rafters, builds
        /// sections and inserts tie pieces; otherwise sections are built and WithRoofStructure is
        /// set. Without it, only dormer shapes are rebuilt. Solids follow when both cladding layers
        /// exist, then timber joints for free timber work, and finally children are notified and
        /// materials updated.
        /// </summary>
        public virtual void ConstructSolidGeometryEx(bool calcStaticalStructure,
                                                     bool calcTimberDetails,
                                                     bool showProgress = true) {
            try {
                int count;
                BaseObjectCollList sectionList;
                PrepareConstruction(calcTimberDetails, showProgress, out count, out sectionList);
                // WithRoofStructure starts false and is set to true only on paths without free
                // timber work.
                WithRoofStructure = false;
                RoofStaticalStructure structure = new RoofStaticalStructure(this);
                if (calcStaticalStructure) {
                    if (ShapeProps.IsFreeTimberWork) {
                        structure.ComputeRafters(progressDialog);
                        if (progressDialog != null) {
                            progressDialog.OverallMaximum = count;
                            progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
                        }

                        ConstructSections(sectionList, structure);

                        InsertTiePieces(structure);
                    }
                    else {
                        if (progressDialog != null) {
                            progressDialog.OverallMaximum = count;
                            progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
                        }
                        ConstructSections(sectionList, structure);
                        WithRoofStructure = true;
                    }
                }
                else {
                    if (!ShapeProps.IsFreeTimberWork) {
                        WithRoofStructure = true;
                    }
                    foreach (BaseObject child in FindChildren(typeof(BaseDormerShape), true)) {
                        BaseDormerShape ds = child as BaseDormerShape;
                        ds.ConstructSolidGeometry();
                    }
                }
                if (RoofCladdingTop != null && RoofCladdingBottom != null) {
                    base.CreateSolids();
                }

                if (calcStaticalStructure && ShapeProps.IsFreeTimberWork) {
                    structure.CreateTimberJoints();
                    // Automatic CNC joints are requested through the event only when timber
                    // details are computed.
                    if (calcTimberDetails) {
                        AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(structure, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic));
                    }
                }


                FinishConstruction();

                return;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            finally {
                // Always clears the static generation level list and closes this run's progress
                // dialog, even after an error.
                NcTree.GenLevelListClear();
                if (progressDialog != null) {
                    progressDialog.Close();
                    progressDialog = null;
                }
            }

        }

        /// <summary>
        /// Runs after all geometry exists: children are told about the rebuild before beam
        /// materials are refreshed.
        /// </summary>
        internal void FinishConstruction() {
            NotifyParentRebuilt();
            UpdateBeamMaterials();
        }

        /// <summary>
        /// When calcTimberDetails is false, generation is limited to
        /// the restricted level list, which the caller clears in finally. maximum receives the crease
        /// count used as the progress maximum; it is 0 without progress. sections receives the direct
        /// sections.
        /// </summary>
        internal void PrepareConstruction(bool calcTimberDetails, bool showProgress, out int maximum, out BaseObjectCollList sections) {
            if (!calcTimberDetails) {
                SetRestrictGenLevelList();
            }

            tempOutLineConturs = null;
            if (ParentStory != null) {
                tempOutLineConturs = ParentStory.GetOutlineContours();
            }

            progressDialog = null;
            maximum = 0;

            if (showProgress) {
                progressDialog = new CyProgressDialog();
                progressDialog.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                progressDialog.ShowBothBars = false;

                progressDialog.Show(Application.MDIWindow); 

                BaseObjectCollList cl = FindChildren(typeof(BaseRoofCrease), true);

                maximum = cl.Count;
                progressDialog.OverallMaximum = maximum;
            }

            // Old solids are cleared before the direct sections are collected for the caller.
            ClearSolidGeometry();
            sections = FindChildren(typeof(BaseRoofSection), false);


            // Every crease drops its cached sheet profile and geometry, clears its section's
            // holes, refreshes material references, and rebuilds its purlins from scratch. Because
            // holes are cleared here, chimney holes are cut again at the end and do not pile up.
            foreach (BaseRoofSection section in sections) {
                foreach (BaseRoofCrease crease in section.FindChildren(typeof(BaseRoofCrease), true)) {

                    crease.CachedSheetProfile = null;
                    crease.InvalidateSheetProfileData();
                    crease.UnloadGeoData();

                    crease.ParentSectionElement.HoleSurfaces.Clear();

                    crease.InitMatRefsFromSectData();
                    BaseObjectCollList beList = crease.FindChildren(typeof(Beams.BaseTiePiece), false);

                    // Only the first tie piece under a crease gets its material references
                    // refreshed.
                    if (beList.Count > 0) {
                        Beams.BaseTiePiece beam = beList[0] as Beams.BaseTiePiece;
                        if (beam != null) {
                            beam.InitMatRefsFromSectData();
                        }
                    }

                    crease.DeleteAllPurlins();
                    crease.DeleteHallConstructions();

                    crease.InsertAllPurlins();

                    if (progressDialog != null) {
                        progressDialog.OverallValue++;
                    }
                }
            }

            // Surfaces are reset before windows, panels and chimney holes are applied, so each
            // construction starts from clean surfaces.
            BaseObjectCollList surs = FindChildren(typeof(BaseRoofSurface), true);
            ResetRoofSurfaces(surs);
            PlaceRoofWindows();
            PlaceRoofPanels();
            CollectChimneys();
            CutChimneyHoles(surs);
        }

        /// <summary>
        /// Standard construction: statical structure and timber details, no progress dialog.
        /// </summary>
        public override void ConstructSolidGeometry() {
            ConstructSolidGeometryEx(true, false);
        }

        /// <summary>
        /// Returns the tie piece axes for one section; the fixed tie piece axes that are also
        /// computed are discarded.
        /// </summary>
        public RayXYZArray TiePiecesCreateAxisArray(BaseRoofSection roofSection) {
            RoofStaticalStructure structure = new RoofStaticalStructure(this);
            RayXYZArray interAxisList, fixTiePieceAxis;
            structure.TiePiecesCreateAxisArray(roofSection, out interAxisList, out fixTiePieceAxis);
            return interAxisList;
        }

        /// <summary>
        /// Passes a null section to the structure's insert call.
        /// </summary>
        public BaseObjectCollList TiePiecesInsertIntoRoof(RayXYZArray axisList) {
            return TiePiecesInsertIntoRoof(null, axisList);
        }

        public BaseObjectCollList TiePiecesInsertIntoRoof(BaseRoofSection rSection, RayXYZArray axisList) {
            RoofStaticalStructure structure = new RoofStaticalStructure(this);
            return structure.TiePiecesInsertIntoRoof(rSection, axisList);
        }

        /// <summary>
        /// Always reports that nothing was rebuilt.
        /// </summary>
        public override bool Rebuild() {
            return false;
        }


        /// <summary>
        /// Rebuilds each section's crease list from its crease elements, in child order. A section
        /// without creases gets one new Crease, so the list is never empty. Parents are then set
        /// and dormer shapes repeat the same for their own sections.
        /// </summary>
        internal static void SetSectionParents(AECRoofElement roofElement) {
            foreach (BaseRoofSection section in roofElement.FindChildren(typeof(BaseRoofSection), false)) {
                Section secData = section.SectionProperties.Data;
                secData.RoofCreases.Clear();

                foreach (BaseRoofCrease crease in section.FindChildren(typeof(BaseRoofCrease), false)) {
                    crease.CreaseProperties.Data.ParentSection = secData;
                    secData.RoofCreases.Add(crease.CreaseProperties.Data);
                }

                if (secData.RoofCreases.Count < 1) {
                    secData.RoofCreases.Add(new Crease(secData));
                }

                secData.ParentObject = roofElement;
                secData.SetParents();

                foreach (BaseDormerShape dShape in section.FindChildren(typeof(BaseDormerShape), false)) {
                    dShape.RoofsectionsSetParent();
                }
            }
        }

        /// <summary>
        /// Property buffers are cleared before the section data is re-linked. Errors are logged.
        /// </summary>
        public override void RoofsectionsSetParent() {
            try {
                RoofShapeProperties p = RoofProps as RoofShapeProperties;

                if (p != null) {
                    p.ClearBuffer();
                }
                SetSectionParents(this);
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
        }


        /// <summary>
        /// Each cladding type present in source is cloned into every crease, so the creases do not share
        /// one instance. Types that are null in source keep each crease's own value.
        /// </summary>
        internal static void CopyCladdingData(BaseObjectCollList creases, Crease source) {
            TrapezProfileData trapeze = source.TrapezCladding;
            CorrugatedSheetCladdingData corrugated = source.CorrugatedSheetCladding;
            StandingSeamData standingSeam = source.StandingSeamCladding;

            foreach (BaseRoofCrease crease in creases) {
                if (trapeze != null) {
                    crease.CreaseProperties.Data.TrapezCladding = trapeze.Clone() as TrapezProfileData;
                }
                if (corrugated != null) {
                    crease.CreaseProperties.Data.CorrugatedSheetCladding = corrugated.Clone() as CorrugatedSheetCladdingData;
                }
                if (standingSeam != null) {
                    crease.CreaseProperties.Data.StandingSeamCladding = standingSeam.Clone() as StandingSeamData;
                }
            }
        }

        /// <summary>
        /// Copies cladding into every crease outside BaseDormer; a null source does nothing.
        /// </summary>
        internal void CopyCladdingData(Crease source) {
            if (source == null) {
                return;
            }
            CopyCladdingData(FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer)), source);
        }


        /// <summary>
        /// When props has a roof with a document as its parent and no visualization materials are
        /// wanted, builds a new roof from cloned props and copies the old roof's sections without
        /// computing. Each section i then gets the structure of props.RoofSections[i], so order and
        /// count must match. If that parent is missing, null is returned. Any other combination
        /// creates a plain roof from props.
        /// </summary>
        public override AECRoofElement NewRoof(RoofStyleBaseProperties props, bool createVisuMats) {
            if (props != null && !createVisuMats) {
                BaseRoofShape oldRoof = (props as RoofShapeProperties).Parent as BaseRoofShape;
                if (oldRoof != null && oldRoof.Document != null) {
                    RoofShapeProperties p = (props.Clone() as RoofShapeProperties);

                    BaseRoofShape r = new BaseRoofShape(p, createVisuMats);
                    r.Document = oldRoof.Document;
                    r.ReplaceRoof(oldRoof, false);

                    for (int i = 0; i < r.FindChildren(typeof(BaseRoofSection), false).Count; i++) {
                        BaseRoofSection section = r.FindChildren(typeof(BaseRoofSection), false)[i] as BaseRoofSection;
                        if (section != null) {
                            section.ChangeSectionShapeStructure(props.RoofSections[i] as Section);
                        }
                    }
                    // After the structure has been applied to the sections, the section data list
                    // on the new roof's properties is emptied.
                    r.RoofProps.RoofSections.Clear();
                    return r as AECRoofElement;
                }
            }
            else {
                return new BaseRoofShape(props as RoofShapeProperties, createVisuMats) as AECRoofElement;
            }
            return null;
        }

        /// <summary>
        /// Gathers chimneys when none are cached or newAssign is set, and puts all of them into
        /// chimList. Returns true as soon as any chimney's base rectangle touches a non-verge
        /// surface; solidsToClipp then gets the temporary clip solid list when one exists. Returns
        /// false when there are no chimneys, no touch or an error.
        /// </summary>
        public override bool GetAssignedChimneys(bool newAssign,
                                                 out List<BaseChimney> chimList,
                                                 out List<Solid> solidsToClipp) {
            chimList = new List<BaseChimney>();
            solidsToClipp = new List<Solid>();

            try {
                if (chimneyList == null | newAssign) {
                    CollectChimneys(ref chimneyList);
                }
                if (chimneyList == null) {
                    return false;
                }
                if (chimneyList.Count < 1) {
                    return false;
                }


                foreach (BaseChimney chimney in chimneyList) {
                    chimList.Add(chimney);
                }

                BaseObjectCollList surfaces = FindChildren(typeof(BaseRoofSurface), true);

                foreach (BaseChimney chimney in chimneyList) {
                    Poly2 poly = BaseRoofSurface.ChimneyBaseRectangle(chimney);

                    foreach (BaseRoofSurface s in surfaces) {
                        if (s.ParentCreaseElement.CreaseProperties.Data.IsVerge) {
                            continue;
                        }
                        Poly2 s2 = s.RoofSurface.Flatten(Util.AxisType.Z);    // used to check if the chimney is inside.
                        if (s2.IsAnyPointInside(poly)) {
                            if (TempChimneyClippSolidList != null) {
                                solidsToClipp = TempChimneyClippSolidList;
                            }
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception e) {
                Logging.Log(this, e);
            }
            return false;
        }

        /// <summary>
        /// A non-reactive change of a chimney updates this roof's bough without an undo entry, so
        /// holes follow the chimney.
        /// </summary>
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs) {
            base.OnBaseObjectNotification(eventArgs);
            if (eventArgs.Sender is BaseChimney) {
                switch (eventArgs.Description) {
                    case BaseObjectEventDescription.eChangedObject:
                        if (!eventArgs.Reactive) {
                            UpdateBough(this, Document.UndoMode.eNone);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Dormers are matched by equality of their parent section with section; only direct
        /// BaseDormer children are checked.
        /// </summary>
        private BaseObjectCollList FindDormersOfSection(BaseRoof roof, RoofSection section) {
            BaseObjectCollList col = new BaseObjectCollList();
            foreach (BaseDormer dormer in roof.FindChildren(typeof(BaseDormer), false)) {
                if (dormer.ParentSection.Equals(section)) {
                    col.Add(dormer);
                }
            }
            return col;
        }

        /// <summary>
        /// Builds a dormer shape from an old dormer. It takes new shape properties converted from
        /// the dormer properties, the other properties, clones of the walls, and a structure built
        /// from its sections. The original walls stay with the old dormer. Returns null on an
        /// error.
        /// </summary>
        private BaseDormerShape ConvertDormer(BaseDormer dormer, Section parentSection) {
            try {
                DormerShapeProperties propy = new DormerShapeProperties(dormer.DormerProperties, false);
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(propy);

                foreach (BaseProperties p in dormer.Properties) {
                    AECProperties prop = p as AECProperties;
                    if (!dormer.DormerProperties.Equals(prop)) {
                        list.Add(prop);
                    }
                }

                BaseDormerShape converted = new BaseDormerShape(dormer.Document, parentSection, false, list);
                converted.CreateShapeStructure(propy.RoofSections);

                converted.Document = dormer.Document;
                BaseObjectCollList walls = dormer.FindChildren(typeof(BaseWall), false);
                foreach (BaseWall w in walls) {
                    w.Document = dormer.Document;
                    converted.AddChildElement(w.Clone() as BaseWall, false);
                }
                walls = converted.FindChildren(typeof(BaseWall), false);
                converted.AssignWalls(walls);

                return converted;
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            return null;
        }

        /// <summary>
        /// Raises the before-construct event; a listener's exception is logged and not passed on.
        /// </summary>
        public void FireBeforeConstructGeometrie() {
            try {
                AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(null, eAECEventArgsDescription.eBeforeConstructGeometrie));
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// Converts a plain BaseRoof into a shape roof. Properties come from the registered
        /// defaults or new defaults, are cloned, and take sizes, default crease, materials and
        /// textures from the source. Sections are rebuilt from each source section and dormers are
        /// converted. A source that is already a shape roof is only rebuilt, and returns null with
        /// free timber work. Returns null when surfaces fail or on an error.
        /// </summary>
        public static BaseRoofShape ConvertIntoShapeStructure(BaseRoof srcRoof, bool convertRafters) {
            try {
                SolidCollList solids = new SolidCollList();
                BaseRoofShape roof = srcRoof as BaseRoofShape;

                if (roof == null) {
                    RoofShapeProperties p = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
                    if (p == null) {
                        p = new RoofShapeProperties();
                        p.CreateDefaultMaterials();
                    }

                    RoofShapeProperties shapeProps = p.Clone() as RoofShapeProperties;

                    shapeProps.SizeHipValleyRafter.CopyValuesFrom(srcRoof.RoofProps.SizeHipValleyRafter);
                    shapeProps.SizeValleyBoard.CopyValuesFrom(srcRoof.RoofProps.SizeValleyBoard);
                    shapeProps.DefaultCrease.CopyValuesFrom(srcRoof.RoofProps.DefaultCrease);

                    shapeProps.Materials.CopyValuesFrom(srcRoof.RoofProps.Materials);
                    shapeProps.TextureTransformList.CopyValuesFrom(srcRoof.RoofProps.TextureTransformList);

                    roof = new BaseRoofShape(srcRoof.Document, srcRoof.ParentStory, shapeProps);
                    roof.Document = srcRoof.Document;
                    // Source solids are kept so trimmer axes can be read from them after
                    // construction.
                    solids.AddRange(srcRoof.Solids);

                    foreach (RoofSection rSection in srcRoof.RoofProps.RoofSections) {
                        BaseRoofSection section = new BaseRoofSection(srcRoof.Document, rSection, shapeProps);
                        roof.AddChildElement(section, false);
                        section.ChangeSectionShapeStructure(section.SectionProperties.Data);

                        BaseObjectCollList dormerList = roof.FindDormersOfSection(srcRoof, rSection);

                        foreach (BaseDormer dormer in dormerList) {
                            BaseDormerShape ds = roof.ConvertDormer(dormer, section.SectionProperties.Data);
                            if (ds != null) {
                                solids.AddRange(dormer.Solids);
                                section.AddChildElement(ds, false);
                            }
                        }
                    }
                    // Windows are moved over only after the surfaces compute successfully.
                    if (!roof.RebuildSurfaces(true)) {
                        return null;
                    }

                    BaseObjectCollList windowList = srcRoof.FindChildren(typeof(BaseRoofWindow), false);
                    if (windowList.Count > 0) {
                        foreach (BaseRoofWindow window in windowList) {
                            roof.AddChildElement(window, false);
                        }
                    }
                }
                else {
                    if (roof.ShapeProps.IsFreeTimberWork) {
                        return null;
                    }
                    solids.AddRange(srcRoof.Solids);
                }

                roof.FireBeforeConstructGeometrie();

                if (roof.ShapeProps.IsFreeTimberWork) {
                    roof.ConstructSolidGeometryEx(true, true);
                    RoofStaticalStructure structure = new RoofStaticalStructure(roof);
                    // Each solid with an NC reference of type 10006 gives an axis: its origin,
                    // with the x axis carried through its matrix without normalizing.
                    Vector3 trimmerDir = new Vector3(1, 0, 0);
                    RayXYZArray trimmerAxis = new RayXYZArray();
                    foreach (Solid s in solids) {
                        SolidObj o = s.Tag as SolidObj;
                        if (o != null && o.mNcRef != null && o.mMatrix != null
                        && o.mNcRef.Typ == 10006) {
                            trimmerAxis.Add(new RayXYZ(false, o.mMatrix.Origin, o.mMatrix.MultNormalNotNormalize(trimmerDir)));
                        }
                    }

                    // With convertRafters, rafters are recomputed without progress, cut at those
                    // axes, and tie pieces and trimmer joists are inserted.
                    if (convertRafters) {
                        structure.ClearRafters();
                        structure.ComputeRafters(null);
                        foreach (BaseObject child in roof.FindChildren(typeof(BaseRoofCrease), true)) {
                            BaseRoofCrease bc = child as BaseRoofCrease;
                            structure.CutRaftersAtTrimmers(bc, trimmerAxis);
                        }
                        RayXYZArray tiePieceAxis, trimmerJoistAxis;
                        if (structure.TiePiecesCreateAxisArray(out tiePieceAxis, out trimmerJoistAxis)) {
                            structure.TiePiecesInsertIntoRoof(tiePieceAxis);
                            structure.TiePiecesInsertTrimmerJoists(trimmerJoistAxis);
                        }
                    }
                }
                else {
                    roof.ConstructSolidGeometryEx(true, true);
                }
                return roof;

            }
            catch (Exception e) {
                Logging.Log(null, e);
            }

            return null;
        }

        /// <summary>
        /// Lists objects on foil that belong to roofs but have no BaseRoofShape ancestor. These are
        /// roof partial elements, and objects of exactly one of the listed types that are not
        /// marked as copied. The type test compares exact types, so subclasses are not matched by
        /// it. A null foil or an error gives an empty list.
        /// </summary>
        public static BaseObjectCollList FindParentlessElements(BFoil foil) {
            try {
                if (foil == null) {
                    return new BaseObjectCollList();
                }

                Type[] roofPartTypes = new Type[] {
                    typeof(BaseBeamArea),
                    typeof(BeamAngleValley),
                    typeof(BeamPurlin),
                    typeof(BeamRafter),
                    typeof(BeamDoubleRafter),
                    typeof(BeamValleyBoard),
                    typeof(BeamTrimmerJoint),
                    typeof(BeamTiePiece),
                    typeof(BaseDormerShape),
                    typeof(CorrugatedSheetElement),
                    typeof(StandingSeamElement),
                    typeof(TrapezoidaleElement)
                };

                BaseObjectCollList list = new BaseObjectCollList();
                foreach (BaseObject obj in foil.BaseObjectList) {
                    AECRoofPartialElement partial = obj as AECRoofPartialElement;
                    if (partial != null && partial.FindParent(typeof(BaseRoofShape)) == null) {
                        list.Add(obj);
                    }

                    Type objType = obj.GetType();
                    foreach (Type partType in roofPartTypes) {
                        if (objType == partType) {
                            AECElement element = obj as AECElement;
                            if (element != null && element.FindParent(typeof(BaseRoofShape)) == null) {
                                AECNcNodeElement node = element as AECNcNodeElement;
                                if (node == null || !node.IsManuel(ComponentManuelFlags.copied)) {
                                    list.Add(obj);
                                }
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            return new BaseObjectCollList();
        }

        /// <summary>
        /// Takes each parentless element out of the document tree. Views are disabled only when
        /// something is removed, and each failure is logged on its own.
        /// </summary>
        public static void RemoveParentlessElementsFromFoil(Document doc, BFoil foil) {
            try {
                BaseObjectCollList list = FindParentlessElements(foil);
                if (list.Count > 0) {
                    bool disAV = doc.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeBarScaled);
                    foreach (IBaseObject o in list) {
                        try {
                            AECElement element = o as AECElement;
                            if (element != null) {
                                element.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                            }
                        }
                        catch (Exception e) {
                            Logging.Log(null, e);
                        }
                    }
                    if (disAV) {
                        doc.EnableAllViewMans(true);
                    }
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// Only objects of exactly type BaseRoof are queued. The first one creates the list and
        /// subscribes the load handler, so the handler is added once per batch.
        /// </summary>
        public static void Add_DocumentLoaded_ToConvert(Object sender) {
            try {
                if ((sender.GetType() == typeof(BaseRoof))) {
                    if (roofsToConvert == null) {
                        roofsToConvert = new List<BaseRoof>();
                        Application.DocManager.DocumentLoaded += new DocumentEventHandler(OnDocumentLoadedConvertRoofs);
                    }
                    roofsToConvert.Add(sender as BaseRoof);
                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// After load, converts each queued roof and swaps the result in on the roof's foil. The
        /// queue is then cleared and the handler unsubscribed; removing a new delegate of the same
        /// static method matches the one added. If the loop throws, that reset is skipped and both
        /// remain.
        /// </summary>
        private static void OnDocumentLoadedConvertRoofs(DocumentEventArgs args) {
            bool disAV = false;
            try {
                disAV = args.Document.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeBarScaled);

                if (roofsToConvert != null) {
                    foreach (BaseRoof roof in roofsToConvert) {
                        BaseRoofShape newReplacement = BaseRoofShape.ConvertIntoShapeStructure(roof, true);
                        if (newReplacement != null) {
                            BFoil foil = roof.Foil;
                            newReplacement.Document.Remove(roof);
                            newReplacement.Document.Insert(newReplacement, foil);
                        }
                    }

                    roofsToConvert = null;
                    Application.DocManager.DocumentLoaded -= new DocumentEventHandler(OnDocumentLoadedConvertRoofs);

                }
            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            finally {
                if (disAV) {
                    args.Document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Removes this roof after load and always unsubscribes in finally, so it runs once.
        /// </summary>
        private void OnDocumentLoadedRemoveRoof(DocumentEventArgs args) {
            bool disAV = false;
            try {
                disAV = args.Document.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeBarScaled);
                args.Document.Remove(this);

            }
            catch (Exception e) {
                Logging.Log(null, e);
            }
            finally {
                Application.DocManager.DocumentLoaded -= OnDocumentLoadedRemoveRoof;
                if (disAV) {
                    args.Document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// True when ComputeDoubleRoofLayers built a top layer during the last surface rebuild.
        /// </summary>
        public bool IsDoubleRoof {
            get {
                return (roofDoubleLayer != null);
            }
        }

        /// <summary>
        /// The first RoofStyleBaseProperties in the property list, or null when there is none.
        /// </summary>
        public override RoofStyleBaseProperties RoofProps {
            get {
                foreach (BaseProperties p in objectProps) {
                    if (p is RoofStyleBaseProperties) {
                        return p as RoofStyleBaseProperties;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Null when the roof properties are not RoofShapeProperties, or when there are none, as
        /// after the empty-polygon constructor.
        /// </summary>
        public RoofShapeProperties ShapeProps {
            get {
                return RoofProps as RoofShapeProperties;
            }
        }

        public CyRoofStyle RoofDoubleLayerBottom {
            get {
                return roofDoubleLayerBottom;
            }
        }
        /// <summary>
        /// Non-null only while a construction with progress is running.
        /// </summary>
        internal CyProgressDialog CurrentProgressDialog {
            get {
                return progressDialog;
            }
        }

        /// <summary>
        /// Contours read by PrepareConstruction at the start of the last construction.
        /// </summary>
        internal Poly2List OutlineContours {
            get {
                return tempOutLineConturs;
            }
        }
    }

}
