// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>Which object types a search for objects under a point takes into account.</summary>
    public class ObjectDetectionArgs
    {
        public ObjectDetectionArgs() : this(new List<Type>())
        {
        }

        public ObjectDetectionArgs(List<Type> objectTypes)
        {
            ObjectTypes = objectTypes;
        }

        public List<Type> ObjectTypes { get; private set; }

        public virtual BFoil ActiveFoil { get; set; }

        public virtual Brivelin.CyVisu.Public.ISceneNode IgnoreNode { get; set; }

        /// <summary>The object types searched for.</summary>
        public List<Type> IncludeTypes { get; set; } = new List<Type>();
    }
}
