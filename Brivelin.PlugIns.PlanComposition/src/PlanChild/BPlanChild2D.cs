/*
 * Places a 2D child view inside a plan sheet. The child owns its own view manager, a
 * BViewPlanChild foil, and a ViewMapChild2D that maps a world-coordinate viewport onto the child's
 * rectangle on the plan. Each creation path builds the foil and view map, attaches
 * ViewAECProperties to the foil, picks an active foil, and initializes the coordinate transform
 * from _viewPortMin and _viewPortMax. There are three such paths: from a reference 2D view map,
 * from a given view manager and viewport, or by deserialization followed by
 * OnDeserializationFinished. ChangePlanChildYardStick keeps the frame and the viewport in step.
 * GetDataFromObject and OnAppliedData carry scale and representation flags between the property
 * data and the child's view manager.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Drawing;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Exceptions;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;

using Brivelin.PlugIns.PlanComposition.Plan;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using ResHelper = Brivelin.PlugIns.PlanComposition.ResourceHelper;


namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
    [Serializable()]
    public class BPlanChild2D : BPlanChild, ISnapable
    {
        /// <summary>
        /// World-coordinate corners of the child viewport. They are set by CreateFoil and
        /// ChangePlanChildYardStick, copied by the copy constructor, and written under ViewPortMin
        /// and ViewPortMax by GetObjectData.
        /// </summary>
        private CyMath.Vector3 _viewPortMin;
        private CyMath.Vector3 _viewPortMax;
        /// <summary>
        /// Properties remembered from the last GetDataFromObject call, so that OnAppliedData can
        /// notice FixedScale being switched on. Neither the copy constructor nor the
        /// deserialization constructor sets it, so it stays null until GetDataFromObject runs on
        /// this instance.
        /// </summary>
        private PlanChild2DProperties _2DProps;

        /// <summary>
        /// Creates a child without a reference view map. CreateFoil then falls back to a new top
        /// view with a default viewport and fits it to the frame.
        /// </summary>
        public BPlanChild2D(Document doc, CyMath.Vector3 p1, CyMath.Vector3 p2, ViewMapPlan viewMapPlan)
            : this(doc, p1, p2, null, viewMapPlan)
        {
        }

        public BPlanChild2D(Document doc, CyMath.Vector3 p1, CyMath.Vector3 p2, IViewMap refViewMap, ViewMapPlan viewMapPlan)
            : base(doc, p1, p2, viewMapPlan)
        {
            // Only null or a ViewMap2D is accepted, because CreateFoil casts the reference to
            // ViewMap2D and would otherwise treat it as if none were given.
            if (refViewMap != null && !(refViewMap is ViewMap2D))
            {
                throw new BaseInvalidOperationException
                    ("The originating Viewmap of a 2D-Plan-Child has to be a ViewMap2D or derived thereof!");
            }
            // The properties must be in objectProps before CreateFoil runs, because FixedScale and
            // ChangePlanChildYardStick read them through PlanChild2DProps.
            PlanChild2DProperties newFlags = new PlanChild2DProperties();
            newFlags.PlanChild = this;
            objectProps.Add(newFlags);
            if (refViewMap != null)
            {
                vpName = refViewMap.ViewFoil.ViewName;
            }
            var viewAec = new ViewAECProperties(typeof(BPlanChild2D), 0);
            ViewAECProperties refViewAec = null;
            // View settings are copied from the reference foil only when that foil carries
            // ViewAECProperties. In both other cases the dialog defaults are read instead.
            if ((refViewMap != null) && (refViewMap.ViewFoil != null))
            {
                object oo = refViewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties));
                refViewAec = oo as ViewAECProperties;
                if (refViewAec != null)
                {
                    viewAec.CopyValuesFrom(refViewAec);
                }
                else
                {
                    viewAec.ReadDefaults(new CyDialogDefaultsEventArgs(viewAec, false));
                }
            }
            else
            {
                viewAec.ReadDefaults(new CyDialogDefaultsEventArgs(viewAec, false));
            }
            // Added before CreateFoil, which looks this object up in Properties and adds it to the
            // new view foil.
            objectProps.Add(viewAec);
            CreateFoil(refViewMap as ViewMap2D);
        }

        /// <summary>
        /// Builds a child around an existing view manager and an explicit world viewport.
        /// ViewAECProperties always come from defaults here, and CreateFoil finishes by fitting the
        /// viewport to p1 and p2.
        /// </summary>
        public BPlanChild2D(Document doc, ViewMan2D childViewMan, ViewMapPlan viewMapPlan, CyMath.Vector3 p1, CyMath.Vector3 p2, CyMath.Vector3 viewPortMin, CyMath.Vector3 viewPortMax, BFoil activeFoil)
            : base(doc, p1, p2, viewMapPlan)
        {
            PlanChild2DProperties props = new PlanChild2DProperties();
            props.PlanChild = this;
            objectProps.Add(props);
            ViewAECProperties viewAec = new ViewAECProperties(typeof(BPlanChild2D), 0);
            viewAec.ReadDefaults(new CyDialogDefaultsEventArgs(viewAec, false));
            objectProps.Add(viewAec);
            CreateFoil(childViewMan, viewPortMin, viewPortMax, activeFoil);
        }

        /// <summary>
        /// Copies only the viewport corners on top of the base copy. Both Clone and CloneUndo build
        /// their copies through this constructor.
        /// </summary>
        public BPlanChild2D(BPlanChild2D source)
            : base(source)
        {
            _viewPortMin = source._viewPortMin;
            _viewPortMax = source._viewPortMax;
        }

        /// <summary>
        /// Reads the keys written by GetObjectData. The view map and foil are rebuilt later, in
        /// OnDeserializationFinished, which uses these corners.
        /// </summary>
        protected BPlanChild2D(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _viewPortMin = (CyMath.Vector3)info.GetValue("ViewPortMin", typeof(CyMath.Vector3));
            _viewPortMax = (CyMath.Vector3)info.GetValue("ViewPortMax", typeof(CyMath.Vector3));
        }

        /// <summary>
        /// Returns false whatever modifications are asked for.
        /// </summary>
        public override bool IsMutableBy(Modifications modifications)
        {
            return false;
        }

        /// <summary>
        /// Rotation, both mirror overloads and general transformation return without changing the
        /// child.
        /// </summary>
        public override void Rotate(CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry)
        {
        }
        public override void Mirror(CyMath.Vector3 center, CyMath.Vector3 axis, bool createUndoEntry)
        {
        }
        public override void Mirror(CyMath.Plane plane, bool createUndoEntry)
        {
        }
        public override void Transform(CyMath.Matrix4 matrix, bool createUndoEntry)
        {
        }
        /// <summary>
        /// Draws the child's frame only in a plan view manager; any other 2D view manager gets
        /// nothing and no exception.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            ViewManPlan planViewMan = viewMan as ViewManPlan;
            if (planViewMan == null)
            {
                return;
            }
            // The frame is only drawn when the child sits on a BViewPlan foil; any other foil
            // raises an exception here.
            if (!(Foil is BViewPlan))
            {
                throw new BaseInvalidOperationException("Plan-Childs are expected to be contained in BViewPlan-Foils!");
            }
            // Both frame corners are converted into the plan view manager's coordinates. The
            // resulting line is handed to V2DPlanChild together with flags for reference points,
            // moving and rotating.
            Line2 l = new Line2(new Vector2(planViewMan.WCtoViewManC(p1)), new Vector2(planViewMan.WCtoViewManC(p2)));

            v2dPlanChild = new V2DPlanChild(l, PlanChildProps.LineProps,
                V2DObjectBehaviorFlags.ReferencePoints | V2DObjectBehaviorFlags.Movable | V2DObjectBehaviorFlags.Rotatable);
            planViewMan.InsertV2DObject(this, v2dPlanChild);
        }
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        /// <summary>
        /// A clone receives a new guid so that it exists as a separate object. CloneUndo keeps the
        /// guid so that its snapshot matches the original.
        /// </summary>
        public override object Clone()
        {
            BPlanChild2D planChild2DClone = new BPlanChild2D(this);
            planChild2DClone.objectGuid = Guid.NewGuid();
            return planChild2DClone;
        }

        public override object CloneUndo()
        {
            return new BPlanChild2D(this);
        }

        /// <summary>
        /// Singular, plural and genitive names come from resources; any other case is answered by
        /// the base class.
        /// </summary>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Singular:
                    return ResHelper.GetString("strPlanChild2DSingular");
                case TypeNameCase.Plural:
                    return ResHelper.GetString("strPlanChild2DPlural");
                case TypeNameCase.Genitive:
                    return ResHelper.GetString("strPlanChild2DGenitive");
                default:
                    return base.GetTypeName(nameCase);
            }
        }

        public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
        {
            // The base supplies the property list; the PlanChild2DProperties in it are then
            // refreshed from the live child view manager before being returned.
            System.Collections.IList returnData = base.GetDataFromObject(deepCopyDataObjects);

            BasePropertiesCollList collFromBase = returnData as BasePropertiesCollList;
            if (collFromBase != null)
            {
                PlanChild2DProperties planChild2DProps = collFromBase.GetTypedObject(typeof(PlanChild2DProperties)) as PlanChild2DProperties;
                if (planChild2DProps != null)
                {
                    if (viewMapChild != null)
                    {
                        ViewMan2D viewMan2D = viewMapChild.ViewMan as ViewMan2D;
                        if (viewMan2D != null)
                        {
                            // Scale and the section flag are only refreshed when the child view
                            // map has a 2D view manager; otherwise the stored values pass through
                            // unchanged.
                            planChild2DProps.Scale = viewMan2D.Scale;
                            planChild2DProps.SectionView = viewMan2D is ViewManSection;
                            RepresentationFlags repFlags = viewMan2D.RepresentationFlags;
                            // Each flag is true only when its bit is set. For example, flags
                            // holding Exact3DObjects and SectionHiddenLine give Exact3DObjects
                            // true, Contour3DObjects false and SectionHiddenLine true.
                            planChild2DProps.Exact3DObjects = (RepresentationFlags.Exact3DObjects == (repFlags & RepresentationFlags.Exact3DObjects)) ? true : false;
                            planChild2DProps.Contour3DObjects = (RepresentationFlags.Contour3DObjects == (repFlags & RepresentationFlags.Contour3DObjects)) ? true : false;
                            planChild2DProps.SectionHiddenLine = (RepresentationFlags.SectionHiddenLine == (repFlags & RepresentationFlags.SectionHiddenLine)) ? true : false;
                        }
                    }
                    // Kept as a new instance built from the handed-out properties. OnAppliedData
                    // compares the edited values against it.
                    _2DProps = new PlanChild2DProperties(planChild2DProps);
                }
            }
            return returnData;
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // Pushes edited properties back into the child view manager after the base has applied
            // its part.
            base.OnAppliedData(eventArgs);
            PlanChild2DProperties planChild2DProps = PlanChild2DProps;
            if (planChild2DProps != null)
            {
                if (viewMapChild != null)
                {
                    bool fixedScaleBehaviorMayChanged = false;
                    ViewMan2D viewMap2D = viewMapChild.ViewMan as ViewMan2D;
                    if (viewMap2D != null)
                    {
                        // The scale is written only when it differs. A changed scale also marks
                        // the viewport for refitting, since the same frame now shows a different
                        // area.
                        if (viewMap2D.Scale != planChild2DProps.Scale)
                        {
                            fixedScaleBehaviorMayChanged = true;
                            viewMap2D.Scale = planChild2DProps.Scale;
                        }
                        // Each of the three flags is set or cleared on a local copy, and the
                        // result is assigned once at the end.
                        RepresentationFlags repFlags = viewMap2D.RepresentationFlags;
                        if (planChild2DProps.Exact3DObjects)
                        {
                            repFlags |= RepresentationFlags.Exact3DObjects;
                        }
                        else
                        {
                            repFlags &= ~RepresentationFlags.Exact3DObjects;
                        }
                        if (planChild2DProps.Contour3DObjects)
                        {
                            repFlags |= RepresentationFlags.Contour3DObjects;
                        }
                        else
                        {
                            repFlags &= ~RepresentationFlags.Contour3DObjects;
                        }
                        if (planChild2DProps.SectionHiddenLine)
                        {
                            repFlags |= RepresentationFlags.SectionHiddenLine;
                        }
                        else
                        {
                            repFlags &= ~RepresentationFlags.SectionHiddenLine;
                        }
                        viewMap2D.RepresentationFlags = repFlags; //is done in optimized manner
                    }
                    // Only a switch from not fixed to fixed triggers a refit. Switching fixed off
                    // leaves the viewport alone, because ChangePlanChildYardStick then only stores
                    // the frame corners.
                    if (_2DProps != null && !_2DProps.FixedScale && planChild2DProps.FixedScale != _2DProps.FixedScale)
                    {
                        fixedScaleBehaviorMayChanged = true;
                    }
                    if (fixedScaleBehaviorMayChanged)
                    {
                        // The refit uses the current frame corners and adds no undo entry.
                        ChangePlanChildYardStick(p1, p2, false);
                    }
                }
            }
        }

        public override void FinalizeUpdate(bool initializeResult)
        {
            base.FinalizeUpdate(initializeResult);
            // After an update this child becomes the plan's active child.
            viewMapPlan.ActivePlanChild = this;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The child view map's viewport is requested via GetViewPort with both fields before
            // they are written, but only when the child view map is a ViewMapChild2D.
            ViewMapChild2D viewMapChild2D = viewMapChild as ViewMapChild2D;
            if (viewMapChild2D != null)
            { 
                viewMapChild2D.GetViewPort(_viewPortMin, _viewPortMax);
            }

            info.AddValue("ViewPortMin", _viewPortMin, typeof(CyMath.Vector3));
            info.AddValue("ViewPortMax", _viewPortMax, typeof(CyMath.Vector3));
        }

        /// <summary>
        /// Returns the child's own view foil as held by the base class.
        /// </summary>
        public BView GetViewFoil()
        {
            return viewFoilChild;
        }
        
        /// <summary>
        /// Overidden to implement some subsequent initialization.
        /// </summary>
        public override void OnDeserializationFinished() 
        {
            // Base deserialization work runs first, because CreateViewMapAndViewFoil below relies
            // on guids and objects the base restores.
            base.OnDeserializationFinished();
            // Data without ViewAECProperties gets a default instance, so the foil rebuilt below
            // has one to attach.
            ViewAECProperties viewAec = objectProps.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
            if (viewAec == null)
            {
                viewAec = new ViewAECProperties(typeof(BPlanChild2D), 0);
                viewAec.ReadDefaults(new CyDialogDefaultsEventArgs(viewAec, false));
                objectProps.Add(viewAec);
            }
            CreateViewMapAndViewFoil();
            // Relinks the properties to this instance, as each constructor also does.
            PlanChild2DProps.PlanChild = this;
        }

        public PlanChild2DProperties PlanChild2DProps
        {
            get
            {
                // Looked up on every access; returns null if objectProps holds no
                // PlanChild2DProperties.
                return objectProps.GetTypedObject(typeof(PlanChild2DProperties)) as PlanChild2DProperties;
            }
        }

        public bool FixedScale
        {
            get
            {
                PlanChild2DProperties props = PlanChild2DProps;
                // Without properties the child counts as fixed scale.
                return (props == null) ? true : props.FixedScale;
            }
        }

        // overridden BPlanChild
        internal override void ChangePlanChildYardStick(Vector3 _p1, Vector3 _p2, bool addToUndo)
        {
            // Sets the child's frame to the rectangle spanned by _p1 and _p2. If the scale is not
            // fixed, only the frame corners change. With a fixed scale, the viewport is also
            // resized around its old centre so that the content keeps the child's scale relative
            // to the plan.
            if (_p1 == null)
            {
                throw new BaseArgumentNullException("p1");
            }
            if (_p2 == null)
            {
                throw new BaseArgumentNullException("p2");
            }

            // Corners are normalized and z is dropped. For example, (4,1) and (0,3) become realP1
            // (0,1,0) and realP2 (4,3,0).
            Vector3 realP1 = new Vector3
                (System.Math.Min(_p1.x, _p2.x),
                 System.Math.Min(_p1.y, _p2.y),
                 0.0);
            Vector3 realP2 = new Vector3
                (System.Math.Max(_p1.x, _p2.x),
                 System.Math.Max(_p1.y, _p2.y),
                 0.0);

            if (addToUndo)
            {
                // The undo entry is added before anything changes, so that it records the previous
                // state.
                Document.DocUndoManager.AddElement(this);
            }

            // Without a fixed scale the frame corners are the only change; the viewport stays put,
            // so the view stretches with the frame.
            if (!FixedScale)
            {
                PlanChildProps.P1 = realP1;
                PlanChildProps.P2 = realP2;
                return;
            }

            ViewMapChild2D viewMapChild2D = viewMapChild as ViewMapChild2D;
            // Without a child 2D view map or plan view map, the method returns and the frame
            // corners are not updated either.
            if (viewMapChild2D == null || viewMapPlan == null)
            {
                return;
            }
            //circumvention of numerical problems in DC space:
            System.Drawing.Point dcP1 = viewMapPlan.WCtoDC(realP1);
            System.Drawing.Point dcP2 = viewMapPlan.WCtoDC(realP2);
            // The device rectangle is normalized to a top-left corner and a non-negative size. It
            // becomes the target area of the new transform.
            Point newDCP1 = new Point(Brivelin.CyMath.Util.Min(dcP1.X, dcP2.X), Brivelin.CyMath.Util.Min(dcP1.Y, dcP2.Y));
            Size sz = new Size(System.Math.Abs(dcP2.X - dcP1.X), System.Math.Abs(dcP2.Y - dcP1.Y));
            Rectangle newRect = new Rectangle(newDCP1, sz);

            Vector2 oldViewMapMin;
            Vector2 oldViewMapMax;
            viewMapChild2D.ViewPortViewManC(out oldViewMapMin, out oldViewMapMax);
            // The centre starts at the minimum corner and gets half of each size added. A viewport
            // from (2,2) to (10,6) gives the centre (6,4).
            Vector2 oldViewmapCenter = new Vector2(Util.Min(oldViewMapMin.x, oldViewMapMax.x), Util.Min(oldViewMapMin.y, oldViewMapMax.y));
            double sizeX = Util.Abs(oldViewMapMax.x - oldViewMapMin.x);
            double sizeY = Util.Abs(oldViewMapMax.y - oldViewMapMin.y);
            oldViewmapCenter.x += sizeX * 0.5;
            oldViewmapCenter.y += sizeY * 0.5;
            // The sizes are now reused for the frame extent in plan world units, taken from the
            // unnormalized corners through Abs.
            sizeX = Util.Abs(_p2.x - _p1.x);
            sizeY = Util.Abs(_p2.y - _p1.y);

            double oldViewMapScale = viewMapChild2D.ViewMan2D.Scale;
            double planViewScale = (viewMapPlan as ViewMapPlan).ViewMan2D.Scale;
            // The frame extent is scaled by child scale over plan scale. A 4 by 2 frame, a child
            // scale of 50 and a plan scale of 100 give a 2 by 1 viewport in child view-manager
            // coordinates, centred on the old centre.
            sizeX = sizeX * oldViewMapScale / planViewScale;
            sizeY = sizeY * oldViewMapScale / planViewScale;
            oldViewMapMin.x = oldViewmapCenter.x - sizeX * 0.5;
            oldViewMapMin.y = oldViewmapCenter.y - sizeY * 0.5;
            oldViewMapMax.x = oldViewmapCenter.x + sizeX * 0.5;
            oldViewMapMax.y = oldViewmapCenter.y + sizeY * 0.5;
            _viewPortMin = new Brivelin.CyMath.Vector3(oldViewMapMin);
            _viewPortMax = new Brivelin.CyMath.Vector3(oldViewMapMax);

            // The transform is built while the corners are still in view-manager coordinates. Only
            // afterwards are they converted to world coordinates for SetViewPort.
            ViewMap2D.CoordTrans coordTrans = new ViewMap2D.CoordTrans(newRect, new Vector3(_viewPortMin), new Vector3(_viewPortMax));
            _viewPortMin = viewMapChild2D.ViewMan2D.ViewManCtoWC(_viewPortMin);
            _viewPortMax = viewMapChild2D.ViewMan2D.ViewManCtoWC(_viewPortMax);
            viewMapChild2D.SetViewPort(_viewPortMin, _viewPortMax);
            viewMapChild2D.InitViewMap(coordTrans);

            // The frame corners are stored only after the view map has been rebuilt; then the
            // child view is redrawn.
            PlanChildProps.P1 = realP1;
            PlanChildProps.P2 = realP2;
            viewMapChild2D.UpdateView(ViewUpdateReason.UpdateOnly, viewMapChild2D);
        }

        /// <summary>
        /// With a reference view map, the child gets a clone of its view manager and the same
        /// viewport, converted to world coordinates. Without one, it gets a new top view that
        /// excludes ceilings and a default world viewport from (-1,-1) to (7,7).
        /// </summary>
        private void CreateFoil(ViewMap2D refViewMap)
        {
            ViewMan2D viewMan;
            BView refViewFoil = null;
            if(refViewMap != null)
            {
                viewMan = refViewMap.ViewMan.Clone() as ViewMan2D;
                if (viewMan == null)
                {
                    throw new BaseInvalidOperationException("Failed to clone reference viewmanager!");
                }
                refViewFoil = refViewMap.ViewFoil;
                CyMath.Vector2 viewPortMin, viewPortMax;
                refViewMap.ViewPortViewManC(out viewPortMin, out viewPortMax);
                _viewPortMin = viewMan.ViewManCtoWC(new Vector3(viewPortMin));
                _viewPortMax = viewMan.ViewManCtoWC(new Vector3(viewPortMax));
            }
            else
            {
                viewMan = new ViewManTopView(Document, null);
                viewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseCeiling));
                _viewPortMin = new Vector3(-1,-1,0);
                _viewPortMax = new Vector3(7,7,0);
            }
            // The name includes the child's guid, so that foil names differ between children.
            string newName = ResHelper.GetString("strPlanChild") + " " + objectGuid.ToString();
            BViewPlanChild viewFoil = new BViewPlanChild(viewMapPlan.View,
                                                   Document,
                                                   newName,
                                                   new WorkingPlane(newName),
                                                   refViewFoil);
            viewFoil.PlanChild = this;
            object oo = Properties.GetTypedObject(typeof(ViewAECProperties));
            ViewAECProperties viewAec = oo as ViewAECProperties;
            if (viewAec != null)
            {
                // DataIndex is read before the properties are added to the foil and written back
                // afterwards, so the value it held on this child is the one that remains.
                int tempInd = viewAec.DataIndex;
                viewFoil.Properties.Add(viewAec);
                viewAec.DataIndex = tempInd;
            }
            // Foil and view manager are registered with the document before the view map is
            // created and the objects are inserted.
            Document.AddFoil(viewFoil,true);

            Document.AddViewMan(viewMan);

            Rectangle mapRect = ChildRect;
            ViewMap2D viewMapChild2d = new ViewMapChild2D(viewMapPlan.View, viewMan, this, mapRect);
            viewMapChild2d.ViewFoil = viewFoil;
            viewMapChild = viewMapChild2d;
            viewMan.InsertAllObjects();

            if(refViewMap != null)
            {
                // A 2D view foil that is active in the reference is replaced by the child's own
                // foil; any other active foil is kept.
                if(refViewMap.ActiveFoil is BView2D)
                {
                    viewMapChild2d.ActiveFoil = viewFoil;
                }
                else
                {
                    viewMapChild2d.ActiveFoil = refViewMap.ActiveFoil;
                }
            }
            else
            {
                // Without a reference, the current story's foil is tried first, then the
                // application's active foil.
                BEnvironment environment = AECManager.GetEnvironment(Document);
                if (environment != null && environment.CurrentBuilding != null && environment.CurrentBuilding.CurrentStory != null)
                {
                    viewMapChild2d.ActiveFoil = environment.CurrentBuilding.CurrentStory.CurrentFoil;
                }
                if(viewMapChild2d.ActiveFoil == null)
                {
                    //um active foil auf kein nullptr zu setzen
                    viewMapChild2d.ActiveFoil = Application.ActiveFoil;
                }
            }

            // Maps the child's rectangle on the plan onto the viewport expressed in view-manager
            // coordinates.
            ViewMap2D.CoordTrans coordTrans = new ViewMap2D.CoordTrans();
            Vector3 viewManMin = viewMan.WCtoViewManC(_viewPortMin);
            Vector3 viewManMax = viewMan.WCtoViewManC(_viewPortMax);
            coordTrans.Construct(mapRect, viewManMin, viewManMax);
            viewMapChild2d.InitViewMap(coordTrans);
            viewMapChild2d.SetViewPort(_viewPortMin, _viewPortMax);
            // Only the path without a reference refits here, fitting the default viewport to the
            // frame at the child's scale. A viewport taken from a reference map is kept as it is.
            if (refViewMap == null && FixedScale)
            {
                ChangePlanChildYardStick(p1, p2, false);
            }
        }
        /// <summary>
        /// Follows the same sequence as the other overload, except for three points. The given view
        /// manager is used directly rather than cloned, the working plane takes its view-plane
        /// normal, and the foil gets no reference foil.
        /// </summary>
        private void CreateFoil(ViewMan2D childViewMan, CyMath.Vector3 viewPortMin, CyMath.Vector3 viewPortMax, BFoil activeFoil)
        {
            // A null view manager raises an exception before anything is registered with the
            // document.
            if (childViewMan == null)
            {
                throw new BaseInvalidOperationException("Failed to clone reference viewmanager!");
            }

            string newName = ResHelper.GetString("strPlanChild") + " " + objectGuid.ToString();
            WorkingPlane workingPlane = new WorkingPlane(newName,new Vector3(),childViewMan.ViewPlane.Normal);
            BViewPlanChild viewFoil = new BViewPlanChild(viewMapPlan.View,
                                                   Document,
                                                   newName,
                                                   workingPlane,
                                                   null);
            viewFoil.PlanChild = this;
            object oo = Properties.GetTypedObject(typeof(ViewAECProperties));
            ViewAECProperties viewAec = oo as ViewAECProperties;
            if (viewAec != null)
            {
                int tempInd = viewAec.DataIndex;
                viewFoil.Properties.Add(viewAec);
                viewAec.DataIndex = tempInd;
            }
            Document.AddFoil(viewFoil,true);

            Document.AddViewMan(childViewMan);

            Rectangle mapRect = ChildRect;
            ViewMap2D viewMapChild2d = new ViewMapChild2D(viewMapPlan.View, childViewMan, this, mapRect);
            viewMapChild2d.ViewFoil = viewFoil;
            viewMapChild = viewMapChild2d;
            childViewMan.InsertAllObjects();

            // A given foil that is not a 2D view foil stays active; otherwise the child's own foil
            // becomes active.
            if(activeFoil != null && !(activeFoil is BView2D))
            {
                viewMapChild2d.ActiveFoil = activeFoil;
            }
            else
            {
                viewMapChild2d.ActiveFoil = viewFoil;
            }
            ViewMap2D.CoordTrans coordTrans = new ViewMap2D.CoordTrans();
            Vector3 viewManMin = childViewMan.WCtoViewManC(viewPortMin);
            Vector3 viewManMax = childViewMan.WCtoViewManC(viewPortMax);
            coordTrans.Construct(mapRect, viewManMin, viewManMax);
            viewMapChild2d.InitViewMap(coordTrans);
            viewMapChild2d.SetViewPort(viewPortMin, viewPortMax);
            // Always refits, so the passed viewport is resized to the frame whenever FixedScale
            // holds.
            ChangePlanChildYardStick(p1, p2, false);
        }
        private void CreateViewMapAndViewFoil()
        {
            // Rebuilds the view map after deserialization from guids the base restored. A missing
            // or wrongly typed view manager or view foil raises an exception.
            ViewMan2D viewMan2D = Document.ViewManContainer[viewManPlanChildGuid] as ViewMan2D;
            if (viewMan2D == null)
            {
                throw new BaseNullReferenceException("Wrong viewman-type occured during deserialization");
            }
            object oo = Document.FindBaseObjectByGuid(viewFoilGuid);
            BViewPlanChild bView = oo as BViewPlanChild;
            if (bView == null)
            {
                throw new BaseNullReferenceException("ViewFoil-Object for PlanChild not found during deserialization");
            }

            bView.PlanChild = this;
            // The restored foil is bound to the plan's view and gets the child's
            // ViewAECProperties, keeping their DataIndex as in CreateFoil.
            bView.SetView(viewMapPlan.View);
            oo = base.Properties.GetTypedObject(typeof(ViewAECProperties));
            ViewAECProperties viewAec = oo as ViewAECProperties;
            if (viewAec != null)
            {
                int tempInd = viewAec.DataIndex;
                bView.Properties.Add(viewAec);
                viewAec.DataIndex = tempInd;
            }

            Rectangle mapRect = ChildRect;
            ViewMap2D viewMap2D = new ViewMapChild2D(viewMapPlan.View, viewMan2D, this, mapRect);
            viewMap2D.ViewFoil = bView;
            viewMapChild = viewMap2D;
            viewMan2D.InsertAllObjects();
            // When the stored active foil cannot be found, a graphics view manager falls back to
            // the child's own foil. Any other view manager tries the current story's foil, then
            // the application's active foil, and throws if both are missing.
            oo = Document.FindBaseObjectByGuid(activeFoilGuid);
            BFoil activeFoil = oo as BFoil;
            if (activeFoil == null)
            {
                Logging.Log(this, "Failed to find Foil-Instance matching the activeFoilGuid");
                if (viewMan2D is ViewManGraphics)
                {
                    activeFoil = bView;
                }
                else
                {
                    BEnvironment aecEnv = AECManager.GetEnvironment(Document);
                    if (aecEnv != null && aecEnv.CurrentBuilding != null && aecEnv.CurrentBuilding.CurrentStory != null)
                    {
                        activeFoil = aecEnv.CurrentBuilding.CurrentStory.CurrentFoil;
                    }
                    if (activeFoil == null)
                    {
                        activeFoil = Application.ActiveFoil;
                    }
                    if (activeFoil == null)
                    {
                        throw new BaseNullReferenceException("ActiveFoil-Object for PlanChild couldn't be set during deserialization");
                    }
                }
            }

            viewMap2D.ActiveFoil = activeFoil;



            // The transform is rebuilt from the stored viewport. Unlike the creation paths, no
            // refit to the frame happens here.
            ViewMap2D.CoordTrans coordTrans = new ViewMap2D.CoordTrans();
            Vector3 viewManMin = viewMan2D.WCtoViewManC(_viewPortMin);
            Vector3 viewManMax = viewMan2D.WCtoViewManC(_viewPortMax);
            coordTrans.Construct(mapRect, viewManMin, viewManMax);
            viewMap2D.InitViewMap(coordTrans);
            viewMap2D.SetViewPort(_viewPortMin, _viewPortMax);
        }

        // ISnapable implementation
        public bool CheckValid(ISnapable otherSnabObject)
        {
            // BPlanChild2D is use by ViewManPlan only
            return true;
        }
        public SnapOptions SnapOptions
        {
            // Snapping offers explicit points, centroid and aggregated geometry.
            get { return SnapOptions.Explicit | SnapOptions.Centroid | SnapOptions.Aggregated; }
        }

        public CyMath.Collections.Vector3List RestrictedDirs
        {
            // Plan-Childs doesn't have any Normals
            get { return null; }
        }

        public CyMath.Geo3D.IGeo3D GetSnapGeo(ViewMan viewMan = null)
        {
            // A null or non-2D view manager yields no snap geometry.
            if (!(viewMan is ViewMan2D))
            {
                return null;
            }
            // The child's 2D polygon for that view manager, lifted into a Poly3, serves as its
            // snap geometry.
            return new CyMath.Geo3D.Poly3(GetPoly2D(viewMan as ViewMan2D));
        }

        public List<Type> IncludeSnapTypes
        {
            //empty list == no constraints
            get { return null; }
        }
    }
}
