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

        public ObjectDetectionArgs DetectionArgs { get; } = new ObjectDetectionArgs();

        /// <summary>The object picked, or null.</summary>
        public object ChosenObject
        {
            get { return resultingObject; }
        }

        /// <summary>The object under the cursor.</summary>
        protected IBaseObject currentObject;
    }
}
