// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user pick one object of the given types for the tool below it on the stack: a click picks the
    /// nearest such object under the point (the plan view's picking, ViewMap2D.ObjectsUnderCursor) and hands it
    /// down (NewObject); a click beside every such object picks nothing and the chooser waits.
    /// </summary>
    public class ToolChooseObject : Tool
    {
        public ToolChooseObject(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.WORKING_PLANE)
        {
        }

        /// <summary>A chooser that highlights the object under the cursor (highlighting is the renderer's: none here).</summary>
        public ToolChooseObject(Document doc, BFoil foil, string undoText, bool highlight)
            : this(doc, foil, undoText)
        {
        }

        protected ObjectDetectionArgs detectionArgs
 = new ObjectDetectionArgs();

        public ObjectDetectionArgs DetectionArgs
        {
            get { return detectionArgs; }
        }

        /// <summary>The object under the cursor, or null.</summary>
        public object CurrentObject
        {
            get { return currentObject; }
            set { currentObject = value as IBaseObject; }
        }

        /// <summary>The object under the cursor.</summary>
        protected IBaseObject currentObject;

        /// <summary>The cursor moved: the object under it becomes the current object.</summary>
        public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnMouseMove(sender, e, viewMap);
            currentObject = ObjectAt(viewMap as ViewMap2D, viewMap == null ? null : currentPoint);
            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            currentObject = ObjectAt(CurrentViewMap as ViewMap2D, point);
            if (currentObject == null)
            {
                return Result.Continue;
            }
            resultingObject = currentObject;
            return Result.NewObject;
        }

        /// <summary>The nearest object of the types asked for under the point (the plan view's picking), or null.</summary>
        private IBaseObject ObjectAt(ViewMap2D viewMap, Vector3 point)
        {
            Collections.BaseObjectCollList hits = viewMap == null || point == null ? null : viewMap.ObjectsUnderCursor(point, detectionArgs);
            return hits == null || hits.Count == 0 ? null : hits[0];
        }
    }
}
