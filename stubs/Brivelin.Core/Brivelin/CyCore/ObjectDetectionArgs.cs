// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>Which object types a search for objects under a point takes into account.</summary>
    public class ObjectDetectionArgs
    {
        public ObjectDetectionArgs(List<Type> objectTypes)
        {
            ObjectTypes = objectTypes;
        }

        /// <summary>Takes every type until types are added to IncludeTypes.</summary>
        public ObjectDetectionArgs() : this(new List<Type>())
        {
        }

        public List<Type> ObjectTypes { get; private set; }

        /// <summary>The object types searched for (the same list as ObjectTypes).</summary>
        public List<Type> IncludeTypes
        {
            get { return ObjectTypes; }
        }
    }
}
