/*
 * Represents one casement of an opening construction as a document object. Its editable data lives
 * in a CasementProperties entry of objectProps; an optional link to a live Casement receives those
 * edits back in OnAppliedData. UpdateModified keeps the owning construction view consistent: once
 * the last casement is gone it removes the element, frame and parameter objects, and on insertion
 * it makes sure a frame object exists. Insert2DRep draws frame outlines, filling, type symbol and
 * bars in 2D. AddCustomTasks offers a bar editor dialog only while the linked casement has a
 * filling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Constructions;
using Brivelin.CyAEC.Controls.OpeningConstruction;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Collections;

using Brivelin.CyUtil;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    [Serializable]
    public class CasementObject : ConstructionObject, ICustomTaskProvider
    {
        /// <summary>
        /// Link to the live casement. It is null after deserialization and for objects built from
        /// properties; then edits stay in the properties copy and no bar-editing task is offered.
        /// </summary>
        private Casement m_oCasementRef;

        /// <summary>
        /// Default line properties, used for frame outlines, symbol lines, bar edges and the
        /// selectable filling contour.
        /// </summary>
        private static readonly LineProperties s_oNoBoundaryLineProperties = new LineProperties();
        /// <summary>
        /// Fill styles shared by every instance: the glass fill is used for bar contours, the frame
        /// fill for frame outlines, and the symbol fill for the filling area.
        /// </summary>
        private static readonly HatchFillProperties s_oGlassHatchFillProperties = new HatchFillProperties(FillStyle.Solid, Color.Brown);
        private static readonly HatchFillProperties s_oFrameHatchFillProperties = new HatchFillProperties(FillStyle.Solid, Color.LightSteelBlue);
        private static readonly HatchFillProperties s_oSymbolHatchFillProperties = CreateSymbolHatchFillProperties();

        public CasementObject(Document doc, Casement casement)
            : base(doc)
        {
            drawingPriority = BViewConstruction.casementDrawingPriority;
            m_oCasementRef = casement;

            // The casement data lives in this properties entry; the Casement property reads it
            // back from objectProps.
            CasementProperties oCasementProperties = new CasementProperties(casement);
            objectProps.Add(oCasementProperties);
        }

        internal CasementObject(Document doc, CasementProperties casementProps)
            : base(doc)
        {
            drawingPriority = BViewConstruction.casementDrawingPriority;
            m_oCasementRef = null;
            // The properties are cloned, so this object does not share them with the caller, and
            // no live casement is linked.
            objectProps.Add((CasementProperties)casementProps.Clone());
        }

        public CasementObject(CasementObject source) : base(source)
        {
            // The copy shares the same live casement link, so edits applied to a copy also write
            // back to that casement.
            m_oCasementRef = source.m_oCasementRef;
        }

        protected CasementObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The link is not restored from the stream; it has to be set through CasementReference
            // to regain write-back.
            m_oCasementRef = null;
        }

        public override bool IsMutableBy(Modifications modifications)
        {
            // Only geometry modifications can change a casement object; any other flags return
            // false.
            if (FlagSet.AnyFlagsSet(modifications, Modifications.GeometryModified))
                return true;

            return false;
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // The reference is needed, to make the changes effective.
            if (m_oCasementRef != null)
                m_oCasementRef.CopyValuesFrom(Casement);
            base.OnAppliedData(eventArgs);
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // The owning view comes from objectFoil, or is looked up by objectFoilGuid when the
            // foil is not yet resolved. Anything that is not a BViewConstruction skips all
            // housekeeping.
            BViewConstruction viewConstruction;
            if (objectFoil == null)
                viewConstruction = objectDocument.FindBaseObjectByGuid(objectFoilGuid) as BViewConstruction;
            else
                viewConstruction = objectFoil as BViewConstruction;

            if (viewConstruction != null)
            {
                if (eventArgs.Description == BaseObjectEventDescription.Erased
                    || eventArgs.Description == BaseObjectEventDescription.Complete_Modification)
                {
                    // After an erase or a complete modification, the casements still in the view
                    // are counted; with zero left, the construction's dependent objects are
                    // removed.
                    int casementCount = 0;
                    foreach (IBaseObject baseObject in viewConstruction.BaseObjectList)
                    {
                        if (baseObject is CasementObject)
                            casementCount++;
                    }

                    if (casementCount == 0)
                    {
                        // Element, frame and parameter objects are collected first and removed
                        // afterwards, so no removal happens while BaseObjectList is being
                        // enumerated; each removal saves undo data.
                        BaseObjectCollList eraseObjs = new BaseObjectCollList();
                        foreach (IBaseObject baseObject in viewConstruction.BaseObjectList)
                        {
                            ElementObject elementObject = baseObject as ElementObject;
                            if (elementObject != null)
                                eraseObjs.Add(elementObject);

                            FrameObject frameObject = baseObject as FrameObject;
                            if (frameObject != null)
                                eraseObjs.Add(frameObject);

                            ParameterObject parameterObject = baseObject as ParameterObject;
                            if (parameterObject != null)
                                eraseObjs.Add(parameterObject);
                        }
                        foreach (IBaseObject baseObject in eraseObjs)
                        {
                            objectDocument.Remove(baseObject as BaseObject, Document.UndoMode.SaveUndos);
                        }
                    }
                }
                else if (eventArgs.Description == BaseObjectEventDescription.Inserted
                        || eventArgs.Description == BaseObjectEventDescription.Incremental_Modification)
                {
                    // On insertion or incremental change, a frame object is built from the
                    // construction's frame if the view has none yet, and inserted exclusively into
                    // the view's map with undo.
                    bool frameExists = false;
                    foreach (IBaseObject baseObject in viewConstruction.BaseObjectList)
                    {
                        if (baseObject is FrameObject)
                        {
                            frameExists = true;
                            break;
                        }
                    }

                    if (!frameExists)
                    {
                        FrameObject frameObj = new FrameObject(objectDocument, viewConstruction.Construction.Frame);
                        objectDocument.InsertExclusively(frameObj, viewConstruction.View.ViewMap, Document.UndoMode.SaveUndos);
                    }
                }
            }
            base.UpdateModified(eventArgs);
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            Casement casement = Casement;
            // Nothing is drawn without properties or for an empty shape.
            if (casement == null || casement.Shape.IsEmpty)
                return;

            if (casement.CreateFrame)
            {
                // When the casement creates its own frame, its solid outlines for the HC plane are
                // drawn with the frame fill and no boundary line.
                Poly3List list = casement.CreateSolidOutlines(Util.PlaneType.HC);
                if (list != null)
                {
                    foreach (Poly3 contour in list)
                    {
                        viewMan.InsertPoly3(this, contour, s_oNoBoundaryLineProperties, s_oFrameHatchFillProperties,
                                            V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws);
                    }
                }
            }

            if (casement.Filling != null)
            {
                // The filling contour is first drawn with the symbol hatch and no line; it is
                // drawn again at the end as an unfilled, selectable outline.
                viewMan.InsertPoly2(this, casement.Filling.Shape.Contour, LineProperties.Empty, s_oSymbolHatchFillProperties, V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws);
            }


            // Type symbol lines are selectable and act as constraining points, unlike the bar
            // edges below.
            Line2List symbolLineList = casement.CreateTypeSymbol();
            if (symbolLineList != null && symbolLineList.Count > 0)
            {
                foreach(Line2 edge in symbolLineList)
                {
                    viewMan.InsertLineSegment(this, edge.p1, edge.p2, s_oNoBoundaryLineProperties, V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws | V2DObjectBehaviorFlags.Selectable
                                | V2DObjectBehaviorFlags.ConstrainingPoint);
                }
            }


            if (casement.Filling != null)
            {
                // Bars are drawn only once the arrangement is computed: their contours with the
                // glass fill, then their edges as lines.
                if ((casement.Filling.BarArrangement != null) && (casement.Filling.BarArrangement.IsComputed))
                {
                    foreach (Poly2 contour in casement.Filling.BarArrangement.BarContours)
                    {
                        viewMan.InsertPoly2(this, contour, LineProperties.Empty, s_oGlassHatchFillProperties, V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws);
                    }
                    foreach (Line2 edge in casement.Filling.BarArrangement.BarEdges)
                    {
                        viewMan.InsertLineSegment(this, edge.p1, edge.p2, s_oNoBoundaryLineProperties, V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws);
                    }
                }
                // This second pass over the filling contour is what makes the filling selectable.
                viewMan.InsertPoly2(this, casement.Filling.Shape.Contour, s_oNoBoundaryLineProperties, HatchFillProperties.Empty, V2DObjectBehaviorFlags.PersistentDraws | V2DObjectBehaviorFlags.QueryableDraws | V2DObjectBehaviorFlags.Selectable);
            }
        }

        private static HatchFillProperties CreateSymbolHatchFillProperties()
        {
            // White horizontal hatch over a powder-blue background, with forward diagonal gradient
            // mode.
            HatchFillProperties symbolHatchFillProperties = new HatchFillProperties(FillStyle.HorizontalHatch, Color.White);
            symbolHatchFillProperties.LinearGradientMode = LinearGradientMode.ForwardDiagonal;
            symbolHatchFillProperties.BackColor = Color.PowderBlue;
            return (symbolHatchFillProperties);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
        } 

        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            Casement casement = Casement;
            // Only graphics view managers get the casement's inner contour. Other view managers,
            // or a missing casement or contour, fall back to the base polygon.
            if ((viewMan is ViewManGraphics) && (casement != null))
            {
                Poly2 outerContour = casement.CreateInnerContour();
                if (outerContour != null)
                    return outerContour;
            }
            return base.GetPoly2D(viewMan);
        }

        public override object Clone()
        {
            CasementObject newObject;
            newObject = new CasementObject(this);
            // Clone gets a fresh guid so it becomes a distinct object; CloneUndo below assigns
            // none and keeps what the copy constructor carries.
            newObject.objectGuid = Guid.NewGuid();
            return newObject;
        }

        public override object CloneUndo()
        {
            CasementObject newObject;
            newObject = new CasementObject(this);
            return newObject;
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            if (nameCase == TypeNameCase.SingularConstant)
                return ResourceHelper.GetString("strCasementObject");
            return base.GetTypeName(nameCase);
        }

        private void OnBarArrangementPropertiesInitialized(object sender, EventArgs e)
        {
            // The result of InitializeUpdate is passed to FinalizeUpdate at the end, so the update
            // state is restored as it was found.
            bool wasDisabled = InitializeUpdate();
            // Reached only through the task added in AddCustomTasks, which requires m_oCasementRef
            // and its filling to be set. The dialog edits the referenced casement's bar arrangement.
            BarArrangementData barArrangementData = new BarArrangementData(m_oCasementRef.Filling.BarArrangement);

            BarEditorDialog barEditorDialog = new BarEditorDialog();
            barEditorDialog.ShowDialog(Brivelin.CyCore.Application.MDIWindow, barArrangementData);

            // After the dialog closes, the construction view rebuilds the objects that depend on
            // this one, so the edited bars appear.
            BViewConstruction viewConstruction = objectFoil as BViewConstruction;
            if (viewConstruction != null)
            {
                viewConstruction.RebuildNeededObjects(this);
            }
            FinalizeUpdate(wasDisabled);
        }

        #region ICustomTaskProvider Member

        /// <summary>
        /// Throws for a null list. Adds the bar-editing task and returns true only when a live
        /// casement with a filling is linked; otherwise it adds nothing and returns false.
        /// </summary>
        public bool AddCustomTasks(CustomTaskList customTasks)
        {
            if (customTasks == null)
                throw new BaseArgumentNullException("customTasks");

            if (m_oCasementRef != null && m_oCasementRef.Filling != null)
            {
                customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuEditBars"), new EventHandler(OnBarArrangementPropertiesInitialized), Shortcut.None));
                return true;
            }

            return false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the live casement link; setting it enables write-back in OnAppliedData and
        /// the bar-editing task.
        /// </summary>
        public Casement CasementReference
        {
            get
            {
                return m_oCasementRef;
            }
            set
            {
                m_oCasementRef = value;
            }
        }

        public Casement Casement
        {
            get
            {
                // The casement is read from the CasementProperties entry in objectProps; the
                // result is null when no such entry exists.
                CasementProperties casementProperties = objectProps.GetTypedObject(typeof(CasementProperties)) as CasementProperties;
                if (casementProperties != null)
                    return casementProperties.Casement;

                return null;
            }
        }

        
        #endregion
    }
}
