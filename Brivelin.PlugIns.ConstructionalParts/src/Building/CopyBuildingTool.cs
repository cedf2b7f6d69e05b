/*
 * Copies the document environment's current building into a new building and moves the copy by a
 * flat offset picked with the mouse. The constructor collects the source building's copyable
 * objects into m_copyObjects. Unless a reference point is requested, it takes the bottom centre of
 * their combined bounds as the start point; otherwise the first transferred point becomes the
 * start point. Mouse moves turn the current point into the translation through UpdateRubberbands,
 * with z always zero. The next transferred point, or a Finish that is not aborted, runs Move,
 * which rebuilds stories, foils and objects and then shifts them. m_copyObjects holds the source
 * objects until Move refills it with the new building's objects.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.BooleanOp.Base;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using System.Windows.Forms;
using Application = Brivelin.CyCore.Application;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    /// <summary>
    /// Inserts an exactly copy of a complete building.
    /// </summary>
    public class CopyBuildingTool : Tool
    {
        #region Fields (4) 

        /// <summary>
        /// Reference point the translation is measured from; it stays null until the constructor
        /// derives it or the first point is transferred, and several methods test it against null
        /// to tell which phase the tool is in.
        /// </summary>
        private Vector3 m_startPoint;
        /// <summary>
        /// Shared object list: FindCopyObjects fills it from the source building in the constructor
        /// and refills it from the new building inside Move, just before the move.
        /// </summary>
        private readonly BaseObjectCollList m_copyObjects = new BaseObjectCollList();
        /// <summary>
        /// Source building, fixed to the environment's current building at construction; stays null
        /// when the tool's foil is not an AEC foil.
        /// </summary>
        private readonly BBuilding m_copyBuilding;
        /// <summary>
        /// Updated in place by UpdateRubberbands rather than replaced, so the reference returned by
        /// Translation keeps showing the latest values.
        /// </summary>
        protected readonly Vector3 translation = new Vector3();

        #endregion Fields 

        #region Constructors (1) 

        public CopyBuildingTool(IViewMap viewMap, Document doc, BFoil foil, String undoText, Cursor cursor,
            ExclusiveMode exclusiveMode, Boolean withReferencePoint)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // The exclusiveMode argument goes to the base constructor, but the field is then set
            // to Standard here.
            exclusivityMode = ExclusiveMode.Standard;
            startViewMap = viewMap;

            // Objects, bounds, cursor and offsets are only set up on an AEC foil; on any other
            // foil m_copyObjects stays empty.
            if (this.foil is BFoilAEC)
            {
                var environment = AECManager.GetEnvironment(document);
                m_copyBuilding = environment.CurrentBuilding;
                // Measure lines are left out of the collected objects.
                FindCopyObjects(m_copyBuilding, false);

                // Constructional elements add their scene node's world bounds; other objects add
                // their 2D outline, and only when the current view map is a 2D one.
                var boundingbox = new BoundingBox();
                foreach (BaseObject obj in m_copyObjects)
                {
                    var constructionalElement = obj as BConstructionalElement;
                    if (constructionalElement != null)
                    {
                        var sceneNode = constructionalElement.GetVisualizationObject();
                        if (sceneNode != null)
                        {
                            IBounds bounds = sceneNode.WorldBounds;
                            boundingbox.AddBounds(bounds);
                        }
                    }
                    else
                    {
                        var viewMap2D = currentViewMap as ViewMap2D;
                        if (viewMap2D != null)
                        {
                            Poly2 p2d = obj.GetPoly2D(viewMap2D.ViewMan as ViewMan2D);
                            if (p2d != null && p2d.PointCount > 0)
                            {
                                IBounds bounds = new BoundingBox();
                                foreach (Vector2 p in p2d.Points)
                                {
                                    // Each outline point is lifted to a Vector3 and passed through
                                    // ViewManCtoWC before it widens the bounds.
                                    var v = viewMap2D.ViewMan2D.ViewManCtoWC(new Vector3(p));
                                    bounds.AddPoint(v.x, v.y, v.z);
                                }
                                boundingbox.AddBounds(bounds);
                            }
                        }
                    }
                }
                Vector3 min = boundingbox.BoxMin;
                Vector3 max = boundingbox.BoxMax;

                // With bounds and no reference point, the start point is SphereCenter dropped to
                // the lowest z; if SphereCenter is (5,2,1.5) and min.z is 0, the start point
                // becomes (5,2,0).
                if (!withReferencePoint && !boundingbox.Empty)
                {
                    m_startPoint = boundingbox.SphereCenter;
                    m_startPoint.z = min.z;
                    // lastTransferPoint gets its own copy, so later changes to m_startPoint do not
                    // reach it.
                    lastTransferPoint = new Vector3(m_startPoint);
                    // The preview cursor draws the collected objects relative to the start point.
                    this.cursor = new CursorBaseObject(this, m_copyObjects, m_startPoint);
                }
                else
                {
                    // A cross cursor is used while the user still has to pick the reference point.
                    this.cursor = new CursorStandard(this, CursorStandard.CursorType.Cross);
                }

                if (m_startPoint != null)
                {
                    // Eight offsets from each box corner to the start point, bottom four first;
                    // once UpdateRubberbands adds one of them, translation equals newPoint minus
                    // that corner, e.g. start (5,2,0) and corner min (0,0,0) give offset (5,2,0),
                    // so that corner follows the cursor.
                    toggleOffsets.Add(m_startPoint - new Vector3(min.x, min.y, min.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(max.x, min.y, min.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(max.x, max.y, min.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(min.x, max.y, min.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(min.x, min.y, max.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(max.x, min.y, max.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(max.x, max.y, max.z));
                    toggleOffsets.Add(m_startPoint - new Vector3(min.x, max.y, max.z));
                }

                if (!withReferencePoint)
                {
                    // With a reference point, TransferPoint creates this control after the first
                    // pick instead.
                    optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
                }

            }
        }
        #endregion Constructors 

        #region Properties (2) 

        public Vector3 StartPoint
        {
            get
            {
                return m_startPoint;
            }
        }

        public Vector3 Translation
        {
            get
            {
                return translation;
            }
        }

        #endregion Properties 

        #region Methods (8) 

	    // Public Methods (4) 

        public override Result Finish(Boolean aborted)
        {
            // Move runs only when not aborted and the base reports Finish; every call that is not
            // aborted returns Consumed, and an aborted one returns the base result.
            Result result = base.Finish(aborted);

            if (!aborted && result == Result.Finish)
            {
                Move();
            }

            if (!aborted)
            {
                return Result.Consumed;
            }

            return result;
        }


        public override void OnDeactivate(Result result)
        {
            base.OnDeactivate(result);
            // After the base deactivation every view is redrawn in full.
            UpdateAllViews(ViewUpdateReason.EntireView);
        }

        public override Result OnMouseMove(Object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnMouseMove(sender, e, viewMap);
            // The translation is recomputed from the current point; only x and y are shown,
            // because z is always zero.
            UpdateRubberbands(currentPoint);
            var tool = optionsControl as ToolMoveBuildingOptionsControl;
            if (tool != null)
            {
                tool.CurrentDX = translation.x;
                tool.CurrentDY = translation.y;
            }

            return result;
        }

        public override void SetStatusbarText()
        {
            // The reference point prompt is shown only while no start point exists.
            if (m_startPoint == null)
            {
                Application.StatusbarText = CyCore.ResourceHelper.GetString("strReferencePoint");
                return;
            }
            return;
        }


	    // Protected Methods (1) 

	    protected override Result TransferPoint(Vector3 point)
        {
            // The base call runs first, and the start point is then copied from currentPoint, not
            // from the point argument.
            base.TransferPoint(point);

            // The first pick only fixes the reference point and returns Consumed so the tool stays
            // active; a later pick copies and moves, then returns Finish.
            if (m_startPoint == null)
            {
                m_startPoint = new Vector3(currentPoint);
                optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
                UpdateAllViews(ViewUpdateReason.Entire2DView);
                cursor = new CursorBaseObject(this, m_copyObjects, m_startPoint);
                UpdateAllViews(ViewUpdateReason.Entire3DView);
                return Result.Consumed;
            }

            Move();
            return Result.Finish;
        }

	    // Private Methods (3) 

	    private void Move()
	    {
	        // One default StoryTransferProperties is shared by every object copy in this call.
	        var trafo = new StoryTransferProperties();
	        // Views are disabled during the bulk changes and re-enabled in finally, but only when
	        // this call reports that it disabled them.
	        var b = document.DisableAllViewMans(ViewManEnableToggleFlags.OnlySecondEvent);
	        try
	        {
	            // One undo entry covers creating the building, stories, foils and copies; it is
	            // closed before the objects are moved.
	            document.DocUndoManager.OpenEntry(UndoManager.UndoType.StateBefore,
	                CyAEC.ResourceHelper.GetString("strBuildingSingular"));
	            BEnvironment environment = AECManager.GetEnvironment(document);
	            var newBuilding = new BBuilding(document, environment);
	            document.Insert(newBuilding, environment.Foil);
	            environment.AddBuilding(newBuilding);

	            // Each source story gets a new story on the new building, with copied properties
	            // reparented to it and the same level.
	            foreach (BStory story in m_copyBuilding.Stories)
	            {
	                var props = new StoryProperties();
	                props.CopyValuesFrom(story.Props);
	                props.Parent = newBuilding;
	                var newStory = new BStory(document, newBuilding, props, props.Level, false);
	                newBuilding.AddStory(newStory);
	                document.Insert(newStory, newBuilding.Foil, Document.UndoMode.DontTouchStatus);
	                foreach (BFoil copyFoil in story.Foils.BaseObjectList)
	                {
	                    // Each new foil gets a fresh working plane raised to the source story's
	                    // level.
	                    var plane = new WorkingPlane("");
	                    plane.PlanePoint.z = story.Level;
	                    var newFoil = new BFoilAEC(document, newStory, copyFoil.Name, plane);
	                    newStory.AddFoil(newFoil);

	                    // References are gathered for each target foil from the tool's foil and
	                    // the shared trafo, and are handed with fresh cutLines and deleteParents
	                    // lists to every copy onto this foil.
	                    BaseObjectCollList referenceObjects = m_copyBuilding.CollectOneWayReferences(foil, trafo);
	                    var cutLines = new GuidCollList();
	                    var deleteParents = new GuidCollList();
	                    foreach (BaseObject obj in m_copyObjects)
	                    {
	                        // Only objects that lie on the current source foil are copied onto its
	                        // counterpart.
	                        if (obj.Foil == copyFoil)
	                        {
	                            newBuilding.CopyObjectToNewFoil(obj, trafo, newFoil, referenceObjects, cutLines, deleteParents);
	                        }
	                    }

	                    // The foil is inserted only after its objects have been copied onto it.
	                    document.Insert(newFoil, null, Document.UndoMode.DontTouchStatus);

	                    // Loops over a new list built from the foil's objects rather than the
	                    // foil's own list.
	                    foreach (BaseObject obj in new BaseObjectCollList(newFoil.BaseObjectList))
	                    {
	                        var bMeasure = obj as BMeasure;
	                        bMeasure?.InsertLines(Document.UndoMode.DontTouchStatus);
	                    }
	                }
	            }
	            document.DocUndoManager.CloseEntry();

	            // From here on m_copyObjects holds the new building's objects, not the source
	            // ones.
	            FindCopyObjects(newBuilding, false);
	            var translationList = new Vector3List();
	            foreach (BaseObject obj in m_copyObjects)
	            {
	                // Walls are reset before the move, and each object gets its own copy of the
	                // translation so the two lists stay parallel.
	                var wall = obj as BaseWall;
	                wall?.Reset();
	                translationList.Add(new Vector3(translation));

	            }
	            document.MoveObjects(m_copyObjects, translationList, false);

	            if (m_copyObjects.Count > 0)
	            {
	                // After the move, each measure drops its lines, recreates them and inserts
	                // them again.
	                foreach (BaseObject obj in m_copyObjects)
	                {
	                    var bMeasure = obj as BMeasure;
	                    if (bMeasure != null)
	                    {
	                        bMeasure.RemoveLines(Document.UndoMode.DontTouchStatus);
	                        bMeasure.CreateLines(null);
	                        bMeasure.InsertLines(Document.UndoMode.DontTouchStatus);
	                    }
	                }
	            }
	        }
	        finally
	        {
	            if (b)
	            {
	                document.EnableAllViewMans(true);
	            }
	        }
	    }

	    /// <summary>
	    /// Find all the valid objects in the CopyBuilding.
	    /// </summary>
	    /// <param name="building">The CopyBuilding.</param>
	    /// <param name="inclMeasureLines">The flag indicates if the objets of the type BMeasureline is copied.</param>
	    private void FindCopyObjects(BBuilding building, Boolean inclMeasureLines)
	    {
	        // Cleared first, so each call replaces the list instead of adding to it.
	        m_copyObjects.Clear();
	        foreach (BStory story in building.Stories)
	        {
	            foreach (BaseObject x in story.Foils.BaseObjectList)
	            {
	                foreach (BaseObject obj in ((BFoil)x).BaseObjectList)
	                {
	                    if (!inclMeasureLines && obj is BMeasureLine)
	                        continue;

	                    // Non-AEC objects always pass this test; AEC elements pass only when they
	                    // are not part of a tree.
	                    var aecObj = obj as AECElement;
	                    if (aecObj == null || !aecObj.IsPartOfTree)
	                    {
	                        // An object is kept only if it can be copied or deleted and has no
	                        // Multi mutation parent.
	                        if (obj.IsMutableBy(Modifications.Copied) || obj.IsMutableBy(Modifications.Deleted))
	                        {
	                            if (obj.GetMutationParent(Modifications.Multi) == null)
	                            {
	                                m_copyObjects.Add(obj);
	                            }
	                        }
	                    }
	                }
	            }
	        }
	    }

	    private void UpdateRubberbands(Vector3 newPoint)
	    {
	        if (m_startPoint == null)
	            return;
	        // Pan from the reference point to the current position.
	        translation.CopyValuesFrom(newPoint - m_startPoint + ToggleOffset);
	        // Height is dropped so the copy keeps its levels; e.g. start (5,2,0), cursor (15,7,0)
	        // and a zero toggle offset give (10,5,0).
	        translation.z = 0.0;
	    }

        #endregion Methods 
    }
}
