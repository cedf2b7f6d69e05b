using System;
using System.Diagnostics;
using System.Drawing;
using Brivelin.CyCore.Tools;

namespace DortaRo.Common.Tools
{

    #region EventArgs

    /// <summary>
    /// Payload passed with every tool event. The base class always sends it with null data; the
    /// selection tool sends the picked object.
    /// </summary>
    public class ToolEventSenderArgs
    {
        public object data;
        public ToolEventSenderArgs(object data)
        {
            this.data = data;
        }
    }
    #endregion


    /// <summary>
    /// Base class for GarneNor tools.
    /// </summary>
    public class CadToolNestable : Brivelin.CyCore.Tools.Tool
    {
        #region Delegate


        //Define a delegate
        public delegate void OnFinishEventHandler(Object sender, ToolEventSenderArgs args);
        //Define an Event based on the above Delegate
        public event OnFinishEventHandler onFinish;

        /// <summary>For raising Activate event.</summary>
        public delegate void OnActivateEventHandler(Object sender, ToolEventSenderArgs args);
        /// <summary>Event of Tool at activation. Invoke this event in your tool Onactivate method.</summary>
        public event OnActivateEventHandler onActivate;

        /// <summary>For raising Deactivate event.</summary>
        public delegate void OnDeactivateEventHandler(Object sender, ToolEventSenderArgs args);
        /// <summary>Event of Tool at deactivation. Invoke this event in your tool Ondeactivate method.</summary>
        public event OnDeactivateEventHandler onDeactivate;

        /// <summary>For raising DataReceived event.</summary>
        public delegate void OnDataReceivedEventHandler(Object sender, ToolEventSenderArgs args);
        /// <summary>Event of Tool after end of the tool. Invoke this event in your tool OnDatareceived Method.</summary>
        public event OnDataReceivedEventHandler onDataReceived;

        /// <summary>For raising select an object event.</summary>
        public delegate void OnSelectedObjectEventHandler(Object sender, ToolEventSenderArgs args);
        /// <summary>Event of Tool after select an object in the drawing screen. Invoke this event in your tool OnMouseUp method.</summary>
        public event OnSelectedObjectEventHandler OnSelectedObject;

        #endregion


        #region privVar
        /// <summary>
        /// Backing field for IsCursor. It starts true and nothing in this class reads it.
        /// </summary>
        bool cursor = true;
        #endregion privVar

        #region privVar
        /// <summary> The Parent Tool.</summary>
        CadToolNestable parent;

        /// <summary> the User defined Step Counter.</summary>
        int step;

        /// <summary> The Active State of the ShiftSelection.</summary>
        bool shiftSelection = false;

        /// <summary> The number of Obejct to select, if 0 then it will run until (esc) escape.</summary>
        int selCount;

        /// <summary> collection of objects of the type wich be selected.</summary>
        Brivelin.CyCore.Collections.TypeList selObjTypeList;

        /// <summary> Store that Tool which has call this Tool to remain in the list.</summary>
        private Brivelin.CyCore.Tools.Tool m_calledTool;
        #endregion privVar

        /// <summary>
        /// Constructor of ToolNestable
        /// </summary>
        /// <param name="doc">The Document to work on</param>
        /// <param name="foil">The Foil to work on</param>
        /// <param name="undotext">The Undo text</param>
        /// <param name="calledTool">The Tool which has call this Tool to remain in the list</param>
        /// <param name="cursor">The associated Cursor</param>
        /// <param name="SelObjTypeList">Collection of objects of the type wich be selected</param>
        public CadToolNestable(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undotext, Brivelin.CyCore.Tools.Tool calledTool, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Collections.TypeList SelObjTypeList)
            : base(doc, foil, undotext, cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode.WORKING_PLANE)
        {
            // Kept only so a subclass can notify the calling tool, for example on Escape in the
            // selection tool.
            m_calledTool = calledTool;
            // With a null list, selObjTypeList stays null and the snap methods accept any element
            // of the wanted interface.
            if (SelObjTypeList != null)
            {
                // Copies the caller's type list, so later changes to the caller's list do not
                // change what this tool accepts.
                this.selObjTypeList = new Brivelin.CyCore.Collections.TypeList();
                foreach (System.Type t in SelObjTypeList)
                {
                    this.selObjTypeList.Add(t);
                }
            }
            // This runs only in this constructor. The constructor taking an ExclusiveMode leaves
            // flags, the type filter and restrictToWorkingPlane at their defaults.
            flags = Brivelin.CyCore.Tools.Tool.ToolFlags.OPERATES_ON_VIEWMAP;
            restrictToWorkingPlane = false;
        }

        /// <summary>
        /// Constructor of ToolNestable
        /// </summary>
        /// <param name="doc">The Document to work on</param>
        /// <param name="foil">The Foil to work on</param>
        /// <param name="undotext">The Undo text</param>
        /// <param name="cursor">The associated Cursor</param>
        /// <param name="exclusiveMode">The exclusive mode of the tool</param>
        public CadToolNestable(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undotext, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
            :base(doc, foil, undotext, cursor, exclusiveMode)
        {
        }

        /// <summary>
        /// Fire OnSelectedObject event.
        /// </summary>
        /// <param name="sender">Source which has fire the event</param>
        /// <param name="args">Eventargs</param>
        public void FireOnSelectedObject(Object sender, ToolEventSenderArgs args)
        {
            // With no subscriber, nothing happens and nothing is logged, unlike the Forward
            // methods.
            if (OnSelectedObject != null) OnSelectedObject(sender, args);
        }


        #region Fire Events
        /// <summary>
        /// Forwards a call to the attached function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnFinishForward(System.Object sender, ToolEventSenderArgs e)
        {
            // A missing handler is logged as an error rather than thrown, so the tool goes on
            // without a listener.
            if (onFinish == null)
            {
                Brivelin.CyUtil.Logging.Log(this,
                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("TODO: howErrorNoPluginFunction"),
                                        Brivelin.CyUtil.LoggingType.Error);
                return;
            }
            // The handler runs on the caller's thread, and any exception from it reaches the base
            // tool method that raised it.
            onFinish(sender, e);
        }

        /// <summary>
        /// Forwards a call to the attached function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnActivateForward(System.Object sender, ToolEventSenderArgs e)
        {
            // Same rule as OnFinishForward: with no subscriber the call logs an error and returns.
            if (onActivate == null)
            {
                Brivelin.CyUtil.Logging.Log(this,
                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("TODO: howErrorNoPluginFunction"),
                                        Brivelin.CyUtil.LoggingType.Error);
                return;
            }
            onActivate(sender, e);
        }


        /// <summary>
        ///  Forwards a call to the attached function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDeactivateForward(System.Object sender, ToolEventSenderArgs e)
        {
            // Same rule as OnFinishForward: with no subscriber the call logs an error and returns.
            if (onDeactivate == null)
            {
                Brivelin.CyUtil.Logging.Log(this,
                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("TODO: howErrorNoPluginFunction"),
                                        Brivelin.CyUtil.LoggingType.Error);
                return;
            }
            onDeactivate(sender, e);
        }

        /// <summary>
        /// Forwards a call to the attached function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDatareceivedForward(System.Object sender, ToolEventSenderArgs e)
        {
            // Same rule as OnFinishForward: with no subscriber the call logs an error and returns.
            if (onDataReceived == null)
            {
                Brivelin.CyUtil.Logging.Log(this,
                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("TODO: howErrorNoPluginFunction"),
                                        Brivelin.CyUtil.LoggingType.Error);
                return;
            }
            onDataReceived(sender, e);
        }
        #endregion
        /// <summary>
        /// Returns the object associated across the snap point.
        /// </summary>
        /// <param name="point">Mouse point (Typically you will pass CurrentPoint in here).</param>
        /// <returns></returns>
        public FenviVan.MelvaTix.Elements.IBarNcBaseElement SnapBarComponents(Brivelin.CyMath.Vector3 point)
        {
            // Any exception, including one from a failed lookup, is logged at Debug level and
            // turned into null.
            try
            {
                #region Snap

                // Snap data is used only in a 3D view. In a 2D view the code falls through to a
                // hit test under the cursor.
                Brivelin.CyCore.SnapInfo si = snapInfo;
                if (si != null && si.Count > 0 && CurrentViewMap is Brivelin.CyCore.ViewMap3D)
                {
                    foreach (Brivelin.CyCore.SnapData sd in si)
                    {
                        if (sd.SnapObject3D != null)
                        {
                            // The lookup uses the root object's GUID, so a snap on a sub-part
                            // still resolves to the owning element.
                            FenviVan.MelvaTix.Elements.IBarNcBaseElement el = Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
                            if (el != null)
                            {
                                // The first snap entry whose root element passes the filter wins.
                                // The order of the snap data decides the result.
                                if (selObjTypeList == null)
                                {
                                    return el;
                                }
                                // IndexOf matches the exact runtime type, so a subclass of a
                                // listed type is rejected here.
                                if (selObjTypeList.IndexOf(el.GetType()) >= 0)
                                {
                                    return el;
                                }
                            }
                        }
                    }
                    // In a 3D view with snap data, a miss returns null without trying the 2D hit
                    // test.
                    return null; //Nothing was found
                }

                #endregion

                #region No Snap

                // The hit test uses the application's active 2D view, not CurrentViewMap.
                Brivelin.CyCore.ViewMap2D vm2d = Brivelin.CyCore.Application.ActiveViewMap as Brivelin.CyCore.ViewMap2D;
                if (vm2d == null)
                {
                    return null;
                }
                #region Create ObjectDetectionArgs

                Brivelin.CyCore.ObjectDetectionArgs ode = new Brivelin.CyCore.ObjectDetectionArgs();
                // A null detection argument is passed to the hit test when there is no type
                // filter. The loop below then takes the first object of the wanted interface.
                if (selObjTypeList == null)
                {
                    ode = null;
                }
                else
                {
                    foreach (System.Type t in selObjTypeList)
                    {
                        ode.IncludeTypes.Add(t);
                    }
                }
                #endregion

                // The same point is used for the snap lookup and the hit test, so callers pass
                // world coordinates here.
                Brivelin.CyCore.Collections.BaseObjectCollList objColl = vm2d.ObjectsUnderCursor(point, ode);

                if (objColl != null)
                {
                    if (ode == null)
                    {
                        foreach (object bo in objColl)
                        {
                            if (bo is FenviVan.MelvaTix.Elements.IBarNcBaseElement)
                            {
                                return bo as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
                            }
                        }
                    }
                    else
                    {
                        // With a filter, the first hit is returned as is. If it is not of the
                        // interface, the cast yields null. An empty list throws, and the catch
                        // turns that into null.
                        return objColl[0] as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
                    }
                }
                return null;

                #endregion
            }
            catch (Exception e)
            {
                Brivelin.CyUtil.Logging.Log(this, e.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
                return null;
            }
        }

        /// <summary>
        /// Returns the garnenor element associated across the snap point.
        /// </summary>
        /// <param name="point">Mouse point (Typically you will pass CurrentPoint in here).</param>
        /// <returns></returns>
        public DortaRo.Elements.INcElement SnapNcEleComponents(Brivelin.CyMath.Vector3 point)
        {
            // Same flow as SnapBarComponents, except that the 2D hit test is always filtered.
            try
            {
                #region Snap

                Brivelin.CyCore.SnapInfo si = snapInfo;
                if (si != null && si.Count > 0 && CurrentViewMap is Brivelin.CyCore.ViewMap3D)
                {
                    foreach (Brivelin.CyCore.SnapData sd in si)
                    {
                        if (sd.SnapObject3D != null)
                        {
                            // The element is looked up by the root GUID, so a hit on a sub-part
                            // resolves to the whole element.
                            DortaRo.Elements.INcElement el = Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as DortaRo.Elements.INcElement;
                            if (el != null)
                            {
                                if (selObjTypeList == null)
                                {
                                    return el;
                                }
                                if (selObjTypeList.IndexOf(el.GetType()) >= 0)
                                {
                                    return el;
                                }
                            }
                        }
                    }
                    return null; //Nothing was found
                }

                #endregion

                #region No Snap

                Brivelin.CyCore.ViewMap2D vm2d = Brivelin.CyCore.Application.ActiveViewMap as Brivelin.CyCore.ViewMap2D;
                if (vm2d == null)
                {
                    return null;
                }
                #region Create ObjectDetectionArgs

                Brivelin.CyCore.ObjectDetectionArgs ode = new Brivelin.CyCore.ObjectDetectionArgs();
                if (selObjTypeList == null)
                {
                    // Without a user filter, the 2D hit test is limited to BarNcBaseElement and
                    // its subclasses.
                    ode.IncludeTypes.Add(typeof(DortaRo.Elements.BarElements.BarNcBaseElement));
                }
                else
                {
                    foreach (System.Type t in selObjTypeList)
                    {
                        ode.IncludeTypes.Add(t);
                    }
                }
                #endregion

                Brivelin.CyCore.Collections.BaseObjectCollList objColl = vm2d.ObjectsUnderCursor(point, ode);

                if (objColl != null)
                {
                    // The first hit is taken. An empty list throws, and the catch below turns that
                    // into null.
                    return objColl[0] as DortaRo.Elements.INcElement;
                }
                return null;

                #endregion
            }
            catch (Exception e)
            {
                Brivelin.CyUtil.Logging.Log(this, e.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
                return null;
            }
        }

        /// <summary>
        /// Returns a plane taken from the current snap, together with the object it came from. The
        /// source object is a Line3 for a 2D snap line, the snapped root element for a 3D face, or
        /// the guide for a 3D edge. The return value is null when nothing usable was snapped.
        /// </summary>
        public virtual Brivelin.CyMath.PlanePN SnapPlanePN(out  object parentObj)
        {
            // Set before the try so that the out parameter is always assigned, even when an
            // exception is caught.
            parentObj = null;
            try
            {
                #region Snap Data

                Brivelin.CyCore.SnapInfo si = snapInfo;
                if (si == null)
                {
                    return null;
                }

                #endregion

                #region Data from 2d Plane

                // In a 2D view only snap lines count. The first snap line builds a plane through
                // the line that contains the view direction.
                if (si.ViewMap is Brivelin.CyCore.ViewMap2D)
                {
                    foreach (Brivelin.CyCore.SnapData sd in si)
                    {

                        if (sd.SnapLine != null)
                        {
                            //Make a transformation of the plane for creting a Vector3
                            Point sp = CurrentViewMap.WCtoDC(currentPoint);
                            // The view ray comes from CurrentViewMap, while the line is converted
                            // through si.ViewMap. Both are taken to be the same 2D view.
                            Brivelin.CyMath.Ray r = (CurrentViewMap as Brivelin.CyCore.ViewMapGeo).GetViewRay(sp);

                            Brivelin.CyCore.ViewMan2D vm2 = si.ViewMap.ViewMan as Brivelin.CyCore.ViewMan2D;
                            if (vm2 == null)
                            {
                                return null;
                            }

                            Brivelin.CyMath.Geo3D.Line3 l1 = new Brivelin.CyMath.Geo3D.Line3(new Brivelin.CyMath.Vector3(sd.SnapLine.p1),
                                                                                             new Brivelin.CyMath.Vector3(sd.SnapLine.p2));
                            // Maps the snapped line from view coordinates to world coordinates so
                            // that the plane is built in world space.
                            Brivelin.CyMath.Geo3D.Line3 l2 = vm2.ViewManCtoWC(l1);

                            Brivelin.CyMath.Vector3 vx = null;
                            Brivelin.CyMath.Vector3 vline = Brivelin.CyMath.Vector3.Normalize(l2.p2 - l2.p1);

                            if (vx == null)
                            {
                                // vline × view direction lies perpendicular to both, so the plane
                                // contains the line and the line of sight. If the line runs along
                                // the view, the cross product is zero.
                                vx = Brivelin.CyMath.Vector3.CrossProduct(vline, r.direction);
                            }

                            parentObj = l2;
                            return new Brivelin.CyMath.PlanePN(l2.p1, vx, sd);
                        }
                    }

                    // In a 2D view with no snap line, the result is null and the 3D branch is
                    // never tried.
                    return null;
                }
                #endregion

                #region Data from 3d Plane or edge
                foreach (Brivelin.CyCore.SnapData sd in si)
                {
                    #region Snap Plane
                    // Within each snap entry a face is checked before an edge, and the first entry
                    // with either decides the result.
                    if (sd.SnapPlane != null)
                    {
                        // Normal and point are cloned so that the plane does not share vectors
                        // with the snap data.
                        Brivelin.CyMath.Vector3 no = sd.SnapPlane.Normal.Clone() as Brivelin.CyMath.Vector3;
                        Brivelin.CyMath.Vector3 po = sd.SnapPointWC.Clone() as Brivelin.CyMath.Vector3;
                        if (sd.SnapObject3D != null)
                        {
                            // The source object is set only when a 3D object owns the face. A bare
                            // plane snap returns a plane with a null source object.
                            parentObj = Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as Brivelin.CyCore.BaseObject;
                        }
                        return new Brivelin.CyMath.PlanePN(po, no, sd);
                    }
                    #endregion

                    #region Snap Edge
                    if (sd.SnapObject3D != null)
                    {
                        // Here the object's own GUID is used, not the root's, because the guide is
                        // the snapped object itself.
                        Brivelin.CyCore.Guides.BGuide3D guide = Document.FindBaseObjectByGuid(sd.SnapObject3D.GUID) as Brivelin.CyCore.Guides.BGuide3D;
                        if (guide != null)
                        {
                            Brivelin.CyMath.Vector3 vline = Brivelin.CyMath.Vector3.Normalize(guide.P2 - guide.P1);
                            Brivelin.CyMath.Vector3 vx = null;
                            if (guide.ReferencePlane != null) //Referenceplane means a parallel to edge
                            {
                                // The normal is taken in the reference plane and at right angles
                                // to the edge, so the resulting plane stands upright on the
                                // reference plane and contains the edge.
                                vx = Brivelin.CyMath.Vector3.CrossProduct(vline, guide.ReferencePlane.Normal);
                            }
                            else // Determine it
                            {
                                // Without a reference plane, the edge direction is rotated 90° in
                                // XY. Example: an edge along (1,0,0) gives the normal (0,1,0),
                                // which is a vertical plane through the edge.
                                vx = new Brivelin.CyMath.Vector3(-vline.y, vline.x, 0);

                                // A vertical edge, such as (0,0,1), gives a zero vector. No plane
                                // can be derived from it, so the result is null.
                                if (vx.Length > 0.00001)
                                {
                                    vx.Normalize();
                                }
                                else
                                {
                                    vx = null;
                                }
                            }
                            if (vx == null)
                            {
                                return null;
                            }
                            parentObj = guide;
                            return new Brivelin.CyMath.PlanePN(guide.P1, vx, sd);
                        }
                    }
                    #endregion
                }
                return null;
                #endregion
            }
            catch (Exception x)
            {
                Brivelin.CyUtil.Logging.Log(this, x.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
                return null;
            }
        }

        public virtual void SubToolCanceled()
        {


        }

        /// <summary>
        /// Check if the plane exists.
        /// </summary>
        /// <returns>true if exists else false</returns>
        public virtual bool IsPlaneExsisting(Brivelin.CyMath.Vector3 point)
        {
            return false;
        }


        /// <summary>
        /// Creates 4 triangles in the form of a cross.
        /// </summary>
        /// <param name="l3">Line in 3d space</param>
        /// <param name="plane">Surface for normal</param> 
        /// <param name="point">Point on line</param> 
        /// <returns>Triangle list</returns>
        protected Brivelin.CyMath.Collections.Triangle3List CreateTrianglesFromLine(Brivelin.CyMath.Geo3D.Line3 l3, Brivelin.CyMath.PlanePN plane, Brivelin.CyMath.Vector3 point)
        {
            Brivelin.CyMath.Collections.Triangle3List triangles = new Brivelin.CyMath.Collections.Triangle3List();

            // The foot of the perpendicular from point on the line becomes the centre of the
            // cross.
            Brivelin.CyMath.Vector3 pToLine = l3.PerpendicularPoint(point);

            //Transformed description of these objects
            Brivelin.CyMath.Vector3 vx = Brivelin.CyMath.Vector3.Normalize(l3.p2 - l3.p1);                          //Ending direction of the edge as a vector
            // vx × normal lies in the plane and at right angles to the edge, which completes the
            // frame vx, vy, normal.
            Brivelin.CyMath.Vector3 vy = Brivelin.CyMath.Vector3.CrossProduct(vx, plane.Normal);                    //To get the perfect distribution with the x-vector look: vayLine x plane.Normal 

            //Create four triangles as a cross
            Brivelin.CyMath.Matrix4 m1 = new Brivelin.CyMath.Matrix4();
            m1.SetCoordinateSystem(pToLine, vx, vy, plane.Normal);
            // The local strip lies in the XZ plane and is turned about X before the transform is
            // applied. This order matters, because the matrix products do not commute.
            m1 = Brivelin.CyMath.Matrix4.RotationX(0, 1) * m1;

            Brivelin.CyMath.Geo3D.Triangle3 t1;
            Brivelin.CyMath.Geo3D.Triangle3 t2;
            // t1 and t2 cover the 4 × 0.5 strip from x = -2..2 and z = -0.25..0.25, centred at the
            // perpendicular foot. t3 and t4 repeat it with the other diagonal.
            t1 = new Brivelin.CyMath.Geo3D.Triangle3(new Brivelin.CyMath.Vector3(-2.000, 0, -0.250),
                                                     new Brivelin.CyMath.Vector3(2.000, 0, -0.250),
                                                     new Brivelin.CyMath.Vector3(2.000, 0, 0.250)
                                                    );
            t2 = new Brivelin.CyMath.Geo3D.Triangle3(new Brivelin.CyMath.Vector3(2.000, 0, 0.250),
                                                     new Brivelin.CyMath.Vector3(-2.000, 0, 0.250),
                                                     new Brivelin.CyMath.Vector3(-2.000, 0, -0.250)
                                                    );

            Brivelin.CyMath.Geo3D.Triangle3 t3;
            Brivelin.CyMath.Geo3D.Triangle3 t4;
            t3 = new Brivelin.CyMath.Geo3D.Triangle3(new Brivelin.CyMath.Vector3(-2.000, 0, -0.250),
                                                     new Brivelin.CyMath.Vector3(2.000, 0, 0.250),
                                                     new Brivelin.CyMath.Vector3(-2.000, 0, 0.250)
                                                    );
            t4 = new Brivelin.CyMath.Geo3D.Triangle3(new Brivelin.CyMath.Vector3(-2.000, 0, 0.250),
                                                     new Brivelin.CyMath.Vector3(2.000, 0, -0.250),
                                                     new Brivelin.CyMath.Vector3(-2.000, 0, -0.250)
                                                    );

            t1.Transform(m1);
            t2.Transform(m1);
            t3.Transform(m1);
            t4.Transform(m1);

            triangles.Add(t1);
            triangles.Add(t2);
            triangles.Add(t3);
            triangles.Add(t4);

            return triangles;
        }

        /// <summary>
        /// Returns the mousepoint in 3dspace, if it is not in plane.
        /// </summary>
        /// <param name="distanceInViewdirection"></param>
        /// <returns></returns>
        protected Brivelin.CyMath.Vector3 GetInterPoint(double distanceInViewdirection)
        {
            #region UseSnapInfo
            Brivelin.CyCore.SnapInfo si = snapInfo;
            if (si != null && si.ViewMap is Brivelin.CyCore.ViewMap3D)
            {
                // The first snap entry with a plane is used. Entries after it are never looked at.
                for (int i = 0; i < si.Count; i++)
                {
                    if (si[i].SnapPlane != null)
                    {
                        Brivelin.CyMath.Vector3 no = si[i].SnapPlane.Normal.Clone() as Brivelin.CyMath.Vector3;
                        Brivelin.CyMath.PlanePN pl = new Brivelin.CyMath.PlanePN(si[i].SnapPointWC.Clone() as Brivelin.CyMath.Vector3, no);

                        Point viewPoint = CurrentViewMap.WCtoDC(currentPoint);
                        Brivelin.CyMath.Ray r = (CurrentViewMap as Brivelin.CyCore.ViewMapGeo).GetViewRay(viewPoint);
                        // The view ray through the cursor is intersected with the snapped plane,
                        // giving the world point under the mouse on that face.
                        Brivelin.CyMath.Vector3 worldPoint = pl.Intersection(r.origin, r.origin + r.direction);

                        if (worldPoint != null)
                        {
                            // Pushes the point along the view direction by the given distance. A
                            // negative value moves it toward the viewer.
                            return worldPoint + (Brivelin.CyMath.Vector3.Normalize(r.direction) * distanceInViewdirection);
                        }
                        else
                        {
                            // When the ray does not hit the plane, the raw current point is
                            // returned without any offset.
                            return new Brivelin.CyMath.Vector3(currentPoint);
                        }
                    }
                }
            }
            #endregion

            return new Brivelin.CyMath.Vector3(currentPoint);
        }

        /// <summary>
        /// Modifies the cursor according to a new view orientation.
        /// </summary>
        /// <param name="viewMap">ViewMap which shall be modified.</param>
        public override void ModifyCursorOnReplace(Brivelin.CyCore.IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            Trace.WriteLine("ToolNestable.ModifyCursorOnReplace");
        }

        #region Finish,Activate,Deactivate and Datareceived-Event

        /// <summary>
        /// Finish event.
        /// Fire an event to the plugin side.
        /// </summary>
        /// <param name="aborted">IsTool aborted.</param>
        /// <returns>Result of tool.</returns>
        public override Brivelin.CyCore.Tools.Tool.Result Finish(bool aborted)
        {
            // Base Finish runs first, so listeners see the tool already finished. An aborted
            // finish raises no event.
            Brivelin.CyCore.Tools.Tool.Result res = base.Finish(aborted);
            if (!aborted)
            {
                ToolEventSenderArgs args = new ToolEventSenderArgs(null);
                OnFinishForward(this, args);
            }
            return res;
        }


        /// <summary>
        /// Activate event.
        /// Fire an event to the plugin side.
        /// </summary>
        public override void OnActivate()
        {
            // The event is raised after base activation, and it is raised even if no listener is
            // attached, which only logs.
            base.OnActivate();
            ToolEventSenderArgs args = new ToolEventSenderArgs(null);
            OnActivateForward(this, args);
        }

        /// <summary>
        /// Deactivate event.
        /// Fire an event to the plugin side.
        /// </summary>
        /// <param name="result">Result of the Tool.</param>
        public override void OnDeactivate(Brivelin.CyCore.Tools.Tool.Result result)
        {
            base.OnDeactivate(result);
            ToolEventSenderArgs args = new ToolEventSenderArgs(null);
            OnDeactivateForward(this, args);
        }

        /// <summary>
        /// Data received event.
        /// Fire an event to the plugin side.
        /// </summary>
        /// <param name="result">Result of the Tool.</param>
        public override void OnDataReceived(Brivelin.CyCore.Tools.Tool.Result result)
        {
            base.OnDataReceived(result);
            ToolEventSenderArgs args = new ToolEventSenderArgs(null);
            OnDatareceivedForward(this, args);
        }

        /// <summary>
        /// For mouse leave.
        /// </summary>
        /// <param name="sender">Source object.</param>
        /// <param name="e">Event arguments.</param>
        /// <param name="viewMap">ViewMap where mouse is active.</param>
        /// <returns>Result of pressing the mouse.</returns>
        public override Tool.Result OnMouseLeave(object sender, EventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
        {
            return Tool.Result.NONE;
        }


        /// <summary>
        /// Method for handling MouseClick.
        /// </summary>
        /// <param name="sender">Sending sender</param>
        /// <param name="e">EventArgs</param>
        /// <param name="viewMap">ViewMap</param>
        /// <param name="contextMenu">ContextMenu reference</param>
        /// <returns>User's returnvalue</returns>
        public override Tool.Result OnMouseUp(Object sender, System.Windows.Forms.MouseEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap, System.Windows.Forms.ContextMenu contextMenu)
        {
            // All views are redrawn before the base handler runs, so selection changes from
            // earlier steps are visible.
            UpdateAllViews(Brivelin.CyCore.ViewUpdateReason.FOIL_CONTENT);
            return base.OnMouseUp(sender, e, viewMap, contextMenu);
        }
        #endregion

        #region Menu

        /// <summary>
        /// Leaves this object.
        /// </summary>
        /// <returns>Result of tool</returns>
        protected Brivelin.CyCore.Tools.Tool.Result LeaveObject()
        {
            // The tool itself is the result, so the tool that called it can read its selection.
            ResultingObject = this;
            return Result.FINISHED_CONTINUE;
        }

        #endregion

        #region Props

        /// <summary>
        /// Sets the active state of this tool.
        /// </summary>
        public bool IsCursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        /// <summary>
        /// Number of gemoetrical objects to select.
        /// </summary>
        public int SelectionCount
        {
            get { return selCount; }
            set { selCount = value; }
        }

        /// <summary>
        /// Shift has been pressed.
        /// </summary>
        public bool ShiftSelectionActive
        {
            get
            {
                return shiftSelection;
            }
            set
            {
                shiftSelection = value;
            }
        }

        /// <summary>
        /// Number of Elements wich has been selected.
        /// </summary>
        protected bool MultiSelect
        {
            // Any count other than 1 means multi-select, including 0, which means unlimited.
            get
            {
                if (SelectionCount == 1)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Endless Selection.
        /// </summary>
        internal bool EndlessSelection
        {
            // A count of 0 means the selection goes on until Escape.
            get
            {
                if (SelectionCount == 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// userdefined counter
        /// </summary>
        public int Step
        {
            get { return step; }
            set { step = value; }
        }


        /// <summary>
        /// Parent tool what has called this tool
        /// </summary>
        public CadToolNestable Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// List of Element Type typed by user
        /// </summary>
        protected Brivelin.CyCore.Collections.TypeList SelTypeList
        {
            get
            {
                return selObjTypeList;
            }
        }

        /// <summary>
        /// Tools list that called this tool to remain in list.
        /// </summary>
        public Brivelin.CyCore.Tools.Tool CalledTool
        {
            get
            {
                return m_calledTool;
            }
            set
            {
                m_calledTool = value;
            }
        }

        #endregion
    }
}
