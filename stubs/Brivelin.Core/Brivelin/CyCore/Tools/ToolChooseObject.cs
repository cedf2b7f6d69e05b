// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Lets the user pick one object of the given types; it is handed to the tool below it on the stack.</summary>
    public class ToolChooseObject : Tool
    {
        /// <summary>Which objects may be picked.</summary>
        public class ObjectDetectionArgs
        {
            public List<Type> IncludeTypes { get; } = new List<Type>();
        }

        public ToolChooseObject(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.None)
        {
        }

        protected ObjectDetectionArgs detectionArgs = new ObjectDetectionArgs();

        public ObjectDetectionArgs DetectionArgs
        {
            get { return detectionArgs; }
        }

        /// <summary>The object under the cursor, or null.</summary>
        public object CurrentObject { get; set; }

        /// <summary>
        /// Picks the first object of the tool's foil, of one of the types asked for, whose solids' bounds
        /// hold the point in plan; it becomes the tool's result.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (foil == null)
            {
                return Result.Error;
            }
            foreach (IBaseObject candidate in foil.BaseObjectList)
            {
                if (detectionArgs.IncludeTypes.Count > 0 && !detectionArgs.IncludeTypes.Exists(t => t.IsInstanceOfType(candidate)))
                {
                    continue;
                }
                Brivelin.CyAEC.Elements.AECElement element = candidate as Brivelin.CyAEC.Elements.AECElement;
                Brivelin.CySolid.Collections.SolidCollList solids = element == null ? null : element.Solids as Brivelin.CySolid.Collections.SolidCollList;
                IBounds bounds = solids == null || solids.Count == 0 ? null : solids.GetBounds();
                if (bounds == null || point.x < bounds.BoxMin.x || point.x > bounds.BoxMax.x || point.y < bounds.BoxMin.y || point.y > bounds.BoxMax.y)
                {
                    continue;
                }
                CurrentObject = candidate;
                resultingObject = candidate;
                return Result.NewObject;
            }
            return Result.Error;
        }

        /// <summary>The object picked, or null.</summary>
        public object ChosenObject
        {
            get { return resultingObject; }
        }

        /// <summary>The object under the cursor.</summary>
        protected IBaseObject currentObject;
    }
}
