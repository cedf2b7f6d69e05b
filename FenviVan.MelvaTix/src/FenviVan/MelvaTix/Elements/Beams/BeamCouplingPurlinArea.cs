/*
 * Builds the coupling purlin beams of a roof area and draws the area's outline. RebuildTree is the
 * entry point: unless the IsManual flag is set, it drops the children and adds the beams from
 * GetBeams, then ConstructSolidGeometry rebuilds the world-space border, front and symbol polygons
 * that Insert2DRep draws in the top view. GetBeams calls CalculateAxes, which takes axis lines
 * from the divider and has AddOpeningRays turn roof windows and hole surfaces into obstacle
 * rectangles and rays. CalculateAxes then clips the axes per roof surface and keeps each axis's
 * clipped pieces as a RayXYZArray in that axis's Tag. GetBeams reshapes the axes by purlin type
 * against the crease's ys rays, using ClipAtPlumbRays, SplitCoupling and ClipToVerticals, and
 * turns each axis and each remaining ray into a BeamCouplingPurlin. An axis's p1.Tag carries a
 * Vector3 whose y and z become the beam width and height, so the splitting steps copy that tag
 * onto each new start point.
 */
using System;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.BeamTools;
using FenviVan.MelvaTix.Elements.Wall;
using FenviVan.MelvaTix.GeoTools;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyGUI;
using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Serialized through the base class only: GetObjectData writes no members of its own and the
    /// serialization constructor reads none. After deserialization the geometry lists hold their
    /// field initializers and frontPoly is null until ConstructSolidGeometry fills them again.
    /// </summary>
    [Serializable]
    public class BeamCouplingPurlinArea : AECElement, IAECTreeElement
    {
        #region FIELDS
        [NonSerialized]
        public ToolMulti3D multiTool3D;
        /// <summary>
        /// World-space outline polygons of the area. ConstructSolidGeometry clears and refills
        /// them, Move and Transform shift them, and Insert2DRep draws them in the top view.
        /// </summary>
        public Poly3List borderPolyList = new Poly3List();
        /// <summary>
        /// Vertical rectangle in the plane y = 0 of the element frame, spanning the divider's start
        /// to end position and the top to bottom beam height, stored after transformation to world
        /// space. Insert2DRep draws it in place of each border polygon whose plane is vertical.
        /// </summary>
        public Poly3 frontPoly = null;
        /// <summary>
        /// Symbol lines from BaseBeamArea.CreateSymbolPolys, in world space. Insert2DRep draws them
        /// as open polylines together with the first border polygon.
        /// </summary>
        public Poly3List symbolPolyList = new Poly3List();
        /// <summary>
        /// Scene node whose 3D lines Move shifts along with the element and which Dispose unlocks
        /// and releases.
        /// </summary>
        private ISceneNode vLocVisuSceneNode = null;
        private CyRoofSurface vCladdingSurface = new CyRoofSurface();
        /// <summary>
        /// Blue base material created on the first ConstructSolidGeometry and registered in
        /// visualizationMaterials; later rebuilds find it set and reuse it.
        /// </summary>
        private IMaterial material1 = null;
        #endregion FIELDS
        
        #region CONSTRUCTION/DESTRUCTION
        /// <summary>
        /// The divide properties go into objectProps, where the DivideProperties getter finds them.
        /// The matrix becomes the element frame read by CalculateAxes and ConstructSolidGeometry.
        /// </summary>
        public BeamCouplingPurlinArea(Brivelin.CyCore.Document doc, BeamDivideProperties properties, Matrix34 trans)
            : base(doc)
        {
            this.objectProps.Add(properties);
            this.Transformation.Matrix = new Matrix4(trans);
        }
        /// <summary>
        /// Copies only the three geometry fields, each through Clone, so the copy can be moved or
        /// transformed without touching the source. The scene node, material and cladding surface
        /// keep their initial values in the copy.
        /// </summary>
        public BeamCouplingPurlinArea(BeamCouplingPurlinArea src) : base(src)
        {
            if (src.borderPolyList != null)
            {
                this.borderPolyList = src.borderPolyList.Clone() as Poly3List;
            }
            if (src.frontPoly != null)
            {
                this.frontPoly = src.frontPoly.Clone() as Poly3;
            }
            if (src.symbolPolyList != null)
            {
                this.symbolPolyList = src.symbolPolyList.Clone() as Poly3List;
            }
        }
        public BeamCouplingPurlinArea(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {// Schreibt alle Membervariablen der Klasse
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// The copy gets a fresh Guid so it counts as a separate object; its geometry lists are the
        /// deep copies made by the copy constructor.
        /// </summary>
        public override object Clone() // Tief kopieren
        {
            BeamCouplingPurlinArea copy = new BeamCouplingPurlinArea(this);
            copy.objectGuid = Guid.NewGuid();
            return copy;
        }
        public override object CloneUndo()
        {
            return this.CloneWithChildren(null, true, null, true) as BeamCouplingPurlinArea;
        }
        /// <summary>
        /// The scene node is released only on an explicit dispose. The finally block makes
        /// base.Dispose run even if releasing the node throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {// Gibt von dieser Instanz belegte Ressourcen (abgesehen von von Delegaten belegten Ressourcen) explizit frei
            try
            {
                if (disposing && this.vLocVisuSceneNode != null)
                {
                    this.vLocVisuSceneNode.LockDispose = false;
                    SceneManager.DisposeSceneNode(this.vLocVisuSceneNode);
                    this.vLocVisuSceneNode = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion CONSTRUCTION/DESTRUCTION
        #region BEFEHLE

        /// <summary>
        /// status starts at zero, so the call replaces ManuelStatus with the single given flag
        /// rather than adding it to flags already set. Passing IsManual, for example, makes
        /// RebuildTree keep the existing children. Any exception, such as one from missing divide
        /// properties, is swallowed.
        /// </summary>
        public void SetManuel(ComponentManuelFlags flag)
        {
            try
            {
                int
                    status = 0;
                FlagSet.SetFlag(ref status, (int)flag);
                this.DivideProperties.ManuelStatus = status;
            }
            catch
            {
            }
        }

        #endregion BEFEHLE
        #region TREE FUNCTIONS
        /// <summary>
        /// Order matters. The element is first put back among its parent's children if it is
        /// missing there. For a non-manual area the old children are then removed before the beams
        /// from GetBeams are added, and only then is the outline rebuilt. An error is logged with
        /// its stack trace and ends the rebuild at the step where it occurred.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
        {// delegat public HandleResult OnBeforeTreeUpdate(AECElement sender, object data);

            try
            {
                AECElement
                    parentElement = this.Parent as AECElement;
                if(parentElement != null  && !parentElement.Children.Contains(this))
                {
                    parentElement.AddChildElement(this, false);
                }
                if (!FlagSet.AnyFlagsSet(this.DivideProperties.ManuelStatus, (int)ComponentManuelFlags.IsManual))
                {
                    this.RemoveChildren();
                    foreach (IAECElement beam in this.GetBeams())
                    {
                        // AddChildElement is overridden below, so each generated beam builds its
                        // solid geometry as soon as it is added here.
                        AECElement element = beam as AECElement;
                        this.AddChildElement(element, false);
                    }
                }
                this.ConstructSolidGeometry();
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }
            
        /// <summary>
        /// Forwards to the base and logs any error instead of passing it on to the caller.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                base.UpdateModified(eventArgs);
                BaseObjectEventDescription description = eventArgs.Description;
                switch (description)
                {
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// During redo no update data is handed out; for every other reason the element itself is
        /// the data given to the tree's update handlers.
        /// </summary>
        public override object GetUpdateData(TreeMutationReason reason)
        {
            if (reason == TreeMutationReason.UpdateRedo)
            {
                return null;
            }
            return this;
        }
        /// <summary>
        /// Routes tree callbacks when the area sits under a BaseRoofCrease. On Add, update and
        /// rebuild go to the BaseRoofShape above the crease if there is one, else to the crease.
        /// AddRedo uses the base setup, and any other reason wires them to the crease directly.
        /// Undo entries and update data come from this element, and no transformed-tree delegate is
        /// set. Outside a crease the base setup applies.
        /// </summary>
        public override void InitDelegates(TreeMutationReason reason)
        {
            BaseRoofCrease
                baseRoofCrease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (baseRoofCrease != null)
            {
                switch (reason)
                {
                    case TreeMutationReason.Add:
                        {
                            BaseRoofShape
                                parentRoofShape = baseRoofCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                            this.Tree.SetUndoEntryDelegate = this;
                            if (parentRoofShape != null)
                            {
                                this.Tree.SetUpdateDelegates = parentRoofShape;
                                this.Tree.SetRebuildDelegates = parentRoofShape;
                            }
                            else
                            {
                                this.Tree.SetUpdateDelegates = baseRoofCrease;
                                this.Tree.SetRebuildDelegates = baseRoofCrease;
                            }
                            this.Tree.SetTransformedTreeDelegate = null;
                            this.Tree.SetGetUpdateDataDelegate = this;
                            return;
                        }
                    case TreeMutationReason.AddRedo:
                        base.InitDelegates(reason);
                        break;
                    default:
                        this.Tree.SetUndoEntryDelegate = this;
                        this.Tree.SetUpdateDelegates = baseRoofCrease;
                        this.Tree.SetRebuildDelegates = baseRoofCrease;
                        this.Tree.SetTransformedTreeDelegate = null;
                        this.Tree.SetGetUpdateDataDelegate = this;
                        break;
                       
                }
            }
            else
            {
                base.InitDelegates(reason);
            }
        }

        /// <summary>
        /// Only deletion is allowed. The result is true whenever ModDelete is among the requested
        /// flags, and false for any set of flags without it.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.ModDelete))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// After the base work, the outline is rebuilt here only when the area has no
        /// BaseRoofCrease ancestor. Inside a crease this step does nothing more, and the outline is
        /// rebuilt when RebuildTree calls ConstructSolidGeometry at its end.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            BaseRoofCrease
                parentCrease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (parentCrease == null)
            {
                this.ConstructSolidGeometry();
            }
        }

        /// <summary>
        /// The base insertion runs first and its result is returned unchanged. A child that is an
        /// AECNcNodeElement then gets its solid geometry built at once.
        /// </summary>
        public override int AddChildElement(IAECElement childElement, bool undoRedo)
        {
            int retVal =
                base.AddChildElement(childElement, undoRedo);
            AECNcNodeElement
                element = childElement as AECNcNodeElement;
            if (element != null)
            {
                element.ConstructSolidGeometry();
            }
            return retVal;
        }
        #endregion TREE FUNCTIONS
        /// <summary>
        /// Passes in place with a gap that starts at Count / 2 and halves down to 1, for example 2
        /// and then 1 for five lines, comparing the y of each line's p1. A list with fewer than two
        /// lines gets no pass at all.
        /// </summary>
        internal void SortByY(Line3List vLi)
        {
            int j = 0;
            int i = 0;
            int h = 0;
            Line3
                line1 = null;
            h = vLi.Count / 2;
            while (h > 0)
            {
                for (i = h; i < vLi.Count; i++)
                {
                    for (j = (i - h); (j >= 0) && (vLi[i].p1.y > vLi[j + h].p1.y); j = (j - h))
                    {
                        line1 = vLi[j];
                        vLi[j] = vLi[j + h];
                        vLi[j + h] = line1;
                    }
                }
                h = h / 2;
            }

        }
        /// <summary>
        /// Same gap sequence and in-place swapping as SortByY, comparing the x of each line's p1
        /// instead of y.
        /// </summary>
        internal void SortByX(Line3List vLi)
        {
            int j = 0;
            int i = 0;
            int h = 0;
            Line3
                line1 = null;
            h = vLi.Count / 2;
            while (h > 0)
            {
                for (i = h; i < vLi.Count; i++)
                {
                    for (j = (i - h); (j >= 0) && (vLi[i].p1.x > vLi[j + h].p1.x); j = (j - h))
                    {
                        line1 = vLi[j];
                        vLi[j] = vLi[j + h];
                        vLi[j + h] = line1;
                    }
                }
                h = h / 2;
            }

        }
        /// <summary>
        /// Returns the outline of a roof window as four corners. The window origin is mapped into
        /// the crease frame, an axis-aligned rectangle is built there around it, and the rectangle
        /// is mapped back through creaseMat.
        /// </summary>
        private Poly3 GetRoofWindowFrame(BaseRoofCrease pParentCrease, 
            Matrix34 creaseMat, Matrix34 creaseMatInvert,
            Brivelin.CyAEC.Elements.BaseRoofWindow rw
            )
        {
            try
            {
                HallPurlins
                hp = pParentCrease.CreaseProperties.Data.HallPurlins;
                double purlinWidth = hp.PurlinWidth;
                double purlinHeight = hp.PurlinHeight;
                // wrapExtend is applied twice per side: once through half_broad and half_height,
                // and again through the addWidth and addHeight terms. A 1.0 × 1.2 window whose
                // origin maps to (3, 5) gives x from 2.46 to 3.54 and y from 4.36 to 5.64.
                double wrapExtend = 0.02;
                double addWidthL = 0.0;
                double addWidthR = 0.0;
                double addHeightT = 0.0;
                double addHeightB = 0.0;

                addWidthL += wrapExtend;
                addWidthR += wrapExtend;
                addHeightB += wrapExtend;
                addHeightT += wrapExtend;
                Vector3
                    posRW = new Vector3(rw.Transformation.Matrix.Origin);
                // The rectangle is built at z = 0 of the crease frame, so the window's height
                // above the crease plane is dropped.
                Vector3
                    newpoint = creaseMatInvert.MultPoint(posRW);
                //Crossing point
                double wrapBroard = wrapExtend;
                double half_broad = rw.Width * 0.5 + wrapBroard;
                double half_height = rw.Height * 0.5 + wrapBroard;
                Poly3 rect = new Poly3();
                Vector3 p1 = new Vector3(newpoint.x - half_broad - addWidthL, newpoint.y - half_height - addHeightB, 0.0);
                Vector3 p2 = new Vector3(newpoint.x + half_broad + addWidthR, newpoint.y - half_height - addHeightB, 0.0);
                Vector3 p3 = new Vector3(newpoint.x + half_broad + addWidthR, newpoint.y + half_height + addHeightT, 0.0);
                Vector3 p4 = new Vector3(newpoint.x - half_broad - addWidthL, newpoint.y + half_height + addHeightT, 0.0);
                // Corners run min-x/min-y, max-x/min-y, max-x/max-y, min-x/max-y. They stay in
                // crease coordinates only when no creaseMat is given.
                if (creaseMat!=null)
                {
                    rect.Points.Add(creaseMat.MultPoint(p1));
                    rect.Points.Add(creaseMat.MultPoint(p2));
                    rect.Points.Add(creaseMat.MultPoint(p3));
                    rect.Points.Add(creaseMat.MultPoint(p4));
                }
                else
                {
                    rect.Points.Add(p1);
                    rect.Points.Add(p2);
                    rect.Points.Add(p3);
                    rect.Points.Add(p4);
                   
                }
                return rect;
            }
            catch(Exception e)
            {
                // A failure, for example missing purlin data, is logged and yields null.
                // AddOpeningRays then fails on the null inside its per-window catch and skips that
                // window.
                Logging.Log(null, e.StackTrace, LoggingType.Error);
                return null;
            }
        }
        /// <summary>
        /// Turns the openings of the parent crease into two outputs in beam coordinates. obstacles
        /// receives rectangles stretched in x to the neighbouring axes. rayList receives rays along
        /// x at the top and bottom of each obstacle and rays along y at both x sides of each
        /// opening. The result is true on success or when there is nothing to do, and false after
        /// any failure.
        /// </summary>
        private bool AddOpeningRays(
            Matrix34 beamToRoof,
            Matrix34 roofToBeam,
            Line3List axisList,
            RayXYZArray rayList,
            Poly3List obstacles
            )
        {
            bool retVal = true;
            try
            {
                // The ray list is emptied first, so every early return leaves no rays; obstacles
                // is only ever appended to.
                rayList.Rays.Clear();
                if(axisList==null || axisList.Count<1)
                {
                    return true;
                }
                double axis_z = axisList[0].p1.z;
                BaseRoofCrease
                baseRoofCrease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                Crease
                crease = baseRoofCrease.CreaseProperties.Data;
                
                Matrix34 creaseMat = crease.GetMatrix();
                Matrix34 creaseMatInvert = Matrix34.Invert(creaseMat);
                
                // There is nothing to do when the crease has no roof windows and its parent
                // section has no hole surfaces.
                if (crease.RoofWindowList==null || crease.RoofWindowList.Count<1)
                {
                    if(baseRoofCrease.ParentSectionElement.HoleSurfaces.Count<1)
                    {
                        return true;
                    }
                }
               
                Line3List
                    Abszissenliste = new Line3List(axisList);

                SortByX(Abszissenliste);
                Poly3List
                    reflective_list = new Poly3List();
                if(crease.RoofWindowList!=null)
                {
                    // Each window frame is mapped from roof to beam coordinates point by point and
                    // tagged with its window. The cast needs every RoofWindowList entry to be a
                    // BaseRoofWindow; a failure for one window skips only that window.
                    foreach (BaseOpening b in crease.RoofWindowList)
                    {
                        Brivelin.CyAEC.Elements.BaseRoofWindow
                            rw = (Brivelin.CyAEC.Elements.BaseRoofWindow)b;
                        try
                        {
                            Poly3
                                rect = GetRoofWindowFrame(baseRoofCrease,creaseMat, creaseMatInvert,rw);
                            Poly3
                                new_rect = new Poly3();
                            foreach (Vector3 v in rect.Points)
                            {
                                new_rect.Points.Add(roofToBeam.MultPoint(v));
                            }
                            new_rect.Tag = rw;
                            reflective_list.Add(new_rect);
                        }
                        catch
                        { }
                    }
                }
                // Hole surfaces are mapped with roofToBeam combined with a shift of x2 = (axis_z +
                // level) · sin(pitch) along x. Each is then replaced by its bounding box, grown
                // 0.05 on both y sides and extended at max x by axis_z · sin(pitch). The first
                // four points are overwritten, so a hole polygon needs at least four points.
                if (baseRoofCrease.ParentSectionElement.HoleSurfaces.Count>0)
                {
                    double
                    level = baseRoofCrease.CreaseProperties.Data.GetLevelZ();
                    double
                        x2 = (axis_z + level) * Math.Sin(crease.Pitch);
                    Matrix34
                        zyMat = roofToBeam * Matrix34.Translation(x2, 0.0, 0.0);
                    foreach(Poly3 p in baseRoofCrease.ParentSectionElement.HoleSurfaces)
                    {
                        Poly3
                                new_rect = new Poly3();
                        foreach(Vector3 roofV in p.Points)
                        {
                            new_rect.Points.Add(zyMat.MultPoint(roofV));
                        }
                        new_rect.Tag = p.Tag;
                        BBox3
                            new_BB =   new_rect.GetBBox();
                            new_BB.min.y -= 0.05;
                            new_BB.max.y += 0.05;
                            new_BB.max.x += axis_z * Math.Sin(crease.Pitch);
                            new_rect.Points[0].x =  new_BB.min.x;
                            new_rect.Points[0].y = new_BB.min.y;
                            new_rect.Points[1].x = new_BB.max.x;
                        new_rect.Points[1].y = new_BB.min.y;
                        new_rect.Points[2].x = new_BB.max.x; 
                        new_rect.Points[2].y = new_BB.max.y;
                        new_rect.Points[3].x = new_BB.min.x;
                        new_rect.Points[3].y = new_BB.max.y;
                        reflective_list.Add(new_rect);
                    }

                }

                double
                    purlinWidth = baseRoofCrease.CreaseProperties.Data.HallPurlins.PurlinWidth;
                double
                    half_PurWidth = 0.5 * purlinWidth;
               
                // Each opening rectangle is widened in place by half a purlin width on both y
                // sides, so reflective_list keeps the widened shape. curRectAdd copies it as the
                // obstacle that is stretched in x below.
                foreach (Poly3 p in reflective_list)
                {
                    BBox3
                        curRect = p.GetBBox();
                      curRect.min.y -= half_PurWidth;
                        curRect.max.y += half_PurWidth;
                    p.Points[0].x = curRect.min.x;
                        p.Points[0].y = curRect.min.y;
                        p.Points[1].x = curRect.max.x;
                        p.Points[1].y = curRect.min.y;
                        p.Points[2].x = curRect.max.x;
                        p.Points[2].y = curRect.max.y;
                        p.Points[3].x = curRect.min.x;
                        p.Points[3].y = curRect.max.y;

                        
                    Poly3
                        curRectAdd = p.Clone() as Poly3;
                    Line3
                        next_axis = null;
                    Line3 prev_axis = null;
                    
                    // prev_axis becomes the axis just before the first one whose x plus half width
                    // passes the opening's min x. next_axis is the first axis whose x minus half
                    // width lies beyond its max x. With axes at x = 0, 2, 4 in that order, half
                    // width 0.06 and an opening from 2.5 to 3.2, prev_axis is the one at 2 and
                    // next_axis the one at 4.
                    for (int i = 0; i < Abszissenliste.Count; i++)
                    {
                        Line3
                            origAx = Abszissenliste[i];
                        
                        double newX = origAx.p1.x + half_PurWidth - 1e-8;
                        
                        if (prev_axis == null && newX > curRect.min.x && i > 0)
                        {
                            prev_axis = Abszissenliste[i-1];
                        } 
                        newX = origAx.p1.x - half_PurWidth - 1e-8;
                        
                        if (next_axis == null && newX > curRect.max.x)
                        {
                            next_axis = Abszissenliste[i];
                            
                        }
                        
                    }
                    // dl and dr are the gaps from the opening to the facing sides of those axes.
                    // In the example dl = 2.5 − 2.06 = 0.44 and dr = 3.94 − 3.2 = 0.74, so the
                    // obstacle spans 2.06 to 3.94. A side without a neighbour keeps a gap of 0.
                    double
                        dl = 0.0,
                        dr = 0.0;
                    HallPurlins
                        hall = crease.HallPurlins;
                    switch (hall.TypVarValue)
                    {
                        case (int)HallPurlins.TypVar.StandardTimber:
                                      
                            if (prev_axis != null)
                           {
                           dl = Math.Max(0.0, curRect.min.x - (prev_axis.p1.x + half_PurWidth));
                            }
                            
                            if (next_axis != null)
                           {
                            dr = Math.Max(0.0, next_axis.p1.x - half_PurWidth - curRect.max.x);
                            }
                            
                            break;
                        default://TypVar.Standard
                          
                            if (prev_axis != null)
                           {
                           dl = Math.Max(0.0, curRect.min.x - (prev_axis.p1.x + half_PurWidth));
                            }
                            
                            if (next_axis != null)
                           {
                            dr = Math.Max(0.0, next_axis.p1.x - half_PurWidth - curRect.max.x);
                            }

                            break;
                    }
                    // Gaps up to 0.0001 are ignored. Otherwise only the left or right edge points
                    // of the obstacle move, and its y range stays.
                    if (dl > 0.0001)
                    {
                        curRectAdd.Points[0].x = curRect.min.x - dl;
                        curRectAdd.Points[3].x = curRectAdd.Points[0].x;
                    }
                    
                    if(dr > 0.0001)
                    {
                        curRectAdd.Points[1].x = curRect.max.x + dr;
                        curRectAdd.Points[2].x = curRectAdd.Points[1].x;
                    }
                    
                    obstacles.Add(curRectAdd);
                }

               // When overlapping obstacles merge, the union returns a different count. Each
               // merged outline is then replaced by its bounding rectangle at z = 0. With an
               // unchanged count the original rectangles are kept.
               Poly3List 
                    aUnions = Poly3W.Union(obstacles);
                if (aUnions != null && aUnions.Count != obstacles.Count)
                {
                    obstacles.Clear();
                    foreach (Poly3 p in aUnions)
                    {
                        BBox3 curRect = p.GetBBox();
                        Poly3 rect = new Poly3();
                        rect.Points.Add(new Vector3(curRect.min.x, curRect.min.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.max.x, curRect.min.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.max.x, curRect.max.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.min.x, curRect.max.y, 0.0));
                        obstacles.Add(rect);
                    }
                }
                // Opening rectangles are merged the same way, so two windows whose widened frames
                // overlap give one rectangle and one pair of rays along y.
                Poly3List
                    union_list2 = Poly3W.Union(reflective_list);
                if (union_list2 != null && union_list2.Count != reflective_list.Count)
                {
                    reflective_list.Clear();
                    foreach (Poly3 p in union_list2)
                    {
                        BBox3 curRect = p.GetBBox();
                        Poly3
                            rect = new Poly3();
                        rect.Points.Add(new Vector3(curRect.min.x, curRect.min.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.max.x, curRect.min.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.max.x, curRect.max.y, 0.0));
                        rect.Points.Add(new Vector3(curRect.min.x, curRect.max.y, 0.0));
                        reflective_list.Add(rect);
                    }
                }

                // Each obstacle with at least four points yields two rays along x at the axis
                // height, half a purlin width inside its top and bottom edges. For an obstacle
                // from x 2.06 to 3.94 and y 1 to 3 with width 0.12, the standard rays start at
                // 2.06 with extent 1.88 at y 2.94 and 1.06. StandardTimber starts 0.06 earlier and
                // adds 0.12, covering 2.0 to 4.0.
                foreach (Poly3 p in obstacles)
                {
                    BBox3
                        curRect = p.GetBBox();
                        RayXYZ
                            upperLine = null,
                            lowerLine = null;
                        if (p.Points.Count > 3)
                        {
                            double
                                x1 = curRect.min.x,
                                wide = curRect.Width;
                            HallPurlins
                                hall = crease.HallPurlins;
                            switch (hall.TypVarValue)
                            {
                                case (int)HallPurlins.TypVar.StandardTimber:

                                   
                                    double minusWide = 0.5 * purlinWidth;
                                    upperLine = new RayXYZ(false, new Vector3(x1 - minusWide, curRect.max.y - minusWide, axis_z), new Vector3(wide + 2.0 * minusWide, 0.0, 0.0));
                                    lowerLine = new RayXYZ(false, new Vector3(x1 - minusWide, curRect.min.y + minusWide, axis_z), new Vector3(wide + 2.0 * minusWide, 0.0, 0.0));
                                    
                                        break;
                                    
                                default://TypVar Standard
                                    upperLine = new RayXYZ(false, new Vector3(x1, curRect.max.y - 0.5 * purlinWidth, axis_z), new Vector3(wide, 0.0, 0.0));
                                    lowerLine = new RayXYZ(false, new Vector3(x1, curRect.min.y + 0.5 * purlinWidth, axis_z), new Vector3(wide, 0.0, 0.0));
                                    break;
                            }
  
                            rayList.Rays.Add(upperLine);
                            rayList.Rays.Add(lowerLine);
                        }

                    }

                    // Each opening rectangle yields two rays along y, one at min x and one at max
                    // x. They start one purlin width above min y and end one width below max y, so
                    // a rectangle no deeper than two widths gives none. With y from 0.94 to 3.06
                    // and width 0.12 they start at 1.06 with extent 1.88.
                    foreach (Poly3 p in reflective_list)
                    {
                        BBox3
                            curRect = p.GetBBox();
                        RayXYZ vertLineRight = null;
                        RayXYZ vertLineLeft = null;
                        if (p.Points.Count > 3)
                        {
                            double
                                x1 = curRect.min.y + 1.0 * purlinWidth,
                                height = curRect.Depth - 2.0 * purlinWidth;
                            if (height > 0.0001)
                            {
                                vertLineRight = new RayXYZ(false, new Vector3(curRect.min.x, x1, axis_z), new Vector3(0.0, height, 0.0));
                                vertLineLeft = new RayXYZ(false, new Vector3(curRect.max.x, x1, axis_z), new Vector3(0.0, height, 0.0));
                                rayList.Rays.Add(vertLineRight);
                                rayList.Rays.Add(vertLineLeft);
                            }

                        }

                    }
                

                
                retVal = true;
            }
            catch
            {
                // Any failure leaves no rays and returns false; obstacles may already hold
                // rectangles added before the failure.
                rayList.Rays.Clear();
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// Returns null after logging if anything outside the inner try fails. The property
        /// template is looked up once and cloned for each beam, so each beam can get its own
        /// section.
        /// </summary>
        public AECElementList GetBeams()
        {
            try
            {
                AECElementList
                    beamList = new AECElementList();
                ParamFieldDivider
                    fdvdr = this.DivideProperties.Divider;
                // Falls back to a fresh FreeTimber template when no base properties are registered
                // for BeamCouplingPurlin.
                BaseNcBeamProperties
                    beamProp = (BaseNcBeamProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BeamCouplingPurlin), 0);
                if (beamProp == null)
                {
                    beamProp = new BaseNcBeamProperties(typeof(BeamCouplingPurlin), eNcBeamTypes.FreeTimber, true);
                }
                Matrix34
                    beamWorld;
                Matrix34
                    roofToBeam;
                Line3List
                    compAxisList1;
                RayXYZArray
                    panelHeight2DList;

                BaseRoofCrease
                    baseRoofCrease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

                CalculateAxes(fdvdr, baseRoofCrease, out beamWorld, out roofToBeam, out compAxisList1, out panelHeight2DList);
                // Die Achsenliste wird entsprechend der Stirngiebel und der StatStatik angepasst
                try
                {
                    // The crease's ys rays are moved into the beam system and passed through SortRaysByY;
                    // then, depending on purlin type, the axes are either clipped at those rays,
                    // split into overlapping segments, or broken up along their vertical sub-rays.
                    // Any error here keeps the unadjusted axes.
                    if (baseRoofCrease != null)
                    {
                        var hp = baseRoofCrease.CreaseProperties.Data.HallPurlins;
                        if (hp != null)
                        {
                            var ys_BC_glob = new RayXYZArray();
                            // Each ys ray is rebuilt from its end points mapped through roofToBeam
                            // and keeps its Tag, which ClipAtPlumbRays reads as RafterAxisProps.
                            foreach (RayXYZ r in baseRoofCrease.ys.Rays)
                            {
                                var newV1 = roofToBeam.MultPoint(r.Org);
                                var newV2 = roofToBeam.MultPoint(r.End);
                                ys_BC_glob.Add(new RayXYZ(true, newV1, newV2, r.Tag));

                            }
                                
                            RoofStaticalStructure.SortRaysByY(ys_BC_glob);
                            switch (hp.TypVarValue)
                            {
                                case (int)HallPurlins.TypVar.PurlinToPurlin:
                                    compAxisList1 = ClipAtPlumbRays(ys_BC_glob, compAxisList1);
                                    break;
                                case (int)HallPurlins.TypVar.StandardTimber:
                                    compAxisList1 = SplitCoupling(hp, ys_BC_glob, compAxisList1);

                                    break;
                                default:
                                    {
                                        // For the remaining purlin types, an axis whose Tag holds
                                        // more than one clipped ray is replaced by one line per
                                        // ray. r.Org is cloned so that tagging the new start with
                                        // the axis section does not tag the ray's own origin.
                                        Line3List
                                            beamAxisExtendedX = new Line3List();
                                        foreach (Line3 l in compAxisList1)
                                        {
                                            RayXYZArray
                                                gr = l.Tag as RayXYZArray;
                                            if (gr == null  || gr.Rays.Count <= 1)//1 ist treppe
                                            {
                                                beamAxisExtendedX.Add(l);
                                            }
                                            else
                                            {
                                                foreach (RayXYZ r in gr.Rays)
                                                {
                                                    Line3
                                                        newLine1 = new Line3(r.Org.Clone() as Vector3, r.End);
                                                    newLine1.p1.Tag = l.p1.Tag;
                                                    beamAxisExtendedX.Add(newLine1);
                                                }
                                            }
                                        }
                                        compAxisList1 = beamAxisExtendedX;
                                    }
                                    break;
                            }

                        }
                    }
                }
                catch
                {
                }
                // Kehlbalken an Giebelsparren kürzen o.ä.
                if (panelHeight2DList.Rays.Count > 0)
                {
                    // A ray along y is dropped when it lies within one purlin width in x of an
                    // axis and both of its ends project strictly inside that axis, so no second
                    // beam is made on that axis. With width 0.12 and an axis at x 2 from y 0 to
                    // 10, a ray at x 2.05 from y 3 to 4 is removed, while one reaching y 11 stays.
                    double
                        purW = baseRoofCrease.CreaseProperties.Data.HallPurlins.PurlinWidth;
                    RayXYZArray
                        lineToRemove = new RayXYZArray();

                    foreach (RayXYZ giebll in panelHeight2DList.Rays)
                    {
                        if (Math.Abs(giebll.Dir.x) > 0.000001) // horizontal
                        {
                            continue;
                        }
                        else
                        {
                            foreach (Line3 pLine in compAxisList1)
                            {
                                if (Math.Abs(giebll.Org.x - pLine.p1.x) > purW)
                                {
                                    continue;
                                }
                                else
                                {
                                    Vector3
                                        giebOrg = pLine.PerpendicularPoint(giebll.Org),
                                        giebEnd = pLine.PerpendicularPoint(giebll.End);
                                    double
                                        hStart = pLine.GetLambdaPerpendicular(giebOrg),
                                        hEnd = pLine.GetLambdaPerpendicular(giebEnd);
                                    if (hStart > 0.00001 && hStart < (pLine.Length - 0.00001)
                                        && hEnd > 0.00001 && hEnd < (pLine.Length - 0.00001))
                                    {
                                        // Rays are collected first and removed after the loops,
                                        // because a list cannot change while it is being
                                        // enumerated. The Contains check stops a ray near several
                                        // axes from being listed twice.
                                        if (!lineToRemove.Rays.Contains(giebll))
                                        {
                                            lineToRemove.Add(giebll);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach (RayXYZ x in lineToRemove.Rays)
                    {
                        panelHeight2DList.Rays.Remove(x);
                    }
                }
                //rechter giebel keine koinzidenz in yz
                if (panelHeight2DList.Rays.Count > 1)
                {
                    // With at least two rays, each ray along x is shortened where it runs into an
                    // axis section, whose width is the y of the axis start tag. Axes without that
                    // tag are skipped.
                    foreach (RayXYZ giebll in panelHeight2DList.Rays)
                    {
                        //kehlbalken an rechter Wand kürzen
                        if (Math.Abs(giebll.Dir.y) > 0.000001) // vertical
                        { continue; }
                        {
                            foreach (Line3 pLine in compAxisList1)
                            {
                                Vector3
                                    divPos = pLine.p1.Tag as Vector3;
                                if (divPos == (Vector3)null)
                                { continue; }
                                // An origin lying between the section's faces, with its y strictly
                                // between the axis ends, moves to the right face and Dir.x shrinks
                                // by the same amount. For an axis at x 2 of width 0.12, an origin
                                // at 1.98 with Dir.x 1.0 gives halfCorfW = −0.08, origin 2.06 and
                                // Dir.x 0.92, so x = 2.98 is still reached.
                                double
                                    halfCorfW = giebll.Org.x - (pLine.p1.x + divPos.y * 0.5);
                                if (Math.Abs(halfCorfW) < divPos.y + 0.00001
                                    && giebll.Org.y > pLine.p1.y && giebll.Org.y < pLine.p2.y
                                    && halfCorfW < 0.0
                                    )
                                {
                                    giebll.Org.x = pLine.p1.x + divPos.y * 0.5;
                                    giebll.Dir.x = giebll.Dir.x + halfCorfW;
                                }
                                {
                                    // Likewise, an end point inside a section pulls back to its
                                    // left face. With the axis at 4 and End.x at 4.02, corfW =
                                    // 3.94 − 4.02 = −0.08 and Dir.x loses 0.08.
                                    double
                                        corfW = pLine.p1.x - divPos.y * 0.5 - giebll.End.x;
                                    if (Math.Abs(corfW) < divPos.y + 0.00001
                                         && giebll.End.y > pLine.p1.y && giebll.End.y < pLine.p2.y
                                        && corfW < 0.0
                                        )
                                    {
                                        giebll.Dir.x = giebll.Dir.x + corfW;
                                    }
                                }
                            }
                        }
                    }

                }
                foreach (Line3 compAxis in compAxisList1)
                {

                    // Each axis becomes a beam from p1 to p2 in the element frame, with its lower
                    // left edge on the axis. Width and height come from the y and z of the p1 tag
                    // when there is one, and from the template otherwise.
                    BaseNcBeamProperties
                          newBeamProps = ((BaseNcBeamProperties)beamProp.Clone());

                    Vector3
                        crossPointSection = compAxis.p1.Tag as Vector3;
                    if(crossPointSection!=(Vector3)null)
                    {
                        newBeamProps.Width = crossPointSection.y;
                        newBeamProps.Height = crossPointSection.z;
                    }
                    newBeamProps.AxisPosture = eAxisPosture.LowerLeftEdge;

                    Matrix34 beamMat = Matrix34.FromTwoPoints(compAxis.p1, compAxis.p2) * beamWorld;
                    BaseNcBeam
                        beam = new BeamCouplingPurlin(this.Document, beamMat, compAxis.Length, newBeamProps);

                    beamList.Add(beam);
                }
                // Rays left in panelHeight2DList become beams with the crease's purlin section, as
                // long as the ray's direction.
                foreach (RayXYZ hor in panelHeight2DList.Rays)
                {
                    BaseNcBeamProperties
                        newBeamProps = ((BaseNcBeamProperties)beamProp.Clone());

                    newBeamProps.Width = baseRoofCrease.CreaseProperties.Data.HallPurlins.PurlinWidth;
                    newBeamProps.Height = baseRoofCrease.CreaseProperties.Data.HallPurlins.PurlinHeight;
                    newBeamProps.AxisPosture = eAxisPosture.LowerLeftEdge;
                    Matrix34 beamMat = Matrix34.FromTwoPoints(hor.Org, hor.End) * beamWorld;
                    BaseNcBeam
                         beam = new BeamCouplingPurlin(this.Document, beamMat, hor.Dir.Length, newBeamProps);
                    beamList.Add(beam);
                }
                return beamList;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return null;
            }


        }
        /// <summary>
        /// roofToBeam stays null without a crease. With a crease, each roof surface that yields a
        /// polygon is taken into the element frame and kept for clipping, and the crease frame is
        /// computed first if its yy is missing.
        /// </summary>
        internal void CalculateAxes(ParamFieldDivider fdvdr, BaseRoofCrease baseRoofCrease, out Matrix34 beamWorld,out Matrix34 roofToBeam, out Line3List compAxisList1,  out RayXYZArray panelHeight2DList)
        {
            panelHeight2DList = new RayXYZArray();
            beamWorld = this.Transformation.Matrix.GetMatrix34(); // Weltmatrix des parents, Liste der Zwischenstützen transformiert die Matix 
            Matrix34  AbsInvers  = new Matrix34();
            Poly3List            reflectivePolyList = new Poly3List();
            roofToBeam = null;
            if (baseRoofCrease != null) // falls dies eine Fläche in einem Gaubendach ist!
            {
                roofToBeam = Matrix34.Invert(beamWorld);
                foreach (IBaseObject o in baseRoofCrease.FindAllRoofSurfaces(false))
                {
                    CyRoofSurface
                         poly = ((BaseRoofSurface)o).GetRoofSurface(roofToBeam);
                    if (poly != null)
                    {
                        reflectivePolyList.Add(poly);
                    }
                }
                // A crease whose yy is null is refreshed through ComputeCreaseFrame before its data is read.
                if (baseRoofCrease.yy == null)
                { // falls gaube aktualisieren
                    baseRoofCrease.ComputeCreaseFrame();
                }
            }
            // The divider supplies the axes from a freshly constructed Matrix34 and the roof
            // polygons.
            compAxisList1 = fdvdr.GetBeamAxisList(AbsInvers, reflectivePolyList);
            Poly3List
                    processedPolyList = new Poly3List();
            // 3.5 zwischenstützen basieren auf Polygonen der Dachfläche (im roofToBeam lokalen system) und den Stützenlinien
            AddOpeningRays( beamWorld, roofToBeam,compAxisList1, panelHeight2DList, processedPolyList);

            // Each axis Tag is reset to an empty RayXYZArray after AddOpeningRays has run.
            // GetBeams, ClipAtPlumbRays and SplitCoupling read this list, where more than one
            // entry means the axis is broken into pieces.
            foreach (Line3 payAxis0 in compAxisList1)
            {
                payAxis0.Tag = new RayXYZArray();
            }
            // Clipping runs only when there are both obstacle rectangles and axes. Each axis is
            // wrapped in a ray tagged with that axis and clipped against each roof surface and the
            // obstacles. Each resulting piece is set to the first axis's height and filed into the
            // Tag list of the axis named in its own Tag.
            if (processedPolyList.Count > 0 && compAxisList1.Count > 0)
            {
                double
                    axisHeight = compAxisList1[0].p1.z;
                RayXYZArray
                    axisList1 = new RayXYZArray();
                
                foreach (Line3 payAxis in compAxisList1)
                {
                    axisList1.Add(new RayXYZ(true, payAxis.p1, payAxis.p2, payAxis));
                }

                RayXYZArray
                    clippedRays = new RayXYZArray();
                foreach (Poly3 roofBaseIndexxx in reflectivePolyList)
                {
                    RayXYZArray
                        iszList = null;
                    {
                        CyRoofSurface roofBase = (CyRoofSurface)roofBaseIndexxx;
                            // Schnitt der Achsen in Reffference mit dem (durch die Statik) vergrößerten Dachflächen 
                            iszList = AxisClipping.ClippAxisList(axisList1, roofBase, processedPolyList);
                        
                    }
                    if(iszList!=null)
                    {
                        clippedRays.AddRange(iszList);
                    }
                }
                foreach (RayXYZ r in clippedRays.Rays)
                {
                    r.Org.z = axisHeight;
                    ((r.Tag as Line3).Tag as RayXYZArray).Add(r);
                }
                
            }
        
                
        }
        /// <summary>
        /// Cuts the axis at the points from GetCrossPoints into consecutive pieces at the height of
        /// the axis's p1. Each piece end is tagged with the ray crossed there; ends taken from the
        /// axis itself carry none. Crossings at 3 and 7 along an axis 10 long give 0–3, 3–7 and
        /// 7–10.
        /// </summary>
        private Line3List SplitAxis(Line3 axis, RayXYZArray aIs)
        {
            Vector3List
                xcrossList;
            double
                plumbHeight;
            GetCrossPoints(axis, aIs, out xcrossList, out plumbHeight);
            Line3List
                compAxisList2 = new Line3List();
            
            for (int j = 1; j < xcrossList.Count; j++)
            {
                int
                    h2 = j - 1;
                
                Vector3
                    p_1 = new Vector3(xcrossList[h2].x, xcrossList[h2].y, plumbHeight),
                    p_2 = new Vector3(xcrossList[j].x, xcrossList[j].y, plumbHeight);
                   p_1.Tag = xcrossList[h2].Tag;
                        p_2.Tag = xcrossList[j].Tag;
                        Line3
                            l1 = new Line3(p_1, p_2);
                        compAxisList2.Add(l1);
            }// schnitt mit allen Ray1023 (jedem Sparrenstreifen)
            return compAxisList2;
        }

        /// <summary>
        /// Collects the axis start, every crossing that lies within both the ray and the axis (with
        /// a tolerance of 0.0001), and the axis end. It then passes them to SortAndMergeCrossings. A crossing's z
        /// holds its distance along the axis, not a height.
        /// </summary>
        private static void GetCrossPoints(
              Line3 axis,
              RayXYZArray aIs,
            out Vector3List xcrossList,
            out double plumbHeight)
        {
            xcrossList = new Vector3List();
            double
                sigtol8 = 0.0001;
            Vector3
                crossPoint = new Vector3();
            double
                crossLambda1 = 0.0, crossLambda2 = 0.0;

            // The axis height is kept aside because each point's z is reused for its distance
            // along the axis.
            plumbHeight = axis.p1.z;

            // The crossing test works in plan: only the x and y of the axis ends form the ray.
            RayXYZ
                orgAbsissRay = new RayXYZ(axis.p1.x, axis.p1.y, axis.p2.x - axis.p1.x, axis.p2.y - axis.p1.y);
            
            xcrossList.Add(new Vector3(axis.p1.x, axis.p1.y, 0.0));
            foreach (RayXYZ rr in  aIs.Rays)
            {
                crossPoint = RayXYZ.InterSectionTwoRays(rr, orgAbsissRay, ref crossLambda1);
                if ((crossPoint != (Vector3)null) &&
                (crossLambda1 > -sigtol8) && (crossLambda1 < rr.Dir.Length + sigtol8))
                {
                    crossLambda2 = RayXYZ.GetLambdaPlumb(orgAbsissRay, crossPoint);
                    if (crossLambda2 > -sigtol8 && crossLambda2 < orgAbsissRay.Dir.Length + sigtol8)
                    {
                        crossPoint.z = crossLambda2;
                        crossPoint.Tag = rr;
                        xcrossList.Add(crossPoint);

                    }
                }
            }
            xcrossList.Add(new Vector3(axis.p2.x, axis.p2.y, axis.Length));
            AxisClipping.SortAndMergeCrossings(ref xcrossList);
        }
        /// <summary>
        /// Moves p1 forward by negDist and p2 back by posDist along the axis, changing the line in
        /// place. An axis 5 long with 0.06 and 0.08 ends up 4.86 long. If less than 0.0001 would
        /// remain, the axis is left unchanged and false is returned.
        /// </summary>
        private bool ShortenAxis(Line3 compAxis, double negDist, double posDist)
        {
            double curLen = compAxis.Length;
            if (curLen - negDist - posDist < 0.0001)
            {
                return false;
            }
            Vector3
                vecNeg = ((compAxis.p2 - compAxis.p1) * negDist) / curLen;
            Vector3
                vecPos = ((compAxis.p2 - compAxis.p1) * posDist) / curLen;
            compAxis.p1 += vecNeg;
            compAxis.p2 -= vecPos;
            return true;
        }

        /// <summary>
        /// Each axis may yield several pieces, and all of them are gathered into one new list; the
        /// input list is not changed.
        /// </summary>
        private Line3List ClipAtPlumbRays(RayXYZArray vI, Line3List axisList)
        {
            Line3List
                newList = new Line3List();
            foreach (Line3 dpp in axisList)
            {
                ClipAtPlumbRays(vI, newList, dpp);
            }
            return newList;
        }

        /// <summary>
        /// The axis is split at the plumb rays. Each piece is then shortened at both ends by half
        /// the width of the rafter beam whose RafterAxisProps tags the ray there; ends without such
        /// a tag stay put. A piece from 3 to 7 between rafters 0.1 and 0.12 wide becomes 3.05 to
        /// 6.94.
        /// </summary>
        private void ClipAtPlumbRays(RayXYZArray plumbRays, Line3List d3, Line3 payAxis0)
        {
            Line3List
                d2 = new Line3List();
            foreach (Line3 payAxis in SplitAxis(payAxis0, plumbRays))
            {
                double
                    negDiv = 0.0, posDiv = 0.0;
                RayXYZ
                    negRay = payAxis.p1.Tag as RayXYZ;
                RayXYZ
                    posRay = payAxis.p2.Tag as RayXYZ;
                if (negRay != null)
                {
                    FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.RafterAxisProps negVertical = negRay.Tag as FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.RafterAxisProps;
                    if (negVertical != null)
                    {
                        negDiv = negVertical.parentBeam.BeamProperties.Width * .5;
                    }
                }

                if (posRay != null)
                {
                    FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.RafterAxisProps posVertical = posRay.Tag as FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.RafterAxisProps;
                    if (posVertical != null)
                    {
                        posDiv = posVertical.parentBeam.BeamProperties.Width * .5;
                    }
                }
                if (ShortenAxis(payAxis, negDiv, posDiv))
                {
                    // SplitAxis left the crossed ray in p1.Tag; the axis's own section tag is put
                    // back so that GetBeams can size the beam.
                    payAxis.p1.Tag = payAxis0.p1.Tag;
                    d2.Add(payAxis);
                }
            }
            RayXYZArray
                vertikal = payAxis0.Tag as RayXYZArray;
            if (vertikal == null || vertikal.Rays.Count <= 1)//1 ist treppe
            {
                d3.AddRange(d2);
            }
            else
            {
                ClipToVerticals(payAxis0, d3, d2, vertikal);

            }

        }
        /// <summary>
        /// Splits one axis into coupling pieces between the plumb rays it crosses. With fewer than
        /// three plumb rays, or when no two crossings lead to ray indices in rising order, the axis
        /// is returned whole.
        /// </summary>
        private Line3List SplitCoupling(HallPurlins hp, Line3 payAxis0, RayXYZArray plumbRays)
        {
            Line3List
                d1 = new Line3List();
            if (plumbRays.Count < 3)
            {
                d1.Add(payAxis0);
                return d1;
            }
            Vector3List
                yCrsP;
            double
                xHeight;
            GetCrossPoints(payAxis0, plumbRays, out yCrsP, out xHeight);
            int
                startIndex = -1;
            // startIndex is the first crossing that carries a ray, and endIndex the last one,
            // searched down to index 1. If they are equal, including when neither is found, the
            // axis stays whole.
            for(int k = 0; k < yCrsP.Count && startIndex<0; k++)
            {
                RayXYZ
                    hhhhhhhhhhhhhh = yCrsP[k].Tag as RayXYZ;
                if (hhhhhhhhhhhhhh!=null)
                {
                    startIndex = k;  
                }
            }

            int
                endIndex = -1;
            for (int i = yCrsP.Count - 1; i > 0 && endIndex<0; i--)
            {
                if (yCrsP[i].Tag is RayXYZ)
                {
                    endIndex = i;
                }
                
            }
            if (startIndex == endIndex)
            {
                d1.Add(payAxis0);
                return d1;
            }
            // Both crossings are looked up in plumbRays. Crossing indices below are taken as
            // startIndex + j, with j counting plumb-ray positions from startRayIndex.
            int
                startRayIndex = plumbRays.Rays.IndexOf(yCrsP[startIndex].Tag),
                endRayIndex = plumbRays.Rays.IndexOf(yCrsP[endIndex].Tag);
            if (startRayIndex < 0 || endRayIndex < 0 || (endRayIndex - startRayIndex) < 1)
            {
                d1.Add(payAxis0);
                return d1;
            }
            Line3List
                d2 = new Line3List();

            for (int j = startRayIndex; j < endRayIndex; j++)
            {

                // Pieces alternate sides of the axis by half the divider's beam width. With
                // mBeamWidth 0.12, even j shifts x by +0.06 and odd j by −0.06.
                double
                    start = ((DivideProperties.Divider.mBeamWidth*0.5 )*(1 - 2 * (j % 2)));

                Vector3
                    startPos = new Vector3(yCrsP[startIndex + j].x + start, yCrsP[startIndex + j].y, xHeight),
                     endPos = new Vector3(yCrsP[startIndex + j + 1].x + start, yCrsP[startIndex + j + 1].y, xHeight);
                

                // The piece for j = 0 starts at the first crossing point and the last piece ends
                // at the last one. Inner ends reach CouplingOverlapping past their crossing and
                // inner starts begin that far before it, so with 0.5 neighbouring pieces share 1.0
                // around each inner crossing.
                if (j == 0)
                {
                    startPos.y = yCrsP[0].y;
                }
                if (j == (endRayIndex - 1))
                {
                    endPos.y = yCrsP[yCrsP.Count - 1].y;
                }
                if (j < endRayIndex - 1)
                {
                    endPos.y = endPos.y + hp.CouplingOverlapping;
                }
                if (j > 0)
                {
                    startPos.y = startPos.y - hp.CouplingOverlapping;
                }

                startPos.Tag = payAxis0.p1.Tag;
                d2.Add(new Line3(startPos, endPos));
            }
            // Only an axis whose Tag holds more than one clipped ray is cut further;
            // ClipToVerticals then writes into d1, which is still empty at this point.
            RayXYZArray
                   vertikal = payAxis0.Tag as RayXYZArray;
            if (vertikal == null || vertikal.Rays.Count <= 1)//1 ist treppe
            {
                return d2;
            }
            else
            {
                ClipToVerticals(payAxis0, d1, d2, vertikal);
            }

            return d1;
        }

        /// <summary>
        /// Keeps only the parts of each purlin that run along a vertical sub-ray. A purlin inside a
        /// ray's y span is kept whole. Otherwise the part projected onto the ray, or the piece of
        /// the purlin overlapping it, is added. SortRaysByY is applied to vertikal first.
        /// </summary>
        private static void ClipToVerticals(Line3 payAxis0, Line3List d3, Line3List d2, RayXYZArray vertikal)
        {
            RoofStaticalStructure.SortRaysByY(vertikal);
            double
                tolerance = 0.00001;
            foreach (Line3 purl in d2)
            {
                foreach (RayXYZ v in vertikal.Rays)
                {
                    // A purlin whose whole y range lies within this ray is kept once, and the
                    // remaining rays are skipped for it.
                    if (purl.p1.y > v.Org.y - tolerance && purl.p2.y < v.End.y + tolerance)
                    {
                        d3.Add(purl);
                        break;
                    }
                    Vector3 negp = purl.PerpendicularPoint(v.Org);
                    Vector3 posp = purl.PerpendicularPoint(v.End);
                    double l1 = purl.GetLambdaPerpendicular(negp);
                    double l2 = purl.GetLambdaPerpendicular(posp);
                    // When v's start projects at or after the purlin start and its end at or
                    // before the purlin end, the projected piece between the two feet is added.
                    // For a purlin along y from 2 to 6 and v from 4 to 9, v's end lies at 7 along
                    // the purlin, so this case does not apply.
                    if (l1 > -tolerance && l2 < purl.Length + tolerance)
                    {
                        negp.Tag = payAxis0.p1.Tag;
                        d3.Add(new Line3(negp, posp));
                        continue;
                    }
                    // The purlin's start is inside v and v's end projects onto the purlin, so the
                    // piece from the purlin start to that foot is added.
                    if (l2 > -tolerance && l2 < purl.Length + tolerance && purl.p1.y>v.Org.y && purl.p1.y< v.End.y)
                    {
                        purl.p1.Tag = payAxis0.p1.Tag;
                        Line3
                            istLeft = new Line3(purl.p1, posp);
                        
                            if(istLeft.Length>tolerance)
                            {
                                d3.Add(istLeft);
                            }
                    }
                    // The purlin's end is inside v and v's start projects onto the purlin. In the
                    // 2 to 6 against 4 to 9 example this adds the piece from y 4 to 6.
                    if (l1 > -tolerance && l1 < purl.Length + tolerance && purl.p2.y > v.Org.y && purl.p2.y < v.End.y)
                    {
                        negp.Tag = payAxis0.p1.Tag;
                        Line3
                             istRight = new Line3(negp, purl.p2);
                        if (istRight.Length>tolerance)
                        {
                            d3.Add(istRight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the per-axis SplitCoupling on each axis and joins the results in axis order.
        /// </summary>
        private Line3List SplitCoupling(HallPurlins hp, RayXYZArray shortEdgeList, Line3List compAxisList1)
        {
                    Line3List
                        ok = new Line3List();
                    foreach (Line3 payAxis0 in compAxisList1)
                    {
                        Line3List
                           d2 = SplitCoupling(hp, payAxis0, shortEdgeList);
                        ok.AddRange(d2);
                    }
             return ok;
        }

        /// <summary>
        /// Draws only in a top view. A border polygon whose plane normal has a z below 1e-5 is
        /// replaced by frontPoly, once per such polygon; any other border is drawn as it is. When
        /// the first border polygon is not vertical, the symbol lines are drawn after it as dark
        /// blue segments of width 0.35.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            if (viewMan != null && viewMan is ViewManTopView && this.borderPolyList!=null)
	        {
                
                
                for(int i=0; i< this.borderPolyList.Count;i++)
                {
                    var borderPoly =  this.borderPolyList[i];
                    if (Util.Abs(borderPoly.GetPolygonPlane().Normal.z)< 1e-5)
	                {
		                                //start Ebene läuft gerade
		                viewMan.InsertPoly3Ex(this, new Poly3Ex(this.frontPoly), new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.Select | V2DObjectBehaviorFlags.Visualization);
	                }
                    else
                    {
			                                //Wandausschnitt
		                viewMan.InsertPoly3Ex(this, new Poly3Ex(borderPoly), new LineProperties(), new HatchFillProperties(), V2DObjectBehaviorFlags.Select | V2DObjectBehaviorFlags.Visualization);
                        if(i==0)
                        {
                            LineProperties
                                lProps = new LineProperties();
                            lProps.LineColor = System.Drawing.Color.DarkBlue;
                            lProps.Width = 0.35f;
                            foreach(Poly3 p in this.symbolPolyList)
                            {
                                for(int j=0;j<p.Points.Count-1;j++)
                                {
                                    viewMan.InsertLineSegment(this,p.Points[j],p.Points[j+1], lProps, V2DObjectBehaviorFlags.Select | V2DObjectBehaviorFlags.Visualization);

                                }
                            }
                        }
                    }
                }

	        }
            
        }



        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }
        /// <summary>
        /// Marks the node returned by the base as transparent; a null node is passed back as it is.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            ISceneNode
                node = base.GetVisualizationObject();
            if(node != null)
            {
                node.Transparent = true;
            }
            return node;
        }
        /// <summary>
        /// The outline lists are stored in world coordinates, so they and the scene node's line end
        /// points are shifted by the same vector before the base moves the element.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            foreach (Poly3 p in this.borderPolyList)
            {
                p.Translate(translation);
            }
            this.frontPoly.Translate(translation);
            this.symbolPolyList.Translate(translation);
            if (this.vLocVisuSceneNode != null)
            {
                foreach (ColoredLine3 line in this.vLocVisuSceneNode.Lines3D)
                {
                    line.Line.p1.Translate(translation);
                    line.Line.p2.Translate(translation);
                }
            }
            base.Move(translation, createUndoEntry);

        }
        /// <summary>
        /// Applies the same matrix to the stored outlines before the base transform.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            foreach (Poly3 p in this.borderPolyList)
            {
                p.Transform(matrix);
            }
            this.frontPoly.Transform(matrix);
            this.symbolPolyList.Transform(matrix);
            base.Transform(matrix, createUndoEntry);
        }
        /// <summary>
        /// Returns the crease's global matrix; errors are logged and give null. For a
        /// CyDormerCreaseTrapezoidal crease with surfaces, edge 4 of the first surface is oriented
        /// to start at its lower z, raised by the roof shape level and taken into crease
        /// coordinates. Its plan direction turned by (x, y) → (−y, x) becomes the new x axis put in
        /// front, so a direction (3, 0) becomes (0, 3).
        /// </summary>
        internal static Matrix34 GetCreaseMatrix(BaseRoofCrease dCrease)
        {
            try
            {

                Matrix34
                adoSpoly = dCrease.GetGlobalMatrix();
                if (dCrease.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal)
                {
                    var surfaceList = dCrease.FindChildren(typeof(BaseRoofSurface), false);
                    if (surfaceList != null)
                    {
                        var invertMat = Matrix34.Invert(adoSpoly);
                        var firstP = (surfaceList[0] as BaseRoofSurface).RoofSurface.FindEdge(4);
                        if (firstP != (Vector3)null)
                        {
                            Line3 axisX = new Line3(firstP, firstP.P2);
                            if (firstP.P2.z < firstP.z)
                            {
                                axisX = new Line3(firstP.P2, firstP);
                            }
                            double
                                roofHeight = (dCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape).GetLevelZ();

                            axisX.Translate(0.0, 0.0, roofHeight);
                            RayXYZ g = new RayXYZ(true, axisX.p1, axisX.p2);
                            g = RayXYZ.TransCoordinates(g, invertMat);
                            RayXYZ
                            xAx = new RayXYZ(false, g.Org, new Vector3(-g.Dir.y, g.Dir.x, 0.0));
                            adoSpoly = Matrix34.FromTwoPoints(xAx.Org, xAx.End) * adoSpoly;
                            

                        }
                    }
                }
                return adoSpoly;
            }
            catch(Exception e)
            {
                Logging.Log(null, e.StackTrace, LoggingType.Error);
                return null;
            }

        }
        #region LocVisuSceneNode
        /// <summary>
        /// The old visualization is dropped and the outline is built from the divider. The area
        /// spans mStartPos to mEndPos in x and −mOverhang1 to mAreaLen + mOverhang2 in y. Roof
        /// surfaces of a parent crease replace that y range and clip the border.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                if (this.visualizationObject != null)
                {
                    this.DisposeVisualizationObject(false);
                }
                this.ClearSolidGeometry();
                if (this.material1 == null)
                {
                    this.material1 = SceneManager.CreateBaseMaterial();
                    this.material1.BaseColor.CopyValuesFrom(Color.Blue);
                    this.visualizationMaterials.Add(this.material1);
                }
                ParamFieldDivider
                   divider = this.DivideProperties.Divider;
                double
                    cFirstTXF = divider.mStartPos,
                    cLastTXF = divider.mEndPos;
                double
                    y0 = -divider.mOverhang1,
                    y1 = divider.mAreaLen + divider.mOverhang2;
                double
                    cDistZEG = divider.mSuppHeight;
                // The top height starts at mSuppHeight. With 2.0 and a beam height of 0.2, center
                // gives a top of 2.1 and a bottom of 1.9, bottom gives 2.2 and 2.0, and any other
                // placement gives 2.0 and 1.8.
                switch (divider.mBeamHeightOrientation)
                {
                    case ePlacePosHeightTyp.center:
                        cDistZEG += .5 * divider.mBeamHeight;
                        break;
                    case ePlacePosHeightTyp.bottom:
                        cDistZEG += (divider.mBeamHeight);
                        break;
                }
                // The lower height is fixed before a crease parent resets cDistZEG to 0, so inside
                // a crease the front face runs from 0 to this value.
                double cRipHeight = cDistZEG - divider.mBeamHeight;
                Poly3List
                    reflectivePolyList = new Poly3List();
                  var creaseParent = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (creaseParent != null)
                {
                    cDistZEG = 0.0;
                    
                    // Inside a crease the frame is the crease's global matrix with a fixed
                    // RotationZ(0.0, -1.0) in front. roofToBeam is its inverse and brings the roof
                    // surfaces into that frame.
                    var absoluteCreaseModelTransformation =  Matrix34.RotationZ(0.0, -1.0) * creaseParent.GetGlobalMatrix();
                    var surfaceList = creaseParent.FindAllRoofSurfaces(false);
                    if(surfaceList!=null)
                    {
                        Matrix34
                            roofToBeam = Matrix34.Invert(absoluteCreaseModelTransformation);
                        // A trapezoidal dormer crease gets the same x-axis correction as
                        // GetCreaseMatrix. roofToBeam is inverted again afterwards so the surfaces
                        // use the corrected frame.
                        if (creaseParent.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal)
                        {
                     
                            var firstP = (surfaceList[0] as BaseRoofSurface).RoofSurface.FindEdge(4);
                            if (firstP != (Vector3)null)
                            {
                                Line3 axisX = new Line3(firstP, firstP.P2);
                                if (firstP.P2.z < firstP.z)
                                {
                                    axisX = new Line3(firstP.P2, firstP);
                                }
                                double
                                    roofHeight = (creaseParent.FindParent(typeof(BaseRoofShape)) as BaseRoofShape).GetLevelZ();

                                axisX.Translate(0.0, 0.0, roofHeight);
                                RayXYZ g = new RayXYZ(true, axisX.p1, axisX.p2);
                                g = RayXYZ.TransCoordinates(g, roofToBeam);
                                RayXYZ
                                xAx = new RayXYZ(false, g.Org, new Vector3(-g.Dir.y, g.Dir.x, 0.0));
                                absoluteCreaseModelTransformation = Matrix34.FromTwoPoints(xAx.Org, xAx.End) * absoluteCreaseModelTransformation;
                                roofToBeam = Matrix34.Invert(absoluteCreaseModelTransformation);

                              

                            }
                        }
                        foreach (var coDach in surfaceList)
                        {
                            CyRoofSurface
                                 poly = ((BaseRoofSurface)coDach).GetRoofSurface(roofToBeam);
                            if (poly != null)
                            {
                                reflectivePolyList.Add(poly);
                            }

                        }
                    }
                    // The element frame is overwritten on each rebuild inside a crease, so the
                    // stored frame follows the crease.
                    this.Transformation.Matrix = new Matrix4(absoluteCreaseModelTransformation);
                }
                Poly3
                   plane = null;

                // With roof surfaces, the y range comes from all their points. The border is the
                // part of the surfaces inside a strip from the start to the end position, reaching
                // 1.0 past that range in y. Pieces with fewer than three points are dropped, and
                // the rest are lifted by cDistZEG and moved to world space.
                if (reflectivePolyList.Count > 0)
                {


                    double yMin = 1e+99;
                    double yMax = -1e+99;

                    foreach (Poly3 p in reflectivePolyList)
                    {
                        foreach (Vector3 v in p.Points)
                        {
                            yMin = Math.Min(yMin, v.y);
                            yMax = Math.Max(yMax, v.y);
                        }
                    }
                    y0 = yMin;
                    y1 = yMax;
                    plane = new Poly3();
                    plane.Points.Add(new Vector3(cFirstTXF, yMin - 1.0, 0.0));
                    plane.Points.Add(new Vector3(cLastTXF, yMin - 1.0, 0.0));
                    plane.Points.Add(new Vector3(cLastTXF, yMax + 1.0, 0.0));
                    plane.Points.Add(new Vector3(cFirstTXF, yMax + 1.0, 0.0));
                    Poly3List
                        reflecPolyList = new Poly3List();
                    reflecPolyList.Add(plane);
                    borderPolyList.Clear();
                    Poly3List
                        unio = Poly3W.Intersection(reflectivePolyList, reflecPolyList);
                    if (unio != null)
                    {
                        foreach (Poly3 p in unio)
                        {
                            if (p.Points.Count > 2)
                            {
                                p.Translate(0.0, 0.0, cDistZEG);
                                p.Transform(this.Transformation.Matrix);
                                this.borderPolyList.Add(p);
                            }
                        }
                    }

                }
                else
                {
                    // Without surfaces the border is one rectangle at the top height. When y1 is
                    // below y0, the bounds are swapped and the winding reversed, so y0 = 0.5 and
                    // y1 = −0.2 become −0.2 and 0.5.
                    plane = new Poly3();

                    plane.Points.Add(new Vector3(cFirstTXF, y0, cDistZEG));
                    plane.Points.Add(new Vector3(cLastTXF, y0, cDistZEG));
                    plane.Points.Add(new Vector3(cLastTXF, y1, cDistZEG));
                    plane.Points.Add(new Vector3(cFirstTXF, y1, cDistZEG));
                     if (y1 < y0)
                    {
                        double
                            yy = y0;
                        y0 = y1;
                        y1 = yy;
                        plane.Revert();
                    }
                    borderPolyList.Clear();
                    Poly3 kl = plane.Clone() as Poly3;
                    kl.Transform(this.Transformation.Matrix);
                   borderPolyList.Add(kl);
                }

                plane = new Poly3();
                
                // Front face at y = 0, from cRipHeight up to cDistZEG, moved to world space.
                plane.Points.Add(new Vector3(cFirstTXF, 0.0, cDistZEG));
                plane.Points.Add(new Vector3(cLastTXF, 0.0, cDistZEG));
                plane.Points.Add(new Vector3(cLastTXF, 0.0, cRipHeight));
                plane.Points.Add(new Vector3(cFirstTXF, 0.0, cRipHeight));

               
                plane.Transform(this.Transformation.Matrix);
                this.frontPoly = plane;
                double cSym025 = 0.25;
                double  cSym05 = cSym025 * 2.0;
                // Symbols are rebuilt only when the y span exceeds 0.5 and the divider's
                // Fieldbroad exceeds 0.5, using sizes 0.25 and 0.5.
                if(Util.Abs((y1-y0))>0.5)
                {
                    if(this.DivideProperties.Divider.Fieldbroad>0.5)
                     this.symbolPolyList = BaseBeamArea.CreateSymbolPolys( cSym025,  cSym05,
               cFirstTXF,  cLastTXF,  y0,  y1,  cDistZEG,  reflectivePolyList);
                    
                }
                this.symbolPolyList.Transform(this.Transformation.Matrix);
            }
        
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }
        public CyRoofSurface CladdingSurface
        {
            get { return this.vCladdingSurface; }
            set { this.vCladdingSurface = value; }
        }
        #endregion //Locvisu
        #region PROPERTIES
        /// <summary>
        /// Returns the first BeamDivideProperties in objectProps, or null when there is none; the
        /// main constructor adds one.
        /// </summary>
        public BeamDivideProperties DivideProperties
        {
            get
            {
                foreach (IBaseObjectProperties iProps in this.objectProps)
                {
                    if (iProps is BeamDivideProperties)
                    {
                        return iProps as BeamDivideProperties;
                    }
                }
                return null;
            }
        }
        #endregion PROPERTIES

    }
}
